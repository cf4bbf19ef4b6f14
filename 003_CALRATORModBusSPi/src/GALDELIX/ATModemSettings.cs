namespace GALDELIX
{
	/// <summary>
	/// Plain settings holder with public fields and no checks; unset fields keep their defaults
	/// (null, 0, false).
	/// </summary>
	internal class ATModemSettings
	{
		#region Поля настроек
		/// <summary>
		/// Параметры коммуникационного порта для взаимодействия с модемом
		/// </summary>
		public string InterfaceParams;
		/// <summary>
		/// Приоритет при вызове конструктора без явного указания приоритета.
		/// </summary>
		public sbyte Priority;
		/// <summary>
		/// Режим работы модема с DTR. Для интерфейсов COM или USART карточки расширения (или другого микроконтроллера)
		/// </summary>
		public enum DtrModes : byte { 
			DontUse = 0,			// Не использовать. Соответственно случай интерфейса USB
			SwitchToATMode = 1,		// При переходе на выделенный канал, DTR выставляется в 0. При переходе на невыделенный в 1.
			HandUp = 2,				// Разрыв звонка, только выставлением DTR в единицу
		}
		/// <summary>
		/// Internal code reads this raw byte; only the DtrMode setter is public, and it has no
		/// getter.
		/// </summary>
		internal byte _DtrMode;
		/// <summary>
		/// The enum casts straight to its byte value, so values outside DtrModes are stored
		/// unchanged.
		/// </summary>
		public DtrModes DtrMode { set { _DtrMode = (byte)value; } }
		/// <summary>
		/// Использовать сигнал DSR для работы модема
		/// </summary>
		public bool UseDsrForGetModemMode;
		/// <summary>
		/// Использовать сигнал DCD для определения факта установки соединения
		/// </summary>
		public bool UseDcdForCarrierDetect;
		/// <summary>
		/// Модем подключен по аппаратному интерфейсу RS232 и используется аппаратное квитирование
		/// </summary>
		public bool UseHardwareHandshake;
		/// <summary>
		/// ПИН-код SIM-карты
		/// </summary>
		public uint PINCode;
		#endregion
	}
}
