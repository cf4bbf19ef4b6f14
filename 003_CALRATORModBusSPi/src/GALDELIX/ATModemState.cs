using System.Security;

namespace GALDELIX
{
	internal class ATModemState
	{
		#region Поля состояния
		internal byte m_lastChangesType;              // Самостоятельная синхронизация для актуализации параметров
		/// <summary>
		/// m_Status - для вызова остальных полей: Status
		/// </summary>
		internal StateEnum m_Status;			// Текущее состояние 
		/// <summary>
		/// Идентификатор модема
		/// </summary>
		public int ModemID;
		/// <summary>
		/// Приоритет опроса
		/// </summary>
		public sbyte Priority;
		/// <summary>
		/// Метка времени исчисляемая в миллисекундах прошедших с включения модема
		/// </summary>
		public long TimeStampMS;
		/// <summary>
		/// Младшие 16 бит - GSMLevel; старшие 16 бит - BER
		/// </summary>
		public uint LevelAndBERPackedValue;
		/// <summary>
		/// Производитель
		/// </summary>
		public string Manufacturer;
		/// <summary>
		/// Версия встроенного ПО
		/// </summary>
		public string FWVersion;
		/// <summary>
		/// Модель сотового телефона во встроенном модеме
		/// </summary>
		public string TAModel;
		/// <summary>
		/// IMEI модема
		/// </summary>
		public ulong IMEI;
		/// <summary>
		/// Использующийся мобильный оператор
		/// </summary>
		public string Operator;
		/// <summary>
		/// Состояние состоянии регистрации в сети (для запроса вызывать только при Статусе Ready)
		/// </summary>
		public UniATModem.GsmRegStatus GsmStatus = UniATModem.GsmRegStatus.Undefined;
		#endregion

		#region Свойства (с контролем целостности информации)
		/// <summary>
		/// Состояние
		/// </summary>
		public StateEnum Status
		{
			get { return m_Status; }
			set
			{
				// Any change away from NotConnected sets m_lastChangesType to 2, which makes
				// GetInfoXML output the full info.
				if (m_Status == StateEnum.NotConnected && value != StateEnum.NotConnected) m_lastChangesType = 2;		// Обновляется и отправляется полная структура. После этого указатель сбрасывается
				m_Status = value;
				// Going to NotConnected clears the identity fields. GsmStatus and the level values
				// are kept as they are.
				if (m_Status == StateEnum.NotConnected && Manufacturer != null)
				{
					Manufacturer = null;
					FWVersion = null;
					TAModel = null;
					IMEI = 0;
					Operator = null;
				}
			}
		}
		/// <summary>
		/// Готовность к работе
		/// </summary>
		public bool IsReady { get { return Status == StateEnum.Ready; } }
		/// <summary>
		/// Идет работа по какому либо каналу
		/// </summary>
		public bool IsBusy { get { return Status == StateEnum.CommCSD || Status == StateEnum.CommVoice; } }
		#endregion

		#region Методый доступа
		public string GetInfoXML(bool fullInfo)
		{
			// m_lastChangesType is not reset here, so every call forces full info while it stays
			// 2.
			if (m_lastChangesType == 2) fullInfo = true;		// Принудительный запрос на информацию, что произошло выключения питания
			string strRetVal = string.Format("\t<ModemInfo ModemID='{0}' TimeStampMS='{1}' Status='{2}'", ModemID, TimeStampMS, this.Status);
			if (Status != StateEnum.NotConnected)
			{
				if (fullInfo) strRetVal += string.Format(" Manufacturer='{0}' FWVersion='{1}' TAModel='{2}' IMEI='{3}'",
					SecurityElement.Escape(Manufacturer), SecurityElement.Escape(FWVersion), SecurityElement.Escape(TAModel), IMEI);
				if (this.m_Status == StateEnum.Ready)
				{
					if (!string.IsNullOrEmpty(Operator)) strRetVal += string.Format(" Operator='{0}'", SecurityElement.Escape(Operator));
					// The low 16 bits are the level: 99 means unknown and gives an empty string,
					// anything else is -113 + 2 × value dBm. For example, 15 gives -83. The high
					// 16 bits map 0..6 to BER ranges, and any other value leaves BER empty.
					string strLvl = ((LevelAndBERPackedValue & 0xFFFFu) == 99) ? string.Empty : (-113 + 2 * (int)(LevelAndBERPackedValue & 0xFFFFu)).ToString();
					string strBer = string.Empty;
					switch (LevelAndBERPackedValue >> 16)
					{
						case 0: strBer = "0..0,2%"; break;
						case 1: strBer = "0,2%..0,4%"; break;
						case 2: strBer = "0,4..0,8%"; break;
						case 3: strBer = "0,8%..1,6%"; break;
						case 4: strBer = "1,6%..3,2%"; break;
						case 5: strBer = "3,2..6,4%"; break;
						case 6: strBer = "6,4..12,8%"; break;
					}
					strRetVal += string.Format(" GsmStatus='{0}' Level='{1}' BER='{2}'", GsmStatus, strLvl, strBer);
				}
			}
			return strRetVal + "/>";
		}
		#endregion

		public ATModemState()
		{ }
		/// <summary>
		/// Конструктор копирования
		/// </summary>
		public ATModemState(ATModemState src)
		{
			this.ModemID = src.ModemID;
			this.Priority = src.Priority;
			this.m_lastChangesType = src.m_lastChangesType;
			this.m_Status = src.m_Status;
			this.TimeStampMS = src.TimeStampMS;
			this.LevelAndBERPackedValue = src.LevelAndBERPackedValue;
			this.GsmStatus = src.GsmStatus;
			this.IMEI = src.IMEI;
			// The new object's strings start null, so these checks skip null source strings, which
			// string.Copy would reject.
			if (this.Manufacturer != src.Manufacturer)
				this.Manufacturer = string.Copy(src.Manufacturer);       // Повторная ссылка простая
			if (this.FWVersion != src.FWVersion)
				this.FWVersion = string.Copy(src.FWVersion);
			if (this.TAModel != src.TAModel)
				this.TAModel = string.Copy(src.TAModel);
			if (this.Operator != src.Operator) this.Operator = string.Copy(src.Operator);
		}
		public override string ToString()
		{
			return string.Format("ModemID={0}; Status={1}; GsmStatus={2}; Manufacturer={3}",
				ModemID, m_Status, GsmStatus, Manufacturer);
		}
		public override int GetHashCode()
		{
			// The hash uses only ModemID, Status, GsmStatus and Manufacturer.
			return ToString().GetHashCode();
		}
	}
}
