/*
 * Describes a Modbus slave device as a list of named register variables, and provides static
 * helpers that read and write raw register blocks through a ModBusMasterDevice. The constructor
 * covers three address regions: current values from 0x5000, channel and device settings from
 * 0x4000, and event journal status from 0x7000 in holding registers. In each region it advances a
 * running address by every variable's width in registers and closes each run of added variables
 * into a colored group. The static helpers share the class-wide word order and a seven-register
 * date layout, which GetDateTimeFrom_TDateTime decodes. The writers return null on success and
 * error text otherwise; the readers return null and set errorStr when the read fails.
 */
using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    [Serializable]
    class AKO_00_Tambov : ModBusSlaveDevice
    {
        /// <summary>
        /// Word order shared by every 32-bit variable declared in the constructor and by the static
        /// helpers that pack and unpack two-register values. Changing it changes the displayed
        /// variables and the raw journal and archive reads and writes together.
        /// </summary>
        static private ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412;

        public AKO_00_Tambov()
            :     base(1, "Автономный контроллер объекта 'Тамбов'", 50, 1000, 1)
        {
            // Each MakeNewGroupAndAddToBuf call takes the next color from this picker, so group
            // colors follow the order in which the groups are created.
            ColorPicker   cp = new ColorPicker();
            bool          isMicrochip = false;
            // numBeg and numEnd bound each group as a half-open index range into variablesList.
            // numBeg is the count before a run of Add calls and numEnd the count after it.
            int           numBeg, numEnd;
            ModBusVariable mvref = null;

            // addr is the running register address, advanced after each variable by its width: 2
            // for 32-bit values, 1 for 16-bit values and 7 for dates. Inserting or removing a
            // variable therefore shifts the address of everything after it in the same block.
            ushort addr = 0x5000;

            // 0,00-4,60 мгновенные значения
            numBeg = this.variablesList.Count;
            // Twelve floats at two registers each occupy 0x5000 to 0x5017, so the status words
            // that follow start at 0x5018.
            for (int i = 1; i <= 12; i++)
            {
                this.variablesList.Add(new ModBusVariableFloat32("Аналоговый вход " + i.ToString(),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;
            }
            // Six single-register status words occupy 0x5018 to 0x501D; the ones with ShowHex set
            // are displayed in hexadecimal.
            mvref = new ModBusVariableUInt16("НС", addr, ModBusMemSegment.InputRegisters, false, false);
            mvref.ShowHex = true;
            this.variablesList.Add(mvref);
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("Battery",
                    addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            mvref = new ModBusVariableUInt16("Digital Inputs", addr, ModBusMemSegment.InputRegisters, false, false);
            mvref.ShowHex = true;
            this.variablesList.Add(mvref);
            addr += 1;
            mvref = new ModBusVariableUInt16("DI changes mask", addr, ModBusMemSegment.InputRegisters, false, false);
            mvref.ShowHex = true;
            this.variablesList.Add(mvref);
            addr += 1;
            mvref = new ModBusVariableUInt16("Digital Alarm", addr, ModBusMemSegment.InputRegisters, false, false);
            mvref.ShowHex = true;
            this.variablesList.Add(mvref);
            addr += 1;
            mvref = new ModBusVariableUInt16("Analog Alarm", addr, ModBusMemSegment.InputRegisters, false, false);
            mvref.ShowHex = true;
            this.variablesList.Add(mvref);
            addr += 1;
            // The second set of twelve floats runs from 0x501E to 0x5035, and the two extra floats
            // then take 0x5036 to 0x5039.
            for (int i = 1; i <= 12; i++)
            {
                this.variablesList.Add(new ModBusVariableFloat32("Доп. аналоговый вход " + i.ToString(),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;
            }
            this.variablesList.Add(new ModBusVariableFloat32("Доп. параметр F32 №1",
                addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            addr += 2;
            this.variablesList.Add(new ModBusVariableFloat32("Доп. параметр F32 №2",
                addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            addr += 2;

            numEnd = this.variablesList.Count;
            // The whole current-value block, from the first analog input to the second extra
            // float, becomes one group.
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Мгновенные значения");

            // дипазоны и параметры АЦП
            addr = 0x4000;
            // Each channel takes 28 registers: three floats (6), one UInt32 (2), three KA/KB float
            // pairs (12) and four floats (8). Channel index 1 therefore starts at 0x401C, and
            // twelve channels span 0x4000 to 0x414F, so the control words begin at 0x4150.
            for (int i = 0; i < 12; i++)
            {
                // On the first pass numEnd still holds the count after the current-value group.
                // Each channel thus becomes its own group, starting where the previous one ended.
                numBeg = numEnd;
                this.variablesList.Add(new ModBusVariableFloat32(String.Format("Diap[{0}].Min", i),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;
                this.variablesList.Add(new ModBusVariableFloat32(String.Format("Diap[{0}].Max", i),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;
                this.variablesList.Add(new ModBusVariableFloat32(String.Format("Diap[{0}].Dog", i),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;
                this.variablesList.Add(new ModBusVariableUInt32(String.Format("Ain[{0}].Type", i),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, false, false));
                addr += 2;

                // There are three coefficient pairs per channel, indexed 0 to 2 in the names, and
                // each pair takes four registers.
                for (int j = 0; j < 3; j++)
                {
                    this.variablesList.Add(new ModBusVariableFloat32(String.Format("Ain[{0}].ADCC[{1}].KA", i, j),
                        addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                    addr += 2;
                    this.variablesList.Add(new ModBusVariableFloat32(String.Format("Ain[{0}].ADCC[{1}].KB", i, j),
                        addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                    addr += 2;
                }

                this.variablesList.Add(new ModBusVariableFloat32(String.Format("Ain[{0}].SC.KA", i),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;
                this.variablesList.Add(new ModBusVariableFloat32(String.Format("Ain[{0}].SC.KB", i),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;
                this.variablesList.Add(new ModBusVariableFloat32(String.Format("Ain[{0}].AdditionalCalibration", i),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;
                this.variablesList.Add(new ModBusVariableFloat32(String.Format("Ain[{0}].PowerVoltage", i),
                    addr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
                addr += 2;

                numEnd = this.variablesList.Count;
                base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Настройки канала");
            }

            // контроль
            numBeg = numEnd;
            // Nine control words occupy 0x4150 to 0x4158, one register each.
            this.variablesList.Add(new ModBusVariableUInt16("dTimeArhive",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("lengthRecArhive",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("CtrlAin",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("CtrlAout",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("CtrlDin",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("CtrlDout",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("CtrlUart1",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("CtrlUart2",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("EnergyMode",
                addr, ModBusMemSegment.InputRegisters, false, false));
            addr += 1;

            numEnd = this.variablesList.Count;
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Настройки контроля");

            //время
            numBeg = numEnd;
            // Date variables take seven registers, the same layout GetDateTimeFrom_TDateTime
            // decodes. TimeP covers 0x4159 to 0x415F, and ArhDateHas covers 0x4160 to 0x4166.
            this.variablesList.Add(new ModBusVariableDateAKO_00("TimeP", addr, ModBusMemSegment.InputRegisters,
                ModBusDateTimeViewMode.DateAndTime, false));
            addr += 7;
            numEnd = this.variablesList.Count;
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Время по прибору");

            numBeg = numEnd;
            this.variablesList.Add(new ModBusVariableDateAKO_00("ArhDateHas", addr, ModBusMemSegment.InputRegisters,
                ModBusDateTimeViewMode.DateAndTime, false));
            addr += 7;
            numEnd = this.variablesList.Count;
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Время архива");

            // AckNS
            numBeg = numEnd;
            // NEvent is a two-register value at 0x4167 that uses the class word order, the same
            // order SetNumberOfEventRecord uses when packing a number.
            this.variablesList.Add(new ModBusVariableUInt32("NEvent", addr, ModBusMemSegment.InputRegisters,
               bytesOrder, false, false));
            addr += 2;
            numEnd = this.variablesList.Count;
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Номер текущего события");

            // что-то связанное со временем
            numBeg = numEnd;
            // Six single-register fields occupy 0x4169 to 0x416E. Unlike the other 16-bit
            // variables in this class, they are created with true as the fourth argument.
            this.variablesList.Add(new ModBusVariableUInt16("StartTime.Second", addr, ModBusMemSegment.InputRegisters,
               true, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("StartTime.Minute", addr, ModBusMemSegment.InputRegisters,
               true, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("StartTime.Hour", addr, ModBusMemSegment.InputRegisters,
               true, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("FinishTime.Second", addr, ModBusMemSegment.InputRegisters,
               true, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("FinishTime.Minute", addr, ModBusMemSegment.InputRegisters,
               true, false));
            addr += 1;
            this.variablesList.Add(new ModBusVariableUInt16("FinishTime.Hour", addr, ModBusMemSegment.InputRegisters,
               true, false));
            addr += 1;
            numEnd = this.variablesList.Count;
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Какие-то интервалы времени");


            // что-то связанное со временем
            numBeg = numEnd;
            // AlarmTD takes the next seven registers, 0x416F to 0x4175.
            this.variablesList.Add(new ModBusVariableDateAKO_00("AlarmTD", addr, ModBusMemSegment.InputRegisters,
                ModBusDateTimeViewMode.DateAndTime, false));
            addr += 7;
            numEnd = this.variablesList.Count;
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Дата/время неизвестно чего");

            // настройки подключения
            numBeg = numEnd;
            // The phone number variable spans ten registers, 0x4176 to 0x417F, so Server.IP starts
            // at 0x4180 and the port sits at 0x4182.
            this.variablesList.Add(new ModBusVariableTelefonAKO_00("Telephon", addr, ModBusMemSegment.InputRegisters, false));
            addr += 10;

            mvref = new ModBusVariableIPAddressAKO_00("Server.IP", addr, ModBusMemSegment.InputRegisters,
                                                      bytesOrder, false);
            this.variablesList.Add(mvref);
            addr += 2;

            this.variablesList.Add(new ModBusVariableUInt16("Server.Port", addr, ModBusMemSegment.InputRegisters,
                                                      false, false));
            addr += 1;
            // This second increment leaves register 0x4183 without a variable, so Level DIN sits
            // at 0x4184. Removing it would move Level DIN onto 0x4183.
            addr += 1;

            this.variablesList.Add(new ModBusVariableUInt16("Level DIN", addr, ModBusMemSegment.InputRegisters,
                                                       false, false));
            addr += 1;

            numEnd = this.variablesList.Count;
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Настройки подключения");

            //адреса журналов
            addr = 0x7000;

            // Journal status lives in holding registers from 0x7000, and numBeg is taken straight
            // from Count because addressing restarts here. The group spans 3×2 + 2×7 = 20
            // registers, the same count and field order that ReadSummaryJournalInfo reads and
            // decodes.
            numBeg = this.variablesList.Count;
            this.variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.BeginAdr", addr,
                ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
            addr += 2;
            this.variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.EndAdr", addr,
                 ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
            addr += 2;
            this.variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.Cnt", addr,
                 ModBusMemSegment.HoldingRegisters, bytesOrder, false, false));
            addr += 2;
            this.variablesList.Add(new ModBusVariableDateAKO_00("ArhiveOfEvents.BeginTDT",
                addr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, false));
            addr += 7;
            this.variablesList.Add(new ModBusVariableDateAKO_00("ArhiveOfEvents.EndTDT",
                addr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, false));
            addr += 7;
            numEnd = this.variablesList.Count;
            base.MakeNewGroupAndAddToBuf(numBeg, numEnd, cp.GetNextColor(), "Состояние архива событий");
        }

        /// <summary>
        /// Decodes seven registers starting at offset as second, minute, hour, an unused slot, day,
        /// month and year minus 2000; the value at offset + 3 is never read. If the values do not
        /// form a valid date (for instance a month or day of 0), or if an index runs past the
        /// buffer, the exception is caught. The raw values are then shown in a modal message box
        /// and DateTime.MinValue is returned. Callers never see an exception, but the calling
        /// thread waits until the box is closed.
        /// </summary>
        private static System.DateTime GetDateTimeFrom_TDateTime(ushort[] regsBuf, int offset)
        {
            //TDateTime
            DateTime temp = DateTime.MinValue;
            try
            {
                temp = new DateTime(regsBuf[offset + 6] + 2000,
                                  regsBuf[offset + 5], regsBuf[offset + 4],
                                  regsBuf[offset + 2], regsBuf[offset + 1], regsBuf[offset + 0]);
            }
            catch
            {
                String msg = "Year = {0}; Month = {1}; Day = {2}; Hour = {3}; Minute = {4}; Second = {5}";
                System.Windows.Forms.MessageBox.Show(String.Format(msg,
                                    regsBuf[offset + 6] + 2000, regsBuf[offset + 5], regsBuf[offset + 4],
                                   regsBuf[offset + 2], regsBuf[offset + 1],regsBuf[offset + 0]));
            }
            return temp;
        }

        /// <summary>
        /// Rebuilds a float from four bytes at offset. The bytes at offset + 2 and + 3 become Byte0
        /// and Byte1, and those at offset + 0 and + 1 become Byte2 and Byte3, so the second byte
        /// pair comes first in the block before Float0 is read.
        /// </summary>
        private static float GetFloatFromBuf(byte[] buf, int offset)
        {
            Convert8BytesBlock buff = new Convert8BytesBlock();
            buff.Byte0 = buf[offset + 2];
            buff.Byte1 = buf[offset + 3];
            buff.Byte2 = buf[offset + 0];
            buff.Byte3 = buf[offset + 1];
            return buff.Float0;
        }

        /// <summary>
        /// Writes the given time as seven registers in the layout GetDateTimeFrom_TDateTime reads
        /// back, with 0xFFFF in the unused fourth slot. It returns null when WriteRegVariables
        /// succeeds and the error text otherwise. The year is stored minus 2000 and cast to ushort
        /// without a range check, so a year below 2000 wraps: 1999 becomes 0xFFFF.
        /// </summary>
        internal static String SetCurTimeToDevice(ModBusMasterDevice mdevref, DateTime time, ushort begAddr)
        {
            String               str = null;
            ushort[]             buf = new ushort[]{
                                            (ushort)(time.Second),
                                            (ushort)(time.Minute),
                                            (ushort)(time.Hour),
                                            0xFFFF,
                                            (ushort)(time.Day),
                                            (ushort)(time.Month),
                                            (ushort)(time.Year - 2000)
                                         };
            ModBusError err;

            if (!mdevref.WriteRegVariables(0, begAddr, (ushort)(buf.Length), buf, out err))
                str = err.ToString();
            return str;
        }

        /// <summary>
        /// Writes a search time in the same seven-register layout, but with 0xFFFF in the second,
        /// minute and unused slots, so only hour, day, month and year carry values. Because of the
        /// check order, a false result replaces any error text with "НЕТ ОТВЕТА". An error reported
        /// alongside a true result keeps its text, and null means both checks passed.
        /// </summary>
        internal static String SetTimeOfSearchRecord(ModBusMasterDevice mdevref, DateTime time, ushort begAddr)
        {
            String               str = null;
            ushort[]             buf = new ushort[]{
                                            0xFFFF,
                                            0xFFFF,
                                            (ushort)(time.Hour),
                                            0xFFFF,
                                            (ushort)(time.Day),
                                            (ushort)(time.Month),
                                            (ushort)(time.Year - 2000)
                                         };
            ModBusError       err;
            bool              res;

            res = mdevref.WriteRegVariables(0, begAddr, (ushort)(buf.Length), buf, out err);
            if (err != ModBusError.None)
                str = err.ToString();
            if (!res)
                str = "НЕТ ОТВЕТА";
            return str;
        }

        /// <summary>
        /// Splits the 32-bit number into two registers using the class word order and writes them
        /// at begAddr. The return value follows the same rules as SetTimeOfSearchRecord.
        /// </summary>
        internal static String SetNumberOfEventRecord(ModBusMasterDevice mdevref, UInt32 number, ushort begAddr)
        {
            String               str = null;
            ushort[]             buf = new ushort[2];

            Convert8BytesBlock blkDescr = new Convert8BytesBlock();

            blkDescr.DWord0 = number;
            blkDescr.CopyDataToTwoModbusRegs(buf, 0, bytesOrder);

            ModBusError err;
            bool res = mdevref.WriteRegVariables(0, begAddr, (ushort)(buf.Length),
                                                  buf, out err);
            if (err != ModBusError.None)
                str = err.ToString();
            if (!res)
                str = "НЕТ ОТВЕТА";
            return str;
        }

        /// <summary>
        /// Holds one decoded archive record, whose fields fill the 110 registers ReadSingleRecord
        /// reads: 3 for Adr, 3×7 for the dates, 2×12×2 for the float arrays, 4 counters, 33 timeNS
        /// words and 1 CRC word.
        /// </summary>
        internal class ArchiveSingleRecord //стрчка данных по какому-то времени
        {
            public UInt32 Adr;
            public DateTime TimeWork; //Время работы прибора в начале записи архива.
            public DateTime RecordDate; //Дата время записи архива.
            public DateTime TimeUnwork; //Время работы прибора в конце записи архива.
            public Single[] Ain = new Single[12];
            public Single[] SumAin = new Single[12];
            public ushort cnt_has;
            public ushort cnt_NS;
            public ushort dTimeArchive;
            public ushort lengthRecArchive;
            public ushort[] timeNS = new ushort[33];
            public ushort CRC16;
        }

        /// <summary>
        /// Holds one decoded journal event, which ReadSingleJournalRecord fills from an 18-register
        /// block.
        /// </summary>
        internal class EventSingleRecord
        {
            public DateTime EventTS;
            public UInt32 EventNumber;
            public UInt16 EventID;
            public UInt16 ParamID;
            public UInt16 BytesCount;
            public String Data;
            public UInt16 Access;
            public UInt16 CRC16;
        }

        /// <summary>
        /// Holds the decoded contents of the 20-register journal status block declared at 0x7000 in
        /// the constructor.
        /// </summary>
        internal class SummaryJEventsInfo
        {
            public UInt32 BeginAddress;
            public UInt32 EndAddress;
            public UInt32 EventsQuantity;
            public DateTime BeginTDT;
            public DateTime EndTDT;
        }

        /// <summary>
        /// Reads 110 registers at begAddr in one request and decodes them in field order. On a
        /// failed read it returns null with errorStr set from the error; on success errorStr stays
        /// null. Invalid date fields do not fail the call: they come back as DateTime.MinValue
        /// after a message box.
        /// </summary>
        internal static ArchiveSingleRecord ReadSingleRecord(ModBusMasterDevice mdevref,
                                                             out String errorStr, ushort begAddr)
        {
            ArchiveSingleRecord arch = null;
            errorStr = null;
            ushort[] buf = new ushort[110];
            ModBusError err;
            Int32 errorsCount = 0;

            if (!mdevref.ReadRegVariables(0,
                                   false, begAddr, 110, out err, buf))
            {
                errorStr = err.ToString();
                errorsCount++;
            }

            if (errorsCount == 0)
            {
                arch = new ArchiveSingleRecord();
                Int32 offset = 0;

                // The address is assembled from three registers, each contributing one byte, so
                // registers 0x01, 0x23 and 0x45 give 0x012345. The parts are added, not masked, so
                // a register value above 0xFF would spill into the next higher byte.
                arch.Adr = ((UInt32)buf[offset + 0] << 16) + (UInt32)(buf[offset + 1] << 8) + buf[offset + 2];
                offset += 3;
                arch.TimeWork = GetDateTimeFrom_TDateTime(buf, offset);
                offset += 7;
                arch.RecordDate = GetDateTimeFrom_TDateTime(buf, offset);
                offset += 7;
                arch.TimeUnwork = GetDateTimeFrom_TDateTime(buf, offset);
                offset += 7;
                // A single conversion block is reused for all 24 floats, and each Float0 is read
                // right after its two registers are loaded.
                Convert8BytesBlock tempBlk = new Convert8BytesBlock();
                for (Int32 i = 0; i < 12; i++)
                {
                    tempBlk.LoadDataFromTwoModbusRegs(buf, offset, bytesOrder);
                    arch.Ain[i] = tempBlk.Float0;
                    offset += 2;
                }
                for (Int32 i = 0; i < 12; i++)
                {
                    tempBlk.LoadDataFromTwoModbusRegs(buf, offset, bytesOrder);
                    arch.SumAin[i] = tempBlk.Float0;
                    offset += 2;
                }

                // After 3 + 21 + 48 = 72 registers, the four counters occupy indices 72 to 75,
                // timeNS fills 76 to 108, and CRC16 takes the last index, 109.
                arch.cnt_has = buf[offset];
                offset++;
                arch.cnt_NS = buf[offset];
                offset++;
                arch.dTimeArchive = buf[offset];
                offset++;
                arch.lengthRecArchive = buf[offset];
                offset++;
                for (Int32 i = 0; i < 33; i++)
                {
                    arch.timeNS[i] = buf[offset];
                    offset++;
                }
                arch.CRC16 = buf[offset];
            }

            return arch;
        }

        /// <summary>
        /// Reads one 18-register journal record: a seven-register timestamp, three ID and count
        /// words, six data registers, an access word and a CRC word. Failure handling matches
        /// ReadSingleRecord: null result and errorStr set.
        /// </summary>
        internal static EventSingleRecord ReadSingleJournalRecord(
                                          ModBusMasterDevice mdevref,
                                          out String errorStr, ushort begAddr)
        {
            EventSingleRecord jEventRcd = null;
            errorStr = null;
            ushort[] buf = new ushort[18];
            ModBusError err;
            Int32 errorsCount = 0;

            if (!mdevref.ReadRegVariables(0,
                                   false, begAddr, 18, out err, buf))
            {
                errorStr = err.ToString();
                errorsCount++;
            }

            if (errorsCount == 0)
            {
                jEventRcd = new EventSingleRecord();
                Int32 offset = 0;

                jEventRcd.EventTS = GetDateTimeFrom_TDateTime(buf, offset);
                offset += 7;
                jEventRcd.EventID = buf[offset++];
                jEventRcd.ParamID = buf[offset++];
                jEventRcd.BytesCount = buf[offset++];
                byte[] tempDataArr = new byte[12];
                // Each data register is split low byte first. The first line reads buf[offset]
                // without advancing, and the second advances it, so both bytes come from the same
                // register; register 0x1234 yields bytes 0x34 then 0x12.
                for (Int32 i = 0; i < 6; i++)
                {
                    tempDataArr[2 * i] = (byte)(buf[offset] & 0xFF);
                    tempDataArr[2 * i + 1] = (byte)(buf[offset++] >> 8);
                }
                // BitConverter.ToString renders all twelve bytes as hyphen-separated hex pairs
                // such as "34-12-…", whatever BytesCount holds.
                jEventRcd.Data = BitConverter.ToString(tempDataArr);
                jEventRcd.Access = buf[offset++];
                jEventRcd.CRC16 = buf[offset];
            }

            return jEventRcd;
        }


        /// <summary>
        /// Reads the 20-register journal status block and decodes three 32-bit values in the class
        /// word order, followed by two seven-register dates. Unlike the other two readers, it
        /// passes true as the second argument of ReadRegVariables. It returns null with errorStr
        /// set when the read fails.
        /// </summary>
        internal static SummaryJEventsInfo ReadSummaryJournalInfo(
                                       ModBusMasterDevice mdevref,
                                       out String errorStr, ushort begAddr)
        {
            SummaryJEventsInfo jSummInfo = null;
            errorStr = null;
            ushort[] buf = new ushort[20];
            ModBusError err;
            Int32 errorsCount = 0;

            if (!mdevref.ReadRegVariables(0,
                                  true, begAddr, 20, out err, buf))
            {
                errorStr = err.ToString();
                errorsCount++;
            }

            if (errorsCount == 0)
            {
                jSummInfo = new SummaryJEventsInfo();
                Int32 offset = 0;
                Convert8BytesBlock dwordBlk = new Convert8BytesBlock();

                dwordBlk.LoadDataFromTwoModbusRegs(buf, offset, bytesOrder);
                jSummInfo.BeginAddress = dwordBlk.DWord0;
                offset += 2;

                dwordBlk.LoadDataFromTwoModbusRegs(buf, offset, bytesOrder);
                jSummInfo.EndAddress = dwordBlk.DWord0;
                offset += 2;

                dwordBlk.LoadDataFromTwoModbusRegs(buf, offset, bytesOrder);
                jSummInfo.EventsQuantity = dwordBlk.DWord0;
                offset += 2;

                // The two dates start at index 6, after the three two-register values.
                jSummInfo.BeginTDT = GetDateTimeFrom_TDateTime(buf, offset);
                offset += 7;
                jSummInfo.EndTDT = GetDateTimeFrom_TDateTime(buf, offset);
            }

            return jSummInfo;
        }
    }
}
