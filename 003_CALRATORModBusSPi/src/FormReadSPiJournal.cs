// Раскладка регистров журналов (holding, чтение 0x03): секции с адреса 0x3F00, как у архивов (описание - в начале
// FormReadSPiArchieves.cs); журнал - секция с байтом типа 0x32 (сообщения, 50) или 0x35 (ошибки, 53):
// старший полубайт 3 - SectionTypes.Journal, младший - номер журнала. Запись - 8 байт, младший байт первым:
// сообщение uint32 (старшее слово - сообщение, младшее - код; Form1.AddRowToJournalTable), время SPi, дата SPi;
// ключ поиска - дата и время.
using System;
using System.Windows.Forms;
using CALRATOR.ModBusAPI;
using SPISC.ArchData;
using SPIAPI;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Чтение журнала SPi-SC с заданного времени в таблицу
    /// </summary>
    internal class FormReadSPiJournal : ArcReadForm
    {
        /// <summary>
        /// Добавление строки журнала в таблицу (Form1.AddRowToJournalTable)
        /// </summary>
        internal static Action<DataGridView, DateTime, uint> AddRowToJournalTable;

        private readonly DateTime from;
        private readonly byte journal;
        private readonly int count;
        private readonly DataGridView table;

        internal FormReadSPiJournal(ModBusMasterDevice mdev, int slaveNum, DateTime from, byte journal, int count, DataGridView table)
            : base(mdev, slaveNum, "Чтение журнала")
        {
            this.from = from;
            this.journal = journal;
            this.count = count;
            this.table = table;
        }

        protected override int Read()
        {
            // The search key is the packed date in the upper 16 bits and the packed time in the
            // lower 16, so keys sort by date and then time.
            uint key = (uint)SPIConvert.SPIPackDate(from) << 16 | SPIConvert.SPIPackTime(from.TimeOfDay);
            ushort[] regs = Reader.ReadFrom(journal, key, count, ArcSectionReader.SPiKey);
            // A null from the reader means the read failed, and the form gets -1 instead of a
            // record count.
            if (regs == null)
                return -1;
            byte[] b = ArcSectionReader.ToBytes(regs);
            int size = Reader.Header.SingleRecordSize;
            // Each record is SingleRecordSize bytes. The last two bytes are the date, the two
            // before them are the time, low byte first, and the record starts with the uint32
            // message.
            for (int i = 0; i < b.Length; i += size)
                AddRowToJournalTable(table, SPIConvert.SPIUnpackDateTime((ushort)(b[i + size - 1] << 8 | b[i + size - 2]),
                    (ushort)(b[i + size - 3] << 8 | b[i + size - 4])), BitConverter.ToUInt32(b, i));
            // The return value is the number of whole records passed to the table.
            return b.Length / size;
        }
    }
}
