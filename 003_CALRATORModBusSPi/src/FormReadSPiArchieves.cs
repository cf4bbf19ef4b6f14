// Раскладка регистров архивов (holding, чтение 0x03), "0x3F00 – область чтения архивных событий":
// с адреса 0x3F00 подряд идут секции. Секция - заголовок из 4 регистров (8 байт ArcSPi_SectionHeader: байт типа,
// число записей кольца, размер записи в байтах, номер первой (самой старой) записи, указатель записи - номер,
// куда ляжет следующая; 16-битные поля младшим байтом вперёд), за ним кольцо из "числа записей" записей по
// "размер/2" регистров; следующая секция - сразу за кольцом. Цепочка кончается заголовком неизвестного типа.
// Байты в регистре - старший первым. Записи в кольце идут по времени от первой до указателя записи
// (не включая его); первая == указатель - секция пуста.
// Байт типа: 0x10 - часовой архив, 0x20 - суточный, 0x32 и 0x35 - журналы (FormReadSPiJournal).
// SPi-SC: записи архивов - ArcSPi_SingleRecord (30 байт), ключ поиска - дата и время SPi в конце записи.
// ТФГ-С (ReadMode.TfgConv): записи - регистры: [дата SPi][час (0 у суточной)][SingleTFGArcRecord: 7 регистров
// у часовой, 9 у суточной]; ключ поиска - первые два регистра.
using System;
using System.Collections.Generic;
using CALRATOR.ModBusAPI;
using SPISC.ArchData;
using SPIAPI;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Чтение архивов SPi-SC (весь архив или записи с даты) и ТФГ-С (часовые записи суток или суточная запись)
    /// </summary>
    internal class FormReadSPiArchieves : ArcReadForm
    {
        internal enum ReadMode { SpiPart, TfgConv, SpiFULL }

        private readonly DateTime date;
        private readonly ReadMode mode;
        private readonly int hour;
        private readonly int count;

        internal List<ArcSPi_SingleRecord> DaysRecordsList;
        internal List<ArcSPi_SingleRecord> HoursRecordsList;
        internal List<SingleTFGArcRecord> TFGArcRecordsList;

        /// <param name="hour">час записи; -1 - суточные записи</param>
        internal FormReadSPiArchieves(ModBusMasterDevice mdev, int slaveNum, DateTime date, ReadMode mode, int hour, int count)
            : base(mdev, slaveNum, "Чтение архива")
        {
            // The time of day is dropped so the key carries only the date.
            this.date = date.Date;
            this.mode = mode;
            this.hour = hour;
            this.count = count;
        }

        private List<ArcSPi_SingleRecord> ReadSPi(byte sectionType, uint key, int count)
        {
            ushort[] regs = Reader.ReadFrom(sectionType, key, count, ArcSectionReader.SPiKey);
            if (regs == null)
                return null;
            byte[] bytes = ArcSectionReader.ToBytes(regs);
            List<ArcSPi_SingleRecord> list = new List<ArcSPi_SingleRecord>();
            for (int offset = 0; offset < bytes.Length; offset += Reader.Header.SingleRecordSize)
                list.Add(new ArcSPi_SingleRecord(bytes, offset));
            // Sorted by the SPi date and time at the end of each record.
            list.Sort(ArcSPi_SingleRecord.ArcSPi_SingleRecord_ComparsionDateAndTime);
            return list;
        }

        protected override int Read()
        {
            // The packed date goes in the upper 16 bits so the key matches the first two registers
            // of a TFG record or the SPi date and time key.
            uint key = (uint)SPIConvert.SPIPackDate(date) << 16;
            switch (mode)
            {
                case ReadMode.SpiFULL:
                    // Key 0 with an int.MaxValue count requests the whole archive.
                    HoursRecordsList = ReadSPi((byte)SectionTypes.ArcHour, 0, int.MaxValue);
                    // The daily archive is read only if the hourly read succeeded; either failure
                    // returns -1.
                    DaysRecordsList = HoursRecordsList == null ? null : ReadSPi((byte)SectionTypes.ArcDay, 0, int.MaxValue);
                    return DaysRecordsList == null ? -1 : DaysRecordsList.Count + HoursRecordsList.Count;
                case ReadMode.SpiPart:
                    if (hour < 0)
                        DaysRecordsList = ReadSPi((byte)SectionTypes.ArcDay, key, count);
                    else
                        HoursRecordsList = ReadSPi((byte)SectionTypes.ArcHour, key | SPIConvert.SPIPackTime(new TimeSpan(hour, 0, 0)), count);
                    List<ArcSPi_SingleRecord> list = hour < 0 ? DaysRecordsList : HoursRecordsList;
                    return list == null ? -1 : list.Count;
                default:
                    ushort[] regs = Reader.ReadFrom((byte)(hour < 0 ? SectionTypes.ArcDay : SectionTypes.ArcHour), key, hour < 0 ? 1 : 24,
                        rec => (uint)rec[0] << 16 | rec[1]);
                    if (regs == null)
                        return -1;
                    TFGArcRecordsList = new List<SingleTFGArcRecord>();
                    // The loop stops at the first record whose date register differs from the
                    // requested packed date, so records of later days are dropped.
                    for (int i = 0; i < regs.Length && regs[i] == key >> 16; i += Reader.RecordRegs)
                        TFGArcRecordsList.Add(new SingleTFGArcRecord(regs, i + 2, hour < 0 ? -1 : regs[i + 1]));
                    return TFGArcRecordsList.Count;
            }
        }
    }
}
