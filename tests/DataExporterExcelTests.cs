/*
 * Opens an export file, checks its sheet name, writes a header and two rows, closes it and reads
 * the saved text back line by line.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using CALRATOR.ModBus.SPISC;
using Xunit;

namespace CALRATOR.Tests
{
    public class DataExporterExcelTests
    {
        [Fact]
        public void RecordsHeaderAndRowsToSavedFile()
        {
            Assert.Equal("16.0", DataExporterExcel.GetExcelVersion());
            string file = Path.GetTempFileName();
            var export = new DataExporterExcel();
            Assert.True(export.Open(file, false));
            // имя листа Excel - имя файла без пути и расширения
            object sheet = typeof(DataExporterExcel).GetField("excelWorkSheet", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(export);
            Assert.Equal(Path.GetFileNameWithoutExtension(file), sheet.GetType().GetProperty("Name").GetValue(sheet));
            export.WriteStartHeader(new[] { "Штамп времени", "P" });
            export.WriteData(new object[] { "10:00:00", 1.5 });
            export.WriteData(new object[] { "10:00:01", 2.5 });
            export.Close();
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            // Seven lines: the start stamp, the header, two rows, two empty lines, then the end
            // stamp.
            Assert.Equal(7, lines.Length);
            Assert.StartsWith("Начало чтения: ", lines[0]);
            // The expected numbers are formatted by string concatenation in the current culture,
            // so they match only if the export formats them the same way.
            Assert.Equal(new[] { "Штамп времени\tP", "10:00:00\t" + 1.5, "10:00:01\t" + 2.5, "", "" }, lines.Skip(1).Take(5));
            Assert.StartsWith("Завершение чтения: ", lines[6]);
        }
    }
}
