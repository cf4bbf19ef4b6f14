using System;
using System.IO.Ports;
using System.Threading;

namespace GALDELIX
{
	/// <summary>
	/// AT-модем на последовательном порту (порт мастера ModBus RTU): набор номера, разрыв связи.
	/// После CONNECT порт работает как кабель до прибора.
	/// </summary>
	internal class UniATModem
	{
		/// <summary>
		/// Состояние регистрации в сети GSM
		/// </summary>
		public enum GsmRegStatus { Undefined }

		/// <summary>
		/// Защитная пауза вокруг "+++" (S12 по умолчанию - 1 с)
		/// </summary>
		const int GuardTimeMS = 1000;
		/// <summary>
		/// Ожидание ответа на ATD
		/// </summary>
		public int DialTimeoutMS = 60000;
		static readonly string[] ResultCodes = { "OK", "CONNECT", "ERROR", "NO CARRIER", "BUSY", "NO ANSWER", "NO DIALTONE" };

		private readonly SerialPort port;
		private readonly ATModemState state = new ATModemState();
		/// <summary>
		/// Последний ответ модема (null - модем не ответил)
		/// </summary>
		public string LastAnswer;

		public UniATModem(SerialPort port)
		{
			this.port = port;
		}

		public StateEnum State { get { return state.Status; } }

		/// <summary>
		/// Проверка модема и настройка: эхо выключено, скорость канала данных AT+CBST (0 - автовыбор)
		/// </summary>
		public bool Prepare(int cbstSpeed)
		{
			// Each command is sent only if the one before it answered OK. Any failure leaves the
			// state NotConnected.
			bool ok = Command("AT", 1000) == "OK" && Command("ATE0", 1000) == "OK" && Command("AT+CBST=" + cbstSpeed + ",0,1", 1000) == "OK";
			state.Status = ok ? StateEnum.Ready : StateEnum.NotConnected;
			return ok;
		}

		/// <summary>
		/// Вызов номера для передачи данных (CSD)
		/// </summary>
		public CallResult Call(string phoneNumber)
		{
			state.Status = StateEnum.Calling;
			string res = Command("ATD" + phoneNumber, DialTimeoutMS);
			// CONNECT may be followed by a speed, so it is matched by prefix. The other codes must
			// match exactly.
			CallResult result = res == null ? CallResult.OtherError : res.StartsWith("CONNECT") ? CallResult.ConnectOK
				: res == "BUSY" ? CallResult.Busy : res == "NO ANSWER" ? CallResult.NoAnswer
				: res == "NO CARRIER" ? CallResult.NoCarrier : CallResult.OtherError;
			// No answer means the modem is treated as gone. Any other failure code leaves it
			// Ready.
			state.Status = result == CallResult.ConnectOK ? StateEnum.CommCSD : res == null ? StateEnum.NotConnected : StateEnum.Ready;
			return result;
		}

		/// <summary>
		/// Разрыв связи: пауза, "+++" (переход в командный режим), пауза, ATH
		/// </summary>
		public bool HangUp()
		{
			// "+++" is sent with no CR, between two guard pauses. The second pause is part of the
			// 3 × GuardTimeMS wait for the reply.
			Thread.Sleep(GuardTimeMS);
			Command("+++", 3 * GuardTimeMS, string.Empty);
			bool ok = Command("ATH", 5000) == "OK";
			state.Status = ok ? StateEnum.Ready : StateEnum.NotConnected;
			return ok;
		}

		/// <summary>
		/// Команда модему; возвращает итоговый ответ (OK, CONNECT 9600, NO CARRIER...) или null, если ответа нет
		/// </summary>
		private string Command(string command, int timeoutMS, string end = "\r")
		{
			string line = string.Empty;
			LastAnswer = null;
			try
			{
				// Old input is discarded so an earlier reply is not taken as the answer to this
				// command.
				port.DiscardInBuffer();
				port.Write(command + end);
				// The timeout applies to each byte, so a modem that keeps sending lines can extend
				// the total wait.
				port.ReadTimeout = timeoutMS;
				while (true)
				{
					char c = (char)port.ReadByte();
					// Lines end at CR or LF. Echoed text, empty lines and intermediate lines are
					// dropped, and only a line starting with a result code ends the wait.
					if (c != '\r' && c != '\n')
					{
						line += c;
						continue;
					}
					foreach (string code in ResultCodes)
						if (line.StartsWith(code))
							return (LastAnswer = line);
					line = string.Empty;
				}
			}
			catch (Exception)
			{
				// A read timeout or a port error counts as no answer.
				return null;
			}
		}
	}
}
