/*
 * Parses one 30-byte archive record out of a raw byte buffer into typed fields, and orders records
 * by their 16-bit date and time words. The byte constructor reads little-endian 16-bit integers,
 * an hour byte passed through BCDConverter, and two float pairs through a reused
 * Convert8BytesBlock. ArcSPi_SingleRecordComparer sorts by date only, while a second static method
 * compares date and time together. The date-only constructor gives an object that the date
 * comparison can match against parsed records.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    internal class ArcSPi_SingleRecord
    {
        public byte   ReservedB0;
        public ushort ReservedW1;

        public ushort RecDuration;
        public byte   HourOfBegin;
        public float  Tavr;
        public float  Pavr;
        public ushort ErrorsDuration;
        public ushort ErrorsFlags;
        public float GasVolumeNormal;
        public float GasVolumeWork;
        /// <summary>
        /// Both are kept as raw 16-bit words; the comparison methods below order records by their
        /// numeric value alone.
        /// </summary>
        public ushort TimeSPi;
        public ushort DateSPi;
        // 30

        public override string ToString()
        {
            return string.Format("RAWDate={0}; RAWTime={1}", DateSPi, TimeSPi);
        }

        /// <summary>
        /// Orders by DateSPi only, so two records from the same day compare equal (0) whatever
        /// their TimeSPi; ArcSPi_SingleRecordComparer relies on this method.
        /// </summary>
        internal static int ArcSPi_SingleRecord_ComparsionDate(ArcSPi_SingleRecord x, ArcSPi_SingleRecord y)
        {
            return
                (x.DateSPi < y.DateSPi) ? -1 :
                (x.DateSPi > y.DateSPi) ? 1 : 0;
        }

        internal static int ArcSPi_SingleRecord_ComparsionDateAndTime(ArcSPi_SingleRecord x, ArcSPi_SingleRecord y)
        {
            // Date goes in the high 16 bits and time in the low 16, so the date always dominates:
            // date 5 with time 0xFFFF gives 0x0005FFFF, which is less than date 6 with time 0,
            // 0x00060000.
            uint val_x = (uint)x.DateSPi << 16 | x.TimeSPi;
            uint val_y = (uint)y.DateSPi << 16 | y.TimeSPi;

            return
                (val_x < val_y) ? -1 :
                (val_x > val_y) ? 1 : 0;
        }

        /// <summary>
        /// Leaves every other field at its default; since the date comparison reads only DateSPi,
        /// such an object can serve as a search key among parsed records.
        /// </summary>
        public ArcSPi_SingleRecord(UInt16 dateSpi)
        {
            DateSPi = dateSpi;
        }

        /// <summary>
        /// byteBuf must hold at least offset+30 bytes, or an IndexOutOfRangeException is thrown
        /// partway through; multi-byte integers are read low byte first.
        /// </summary>
        public ArcSPi_SingleRecord(byte[] byteBuf, int offset)
        {
            CALRATOR.ModBusAPI.Convert8BytesBlock convertBlock = new CALRATOR.ModBusAPI.Convert8BytesBlock();

            ReservedB0  = byteBuf[offset + 0];
            // Low byte first: 0x34 at offset+1 and 0x12 at offset+2 give 0x1234.
            ReservedW1  = (UInt16)(byteBuf[offset + 2] << 8 | byteBuf[offset + 1]);

            RecDuration = (UInt16)(byteBuf[offset + 4] << 8 | byteBuf[offset + 3]);
            // Unlike the fields around it, this single byte goes through BCDConverter.BCDToByte
            // instead of being copied raw.
            HourOfBegin = BCDConverter.BCDToByte(byteBuf[offset + 5]);

            // The eight bytes at offset+6..+13 fill the block, and its Float0 and Float1 views
            // then become Tavr and Pavr.
            convertBlock.Byte0 = byteBuf[offset + 6];
            convertBlock.Byte1 = byteBuf[offset + 7];
            convertBlock.Byte2 = byteBuf[offset + 8];
            convertBlock.Byte3 = byteBuf[offset + 9];

            convertBlock.Byte4 = byteBuf[offset + 10];
            convertBlock.Byte5 = byteBuf[offset + 11];
            convertBlock.Byte6 = byteBuf[offset + 12];
            convertBlock.Byte7 = byteBuf[offset + 13];

            Tavr = convertBlock.Float0;
            Pavr = convertBlock.Float1;

            ErrorsDuration = (UInt16)(byteBuf[offset + 15] << 8 | byteBuf[offset + 14]);
            ErrorsFlags = (UInt16)(byteBuf[offset + 17] << 8 | byteBuf[offset + 16]);

            // The same block is refilled; all eight bytes are overwritten, so nothing from the
            // previous pair carries over.
            convertBlock.Byte0 = byteBuf[offset + 18];
            convertBlock.Byte1 = byteBuf[offset + 19];
            convertBlock.Byte2 = byteBuf[offset + 20];
            convertBlock.Byte3 = byteBuf[offset + 21];

            convertBlock.Byte4 = byteBuf[offset + 22];
            convertBlock.Byte5 = byteBuf[offset + 23];
            convertBlock.Byte6 = byteBuf[offset + 24];
            convertBlock.Byte7 = byteBuf[offset + 25];

            GasVolumeNormal = convertBlock.Float0;
            GasVolumeWork = convertBlock.Float1;

            // Time and date occupy the last four bytes, offset+26..+29.
            TimeSPi = (UInt16)(byteBuf[offset + 27] << 8 | byteBuf[offset + 26]);
            DateSPi = (UInt16)(byteBuf[offset + 29] << 8 | byteBuf[offset + 28]);
        }
    }

    /// <summary>
    /// Sorting with this comparer (List.Sort, BinarySearch) orders by date only; records that share
    /// a date keep no defined order among themselves.
    /// </summary>
    internal class ArcSPi_SingleRecordComparer : IComparer<ArcSPi_SingleRecord>
    {
        int IComparer<ArcSPi_SingleRecord>.Compare(ArcSPi_SingleRecord x, ArcSPi_SingleRecord y)
        {
            return ArcSPi_SingleRecord.ArcSPi_SingleRecord_ComparsionDate(x, y);
        }
    }

}
