/*
 * Describes a Modbus slave device and its register map, and provides static helpers that exchange
 * fixed-size register blocks with it through a ModBusMasterDevice. The constructor lays out the
 * variable list address by address and cuts it into named, coloured groups. The reader methods
 * fetch one block each, walk it with a running index and unpack timestamps, 32-bit values and
 * plain registers into small record classes. They return null and an error string when the read
 * fails. The writer methods build a block and report a failure as a string, or null on success.
 * Every two-register value and every seven-register date in both directions goes through the
 * shared bytesOrder and GetDateTimeFrom_TDateTime, so those two define the wire format.
 */
using System;
using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;
using System.Windows.Forms;

namespace CALRATOR.ModBus.SPISC
{
	[Serializable]
	class AKO_00: ModBusSlaveDevice
	{
		/// <summary>
		/// Word order for every two-register float or 32-bit value, both in the record parsers
		/// below and in the variables the constructor registers, so changing it changes both.
		/// </summary>
		static ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412;

		#region Класс - одна запись архива
		/// <summary>
		/// One archive record unpacked from the 110-register block read by ReadSingleRecord.
		/// </summary>
		internal class ArchiveSingleRecord
		{
			//Поля, соответствующие реквизитам архива
			public uint Adr;
			public DateTime TimeWork;     //Начало фиксации параметров архива
			public DateTime RecordDate;   //Время измерения ПАРАМЕТРОВ ИЗМЕРЕНИЯ
			public DateTime TimeUnwork;   //Окончание фиксации параметров архива

			public ushort cnt_has;        // Счетчик срабатываний входов
			public ushort cnt_NS;         // Счетчик параметров выходящих за НС
			public ushort dTimeArchive;   // Интервал времени между измерениями
			public ushort lengthRecArchive;//Длина одной записи архива
			/// <summary>
			/// Sized to match the 33 registers copied into it by ReadSingleRecord.
			/// </summary>
			public ushort[] timeNS = new ushort[33]; // Время превышения НС
			public ushort CRC16;           // Контрольное слово. Пока не используется

			/// <summary>
			/// Both arrays hold 12 entries, one per analog channel, and are filled by the two
			/// 12-step loops in ReadSingleRecord.
			/// </summary>
			public float[] Ain = new float[12];          // Суммарные замеры аналогов
			public float[] SumAin = new float[12];        // Результаты
		}

		//Возвращает очередную запись в архиве или null если нет ответа, в строку записывает код ошибки
		internal static ArchiveSingleRecord ReadSingleRecord(ModBusMasterDevice mdevref, out string errorStr, ushort begAddr)
		{
			ArchiveSingleRecord result = null;
			errorStr = null;
			// The 110 registers are used up exactly: Adr takes 0-2, three dates take 3-23, two
			// float arrays take 24-71, four counters take 72-75, timeNS takes 76-108 and CRC16
			// sits at 109.
			ushort[] regsForRead = new ushort[110];
			ModBusError merror;
			int errCnt = 0;

			// On a failed read no record is built, so the caller gets null along with the error
			// text.
			if (!mdevref.ReadRegVariables(0, false, begAddr, 110, out merror, regsForRead))
			{
				errorStr = merror.ToString();
				++errCnt;
			}

			if (errCnt == 0)
			{
				result = new ArchiveSingleRecord();

				//--------------Разбор прочитанных регистров-----------------------------------
				int index = 0;
				{
					// The three registers are ORed with weights 2^16, 2^8 and 1, so registers
					// 0x01, 0x02 and 0x03 give 0x010203.
					result.Adr = (uint)(regsForRead[index] << 16 | regsForRead[index + 1] << 8 | regsForRead[index + 2]);
					index += 3;
				}
				//Начало измерения
				{
					// Each date occupies seven registers in the layout decoded by
					// GetDateTimeFrom_TDateTime, so the dates start at indexes 3, 10 and 17 and
					// the index ends at 24.
					result.TimeWork = GetDateTimeFrom_TDateTime(regsForRead, index);
					index += 7;
				}
				//Реальное время измерения
				{
					result.RecordDate = GetDateTimeFrom_TDateTime(regsForRead, index);
					index += 7;
				}
				//Окончание измерения
				{
					result.TimeUnwork = GetDateTimeFrom_TDateTime(regsForRead, index);
					index += 7;
				}

				Convert8BytesBlock tempConvert;
				tempConvert = new Convert8BytesBlock();
				//замеры аналогов
				{
					// Each float is built from two consecutive registers in bytesOrder, so Ain
					// covers indexes 24-47 and SumAin covers 48-71.
					for (int i = 0; i < 12; ++i)
					{
						tempConvert.LoadDataFromTwoModbusRegs(regsForRead, index, bytesOrder);
						result.Ain[i] = tempConvert.Float0;
						index += 2;
					}
				}
				//сумма
				{
					for (int i = 0; i < 12; ++i)
					{
						tempConvert.LoadDataFromTwoModbusRegs(regsForRead, index, bytesOrder);
						result.SumAin[i] = tempConvert.Float0;
						index += 2;
					}
				}
				// The four single-register counters take indexes 72, 73, 74 and 75.
				result.cnt_has = regsForRead[index];
				++index;
				result.cnt_NS = regsForRead[index];
				++index;
				result.dTimeArchive = regsForRead[index];
				++index;
				result.lengthRecArchive = regsForRead[index];

				++index;
				// timeNS takes indexes 76-108, which leaves index 109, the last of the 110, for
				// CRC16.
				for (int i = 0; i < 33; ++i)
				{
					result.timeNS[i] = regsForRead[index];
					++index;
				}
				result.CRC16 = regsForRead[index];
			}
			return result;
		}
		#endregion

