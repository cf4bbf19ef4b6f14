/*
 * Reads single archive and event-journal records from the meter over ModBus and decodes them. It
 * also writes a time block, optionally preceded by an archive number, to a holding-register
 * address the caller chooses. Each device read or write is tried twice, and only the second
 * failure is reported: as the returned string, or as errorStr alongside a null record. Raw
 * register blocks are decoded by fixed offsets. The shared 7-register date layout goes through
 * GetDateTimeFrom_TDateTime, multi-register numbers go through Convert8BytesBlock with the
 * class-wide bytesOrder, and plain fields are copied one register each into ArchiveSingleRecord or
 * EventSingleRecord.
 */
using System;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    partial class Device_TFG2S_VRG_01
    {
        /// <summary>
        /// Decodes the 7-register date block at offset in this order: seconds, minutes, hours, an
        /// unused register, day, month, and the year counted from 2000. Out-of-range parts such as
        /// a zero day or a month of 13 make the DateTime constructor throw, and so does a buffer
        /// shorter than offset+7. Any such exception is swallowed and DateTime.MinValue is
        /// returned, so callers must read MinValue as "no valid date".
        /// </summary>
        private static DateTime GetDateTimeFrom_TDateTime(UInt16[] regsBuf, int offset)
        {
            DateTime tm = DateTime.MinValue;
            try
            {
                tm = new DateTime(regsBuf[offset + 6] + 2000,regsBuf[offset + 5], regsBuf[offset + 4],
                    regsBuf[offset + 2], regsBuf[offset + 1], regsBuf[offset]);
            }
            catch { }
            return tm;
        }

        /// <summary>
        /// Register word order shared by the whole class. The archive reader below and every
        /// multi-register variable built in the constructor pass it, so changing it changes how all
        /// of them decode.
        /// </summary>
        internal static ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412;

        /// <summary>
        /// Rebuilds a float from four bytes. The second register's pair (offset+2, +3) goes into
        /// Byte0/Byte1 and the first register's pair goes into Byte2/Byte3, then Float0 is read.
        /// Bytes keep their buffer order inside each pair, and offset+3 must lie inside buf.
        /// </summary>
        private static float GetFloatFromBuf(byte[] buf, int offset)
        {
            Convert8BytesBlock cb = new Convert8BytesBlock();
            cb.Byte0 = buf[offset + 2];
            cb.Byte1 = buf[offset + 3];
            cb.Byte2 = buf[offset + 0];
            cb.Byte3 = buf[offset + 1];
            return cb.Float0;
        }

        /// <summary>
        /// Applies the same pair swap to eight bytes: the 2-byte pairs are taken last pair first.
        /// So buf[6..7] becomes Byte0/Byte1 and buf[0..1] becomes Byte6/Byte7 before Double0 is
        /// read.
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
            cb.Byte6 = buf[offset + 0];
            cb.Byte7 = buf[offset + 1];
            return cb.Double0;
        }

        /// <summary>
        /// Register-array form of the same order: the first register fills Byte6/Byte7 and the
        /// fourth fills Byte0/Byte1, each with its high byte in the lower-numbered slot. For
        /// example, registers 0x1122, 0x3344, 0x5566, 0x7788 give Byte0..Byte7 = 77 88 55 66 33 44
        /// 11 22 (hex).
        /// </summary>
        private static double GetDoubleFromRegs(UInt16[] buf, int offset)
        {
            Convert8BytesBlock cb = new Convert8BytesBlock();
            cb.Byte6 = (byte)(buf[offset] >> 8); cb.Byte7 = (byte)(buf[offset] & 0xff);
            offset++;
            cb.Byte4 = (byte)(buf[offset] >> 8); cb.Byte5 = (byte)(buf[offset] & 0xff);
            offset++;
            cb.Byte2 = (byte)(buf[offset] >> 8); cb.Byte3 = (byte)(buf[offset] & 0xff);
            offset++;
            cb.Byte0 = (byte)(buf[offset] >> 8); cb.Byte1 = (byte)(buf[offset] & 0xff);
            return cb.Double0;
        }

        /// <summary>
        /// Writes eight holding registers from begAddr: the archive number, then a date block in
        /// the layout GetDateTimeFrom_TDateTime reads. Seconds, minutes and the unused slot are
        /// written as 0, so only the hour, day, month and year of time are sent. A year before 2000
        /// wraps in the UInt16 cast (1999 gives 65535). Returns null on success, otherwise the
        /// error text.
        /// </summary>
        internal static string SetTimeOfSearchArcRecord(ModBusMasterDevice mdevref, DateTime time, UInt16 begAddr, UInt16 arcNumber)
        {
            string errMsg = null; 
            ModBusError err = new ModBusError();
            UInt16[] regs = new UInt16[] { 
                        arcNumber, 0, 0, (UInt16)time.Hour, 0, (UInt16)time.Day, (UInt16)time.Month, (UInt16)(time.Year - 2000)
            };
            // One retry. If the second write also fails, its error is the one returned; the first
            // failure's error is dropped.
            if (!mdevref.WriteRegVariables(0, begAddr, (UInt16)regs.Length, regs, out err))
            {
                if (!mdevref.WriteRegVariables(0, begAddr, (UInt16)regs.Length, regs, out err))
                {
                    errMsg = err.ToString();
                }
            }
            return errMsg;
        }

        /// <summary>
        /// Same as the overload above but without the leading archive number, so the 7-register
        /// date block starts directly at begAddr.
        /// </summary>
        internal static string SetTimeOfSearchArcRecord(ModBusMasterDevice mdevref, DateTime time, UInt16 begAddr)
        {
            string errMsg = null; 
            ModBusError err = new ModBusError();
            UInt16[] regs = new UInt16[] { 
                         0, 0, (UInt16)time.Hour, 0, (UInt16)time.Day, (UInt16)time.Month, (UInt16)(time.Year - 2000)
            };
            if (!mdevref.WriteRegVariables(0, begAddr, (UInt16)regs.Length, regs, out err))
            {
                if (!mdevref.WriteRegVariables(0, begAddr, (UInt16)regs.Length, regs, out err))
                {
                    errMsg = err.ToString();
                }
            }
            return errMsg;
        }

        /// <summary>
        /// Reads one archive record as a single register block from begAddr, with one retry. When
        /// both reads fail it returns null and sets errorStr; otherwise errorStr stays null and
        /// every field is decoded by fixed offset.
        /// </summary>
        internal static ArchiveSingleRecord ReadSingleArcRecord(ModBusMasterDevice mdevref, out string errorStr, UInt16 begAddr)
        {
            ArchiveSingleRecord rec = new ArchiveSingleRecord();
            errorStr = null;

            // The sum is 3 + 7 + 12 + 6 + 13 + 1 = 42 registers with the current timeNS size.
            // Because the length follows rec.timeNS.Length, resizing C_TimeNSQuantity changes how
            // many registers are read and where CRC16 lands.
            int regsLen = 
                +3 // Aдрес
                + 7 // Дата и время
                + 4 + 4 + 4 // Объёмы
                + 2 + 2 + 1 + 1 // Тсредн + Рсредн +кодНС + Лог.н
                + rec.timeNS.Length
                + 1 // CRC16
                ;

            UInt16[] regsBuf = new UInt16[regsLen];
            ModBusError err;
            bool rr = mdevref.ReadRegVariables(0, false, begAddr, (UInt16)regsBuf.Length, out err, regsBuf);

            if (!rr)
            {
                rr = mdevref.ReadRegVariables(0, false, begAddr, (UInt16)regsBuf.Length, out err, regsBuf);
            }
            if (!rr)
            {
                rec = null;
                errorStr = err.ToString();
            }
            else
            {
                int offset = 0;
                Convert8BytesBlock buf = new Convert8BytesBlock();

                // The address is built from three registers: the first shifted left by 16 bits,
                // the second by 8, both ORed with the third.
                rec.Adr = (UInt32)((regsBuf[offset] << 16)
                    | (regsBuf[offset + 1] << 8) | regsBuf[offset + 2]);
                offset += 3;

                rec.RecordDate = GetDateTimeFrom_TDateTime(regsBuf, offset);
                offset += 7;

                // Offsets 10, 14 and 18 hold the three volumes, each four registers decoded in
                // bytesOrder.
                buf.LoadDataFromFourModbusRegs(regsBuf, offset, bytesOrder);
                // !!!!Для обычных полей используется Double0, а не Float0
                rec.Vn = buf.Double0;
                offset += 4;

                buf.LoadDataFromFourModbusRegs(regsBuf, offset, bytesOrder);
                // !!!для обычный полей используется Double0, а не Float0
                rec.Vvost_n = buf.Double0;
                offset += 4;

                buf.LoadDataFromFourModbusRegs(regsBuf, offset, bytesOrder);
                // !!!для обычный полей используется Double0, а не Float0
                rec.Vsum_n = buf.Double0;
                offset += 4;

                // Offsets 22 and 24 hold the two-register averages. Kod_NS and cnt_has follow at
                // 26 and 27.
                buf.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rec.Tsr = buf.Float0;
                offset += 2;

                buf.LoadDataFromTwoModbusRegs(regsBuf, offset, bytesOrder);
                rec.Psr = buf.Float0;
                offset += 2;

                rec.Kod_NS = regsBuf[offset];
                offset++;
                rec.cnt_has = regsBuf[offset];
                offset++;

                // timeNS fills from offset 28. Since the block was sized from timeNS.Length, the
                // offset bound never stops the loop early, and the CRC is the last register, 41.
                for (int i = 0; i < rec.timeNS.Length && offset < regsBuf.Length; i++, offset++)
                {
                    rec.timeNS[i] = regsBuf[offset];
                }
                if (offset < regsBuf.Length)
                {
                    rec.CRC16 = regsBuf[offset];
                }
            }

            return rec;
        }
        /// <summary>
        /// Reads one 19-register journal entry at begAddr, retrying once, and returns null with
        /// errorStr set if both reads fail. Layout: date 0-6, event ID 7, data type 8, parameter ID
        /// 9, byte count 10, six data registers 11-16, access 17, CRC 18.
        /// </summary>
        internal static EventSingleRecord ReadSingleJournalRecord(ModBusMasterDevice mdevref, out string errorStr, UInt16 begAddr)
        {
            EventSingleRecord rec = null;
            errorStr = null;

            UInt16[] regsBuf = new UInt16[19];
            
            ModBusError err;
            // stageNr stays 0 only if one of the two reads succeeded; it is what lets decoding run
            // below.
            int stageNr = 0;
            bool rr = mdevref.ReadRegVariables(0, false, begAddr, 19, out err, regsBuf);

            if (!rr)
            {
                rr = mdevref.ReadRegVariables(0, false, begAddr, 19, out err, regsBuf);
                if (!rr)
                {
                    errorStr = err.ToString();
                    stageNr++;
                }
            }

            if (stageNr == 0)
            {
                rec = new EventSingleRecord();
                int offset = 0;
                rec.EventTS = GetDateTimeFrom_TDateTime(regsBuf, offset);
                offset += 7;

                rec.EventID = regsBuf[offset++];
                int type = regsBuf[offset++];
                rec.ParamID = regsBuf[offset++];
                int len = regsBuf[offset++];
                // All 12 data bytes are passed on whatever len says. len and type are only stored
                // by LoadAndConvertData.
                byte[] buf = new byte[12];
                for (int i = 0; i < 6; i++)
                {
                    // В 1-м регистре старший байт идёт первым, младший - вторым
                    buf[2 * i] = (byte)(regsBuf[offset] >> 8);
                    buf[2 * i + 1] = (byte)(regsBuf[offset] & 0xff);
                    offset++;
                }
                rec.LoadAndConvertData(buf, len, type);

                rec.Access = regsBuf[offset++];
                rec.CRC16 = regsBuf[offset];
            }
            return rec;
        }
    }
}
