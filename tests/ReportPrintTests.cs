using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALRATOR.ModBus.SPISC;
using CALRATOR.ModBus.SPISC.Properties;
using Xunit;
using static CALRATOR.Tests.FirmwareTests;
using static CALRATOR.Tests.FormsTests;

namespace CALRATOR.Tests
{
    // Отчёт ГФГ-А главного окна по архиву прибора-заглушки (tests/Data/gfga.txt): сохранение в файл и печать
    // на принтер-заглушку - очередь CUPS "PDF" (stubs/start-printer.sh), задание становится PDF в ~/PDF.
    public class ReportPrintTests
    {
        static string Run(string file, string args)
        {
            using (var p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Reads all of stdout before WaitForExit, because a child that fills the pipe
                // would otherwise block and the wait would never end.
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        /// <summary>
        /// Counts completed jobs of queue PDF by the lines that start with the job prefix "PDF-".
        /// </summary>
        static int CompletedJobs() => Run("lpstat", "-W completed -o PDF").Split('\n').Count(l => l.StartsWith("PDF-"));

        static void WaitFor(Func<bool> done, int seconds)
        {
            // Polls every 100 ms and pumps messages until done() is true or the time runs out; a
            // timeout returns quietly, leaving the following assertions to fail.
            for (var t = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < t; System.Threading.Thread.Sleep(100))
                Application.DoEvents();
        }

        [Fact]
        public void GfgaReportIsSavedAndPrinted()
        {
            using (var dev = new DeviceStandIn(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "gfga.txt")) + "\nhr 0x1071 7\n"))   // время НС записи 7 с
            {
                Settings.Default.LastUsedCOMPort = dev.PortPath;
                Settings.Default.LastCOMPortSpeed = 9600;
                using (var form = new Form1())
                {
                    form.Show();
                    Ctl<ComboBox>(form, "comboBoxDevice").SelectedIndex = 6;   // GFG-A-01 (ВРГ)
                    Ctl<TabControl>(form, "tabControl1").SelectedTab = Ctl<TabPage>(form, "tabPage8");
                    Ctl<ComboBox>(form, "comboBoxReport").SelectedIndex = 0;  // часовой
                    Ctl<DateTimePicker>(form, "dateTimePickerReport").Value = new DateTime(2016, 1, 29);
                    Click(form, "buttonMakeReport");
                    // The report counts as finished once the print button enables, after at most
                    // 60 seconds.
                    WaitFor(() => Ctl<Button>(form, "buttonPrint").Enabled, 60);
                    var grid = Ctl<DataGridView>(form, "dataGridViewReport");
                    Assert.Equal(24, grid.RowCount);
                    Assert.Equal(100.5, Convert.ToDouble(grid[1, 0].Value), 3);
                    // 24 hourly records at 7 s each give 168 s, which TimeSpan.ToString formats as
                    // "00:02:48".
                    Assert.Equal(TimeSpan.FromSeconds(24 * 7).ToString(), Ctl<Label>(form, "labelRep_NSTime").Text);

                    string file = dev.DataFile + ".csv";
                    Ctl<SaveFileDialog>(form, "saveFileDialog2").InitialDirectory = Path.GetDirectoryName(file);
                    Assert.Empty(Modal(() => Click(form, "buttonGFGAReportSaveToFile"), file));
                    string[] lines = File.ReadAllLines(file);
                    // 25 lines are one header line plus the 24 grid rows.
                    Assert.Equal(25, lines.Length);
                    Assert.Equal(string.Join(";", grid.Rows[0].Cells.Cast<DataGridViewCell>().Select(c => c.Value)), lines[1]);

                    string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
                    // Files present before printing are noted so the new PDF can be found by set
                    // difference.
                    string[] before = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir) : new string[0];
                    int jobs = CompletedJobs();
                    Assert.Equal(new[] { "Ошибка печати" }, Modal(() => Click(form, "buttonPrint")));   // принтер не выбран
                    Ctl<ComboBox>(form, "comboBoxPrinter").SelectedItem = "PDF";
                    Assert.Empty(Modal(() => Click(form, "buttonPrint")));
                    WaitFor(() => CompletedJobs() > jobs, 60);
                    // Exactly one new completed job is expected.
                    Assert.Equal(jobs + 1, CompletedJobs());
                    string pdf = Directory.GetFiles(pdfDir).Except(before).Single();
                    string row = grid[1, 0].FormattedValue.ToString();
                    Assert.Equal(grid.RowCount, Run("pdftotext", "-layout \"" + pdf + "\" -").Split('\n').Count(l => l.Contains(row)));
                    File.Delete(pdf);
                }
                Settings.Default.Reload();   // порт заглушки в настройках не оставлять
            }
        }
    }
}
