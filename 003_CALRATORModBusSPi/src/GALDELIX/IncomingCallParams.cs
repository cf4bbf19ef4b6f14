namespace GALDELIX
{
	/// <summary>
	/// Carries an incoming caller's number; ToTakeCall starts false and, with UserData, is left for
	/// whoever handles the call.
	/// </summary>
	internal class IncomingCallParams
	{
		public readonly string PhoneNumber;
		public bool ToTakeCall;
		public object UserData;
		public IncomingCallParams(string _PhoneNumber)
		{
			this.PhoneNumber = _PhoneNumber;
		}
		public IncomingCallParams(string _PhoneNumber, object _UserData)
		{
			this.PhoneNumber = _PhoneNumber;
			this.UserData = _UserData;
		}
	}
}
