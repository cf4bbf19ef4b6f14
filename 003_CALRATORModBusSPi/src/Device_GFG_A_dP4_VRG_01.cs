/*
 * Defines the Modbus register map of a slave device and provides static helpers that read and
 * write raw registers through a ModBusMasterDevice. The constructor lays out named variables, each
 * at a computed register address, and groups them for display. The archive and journal readers
 * each fetch a fixed-length block from a caller-given start address and retry the read once. They
 * decode the block field by field into ArchiveSingleRecord or EventSingleRecord, or return null
 * with an error string when both reads fail. The time-setting helpers write a search time in the
 * same seven-register date layout that GetDateTimeFrom_TDateTime decodes.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;

namespace CALRATOR.ModBus.SPISC
{
	/// <summary>
	/// The constructor sets up all instance state; the helpers and nested record types are static
	/// or self-contained and work with whatever ModBusMasterDevice the caller passes.
	/// </summary>
	[Serializable()]
	class Device_GFG_A_dP4_VRG_01 : ModBusSlaveDevice
	{
		/// <summary>
		/// Shared by every instance. The enum value is copied into each variable when it is
		/// constructed, so changing this field later only affects variables built afterwards and
		/// later ReadSingleArcRecord volume decoding. Tsr, Psr, Ksg and Kper always use BE_3412,
		/// whatever this field holds.
		/// </summary>
		internal static ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412;

		public Device_GFG_A_dP4_VRG_01()
			: base(1,"Расходомер GFG-A-dP-4ch",30,1000,1)
		{
			// A new picker for each instance; each group takes the next color in creation order.
			ColorPicker cpicker = new ColorPicker();
			bool isMicrochip = false;
			int iStart, iEnd;
			ModBusVariable mv;

			// Input-register block: ten float32 and two uint32 values, each two registers wide,
			// packed without gaps from 0x5000 to 0x5017.
			ushort currentRegAddr = 0x5000;
			// iStart is the list index of the group's first variable. iEnd, taken as Count after
			// the last add, makes the pair span exactly the variables added in between.
			iStart = variablesList.Count;
			variablesList.Add(new ModBusVariableFloat32("Расход приведенный к стандартным условиям", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Температура газа", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Частота", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Перепад на фильтре", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Перепад на САГ", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Ошибка в % между расходом по F и по dPd", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			mv = new ModBusVariableUInt32("32-битное слово НС", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, false);
			mv.ShowHex = true;
			variablesList.Add(mv);
			currentRegAddr += 2;
 			mv = new ModBusVariableUInt32("32-битное слово предупреждений", currentRegAddr, ModBusMemSegment.InputRegisters, bytesOrder, false);
            mv.ShowHex = true;
            variablesList.Add(mv);
			currentRegAddr += 2;
			iEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(iStart, iEnd, color: cpicker.GetNextColor(), gName:"Мгновенные значения");


			// Holding-register block restarting at 0x4000: eleven float32 settings occupy
			// 0x4000–0x4015.
			currentRegAddr = 0x4000;
			iStart = variablesList.Count;
			variablesList.Add(new ModBusVariableFloat32("Минимальное давление, МПа", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Максимальное давление, МПа", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Барометрическое давление, МПа", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;

			variablesList.Add(new ModBusVariableFloat32("Коэффициент сжимаемости", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Договорное давление, МПа", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Минимальный расход, м³/ч", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;

			variablesList.Add(new ModBusVariableFloat32("Максимальный расход, м³/ч", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Порог отсечки по расходу, м³/ч", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Договорной расход, м³/ч", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;

			variablesList.Add(new ModBusVariableFloat32("Договорной минимальный расход, м³/ч", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Договорная температура, °С", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			iEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(iStart, iEnd, color: cpicker.GetNextColor(), gName: "Договорные значения");
			// Steps over 0x4016–0x4019 without variables, so the gas-composition group starts at
			// 0x401A.
			currentRegAddr += 2;
			currentRegAddr += 2;


			iStart = variablesList.Count;
			variablesList.Add(new ModBusVariableFloat32("Содержание азота, %", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Содержание CO2, %", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Плотность газа, кг/м³", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			iEnd = variablesList.Count;
			MakeNewGroupAndAddToBuf(iStart, iEnd, color: cpicker.GetNextColor(), gName: "Состав газа");
			// Steps over 0x4020–0x4021; the two temperature limits land at 0x4022 and 0x4024.
			currentRegAddr += 2;

			variablesList.Add(new ModBusVariableFloat32("Минимальная температура, °С", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			variablesList.Add(new ModBusVariableFloat32("Максимальная температура, °С", currentRegAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip));
			currentRegAddr += 2;
			// The address is 0x4026 here; three single steps skip 0x4026–0x4028, so the 16-bit
			// settings sit at 0x4029, 0x402A and 0x402B.
			currentRegAddr++;
			currentRegAddr++;
			currentRegAddr++;

			// Single-register UInt16 values, so the address advances by one rather than two, and
			// no byte order is passed.
			variablesList.Add(new ModBusVariableUInt16("Начало суток (час)", currentRegAddr, ModBusMemSegment.HoldingRegisters, false));
			currentRegAddr++;
			variablesList.Add(new ModBusVariableUInt16("Расчётные сутки", currentRegAddr, ModBusMemSegment.HoldingRegisters, false));
			currentRegAddr++;
			variablesList.Add(new ModBusVariableUInt16("Летнее/Зимнее время", currentRegAddr, ModBusMemSegment.HoldingRegisters, false));

			// One step past 0x402B plus three more skipped registers (0x402C–0x402E) puts the
			// device clock at 0x402F.
			currentRegAddr++;
			currentRegAddr++;
			currentRegAddr += 2;

			// The clock value spans seven registers, 0x402F–0x4035.
			variablesList.Add(new ModBusVariableDateAKO_00("Время по прибору", currentRegAddr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime));
			currentRegAddr += 7;
			// Registers 0x4036–0x403F are stepped over without variables; a variable added after
			// these steps would start at 0x4040.
			currentRegAddr++;

			currentRegAddr += 7;

			currentRegAddr += 2;
		}

		/// <summary>
		/// Decodes a seven-register time block starting at offset: 0 seconds, 1 minutes, 2 hours, 3
		/// not read, 4 day, 5 month, 6 years since 2000. Any exception is swallowed and
		/// DateTime.MinValue is returned. That covers an out-of-range field, such as a month
		/// register of 13, and an offset too near the end of regsBuf.
		/// </summary>
		private static DateTime GetDateTimeFrom_TDateTime(ushort[] regsBuf, int offset)
		{
			DateTime datetime = DateTime.MinValue;
			try
			{
				datetime = new DateTime(regsBuf[offset + 6] + 2000, regsBuf[offset + 5], regsBuf[offset + 4], regsBuf[offset + 2], regsBuf[offset + 1], regsBuf[offset]);
			}
			catch
			{
				//damaged datetime
			}
			return datetime;
		}

		/// <summary>
		/// Swaps the two 16-bit words of a four-byte value and keeps the byte order inside each
		/// word. buf[offset+2..3] go to Byte0–Byte1 and buf[offset+0..1] to Byte2–Byte3, then
		/// Float0 is read. Needs four bytes from offset.
		/// </summary>
		private static float GetFloatFromBuf(byte[] buf, int offset)
		{
			Convert8BytesBlock cblock = new Convert8BytesBlock();
			cblock.Byte0 = buf[offset + 2];
			cblock.Byte1 = buf[offset + 3];
			cblock.Byte2 = buf[offset + 0];
			cblock.Byte3 = buf[offset + 1];
			return cblock.Float0;
		}

		/// <summary>
		/// Eight-byte counterpart of GetFloatFromBuf: the four 2-byte words are taken in reverse
		/// order (offset+6 first, offset+0 last), each keeping its internal byte order, then
		/// Double0 is read.
		/// </summary>
		private static double GetDoubleFromBuf(byte[] buf, int offset)
		{
			Convert8BytesBlock cblock = new Convert8BytesBlock();

			cblock.Byte0 = buf[offset + 6];
			cblock.Byte1 = buf[offset + 7];
			cblock.Byte2 = buf[offset + 4];
			cblock.Byte3 = buf[offset + 5];
			cblock.Byte4 = buf[offset + 2];
			cblock.Byte5 = buf[offset + 3];
			cblock.Byte6 = buf[offset + 0];
			cblock.Byte7 = buf[offset + 1];
			return cblock.Double0;
		}

		/// <summary>
		/// Register form of GetDoubleFromBuf: the first of four registers fills Byte6–Byte7 and the
		/// fourth fills Byte0–Byte1. Each register's high byte goes into the lower-numbered slot.
		/// </summary>
		private static double GetDoubleFromRegs(ushort[] buf, int offset)
		{
			Convert8BytesBlock cblock = new Convert8BytesBlock();
			cblock.Byte6 = (byte)(buf[offset] >> 8);
			cblock.Byte7 = (byte)(buf[offset] & 0xff);
			offset++;
			cblock.Byte4 = (byte)(buf[offset] >> 8);
			cblock.Byte5 = (byte)(buf[offset] & 0xff);
			offset++;
			cblock.Byte2 = (byte)(buf[offset] >> 8);
			cblock.Byte3 = (byte)(buf[offset] & 0xff);
			offset++;
			cblock.Byte0 = (byte)(buf[offset] >> 8);
			cblock.Byte1 = (byte)(buf[offset] & 0xff);

			return cblock.Double0;
		}

		/// <summary>
		/// Writes eight registers at begAddr: the archive number, then a seven-register time block
		/// in the GetDateTimeFrom_TDateTime layout. Seconds, minutes and block slot 3 are always
		/// zero. Returns null on success, otherwise the error text of the second failed attempt.
		/// </summary>
		internal static string SetTimeOfSearchArcRecord(ModBusMasterDevice mdevref, DateTime time, ushort begAddr, ushort arcNumber)
		{
			string errorStr = null;
			ModBusError error;
			ushort[] regs = new ushort[8];

			regs[0] = arcNumber;
			regs[3] = (ushort)time.Hour;
			regs[5] = (ushort)time.Day;
			regs[6] = (ushort)time.Month;
			// Years are stored as years since 2000. For an earlier year the negative difference
			// wraps in the unchecked ushort cast, so −1 becomes 65535.
			regs[7] = (ushort)(time.Year - 2000);
			// A failed write is retried once; only the second failure produces an error string.
			if (!mdevref.WriteRegVariables(0, begAddr, (ushort) regs.Length, regs, out error))
				if (!mdevref.WriteRegVariables(0, begAddr, (ushort)regs.Length, regs, out error))
					errorStr = error.ToString();

			return errorStr;
		}
		/// <summary>
		/// Same as the overload above without the archive-number register, so the time block starts
		/// directly at begAddr. Seconds, minutes and block slot 3 are written as zero.
		/// </summary>
		internal static string SetTimeOfSearchArcRecord(ModBusMasterDevice mdevref, DateTime time, ushort begAddr)
		{
			string errorStr = null;
			ModBusError error;
			ushort[] regs = new ushort[7];
			regs[2] = (ushort)time.Hour;
			regs[4] = (ushort)time.Day;
			regs[5] = (ushort)time.Month;
			regs[6] = (ushort)(time.Year - 2000);
			if (!mdevref.WriteRegVariables(0, begAddr, (ushort)regs.Length, regs, out error))
				if (!mdevref.WriteRegVariables(0, begAddr, (ushort)regs.Length, regs, out error))
					errorStr = error.ToString();

			return errorStr;
		}
		/// <summary>
		/// Reads one archive record as a single register block and decodes it sequentially.
		/// regOffset must advance by exactly each field's width, so resizing or inserting a field
		/// shifts every field after it. Returns null with errorStr set when both read attempts
		/// fail.
		/// </summary>
		internal static ArchiveSingleRecord ReadSingleArcRecord(ModBusMasterDevice mdevref, out string errorStr, ushort begAddr)
		{
			ArchiveSingleRecord currentArchRecord = new ArchiveSingleRecord();
			errorStr = null;
			// 3 address + 7 time + six 4-register volumes + 10 registers for Tsr, Psr, Ksg and
			// Kper + Kod_NS + cnt_has + 13 timeNS + CRC16 = 60. Using timeNS.Length ties the count
			// to C_TimeNSQuantity.
			int regsCount = 3 + 7 + 4 * 6 + 2 * 5 + 1 + 1 + currentArchRecord.timeNS.Length + 1;
			ushort[] regs = new ushort[regsCount];
			ModBusError error;
			bool result = mdevref.ReadRegVariables(0, false, begAddr, (ushort)regs.Length, out error, regs);
			if (!result)
				result = mdevref.ReadRegVariables(0, false, begAddr, (ushort)regs.Length, out error, regs);
			if (!result)
			{
				currentArchRecord = null;
				errorStr = error.ToString();
			}
			else
			{
				Convert8BytesBlock conv_block = new Convert8BytesBlock();
				int regOffset = 0;

				// Adr ORs three registers shifted by 16, 8 and 0 bits, so registers 0x0001,
				// 0x0002, 0x0003 give 0x010203. A register wider than one byte overlaps the bits
				// of its neighbour.
				currentArchRecord.Adr = Convert.ToUInt32(regs[regOffset++]) << 16;
				currentArchRecord.Adr |= Convert.ToUInt32(regs[regOffset]) << 8;
				regOffset++;
				currentArchRecord.Adr |= Convert.ToUInt32(regs[regOffset]);
				regOffset ++;


				// Registers 3–9 hold the record time; a damaged stamp yields DateTime.MinValue
				// instead of failing the read.
				currentArchRecord.RecordDate = GetDateTimeFrom_TDateTime(regs, regOffset);
				regOffset += 7;
				// Registers 10–33 hold six 8-byte volumes decoded with the shared bytesOrder.
				conv_block.LoadDataFromFourModbusRegs(regs, regOffset, bytesOrder);
				currentArchRecord.Vr= conv_block.Double0;
				regOffset += 4;
				conv_block.LoadDataFromFourModbusRegs(regs, regOffset, bytesOrder);
				currentArchRecord.Vn = conv_block.Double0;
				regOffset += 4;

				conv_block.LoadDataFromFourModbusRegs(regs, regOffset, bytesOrder);
				currentArchRecord.Vvost_r = conv_block.Double0;
				regOffset += 4;
				conv_block.LoadDataFromFourModbusRegs(regs, regOffset, bytesOrder);
				currentArchRecord.Vvost_n = conv_block.Double0;
				regOffset += 4;
				conv_block.LoadDataFromFourModbusRegs(regs, regOffset, bytesOrder);
				currentArchRecord.Vsum_r = conv_block.Double0;
				regOffset += 4;
				conv_block.LoadDataFromFourModbusRegs(regs, regOffset, bytesOrder);
				currentArchRecord.Vsum_n = conv_block.Double0;
				regOffset += 4;

				// Registers 34–43 hold Tsr, Psr, Ksg and Kper, decoded with BE_3412 fixed here.
				conv_block.LoadDataFromTwoModbusRegs(regs, regOffset, ModBusBytesOrder.BE_3412);
				currentArchRecord.Tsr = conv_block.Float0;
				regOffset += 2;
				conv_block.LoadDataFromTwoModbusRegs(regs, regOffset, ModBusBytesOrder.BE_3412);
				currentArchRecord.Psr = conv_block.Float0;
				regOffset += 2;
				conv_block.LoadDataFromFourModbusRegs(regs, regOffset, ModBusBytesOrder.BE_3412);
				currentArchRecord.Ksg = conv_block.Double0;
				regOffset += 4;
				conv_block.LoadDataFromTwoModbusRegs(regs, regOffset, ModBusBytesOrder.BE_3412);
				currentArchRecord.Kper = conv_block.Float0;
				regOffset += 2;


				// Registers 44 and 45; then 46–58 fill timeNS and register 59 is CRC16.
				currentArchRecord.Kod_NS = regs[regOffset];
				regOffset ++;
				currentArchRecord.cnt_has = regs[regOffset];
				regOffset ++;

				// The regOffset bound stops the copy at the end of regs if the block is shorter
				// than the field layout.
				for (int i = 0; i < currentArchRecord.timeNS.Length && regOffset < regs.Length; i++, regOffset ++)
				{
					currentArchRecord.timeNS[i] = regs[regOffset];
				}
				if (regOffset < regs.Length)
					currentArchRecord.CRC16 = regs[regOffset];
			}
			return currentArchRecord;
		}
		/// <summary>
		/// Reads a 19-register journal entry at begAddr, retrying once, and returns null with
		/// errorStr set if both reads fail. The layout is time 0–6, event id 7, parameter type 8,
		/// parameter id 9, byte count 10, data 11–16, access 17 and CRC16 18.
		/// </summary>
		internal static EventSingleRecord ReadSingleJournalRecord(ModBusMasterDevice mdevref, out string errorStr, ushort begAddr)
		{
			EventSingleRecord currentRecord = null;
			errorStr = null;
			int regsCount = 7 + 1 + 1 + 1 + 1 + 6 + 1 + 1;
			ushort[] regs = new ushort[regsCount];
			ModBusError error;
			// Becomes nonzero only when both reads fail; it alone decides whether the record is
			// decoded.
			int errorFlag = 0;
			bool result = mdevref.ReadRegVariables(0, false, begAddr, (ushort)regs.Length, out error, regs);
			if (!result)
			{
				result = mdevref.ReadRegVariables(0, false, begAddr, (ushort)regs.Length, out error, regs);
				if (!result)
				{
					errorStr = error.ToString();
					errorFlag++;
				}
			}
			if (errorFlag == 0)
			{
				currentRecord = new EventSingleRecord();
				int regOffset = 0;
				currentRecord.EventTS = GetDateTimeFrom_TDateTime(regs, regOffset);
				regOffset += 7;
				currentRecord.EventID = regs[regOffset++];
				int paramTypeInRegs = regs[regOffset++];
				currentRecord.ParamID = regs[regOffset++];
				int bytesCount = regs[regOffset++];
				// All six data registers are unpacked into 12 bytes, high byte first, whatever
				// bytesCount says; register 0x1234 yields 0x12 then 0x34.
				byte[] rawData = new byte[12];
				for (int i = 0; i < 6; i++)
				{
					rawData[2 * i] = (byte)(regs[regOffset] >> 8);
					rawData[2 * i + 1] = (byte)(regs[regOffset] & 0xff);
					regOffset++;
				}
				currentRecord.LoadAndConvertData(rawData, bytesCount, paramTypeInRegs);
				currentRecord.Access = regs[regOffset++];
				currentRecord.CRC16 = regs[regOffset];
			}
			return currentRecord;
		}


		/// <summary>
		/// Container for one decoded archive record; ReadSingleArcRecord fills every field except
		/// NoData.
		/// </summary>
		internal class ArchiveSingleRecord
		{
			/// <summary>
			/// Sets the length of timeNS and thereby the register count ReadSingleArcRecord
			/// requests and the position of CRC16.
			/// </summary>
			public const int C_TimeNSQuantity = 13;

			public bool NoData;
			public DateTime RecordDate;//KD
			public uint Adr;//Kvid 24 bit
			public double Vr;//KQ * k_korr
			public double Vn;//KQ0
			public double Vvost_r;//W2 * k_korr
			public double Vvost_n;//W20
			public double Vsum_r;//W * k_korr
			public double Vsum_n;//W0
			public double Ksg;//Ksvsg
			public float Tsr;//TSR;
			public float Psr;//PSR
			public float Kper;//KPER
			public ushort cnt_has;//BadSec;
			public ushort Kod_NS;//KNS; // error
			public ushort[] timeNS = new ushort[C_TimeNSQuantity];
			public ushort CRC16;

			public ArchiveSingleRecord() { }
		}


		/// <summary>
		/// Container for one decoded journal entry; ReadSingleJournalRecord and LoadAndConvertData
		/// set every field except EventNumber.
		/// </summary>
		internal class EventSingleRecord
		{
			public DateTime EventTS;
			public uint EventNumber;
			public ushort EventID;
			public ushort ParamDataTypeID;
			public ushort ParamID;
			public ushort BytesCount;
			public string DataRAW;
			public string Data;

			public ushort Access;
			public ushort CRC16;

			/// <summary>
			/// Maps EventID 1–8 to fixed text; any other id, including 0, returns null.
			/// </summary>
			public string EventTxt
			{
				get
				{
					string txt = null;
					switch (EventID)
					{
						case 1: txt =  "отключение питания"; break;
						case 2: txt = "включение питания"; break;
						case 3: txt = "изменение коэффициентов через АРМ"; break;
						case 4: txt = "изменение коэффициентов через меню пользователя"; break;
						case 5: txt = "НС ДД"; break;
						case 6: txt = "НС ДТ"; break;
						case 7: txt = "НС Охранная сигнализация"; break;
						case 8: txt = "Инициализация архива"; break;
					}
					return txt;
				}
			}

			/// <summary>
			/// Stores the type id and byte count and formats every byte of data as hyphen-separated
			/// hex pairs via BitConverter.ToString, for example 01-A0-FF. Neither argument trims or
			/// interprets the bytes, so Data is the same string as DataRAW.
			/// </summary>
			public void LoadAndConvertData(byte[] data, int bytesCount, int typeID)
			{
				ParamDataTypeID = (ushort)typeID;
				BytesCount = (ushort)bytesCount;
				DataRAW = BitConverter.ToString(data, 0, data.Length);
				Data = DataRAW;
			}

		}
	}
}