		#region Класс - одна запись журнала событий
		/// <summary>
		/// One event-journal entry unpacked from the 18-register block read by
		/// ReadSingleJournalRecord.
		/// </summary>
		internal class EventSingleRecord
		{
			//Поля, соответствующие реквизитам журнала
			public DateTime EventTS;   //Дата и время исполнения события                    7 байта
			public uint EventNumber;   //Номер записи                                       4 байта
			public ushort EventID;     //Идентификатор события                              2 байта
			public ushort ParamID;     //Идентификатор параметра                            2 байта
			public ushort BytesCount;  //Количество байт данных                             2 байта
			public string Data;        //Значение параметра                                12 байт
			public ushort Access;      //Кем исполнено: 0x00 - система, 0x01 - оператор,    2 байта
			//               0xAC - таймер_2, 0xAD - таймер_1, CRC16 - CRC16
			public ushort CRC16;       //Контрольное слово                                  2 байта
		}

		//Возвращает очередную запись в архиве или null если нет ответа, в строку записывает код ошибки
		internal static EventSingleRecord ReadSingleJournalRecord(ModBusMasterDevice mdevref, out string errorStr, ushort begAddr)
		{
			EventSingleRecord result = null;
			errorStr = null;
			// Layout: date at 0-6, EventID at 7, ParamID at 8, BytesCount at 9, six data registers
			// at 10-15, Access at 16 and CRC16 at 17.
			ushort[] regsForRead = new ushort[18];
			ModBusError merror;
			int errCnt = 0;

			if (!mdevref.ReadRegVariables(0, false, begAddr, 18, out merror, regsForRead))
			{
				errorStr = merror.ToString();
				++errCnt;
			}
			if (errCnt == 0)
			{
				result = new EventSingleRecord();
				//--------------Разбор прочитанных регистров-----------------------------------
				int index = 0;
				result.EventTS = GetDateTimeFrom_TDateTime(regsForRead, index);
				index += 7;
				result.EventID = regsForRead[index++];
				result.ParamID = regsForRead[index++];
				result.BytesCount = regsForRead[index++];
				byte[] byteArr = new byte[12];
				// Each register is split with its low byte first, so a register of 0x1234 yields
				// bytes 0x34, 0x12.
				for (int i = 0; i < 6; ++i)
				{
					byteArr[2 * i] = (byte)(regsForRead[index] & 0x00FF);
					byteArr[2 * i + 1] = (byte)(regsForRead[index++] >> 8 & 0x00FF);
				}
				// All 12 bytes are formatted whatever BytesCount says, as hyphen-separated hex
				// pairs such as "34-12-...".
				result.Data = BitConverter.ToString(byteArr);
				result.Access = regsForRead[index++];
				result.CRC16 = regsForRead[index];
			}
			return result;
		}
		#endregion
		#region Класс - сводная информация журнала событий
		/// <summary>
		/// Summary of the event journal, read as one 20-register block in the same order as the
		/// ArhiveOfEvents group that the constructor places at 0x7000.
		/// </summary>
		internal class SummaryJEventsInfo
		{
			//Поля, соответствующие реквизитам архива событий
			public uint BeginAddress;   //Адрес начала архива событий                  4 байта
			public uint EndAddress;     //Адрес конца архива событий                   4 байта
			public uint EventsQuantity; //Количество событий в архиве                 4 байта
			public DateTime BeginTDT;   //Дата и время начала архива событий                  7 байта
			public DateTime EndTDT;     //Дата и время конца архива событий                  7 байта
		}
		//Возвращает очередную запись в архиве или null если нет ответа, в строку записывает код ошибки
		internal static SummaryJEventsInfo ReadSummaryJournalInfo(ModBusMasterDevice mdevref, out string errorStr, ushort begAddr)
		{
			SummaryJEventsInfo result = null;
			errorStr = null;
			// Layout: BeginAddress at 0-1, EndAddress at 2-3, EventsQuantity at 4-5, BeginTDT at
			// 6-12 and EndTDT at 13-19.
			ushort[] regsForRead = new ushort[20];
			ModBusError merror;
			int errCnt = 0;

			if (!mdevref.ReadRegVariables(0, true, begAddr, 20, out merror, regsForRead))
			{
				errorStr = merror.ToString();
				++errCnt;
			}
			if (errCnt == 0)
			{
				result = new SummaryJEventsInfo();
				//--------------Разбор прочитанных регистров-----------------------------------
				int index = 0;
				Convert8BytesBlock tempConvert;
				tempConvert = new Convert8BytesBlock();
				// Each 32-bit value is assembled from two registers in bytesOrder, and the index
				// then moves by 2.
				tempConvert.LoadDataFromTwoModbusRegs(regsForRead, index, bytesOrder);
				result.BeginAddress = tempConvert.DWord0;
				index += 2;
				tempConvert.LoadDataFromTwoModbusRegs(regsForRead, index, bytesOrder);
				result.EndAddress = tempConvert.DWord0;
				index += 2;
				tempConvert.LoadDataFromTwoModbusRegs(regsForRead, index, bytesOrder);
				result.EventsQuantity = tempConvert.DWord0;
				index += 2;

				// The two dates start at indexes 6 and 13, and the second ends at the last
				// register, 19.
				result.BeginTDT = GetDateTimeFrom_TDateTime(regsForRead, index);
				index += 7;
				result.EndTDT = GetDateTimeFrom_TDateTime(regsForRead, index);
			}
			return result;
		}
		#endregion


