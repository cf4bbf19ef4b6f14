/*
 * Declares the GFG-A flowmeter's Modbus register map, and writes and reads its archive records.
 * The constructor lays out three groups: instantaneous input registers from 0x5000,
 * holding-register settings from 0x4000 and event-archive state from 0x7000. One address counter
 * steps forward by each variable's register width. The static helpers share bytesOrder with the
 * map: SetTimeOfSearchRecord writes a seven-register time block at a given address, and
 * ReadSingleRecord reads 75 registers through the same ModBusMasterDevice and unpacks them field
 * by field into a GFGA_ArchiveSingleRecord. GetFloatFromBuf and GetDoubleFromBuf rebuild values
 * from raw bytes with the 16-bit words reordered.
 */
using System;
using System.Windows.Forms;

using CALRATOR.ModBusAPI;
using System.IO.Ports;

namespace CALRATOR.ModBus.SPISC
{
    [System.Serializable]
    class GFG_A_03_VRG : ModBusSlaveDevice
    {
        public GFG_A_03_VRG() : 
            base(1, "Расходомер GFG-A", 50, 1000, 1) {
            // RegFAddress is the running register address. After each Add it steps by the
            // variable's width: 1 for UInt16, 2 for Float32 and UInt32, 7 for DateAKO_00 and 10
            // for TelefonAKO_00.
            ushort RegFAddress;
            ModBusVariable mbv;

            int StartK;
            int finishK;

            // Both flags stay false for every variable this constructor creates.
            bool isMicrochip = false;
            bool isBCD = false;

            // One picker serves all three groups, so each group takes the next color in the order
            // the groups are made.
            ColorPicker cp = new ColorPicker();

            //** Первая группа            
            StartK = variablesList.Count;

            // Ten floats fill 0x5000–0x5013, so the status word lands at 0x5014, the warnings word
            // at 0x5016, and the two time counters at 0x5018 and 0x501A.
            RegFAddress = 0x5000; // Мгновенные значения        

            variablesList.Add(new ModBusVariableFloat32("Расход приведенный к стандартным условиям", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура газа", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Частота", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Избыточное давление газа", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Перепад на фильтре", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Перепад на САГ", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableFloat32("Ошибка в % между расходом по F и по dPd", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false));
            RegFAddress += 2;
            mbv = new ModBusVariableUInt32("32-битное слово НС", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, false);
            mbv.ShowHex = true;
            variablesList.Add(mbv);
            RegFAddress += 2;
            mbv = new ModBusVariableUInt32("32-битное слово предупреждений", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, false);
            mbv.ShowHex = true;
            variablesList.Add(mbv);
            RegFAddress += 2;
            // finishK is taken here, before the two time counters are added, so the span passed
            // for this group covers the first 12 entries and the counters lie beyond it; the next
            // group's StartK begins after them.
            finishK = variablesList.Count;
            variablesList.Add(new ModBusVariableUInt32("Время работы, сек", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, false));
            RegFAddress += 2;
            variablesList.Add(new ModBusVariableUInt32("Время простоя, сек", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, false));
            RegFAddress += 2;

            MakeNewGroupAndAddToBuf(StartK, finishK, cp.GetNextColor(), "Мгновенные значения");


            //** Вторая группа            
            StartK = variablesList.Count;

            // The eight UInt16 settings take 0x4000–0x4007, driveReg takes 0x4008–0x4009, and
            // PASS_MODBUS takes ten registers from 0x400A.
            RegFAddress = 0x4000; // Настроечные коэф.

            variablesList.Add(new ModBusVariableUInt16("Начало суток (час)", RegFAddress, ModBusMemSegment.HoldingRegisters, isBCD, false));
            RegFAddress++;
            variablesList.Add(new ModBusVariableUInt16("Расчётные сутки", RegFAddress, ModBusMemSegment.HoldingRegisters, isBCD, false));
            RegFAddress++;
            variablesList.Add(new ModBusVariableUInt16("dTimeArhive", RegFAddress, ModBusMemSegment.HoldingRegisters, isBCD, false));
            RegFAddress++;
            variablesList.Add(new ModBusVariableUInt16("lengthRecArhive", RegFAddress, ModBusMemSegment.HoldingRegisters, isBCD, false));
            RegFAddress++;
            variablesList.Add(new ModBusVariableUInt16("CountArhieve", RegFAddress, ModBusMemSegment.HoldingRegisters, isBCD, false));
            RegFAddress++;
            variablesList.Add(new ModBusVariableUInt16("Log_N", RegFAddress, ModBusMemSegment.HoldingRegisters, isBCD, false));
            RegFAddress++;
            variablesList.Add(new ModBusVariableUInt16("PP_ID", RegFAddress, ModBusMemSegment.HoldingRegisters, isBCD, false));
            RegFAddress++;
            variablesList.Add(new ModBusVariableUInt16("TimeLCDEnabled", RegFAddress, ModBusMemSegment.HoldingRegisters, isBCD, false));
            RegFAddress++;
            mbv = new ModBusVariableUInt32("driveReg", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isBCD, false);
            mbv.ShowHex = true;
            variablesList.Add(mbv);
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableTelefonAKO_00("PASS_MODBUS", RegFAddress, ModBusMemSegment.HoldingRegisters, false));
            RegFAddress += 10;
            // This seven-register clock block starts at 0x4014; the archive number follows at
            // 0x401B, ArhDateHas at 0x401C and the event number at 0x4023.
            variablesList.Add(new ModBusVariableDateAKO_00("Время по прибору", RegFAddress, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, false));
            RegFAddress += 7;
            variablesList.Add(new ModBusVariableUInt16("Номер архива", RegFAddress, ModBusMemSegment.HoldingRegisters, false, false));
            RegFAddress++;
            variablesList.Add(new ModBusVariableDateAKO_00("ArhDateHas", RegFAddress, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, false));
            RegFAddress += 7;
            variablesList.Add(new ModBusVariableUInt32("Номер события", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isBCD, false));
            RegFAddress+=2;
            // The twenty Float32 settings run from 0x4025 and end with X2 at 0x404B.
            variablesList.Add(new ModBusVariableFloat32("Минимальное давление, МПа", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Максимальное давление, МПа", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Барометрическое давление, мм.рт.ст.", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжимаемости", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Договорное давление, МПа", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Минимальный расход, м³/ч", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Максимальный расход, м³/ч", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Порог отсечки по расходу, м³/ч", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Договорной расход, м³/ч", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Договорной минимальный расход, м³/ч", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Договорной расход (фильтр), м³/ч", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Договорная температура, °С", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Содержание азота, %", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Содержание CO2, %", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Плотность газа, кг/м³", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Диаметр трубы (внутр.), мм", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Минимальная температура, °С", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("Максимальная температура, °С", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("X1", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableFloat32("X2", RegFAddress, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false));
            RegFAddress+=2;
            
            // This group holds 34 entries: 14 from the registers before the floats plus 20 floats.
            finishK = variablesList.Count;
            MakeNewGroupAndAddToBuf(StartK, finishK, cp.GetNextColor(), "Настроечные коэф.");



            //** Третья группа            
            StartK = variablesList.Count;

            // Three UInt32 counters at 0x7000, 0x7002 and 0x7004 come before two seven-register
            // dates at 0x7006 and 0x700D, so the group has 5 entries.
            RegFAddress = 0x7000; // Состояние архива событий

            variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.BeginAdr", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.EndAdr", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableUInt32("ArhiveOfEvents.Cnt", RegFAddress, ModBusMemSegment.InputRegisters, bytesOrder, isBCD, false));
            RegFAddress+=2;
            variablesList.Add(new ModBusVariableDateAKO_00("ArhiveOfEvents.BeginTDT", RegFAddress, ModBusMemSegment.InputRegisters, ModBusDateTimeViewMode.DateAndTime, false));
            RegFAddress += 7;
            variablesList.Add(new ModBusVariableDateAKO_00("ArhiveOfEvents.EndTDT", RegFAddress, ModBusMemSegment.InputRegisters, ModBusDateTimeViewMode.DateAndTime, false));
            RegFAddress += 7;
            
            finishK = variablesList.Count;
            MakeNewGroupAndAddToBuf(StartK, finishK, cp.GetNextColor(), "Состояние архива событий");


        }

        /// <summary>
        /// This is a static field shared by the constructor's multi-register variables and by
        /// ReadSingleRecord's decoding, so a change to it affects every instance created afterwards
        /// and every later parse.
        /// </summary>
        internal static ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412;

        /// <summary>
        /// Reads the seven-register time block: seconds, minutes and hour sit at offsets 0–2, and
        /// day, month and year-since-2000 at 4–6; register 3 is not read. Any combination DateTime
        /// rejects, such as month 0, throws inside the try, and the method returns
        /// DateTime.MinValue.
        /// </summary>
        private static DateTime GetDateTimeFrom_TDateTime(ushort[] regsBuf, int offset)
        {
            DateTime returnDT = DateTime.MinValue;
            try
            {
                returnDT = new DateTime(regsBuf[offset + 6] + 2000, regsBuf[offset + 5], regsBuf[offset + 4],
                    regsBuf[offset + 2], regsBuf[offset + 1], regsBuf[offset]);
            }
            catch { }
            return returnDT;
        }

        /// <summary>
        /// Takes the four bytes A B C D at offset and loads them as C D A B, so the two 16-bit
        /// halves swap places while the byte order inside each half stays the same.
        /// </summary>
        private static float GetFloatFromBuf(byte[] buf, int offset)
        {
            Convert8BytesBlock cb = new Convert8BytesBlock();
            cb.Byte0 = buf[offset + 2];
            cb.Byte1 = buf[offset + 3];
            cb.Byte2 = buf[offset];
            cb.Byte3 = buf[offset + 1];
            return cb.Float0;
        }

        /// <summary>
        /// Applies the same word swap over eight bytes: A B C D E F G H loads as G H E F C D A B,
        /// which reverses the four 16-bit words.
        /// </summary>
        private static double GetDoubleFromBuf(byte[] buf, int offset)
        {
            Convert8BytesBlock cb = new Convert8BytesBlock();
            cb.Byte0 = buf[offset + 6];
            cb.Byte1 = buf[offset + 7];
            cb.Byte2 = buf[offset + 4];
            cb.Byte3 = buf[offset + 5];
            cb.Byte4 = buf[offset + 2];
            cb.Byte5 = buf[offset + 3];
            cb.Byte6 = buf[offset];
            cb.Byte7 = buf[offset + 1];
            return cb.Double0;
        }

        /// <summary>
        /// Builds a time block in the layout GetDateTimeFrom_TDateTime reads. Seconds, minutes and
        /// register 3 are zero, so only the hour, day, month and year of time reach the device.
        /// Returns null on success or the ModBusError text on failure.
        /// </summary>
        internal static string SetTimeOfSearchRecord(ModBusMasterDevice mdevref, DateTime time, ushort begAddr)
        {
            string sWhy = null;

            ushort[] regsbuf =
            {
                0,
                0,
                (ushort)time.Hour,
                0,
                (ushort)time.Day,
                (ushort)time.Month,
                (ushort)(time.Year - 2000),
            };

            ModBusError err;

            // All seven registers go out in one write starting at begAddr.
            if (!mdevref.WriteRegVariables(0, begAddr, (ushort)regsbuf.Length, regsbuf, out err))
            {
                sWhy = err.ToString();
            }

            return sWhy;
        }

        /// <summary>
        /// Returns null with errorStr set when the read fails; otherwise errorStr stays null and
        /// the record is filled from fixed register offsets.
        /// </summary>
        internal static GFGA_ArchiveSingleRecord ReadSingleRecord(ModBusMasterDevice mdevref, out string errorStr, ushort begAddr)
        {
            GFGA_ArchiveSingleRecord parsRec = null;
            errorStr = null;

            // 75 registers cover the whole record: 3 address, 2+2 time counters, 7 date, 14 floats
            // (28), Kod_NS 2, four single counters, 13 UInt32 (26) and CRC16, i.e.
            // 3+4+7+28+2+4+26+1 = 75.
            ushort[] regsbuf = new ushort[75];

            ModBusError err;
            if (!mdevref.ReadRegVariables(0, false, begAddr, (ushort)regsbuf.Length, out err, regsbuf))
            {
                parsRec = null;
                errorStr = err.ToString();
            }
            else
            {
                Convert8BytesBlock cnvBlock = new Convert8BytesBlock();

                parsRec = new GFGA_ArchiveSingleRecord();

                int offset = 0;

                // Register 0 is shifted by 16 and register 1 by 8 before they are ORed, so 0x0001,
                // 0x0002 and 0x0003 give 0x010203; register values above 0xFF overlap neighbouring
                // bits.
                parsRec.Adr = (((UInt32)(regsbuf[offset + 0])) << 16) | (((UInt32)(regsbuf[offset + 1])) << 8) | regsbuf[offset + 2];            
                offset += 3;

                // cnvBlock is loaded again with bytesOrder before DWord0 or Float0 is taken for
                // each two-register field.
                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.TimeWork = cnvBlock.DWord0;            
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.TimeUnwork = cnvBlock.DWord0;
                offset += 2;

                // The date block occupies offsets 7–13; the 14 floats from Vr to Kper then take
                // offsets 14 through 41.
                parsRec.RecordDate = GetDateTimeFrom_TDateTime(regsbuf, offset);
                offset += 7;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Vr = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Vn = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Vvost_r = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Vvost_n = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Vsum_r = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Vsum_n = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Qr_sr = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Qn_sr = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Tsr = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Psr = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.SumT = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.SumP = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Ksg = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                parsRec.Kper = cnvBlock.Float0;
                offset += 2;

                cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                // Kod_NS takes offsets 42–43; the four single-register fields follow at 44–47.
                parsRec.Kod_NS = cnvBlock.DWord0;
                offset += 2;

                parsRec.cnt_has = regsbuf[offset];
                offset ++;
                parsRec.cnt_NS = regsbuf[offset];
                offset ++;
                parsRec.dTimeArchive = regsbuf[offset];
                offset ++;
                parsRec.lengthRecArchive = regsbuf[offset];
                offset ++;

                // TimeNS[13]
                parsRec.timeNS = new UInt32[13];
                // Thirteen UInt32 values fill offsets 48–73.
                for (int tu = 0; tu < 13; tu ++)
                {
                    cnvBlock.LoadDataFromTwoModbusRegs(regsbuf, offset, bytesOrder);
                    parsRec.timeNS[tu] = cnvBlock.DWord0;

                    offset += 2;
                }

                // offset is 74 here, the last of the 75 registers.
                parsRec.CRC16 = regsbuf[offset];

            }

            return parsRec;

        }
    }
}
