using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using CALRATOR.ModBus.SPISC;
using CALRATOR.ModBusAPI;
using SPIAPI;
using Xunit;
using static CALRATOR.Tests.ModBusMasterDeviceRTUTests;

namespace CALRATOR.Tests
{
    // Архивы и журнал SPi-SC / ТФГ-С окнами FormReadSPiArchieves и FormReadSPiJournal у прибора-заглушки
    // (архивы - tests/Data/spi.txt и tfgs.txt, раскладка - в начале FormReadSPiArchieves.cs).
    public class ArcFormsTests
    {
        static readonly DateTime Day = new DateTime(2024, 3, 1);

        static DeviceStandIn Device(string dataFile) =>
            new DeviceStandIn(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", dataFile)));

        /// <summary>
        /// Single throws unless the form's own Controls hold exactly one Button.
        /// </summary>
        static Button Button(Form form) => form.Controls.OfType<Button>().Single();

        // Окно показывается без модального цикла; чтение идёт, пока оно не закроется с результатом или не скажет,
        // почему записей нет (кнопка становится "Закрыть").
        static T Run<T>(T form) where T : Form
        {
            form.Show();
            // The loop polls at most 3000 times with 10 ms sleeps, about 30 s. It stops as soon as
            // DialogResult is set or the button reads "Закрыть". A form still busy after that is
            // returned as is, and its assertions then fail.
            for (int i = 0; i < 3000 && form.DialogResult == DialogResult.None && Button(form).Text != "Закрыть"; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return form;
        }

        /// <summary>
        /// Formats a record as day.month hour:minute followed by GasVolumeNormal, for example
        /// "01.03 22:00 1.25", the shape of the expected arrays.
        /// </summary>
        static string Text(ArcSPi_SingleRecord r) =>
            SPIConvert.SPIUnpackDateTime(r.DateSPi, r.TimeSPi).ToString("dd.MM HH:mm") + " " + r.GasVolumeNormal;

        [Fact]
        public void SPiArchiveReadWholeAndFromDate()
        {
            using (var dev = Device("spi.txt"))
            {
                var master = Connect(dev, new Device_SPISC());
                using (var f = Run(new FormReadSPiArchieves(master, 0, Day, FormReadSPiArchieves.ReadMode.SpiFULL, -1, 1)))
                {
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                    // Кольцо часового архива переходит через конец: записи по времени.
                    Assert.Equal(new[] { "01.03 22:00 1.25", "01.03 23:00 2.5", "02.03 00:00 3.75", "02.03 01:00 5" },
                        f.HoursRecordsList.Select(Text));
                    Assert.Equal(new[] { "01.03 00:00 30", "02.03 00:00 31" }, f.DaysRecordsList.Select(Text));
                    // BinarySearch with a date-only key finds Day's record, so the day list must
                    // already be ordered for ArcSPi_SingleRecordComparer. A miss gives a negative
                    // index and throws.
                    var day = f.DaysRecordsList[f.DaysRecordsList.BinarySearch(
                        new ArcSPi_SingleRecord(SPIConvert.SPIPackDate(Day)), new ArcSPi_SingleRecordComparer())];
                    Assert.Equal(new object[] { 20.25f, 0.35f, (ushort)4, (ushort)120, 36f },
                        new object[] { day.Tavr, day.Pavr, day.ErrorsFlags, day.ErrorsDuration, day.GasVolumeWork });
                }
                // A partial read from 15:00 of Day with arguments 23 and 2 must give exactly the
                // 23:00 and 00:00 records, and the first record's HourOfBegin must equal 23.
                using (var f = Run(new FormReadSPiArchieves(master, 0, Day.AddHours(15), FormReadSPiArchieves.ReadMode.SpiPart, 23, 2)))
                {
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                    Assert.Equal(new[] { "01.03 23:00 2.5", "02.03 00:00 3.75" }, f.HoursRecordsList.Select(Text));
                    Assert.Equal(23, f.HoursRecordsList[0].HourOfBegin);
                }
                using (var f = Run(new FormReadSPiArchieves(master, 0, Day.AddDays(1), FormReadSPiArchieves.ReadMode.SpiPart, -1, 5)))
                    Assert.Equal(new[] { "02.03 00:00 31" }, f.DaysRecordsList.Select(Text));
                // Starting two days on, past the last day record, gives an empty list and "Записи
                // не найдены" rather than OK.
                using (var f = Run(new FormReadSPiArchieves(master, 0, Day.AddDays(2), FormReadSPiArchieves.ReadMode.SpiPart, -1, 5)))
                {
                    Assert.Empty(f.DaysRecordsList);
                    Assert.Equal("Записи не найдены", f.labelState.Text);
                }
                master.Disconnect();
            }
        }

        [Fact]
        public void TfgConvReadsHoursOfDayAndDayRecord()
        {
            using (var dev = Device("tfgs.txt"))
            {
                var master = Connect(dev, new Device_SPISC());
                using (var f = Run(new FormReadSPiArchieves(master, 0, Day, FormReadSPiArchieves.ReadMode.TfgConv, 7, 1)))
                {
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                    // With hour argument 7, TfgConv mode still returns all 24 hourly records of
                    // the day, in hour order 0..23, with flows 10..33.
                    Assert.Equal(Enumerable.Range(0, 24), f.TFGArcRecordsList.Select(r => (int)r.Hour));
                    Assert.Equal(Enumerable.Range(10, 24).Select(x => (float)x), f.TFGArcRecordsList.Select(r => r.Flow));
                    var h5 = f.TFGArcRecordsList[5];
                    Assert.Equal(new object[] { 15.5f, 0.3f, (ushort)2, (ushort)16 }, new object[] { h5.Tempetature, h5.Pressure, h5.NSCode, h5.NSTime });
                }
                using (var f = Run(new FormReadSPiArchieves(master, 0, Day, FormReadSPiArchieves.ReadMode.TfgConv, -1, 1)))
                {
                    var d = Assert.Single(f.TFGArcRecordsList);
                    Assert.Equal(new object[] { 300f, 15.5f, 0.3f, 2.5f, (ushort)45 }, new object[] { d.Flow, d.Tempetature, d.Pressure, d.FlowRestored, d.NSTime });
                }
                master.Disconnect();
            }
        }

        [Fact]
        public void JournalFillsGridFromTime()
        {
            // Replaces the static row formatter so rows compare as text: time as dd.MM HH:mm and
            // the raw value as 8 hex digits. The assignment stays in effect for the rest of the
            // process.
            FormReadSPiJournal.AddRowToJournalTable = (table, time, raw) => table.Rows.Add(time.ToString("dd.MM HH:mm"), raw.ToString("X8"));
            using (var dev = Device("spi.txt"))
            using (var grid = new DataGridView { AllowUserToAddRows = false })
            {
                grid.Columns.Add("time", "Время");
                grid.Columns.Add("msg", "Сообщение");
                var master = Connect(dev, new Device_SPISC());
                using (var f = Run(new FormReadSPiJournal(master, 0, Day.AddHours(2), 50, 10, grid)))
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                Assert.Equal(new[] { "01.03 05:00 10010002", "01.03 09:00 D0010003" },
                    grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " " + r.Cells[1].Value));
                // Reading from position 53 yields "Архив пуст", and the grid keeps its two earlier
                // rows, so this read adds nothing and clears nothing.
                using (var f = Run(new FormReadSPiJournal(master, 0, Day, 53, 10, grid)))
                    Assert.Equal("Архив пуст", f.labelState.Text);
                Assert.Equal(2, grid.RowCount);
                master.Disconnect();
            }
        }

        [Fact]
        public void EmptyArchiveSilentDeviceAndCancelEndWithoutRecords()
        {
            // Пустые кольца на 1 запись: первая == указатель записи.
            string empty = "unit 1\nhr 0x3F00 0x1001 0x001E 0 0" + string.Concat(Enumerable.Repeat(" 0", 15)) +
                " 0x2001 0x001E 0 0" + string.Concat(Enumerable.Repeat(" 0", 15)) + " 0 0 0 0";
            using (var dev = new DeviceStandIn(empty))
            {
                var master = Connect(dev, new Device_SPISC());
                using (var f = Run(new FormReadSPiArchieves(master, 0, Day, FormReadSPiArchieves.ReadMode.SpiFULL, -1, 1)))
                {
                    Assert.Equal("Архив пуст", f.labelState.Text);
                    Assert.Empty(f.HoursRecordsList.Concat(f.DaysRecordsList));
                    // After "Архив пуст", the single button closes the form with OK, not Cancel.
                    Button(f).PerformClick();
                    Assert.Equal(DialogResult.OK, f.DialogResult);
                }
                master.Disconnect();
            }
            using (var dev = Device("spi.txt"))
            {
                var master = Connect(dev, new Device_SPISC());
                // "Отмена" нажата, пока идёт первый запрос: других запросов нет.
                int replies = 0;
                var f = new FormReadSPiArchieves(master, 0, Day, FormReadSPiArchieves.ReadMode.SpiFULL, -1, 1);
                // Only the first Done state clicks the button, while replies counts every Done. A
                // final count of 1 therefore proves no request followed the cancel.
                master.ConnectionStateChangedEvent += (s, e) =>
                {
                    if (e.TypeOfAction == ModBusMasterState.Done && replies++ == 0) Button(f).PerformClick();
                };
                using (Run(f))
                {
                    Assert.Equal(DialogResult.Cancel, f.DialogResult);
                    Assert.Null(f.HoursRecordsList);
                    Assert.Equal(1, replies);
                }
                master.Disconnect();
            }
            // The data describe unit 2 only, so the form gets no answer: it shows "Нет ответа от
            // устройства", leaves HoursRecordsList null, and its button then closes it with
            // Cancel.
            using (var dev = new DeviceStandIn("unit 2\nhr 0x3F00 0 0 0 0"))
            {
                var master = Connect(dev, new Device_SPISC());
                using (var f = Run(new FormReadSPiArchieves(master, 0, Day, FormReadSPiArchieves.ReadMode.SpiFULL, -1, 1)))
                {
                    Assert.Equal("Нет ответа от устройства", f.labelState.Text);
                    Assert.Null(f.HoursRecordsList);
                    Button(f).PerformClick();
                    Assert.Equal(DialogResult.Cancel, f.DialogResult);
                }
                master.Disconnect();
            }
        }
    }
}