		/// <summary>
		/// Writes a date into the seven-register layout used by GetDateTimeFrom_TDateTime. Only the
		/// hour, day, month and year are carried, so minutes and seconds are sent as 0.
		/// </summary>
		internal static string SetTimeOfSearchRecord(ModBusMasterDevice mdevref, DateTime time, ushort begAddr)
		{
			string result = null;
			// Slot order is second, minute, hour, an unused slot, day, month and year minus 2000.
			// For 2024-03-05 14:27 this writes {0, 0, 14, 0, 5, 3, 24}.
			ushort[] regsForWrite=
			{
				0,
				0,
				(ushort)time.Hour,
				0,
				(ushort)time.Day,
				(ushort)time.Month,
				(ushort)(time.Year - 2000)
			};
			ModBusError merror;
			bool writeRes = mdevref.WriteRegVariables(0, begAddr, (ushort)regsForWrite.Length, regsForWrite, out merror);
			// A write that completes but reports a Modbus error returns that error's text.
			if (writeRes && merror != ModBusError.None)
			{
				result = merror.ToString();
			}
			// This check comes second, so a write that gets no response always returns "НЕТ
			// ОТВЕТА", even if merror was set.
			if (!writeRes)
			{
				result = "НЕТ ОТВЕТА";
			}
			return result;
		}

		/// <summary>
		/// Writes a 32-bit number as two registers in bytesOrder, with the same return rules as
		/// SetTimeOfSearchRecord: null on success, the error text, or "НЕТ ОТВЕТА".
		/// </summary>
		internal static string SetNumberOfEventRecord(ModBusMasterDevice mdevref, uint number, ushort begAddr)
		{
			string result = null;
			ushort[] regsForWrite = new ushort[2];
			Convert8BytesBlock tempConvert;
			tempConvert = new Convert8BytesBlock();
			tempConvert.DWord0 = number;
			// The number is split into regsForWrite[0] and [1] in the shared word order, so the
			// device sees the same layout that the UInt32 variables use.
			tempConvert.CopyDataToTwoModbusRegs(regsForWrite, 0, bytesOrder);
			ModBusError merror;
			bool writeRes = mdevref.WriteRegVariables(0, begAddr, (ushort)regsForWrite.Length, regsForWrite, out merror);
			if (writeRes && merror != ModBusError.None)
			{
				result = merror.ToString();
			}
			if (!writeRes)
			{
				result = "НЕТ ОТВЕТА";
			}
			return result;
		}



