namespace GALDELIX
{
	/// <summary>
	/// Immutable pair of a received message text and its index.
	/// </summary>
	internal class IncomingMessageParams
	{
		public readonly string Message;
		public readonly int Index;
		public IncomingMessageParams(string _Message, int _Index)
		{
			Message = _Message;
			Index = _Index;
		}
	}
}
