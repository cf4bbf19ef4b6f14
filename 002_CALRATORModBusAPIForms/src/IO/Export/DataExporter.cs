namespace CALRATOR.ModBusAPI.Forms.IO.Export
{
    /// <summary>
    /// Базовый класс выгрузки прочитанных данных (таблица: заголовок, строки данных, итоговая строка)
    /// </summary>
    public abstract class DataExporter
    {
        protected bool state_good;
        protected bool doneHeaderHasBeenWrited;

        public string LastErrorString { get; protected set; }

        public abstract bool Open(string fileName, bool append);
        public abstract void Close();
        public abstract void WriteData(object[] data);
        public abstract void WriteStartHeader(string[] header);
        public abstract void WriteDoneHeader();
    }
}
