namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// секции Heap, HourArcSZV, DayArcSZV и Журнала
    /// </summary>
    internal enum SectionTypes : byte
    {
        /// <summary>
        /// Backed by a byte, so each section code must fit in 0x00 to 0xFF.
        /// </summary>
        ArcHour = 0x10,
        ArcDay = 0x20,
        Journal = 0x30,
        Heap = 0x40,
        Other = 0x41
    }

    /// <summary>
    /// Ordinals differ from the record type numbers noted below: DataRec is 2 but type 00, ULBA is
    /// 5 but type 04, so conversion needs an explicit map.
    /// </summary>
    internal enum HexTypeRec
    {
        NoneRec,    // Не определен
        BadRec,     // Не определен
        DataRec,    // Тип 00: содержит данные
        EndFileRec, // Тип 01: конец файла
        USBA,       // Тип 02: расширенный сегментный адрес
        ULBA,       // Тип 04: расширенный линейный адрес       
    };

    internal delegate void ReadProgressDlg(object sender, int progress,
                                           string stateStr);
    internal delegate void FWUniReflasherProgressChangedDlg(object sender, int progress, string info);
}
