/*
 * Describes a flow meter as a Modbus slave. The constructor maps its input-register readings and
 * holding-register settings to typed variables in two colored groups. Static helpers let a master
 * device write an archive search time and read back and decode one archive record. The shared
 * bytesOrder value assembles every two-register value here, both in the variables and in the
 * archive decoding. GetDateTimeFrom_TDateTime reads the same seven-register time layout that
 * SetTimeOfSearchRecord writes.
 */
using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    [Serializable]
    class GFG_A_01_VRG : ModBusSlaveDevice
    {
        /// <summary>
        /// Word order for all 32-bit floats and integers, used by the variables below and by
        /// ReadSingleRecord; changing it changes how both the live values and the archive records
        /// are assembled.
        /// </summary>
        internal static ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412;

        /// <summary>
        /// Builds the register map by walking begAddr upward. A float or 32-bit integer takes 2
        /// registers, a 16-bit integer takes 1 and the date takes 7. The walk must match the
        /// device's fixed addresses exactly, so each gap is skipped explicitly instead of being
        /// left out.
        /// </summary>
        public GFG_A_01_VRG()
            : base(1, "Расходомер GFG-A", 50, 1000, 1)
        {
            ColorPicker CP = new ColorPicker();
            bool isMicrochip = false;
            int grpIndexBeg, grpIndexEnd;

            //Мгновенные значения

            ushort begAddr = 0x5000;
            // The list count before and after each block gives the index range of the variables
            // that MakeNewGroupAndAddToBuf puts into one group.
            grpIndexBeg = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Расход приведенный к стандартным условиям", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Температура газа", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Абсолютное давление газа", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            // Skips one unmapped two-register value, so the working flow lands at 0x5008 rather
            // than 0x5006.
            begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Рабочий расход газа", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжатия", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            // Three two-register skips leave 0x500E–0x5013 unmapped, so the fault word lands at
            // 0x5014 and the warning word at 0x5016.
            begAddr += 2;
            begAddr += 2;
            begAddr += 2;

            ModBusVariableUInt32 tempVarUInt32;
            tempVarUInt32 = new ModBusVariableUInt32("32-битное слово НС", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, false, false);
            // Bit-flag words are shown in hex so individual bits can be read off.
            tempVarUInt32.ShowHex = true;
            variablesList.Add(tempVarUInt32); begAddr += 2;

            tempVarUInt32 = new ModBusVariableUInt32("32-битное слово предупреждений", begAddr, ModBusMemSegment.InputRegisters, bytesOrder, false, false);
            tempVarUInt32.ShowHex = true;
            variablesList.Add(tempVarUInt32); begAddr += 2;

            grpIndexEnd = variablesList.Count;
            // Each group takes the next color from the same picker, so the two groups get
            // different colors in turn.
            MakeNewGroupAndAddToBuf(grpIndexBeg, grpIndexEnd, CP.GetNextColor(), "Мгновенные значения");

            //Настроечные коэф.
            begAddr = 0x4000;
            // Settings start over at 0x4000 in holding registers, so they are writable, unlike the
            // input-register readings above.
            grpIndexBeg = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Минимальное давление, МПа", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Максимальное давление, МПа", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Барометрическое давление, мм.рт.ст.", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжимаемости", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Договорное давление, МПа", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Минимальный расход, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Максимальный расход, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Порог отсечки по расходу, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Договорной расход, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Договорной минимальный расход, м³/ч", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Договорная температура, °С", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            // Two skipped values (0x4016 and 0x4018) put the nitrogen content at 0x401A.
            begAddr += 2;
            begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Содержание азота, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Содержание CO2, %", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Плотность газа, кг/м³", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            // Skips 0x4020, so the temperature limits sit at 0x4022 and 0x4024.
            begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Минимальная температура, °С", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            variablesList.Add(new ModBusVariableFloat32("Максимальная температура, °С", begAddr, ModBusMemSegment.HoldingRegisters, bytesOrder, isMicrochip, false)); begAddr += 2;
            // Two single-register steps move from 0x4026 to 0x4028. The 16-bit settings then take
            // one register each, 0x4028 to 0x402C, and need no word order.
            begAddr++;
            begAddr++;

            variablesList.Add(new ModBusVariableUInt16("Начало суток (час)", begAddr, ModBusMemSegment.HoldingRegisters, false, false)); begAddr++;
            variablesList.Add(new ModBusVariableUInt16("Расчётные сутки", begAddr, ModBusMemSegment.HoldingRegisters, false, false)); begAddr++;
            variablesList.Add(new ModBusVariableUInt16("Расход по НС", begAddr, ModBusMemSegment.HoldingRegisters, false, false)); begAddr++;
            variablesList.Add(new ModBusVariableUInt16("Номер диапазона", begAddr, ModBusMemSegment.HoldingRegisters, false, false)); begAddr++;
            variablesList.Add(new ModBusVariableUInt16("Расчёт Ксж", begAddr, ModBusMemSegment.HoldingRegisters, false, false)); begAddr++;

            // The device clock takes seven registers, 0x402D to 0x4033.
            variablesList.Add(new ModBusVariableDateAKO_00("Время по прибору", begAddr, ModBusMemSegment.HoldingRegisters, ModBusDateTimeViewMode.DateAndTime, false)); begAddr += 7;

            grpIndexEnd = variablesList.Count;
            MakeNewGroupAndAddToBuf(grpIndexBeg, grpIndexEnd, CP.GetNextColor(), "Настроечные коэф.");
        }

        /// <summary>
        /// Decodes seven registers starting at offset as second, minute, hour, one skipped
        /// register, day, month, and year offset from 2000.
        /// </summary>
        private static DateTime GetDateTimeFrom_TDateTime(ushort[] regsBuf, int offset)
        {
            // Out-of-range fields make the DateTime constructor throw; the exception is swallowed
            // and MinValue is returned, so a bad timestamp never fails the caller.
            DateTime rezult = DateTime.MinValue;
            try
            {
                rezult = new DateTime(regsBuf[offset + 6] + 2000, regsBuf[offset + 5], regsBuf[offset + 4], regsBuf[offset + 2], regsBuf[offset + 1], regsBuf[offset + 0]);
            }
            catch { }

            return rezult;
        }

        /// <summary>
        /// Assembles a 32-bit float from four raw bytes, putting the second 16-bit pair first. For
        /// example, bytes b0 b1 b2 b3 are loaded as b2 b3 b0 b1.
        /// </summary>
        private static float GetFloatFromBuf(byte[] buf, int offset)
        {
            Convert8BytesBlock temp = new Convert8BytesBlock();

            temp.Byte0 = buf[offset + 2];
            temp.Byte1 = buf[offset + 3];
            temp.Byte2 = buf[offset + 0];
            temp.Byte3 = buf[offset + 1];

            return temp.Float0;
        }

        /// <summary>
        /// Same idea for an 8-byte double: the four 16-bit pairs are taken in reverse order, each
        /// keeping its own byte order.
        /// </summary>
        private static double GetDoubleFromBuf(byte[] buf, int offset)
        {
            Convert8BytesBlock temp = new Convert8BytesBlock();

            temp.Byte0 = buf[offset + 6];
            temp.Byte1 = buf[offset + 7];
            temp.Byte2 = buf[offset + 4];
            temp.Byte3 = buf[offset + 5];
            temp.Byte4 = buf[offset + 2];
            temp.Byte5 = buf[offset + 3];
            temp.Byte6 = buf[offset + 0];
            temp.Byte7 = buf[offset + 1];

            return temp.Double0;
        }

        /// <summary>
        /// Writes the search time into seven registers at begAddr, in the layout
        /// GetDateTimeFrom_TDateTime reads. It returns null on success or the Modbus error text on
        /// failure.
        /// </summary>
        internal static string SetTimeOfSearchRecord(ModBusMasterDevice mdevref, DateTime time, ushort begAddr)
        {
            string s = null;
            // Seconds, minutes and the skipped fourth register are written as 0, so only date and
            // hour select the record. The year is sent as an offset from 2000.
            ushort[] buf = { 0, 0, (ushort)time.Hour, 0, (ushort)time.Day, (ushort)time.Month, (ushort)(time.Year - 2000) };
            ModBusError mbErr = new ModBusError();

            if (!mdevref.WriteRegVariables(0, begAddr, (ushort)buf.Length, buf, out mbErr))
                s = mbErr.ToString();

            return s;
        }

        /// <summary>
        /// Reads one archive record of 115 registers from begAddr and decodes it field by field. It
        /// returns null with errorStr set if the read fails, otherwise a filled record with
        /// errorStr null.
        /// </summary>
        internal static GFGA_ArchiveSingleRecord ReadSingleRecord(ModBusMasterDevice mdevref, out string errorStr, ushort begAddr)
        {
            GFGA_ArchiveSingleRecord rezult = null;
            errorStr = null;

            // The layout adds up exactly: 3 address + 2 + 2 times + 7 date + 28 for fourteen
            // floats + 2 fault code + 4 counters + 66 for 33 times + 1 CRC = 115.
            ushort[] regsBuf = new ushort[115];

            ModBusError mbErr = new ModBusError();

            if (!mdevref.ReadRegVariables(0, false, begAddr, (ushort)regsBuf.Length, out mbErr, regsBuf))
            {
                rezult = null;
                errorStr = mbErr.ToString();
            }
            else
            {
                Convert8BytesBlock convert = new Convert8BytesBlock();
                rezult = new GFGA_ArchiveSingleRecord();

                int offset = 0;

                // The record address is built from the first three registers, shifting the first
                // by 16 and the second by 8 before combining them.
                rezult.Adr = (uint)regsBuf[offset] << 16 | (uint)regsBuf[offset + 1] << 8 | regsBuf[offset + 2];
                offset += 3;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.TimeWork = convert.DWord0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.TimeUnwork = convert.DWord0;
                offset += 2;

                // An invalid date in the record comes back as DateTime.MinValue instead of failing
                // the read.
                rezult.RecordDate = GetDateTimeFrom_TDateTime(regsBuf, offset);
                offset += 7;

                // Fourteen consecutive floats follow, offsets 14 to 41, each decoded with the same
                // word order as the live variables.
                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Vr = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Vn = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Vvost_r = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Vvost_n = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Vsum_r = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Vsum_n = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Qr_sr = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Qn_sr = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Tsr = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Psr = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.SumT = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.SumP = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Ksg = convert.Float0;
                offset += 2;

                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Kper = convert.Float0;
                offset += 2;

                // The fault code is a 32-bit value at offsets 42–43.
                convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rezult.Kod_NS = convert.DWord0;
                offset += 2;

                // Four single-register values occupy offsets 44 to 47.
                rezult.cnt_has = regsBuf[offset];
                offset++;

                rezult.cnt_NS = regsBuf[offset];
                offset++;

                rezult.dTimeArchive = regsBuf[offset];
                offset++;

                rezult.lengthRecArchive = regsBuf[offset];
                offset++;

                // Thirty-three 32-bit values fill offsets 48 to 113.
                rezult.timeNS = new uint[33];
                for (int i = 0; i < 33; i++)
                {
                    convert.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                    rezult.timeNS[i] = convert.DWord0;
                    offset += 2;
                }

                // The last register, offset 114, is stored as read into CRC16.
                rezult.CRC16 = regsBuf[offset];
            }

            return rezult;
        }
    }

}