		/// <summary>
		/// Внутренняя процедура задает текущую дату/время в прибор
		/// </summary>
		internal static string SetCurTimeToDevice(ModBusMasterDevice mdevref, DateTime time, ushort begAddr)
		{
			string result = null;
			// Same slot order as SetTimeOfSearchRecord, but with real seconds and minutes. A year
			// before 2000 gives a negative value, which the ushort cast wraps, so 1999 becomes
			// 65535.
			ushort[] regsForWrite=
			{
				(ushort)time.Second,
				(ushort)time.Minute,
				(ushort)time.Hour,
				0,
				(ushort)time.Day,
				(ushort)time.Month,
				(ushort)(time.Year - 2000)
			};
			ModBusError merror;
			// An error string is returned only when the write call returns false. On a true return
			// the result stays null without merror being checked.
			if (!mdevref.WriteRegVariables(0, begAddr, (ushort)regsForWrite.Length, regsForWrite, out merror))
			{
				result = merror.ToString();
			}
			return result;
		}

		/// <summary>
		/// Decodes seven registers from offset as second, minute, hour, an unused slot, day, month
		/// and year minus 2000. Any of the archive, journal and summary readers can hit the message
		/// box below.
		/// </summary>
		private static DateTime GetDateTimeFrom_TDateTime(ushort[] regsBuf, int offset)
		{
			DateTime result = DateTime.MinValue;
			try
			{
				// Example: registers {30, 15, 10, 0, 5, 3, 24} give 2024-03-05 10:15:30. The slot
				// at offset+3 is never read.
				result = new DateTime(regsBuf[offset + 6] + 2000, regsBuf[offset + 5], regsBuf[offset + 4] , regsBuf[offset + 2], regsBuf[offset + 1], regsBuf[offset]);
			}
			catch
			{
				// Out-of-range values throw, for example month 0 from an all-zero block. The raw
				// values are then shown in a modal message box, which blocks until closed, and
				// DateTime.MinValue is returned.
				string strErr = "Year = {0}; Month = {1}; Day = {2}; Hour = {3}; Minute = {4}; Second = {5}";
				MessageBox.Show(String.Format(strErr, regsBuf[offset + 6] + 2000, regsBuf[offset + 5], regsBuf[offset + 4], regsBuf[offset + 2], regsBuf[offset + 1], regsBuf[offset]));
			}
			return result;
		}

		/// <summary>
		/// Builds a float from four bytes with their two 16-bit halves swapped. Bytes offset+2 and
		/// +3 go to the low positions and offset+0 and +1 to the high ones.
		/// </summary>
		private static float GetFloatFromBuf(byte[] buf, int offset)
		{
			//результат имеет обратный порядок байт
			Convert8BytesBlock tempUnion;
			tempUnion = new Convert8BytesBlock();
			tempUnion.Byte0 = buf[offset + 2];
			tempUnion.Byte1 = buf[offset + 3];
			tempUnion.Byte2 = buf[offset + 0];
			tempUnion.Byte3 = buf[offset + 1];
			return tempUnion.Float0;
		}


		/// <summary>
		/// Registers every device variable in address order. After each section, the count range
		/// just added becomes one group with the next colour from cp.
		/// </summary>
		public AKO_00(): base(1, "Автономный контроллер объекта 00", 50, 1000, 1)
		{
			ColorPicker cp = new ColorPicker();
			#region Мгновенные сигналы
			// The variable address is advanced by each variable's register width: 2 for floats and
			// 32-bit values, 1 for UInt16, 7 for dates, 10 for the phone number.
			bool isMicrochip = false;
			int groupBeg, groupEnd;
			ushort UInt16VariableAddr = 0x5000;
			ModBusVariable variable = null;

			// groupBeg and groupEnd bracket the list indexes added for one group: groupBeg is the
			// first new index and groupEnd is the count afterwards.
			groupBeg = variablesList.Count;
			// Twelve floats take 0x5000-0x5017, so НС lands at 0x5018 and the four status words
			// follow it up to 0x501D.
			for (int i = 1; i <= 12; i++)
			{
				variablesList.Add(new ModBusVariableFloat32("Аналоговый вход " + i.ToString(), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
				UInt16VariableAddr += 2;
			}
			variable = new ModBusVariableUInt16("НС", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false);
			variable.ShowHex = true;
			variablesList.Add(variable);
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("Battery", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;

			//Ibonstate: *unsigned short;
			variable = new ModBusVariableUInt16("Digital Inputs", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false);
			variable.ShowHex = true;
			variablesList.Add(variable);
			++UInt16VariableAddr;
			//Ibonchangebits
			variable = new ModBusVariableUInt16("DI changes mask", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false);
			variable.ShowHex = true;
			variablesList.Add(variable);
			++UInt16VariableAddr;
			//Ialarmbonbits;
			variable = new ModBusVariableUInt16("Digital Alarm", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false);
			variable.ShowHex = true;
			variablesList.Add(variable);
			++UInt16VariableAddr;
			//Ialarmain;
			variable = new ModBusVariableUInt16("Analog Alarm", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false);
			variable.ShowHex = true;
			variablesList.Add(variable);
			++UInt16VariableAddr;

			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Мгновенные значения");
			#endregion
			#region Настройки каналов
			// Each channel takes 28 registers: three floats, one UInt32, six calibration floats
			// and four more floats. Channel 0 spans 0x4000-0x401B, channel 1 starts at 0x401C, and
			// after 12 channels the address reaches 0x4150.
			UInt16VariableAddr = 0x4000;
			for (int i = 0; i < 12; ++i)
			{
				groupBeg = groupEnd;
				variablesList.Add(new ModBusVariableFloat32(string.Format("Diap[{0}].Min", i), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
				UInt16VariableAddr += 2;
				variablesList.Add(new ModBusVariableFloat32(string.Format("Diap[{0}].Max", i), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
				UInt16VariableAddr += 2;
				variablesList.Add(new ModBusVariableFloat32(string.Format("Diap[{0}].Dog", i), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
				UInt16VariableAddr += 2;
				variablesList.Add(new ModBusVariableUInt32(string.Format("Ain[{0}].Type", i), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, false,false));
				UInt16VariableAddr += 2;
				for (int j = 0; j < 3; ++j)
				{
					variablesList.Add(new ModBusVariableFloat32(string.Format("Ain[{0}].ADCC[{1}].KA", i, j), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
					UInt16VariableAddr += 2;
					variablesList.Add(new ModBusVariableFloat32(string.Format("Ain[{0}].ADCC[{1}].KB", i, j), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
					UInt16VariableAddr += 2;
				}
				variablesList.Add(new ModBusVariableFloat32(string.Format("Ain[{0}].SC.KA", i), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
				UInt16VariableAddr += 2;
				variablesList.Add(new ModBusVariableFloat32(string.Format("Ain[{0}].SC.KB", i), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
				UInt16VariableAddr += 2;
				variablesList.Add(new ModBusVariableFloat32(string.Format("Ain[{0}].AdditionalCalibration", i), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
				UInt16VariableAddr += 2;
				variablesList.Add(new ModBusVariableFloat32(string.Format("Ain[{0}].PowerVoltage", i), UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
				UInt16VariableAddr += 2;
				groupEnd = variablesList.Count;

				// One group is made per channel, so this section produces 12 groups that share the
				// same name.
				MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Настройки канала");
			}

			#endregion

			#region Настройки контроля
			// The address is not reset here, so the control settings continue at 0x4150 right
			// after the channel table, taking 0x4150-0x4158.
			groupBeg = groupEnd;
			variablesList.Add(new ModBusVariableUInt16("dTimeArhive", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("lengthRecArhive", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("CtrlAin", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("CtrlAout", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("CtrlDin", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("CtrlDout", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("CtrlUart1", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("CtrlUart2", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("EnergyMode", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false,false));
			++UInt16VariableAddr;
			
			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Настройки контроля");
			#endregion

			#region Время по прибору
			groupBeg = groupEnd;
			// TimeP takes seven registers, 0x4159-0x415F, and ArhDateHas follows at 0x4160-0x4166.
			variablesList.Add(new ModBusVariableDateAKO_00("TimeP", UInt16VariableAddr, ModBusMemSegment.InputRegisters, ModBusDateTimeViewMode.DateAndTime, false));
			UInt16VariableAddr += 7;

			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Время по прибору");
			#endregion

			#region Время архива
			groupBeg = groupEnd;
			variablesList.Add(new ModBusVariableDateAKO_00("ArhDateHas", UInt16VariableAddr, ModBusMemSegment.InputRegisters, ModBusDateTimeViewMode.DateAndTime, false));
			UInt16VariableAddr += 7;

			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Время архива");
			#endregion

			#region Номер события
			groupBeg = groupEnd;
			// NEvent takes 0x4167-0x4168.
			variablesList.Add(new ModBusVariableUInt32("NEvent", UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, false, false));
			UInt16VariableAddr += 2;

			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Номер текущего события");
			#endregion
			#region Какие-то интервалы времени
			groupBeg = groupEnd;
			// The six interval registers take 0x4169-0x416E, and AlarmTD then takes 0x416F-0x4175.
			variablesList.Add(new ModBusVariableUInt16("StartTime.Second", UInt16VariableAddr, ModBusMemSegment.InputRegisters, true, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("StartTime.Minute", UInt16VariableAddr, ModBusMemSegment.InputRegisters, true, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("StartTime.Hour", UInt16VariableAddr, ModBusMemSegment.InputRegisters, true, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("FinishTime.Second", UInt16VariableAddr, ModBusMemSegment.InputRegisters, true, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("FinishTime.Minute", UInt16VariableAddr, ModBusMemSegment.InputRegisters, true, false));
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("FinishTime.Hour", UInt16VariableAddr, ModBusMemSegment.InputRegisters, true, false));
			++UInt16VariableAddr;

			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Какие-то интервалы времени");
			#endregion
			#region Дата/время неизвестно чего
			groupBeg = groupEnd;
			variablesList.Add(new ModBusVariableDateAKO_00("AlarmTD", UInt16VariableAddr, ModBusMemSegment.InputRegisters, ModBusDateTimeViewMode.DateAndTime, false));
			UInt16VariableAddr += 7;

			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Дата/время неизвестно чего");
			#endregion

			#region Настройки подключения
			groupBeg = groupEnd;
			// The phone number takes ten registers, 0x4176-0x417F, and Server.IP takes
			// 0x4180-0x4181.
			variablesList.Add(new ModBusVariableTelefonAKO_00("Telephon", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false));
			UInt16VariableAddr += 10;
			ModBusVariable serverIpVariable = new ModBusVariableIPAddressAKO_00("Server.IP", UInt16VariableAddr, ModBusMemSegment.InputRegisters, bytesOrder, false);
			variablesList.Add(serverIpVariable);
			UInt16VariableAddr += 2;
			variablesList.Add(new ModBusVariableUInt16("Server.Port", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;

			// This extra step leaves register 0x4183 without a variable, so Level DIN sits at
			// 0x4184.
			++UInt16VariableAddr;
			variablesList.Add(new ModBusVariableUInt16("Level DIN", UInt16VariableAddr, ModBusMemSegment.InputRegisters, false, false));
			++UInt16VariableAddr;

			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Настройки подключения");
			#endregion

			#region Состояние журнала событий
			// The journal state lives in holding registers from 0x7000, in the same order
			// ReadSummaryJournalInfo parses. The three UInt32 values take 0x7000-0x7005, and the
			// two dates take 0x7006-0x700C and 0x700D-0x7013.
			UInt16VariableAddr = 0x7000;
			// Taking the start from the current count gives the same value as groupEnd, because
			// every earlier section ends by storing the count there.
			groupBeg = variablesList.Count;
			variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.BeginAdr", UInt16VariableAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
			UInt16VariableAddr += 2;
			variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.EndAdr", UInt16VariableAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
			UInt16VariableAddr += 2;
			variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.Cnt", UInt16VariableAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
			UInt16VariableAddr += 2;
			variablesList.Add(new ModBusVariableDateAKO_00("ArhiveOfEvents.BeginTDT", UInt16VariableAddr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, false));
			UInt16VariableAddr += 7;
			variablesList.Add(new ModBusVariableDateAKO_00("ArhiveOfEvents.EndTDT", UInt16VariableAddr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, false));
			UInt16VariableAddr += 7;
			groupEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(groupBeg, groupEnd, cp.GetNextColor(), "Состояние архива событий");

			#endregion
		}
	}
}
