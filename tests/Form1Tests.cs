using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CALRATOR.ModBus.SPISC;
using CALRATOR.ModBus.SPISC.Properties;
using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;
using Xunit;
using static CALRATOR.Tests.FormsTests;

namespace CALRATOR.Tests
{
    // Главное окно программы (Form1) под Xvfb с прибором-заглушкой: задания окна через его же обработчики.
    public class Form1Tests
    {
        /// <summary>
        /// Instance members of any visibility, so private fields, private handlers and Mono's
        /// internal dialog fields can all be reached by name.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        static void Call(Form1 form, string handler, object sender, EventArgs e = null)
        {
            // A null e becomes EventArgs.Empty, so handlers always receive event arguments. A
            // misspelt handler makes GetMethod return null and Invoke throw, and exceptions thrown
            // inside the handler arrive wrapped in TargetInvocationException.
            typeof(Form1).GetMethod(handler, Any).Invoke(form, new[] { sender, e ?? EventArgs.Empty });
        }

        // Фоновые задания окна отчитываются через цикл сообщений: он крутится, пока условие не выполнится.
        static void WaitFor(Func<bool> done, int ms = 30000, Func<string> what = null)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                // The deadline is checked before each pump, so a condition still false after ms
                // milliseconds fails with the optional description; a null what leaves only the
                // prefix.
                Assert.True(sw.ElapsedMilliseconds < ms, "не дождались " + what?.Invoke());
                // Pumping runs the completion and progress callbacks that background workers
                // marshal to the UI thread; without it done() could never turn true.
                Application.DoEvents();
                // Polls about every 20 ms instead of spinning.
                Thread.Sleep(20);
            }
        }

        // Файловый диалог Mono: имя файла в его поле, затем его кнопка "Сохранить"/"Открыть".
        static void AnswerFileDialog(FileDialog dialog, string path)
        {
            dialog.InitialDirectory = Path.GetDirectoryName(path);     // без неё Mono открывает ~/Desktop (его может не быть)
            // Handlers call ShowDialog, which blocks in its own modal loop, so the answer is
            // scheduled beforehand. This must be called before the handler that opens the dialog.
            // It finds Mono's dialog form by type name, types the full path into its private
            // file-name box and presses its private accept button.
            WhenShown(f => f.GetType().Name == "DialogForm", f =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dialog)).PerformClick();
            });
        }

        // Прибор получил n запросов, начинающихся с start (его журнал приходит со своей задержкой).
        static void Saw(DeviceStandIn dev, string start, int n = 1)
        {
            Func<int> count = () => dev.Log.Count(l => l.StartsWith(start));
            // Gives the device up to 5 s; on timeout the message shows the last four log entries,
            // newest first.
            WaitFor(() => count() >= n, 5000, () => start + ": " + string.Join(" | ", dev.Log.Reverse().Take(4)));
            // Waiting stops at n matches, but the count must then be exactly n. Callers pass
            // running totals for the whole test, such as 16 + 9 later, and any extra matching
            // frame fails.
            Assert.Equal(n, count());
        }

        // Окно с прибором device, порт открыт кнопкой "Открыть порт" на заглушке.
        static Form1 Open(DeviceStandIn dev, int device)
        {
            Settings.Default.LastUsedCOMPort = "";          // без попытки открыть прошлый порт при запуске
            var form = new Form1();
            form.Show();
            Application.DoEvents();
            // Indexes follow the window's device list: the first test shows 8 is GFG-A dP4 and 9
            // is АКО-00.
            Ctl<ComboBox>(form, "comboBoxDevice").SelectedIndex = device;
            ((ISerialPortSettings)Ctl<Control>(form, "comPortSettingsUserControl")).SetSerialPortName(dev.PortPath);
            Ctl<Button>(form, "buttonOpenPort").PerformClick();
            // Opening counts as done as soon as the click returns; no waiting is needed before
            // IsConnected holds.
            Assert.True(Ctl<ModBusMasterDevice>(form, "mdev").IsConnected);
            return form;
        }

        // Кнопка нажимается, как пользователем: сначала открывается её вкладка.
        static void Press(Form1 form, string button)
        {
            var b = Ctl<Button>(form, button);
            // Selects every enclosing tab page from the button outward, so a button on a nested
            // tab becomes visible too.
            for (Control c = b; c != null; c = c.Parent)
                if (c is TabPage page) ((TabControl)page.Parent).SelectedTab = page;
            Application.DoEvents();
            // A button on a hidden tab or one that is disabled can't be selected; the assertion
            // names the button that failed.
            Assert.True(b.CanSelect, button);
            b.PerformClick();
        }

        static void Close(Form1 form)
        {
            Ctl<Button>(form, "buttonClosePort").PerformClick();
            form.Dispose();
        }

        static void ReadRow(Form1 form, int row)
        {
            var grid = Ctl<DataGridView>(form, "dataGridViewWorkVariables");
            // Acts as a click on the row's action button. As the expected values in these tests
            // show, this reads the row's whole register group: reading rows 0 and 12 fills rows
            // 0–2 and 11–13.
            Call(form, "dataGridViewWorkVariables_CellContentClick", grid,
                new DataGridViewCellEventArgs(grid.Columns["ColumnActionButtons"].Index, row));
        }

        static string Value(Form1 form, int row)
        {
            // Column 1 holds the shown value; Convert.ToString turns a null cell into "", which
            // the clear-and-reload check relies on.
            return Convert.ToString(Ctl<DataGridView>(form, "dataGridViewWorkVariables")[1, row].Value);
        }

        static string Data(string name)
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name));
        }

        [Fact]
        public void OpensPicksDeviceOpensPortAndReadsGrid()
        {
            using (var dev = new DeviceStandIn(Data("gfga-dp4.txt")))
            {
                var form = new Form1();
                // Cleared before Show, so the window opens without trying a port of its own.
                Settings.Default.LastUsedCOMPort = "";
                form.Show();
                Application.DoEvents();
                var tabs = Ctl<TabControl>(form, "tabControl1").TabPages.Cast<TabPage>().Select(t => t.Text).ToArray();
                // Tab captions in order; the last three belong to the default device, GFG-A dP4.
                Assert.Equal(new[] { "Переменные", "Информация о приборе", "Архив GFG-A dP4", "Журнал событий GFG-A dP4", "Отчёт" }, tabs);
                var devices = Ctl<ComboBox>(form, "comboBoxDevice");
                // 21 device types in the selector.
                Assert.Equal(21, devices.Items.Count);

                devices.SelectedIndex = 9;                  // АКО-00, затем снова GFG-A dP4
                var grid = Ctl<DataGridView>(form, "dataGridViewWorkVariables");
                var mdev = Ctl<ModBusMasterDevice>(form, "mdev");
                // Changing the selection replaces slave device 0 inside the master object with an
                // instance of the chosen type.
                Assert.IsType<AKO_00>(mdev.GetSlaveDeviceReferenceByNum(0));
                devices.SelectedIndex = 8;
                Assert.IsType<Device_GFG_A_dP4_VRG_01>(mdev.GetSlaveDeviceReferenceByNum(0));
                // The grid is rebuilt from the device: one row per variable.
                Assert.Equal(mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList().Count, grid.RowCount);
                Assert.Equal("Расход приведенный к стандартным условиям", grid[0, 0].Value);

                ((ISerialPortSettings)Ctl<Control>(form, "comPortSettingsUserControl")).SetSerialPortName(dev.PortPath);
                Ctl<Button>(form, "buttonOpenPort").PerformClick();
                ReadRow(form, 0);                           // группа входных регистров 0x5000
                ReadRow(form, 12);                          // группа уставок 0x4000
                // Six rows filled by only two group reads.
                Assert.Equal(new[] { "125.5", "-5.5", "0.25", "0x00000004", "0.0625", "1.5" },
                    new[] { 0, 1, 2, 11, 12, 13 }.Select(r => Value(form, r)).ToArray());
                Saw(dev, "<- 01-0", 2);                    // отправленные чтения считаются
                Application.DoEvents();
                // The sent-request counter reaches 2 only after a further message pump, because
                // the counter updates through the message loop.
                Assert.Equal(2, Ctl<NumericUpDown>(form, "numericUpDownPSended").Value);
                Close(form);
            }
        }

        // Задания таблицы переменных: автоопрос на два прохода, запись переменной и группы,
        // значения в файл и из файла, карта регистров в файл и из файла.
        [Fact]
        public void GridJobs()
        {
            using (var dev = new DeviceStandIn(Data("gfga-dp4.txt")))
            {
                Form1 form = Open(dev, 8);
                var grid = Ctl<DataGridView>(form, "dataGridViewWorkVariables");
                int auto = grid.Columns["ColumnAutoRead"].Index;
                // Rows 0 and 12 are marked for auto-poll by writing the cell directly; row 13 goes
                // through the grid's mouse path below.
                grid[auto, 0].Value = grid[auto, 12].Value = "1";
                var box = grid.GetCellDisplayRectangle(auto, 13, false);     // строка 13 отмечается щелчком мыши
                // Raises the grid's protected mouse handlers in the order a real click produces,
                // at the centre of the cell, so the grid's own check-box handling toggles row 13.
                foreach (string m in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                    typeof(Control).GetMethod(m, Any).Invoke(grid,
                        new object[] { new MouseEventArgs(MouseButtons.Left, 1, box.X + box.Width / 2, box.Y + box.Height / 2, 0) });
                // Two passes; when they finish the window clears the check box itself, which is
                // what WaitFor watches.
                Ctl<NumericUpDown>(form, "numericUpDownAllPasses").Value = 2;
                var autoUpdate = Ctl<CheckBox>(form, "checkBoxAutoUpdate");
                autoUpdate.Checked = true;
                WaitFor(() => !autoUpdate.Checked);
                // One read of the 0x5000 input-register group per pass, so exactly two for two
                // passes.
                Saw(dev, "<- 01-04-50-00", 2);
                Assert.Equal(new[] { "125.5", "0.0625", "1.5" }, new[] { 0, 12, 13 }.Select(r => Value(form, r)).ToArray());

                // Armed before the edit starts, because beginning an edit on the value column
                // opens this modal editor rather than editing in place.
                WhenShown(f => f is FormEditVariableValue, f =>
                {
                    ((FormEditVariableValue)f).numericUpDown.Value = 2.75m;
                    Ctl<Button>(f, "buttonWrite").PerformClick();
                });
                Call(form, "dataGridViewWorkVariables_CellBeginEdit", grid, new DataGridViewCellCancelEventArgs(1, 13));
                // Modbus function 0x10 (write multiple registers) at 0x4002, two registers and
                // four data bytes: only row 13's variable is written.
                Saw(dev, "<- 01-10-40-02-00-02-04-40-30-00-00");

                ReadRow(form, 12);                          // группа уставок целиком, 0x4000 = 0.5
                // The new value is typed into row 12 and that cell is made current; the group
                // write works from the current cell's group.
                grid[1, 12].Value = "0.5";
                grid.CurrentCell = grid[1, 12];
                // меню таблицы, открытое на ней (Mono помнит таблицу при открытии правой кнопкой)
                typeof(ContextMenuStrip).GetField("source_control", Any).SetValue(Ctl<ContextMenuStrip>(form, "contextMenuStrip2"), grid);
                Ctl<ToolStripMenuItem>(form, "WriteGroupToolStripMenuItem").PerformClick();
                // One function 0x10 write of 0x16 registers from 0x4000, starting with the values
                // now in rows 12 and 13.
                Saw(dev, "<- 01-10-40-00-00-16-2C-3F-00-00-00-40-30-00-00");

                // Both paths are deleted in finally, even when an assertion fails.
                string values = Path.GetTempFileName() + ".csv", map = Path.GetTempFileName() + ".rmap";
                try
                {
                    AnswerFileDialog(Ctl<SaveFileDialog>(form, "saveFileDialog1"), values);
                    Call(form, "сохранитьЗначенияВФайлToolStripMenuItem_Click", null);
                    // The file has one line per marked holding register with hex address, value
                    // and name. Row 0, an input register, is left out.
                    Assert.Equal(new[] { "4000 0.5 Минимальное давление, МПа", "4002 2.75 Максимальное давление, МПа" }, File.ReadAllLines(values));
                    Call(form, "записатьОтмеченныеHRToolStripMenuItem_Click", null);
                    // Running total: the 0x4002 write from the value dialog plus this one.
                    Saw(dev, "<- 01-10-40-02-00-02-04-40-30-00-00", 2);
                    Call(form, "очиститьЯчейкиToolStripMenuItem_Click", null);
                    AnswerFileDialog(Ctl<OpenFileDialog>(form, "openFileDialog1"), values);
                    Call(form, "загрузитьЗначенияИзФайлаToolStripMenuItem_Click", null);
                    // The file restores rows 12 and 13, while row 0 stays empty after clearing.
                    Assert.Equal(new[] { "", "0.5", "2.75" }, new[] { 0, 12, 13 }.Select(r => Value(form, r)).ToArray());

                    var mdev = Ctl<ModBusMasterDevice>(form, "mdev");
                    // The name is changed on the model object, not in the grid, so it can reach
                    // the grid only through the saved and reloaded map.
                    mdev.GetSlaveDeviceReferenceByNum(0).GetVariableReference(0).Name = "Расход Qс";
                    AnswerFileDialog(Ctl<SaveFileDialog>(form, "saveFileDialog1"), map);
                    Call(form, "сохранитьКартуРегистровToolStripMenuItem_Click", null);
                    // Switching to АКО-00 first shows that loading the map brings back both the
                    // device type and the renamed variable.
                    Ctl<ComboBox>(form, "comboBoxDevice").SelectedIndex = 9;
                    AnswerFileDialog(Ctl<OpenFileDialog>(form, "openFileDialog1"), map);
                    Call(form, "загрузитьКартуРегистровToolStripMenuItem_Click", null);
                    Assert.IsType<Device_GFG_A_dP4_VRG_01>(mdev.GetSlaveDeviceReferenceByNum(0));
                    Assert.Equal("Расход Qс", grid[0, 0].Value);

                    // Armed before BeginEdit, which on the name column opens this modal properties
                    // dialog.
                    WhenShown(f => f is FormEditVariableProperties, f =>     // F2 на имени: свойства переменной
                    {
                        Ctl<TextBox>(f, "textBoxVarName").Text = "Pбар";
                        // Moves row 13's variable to 0x4004.
                        Ctl<NumericUpDown>(f, "numericUpDownVarAddress").Value = 0x4004;
                        Ctl<Button>(f, "buttonAccept").PerformClick();
                    });
                    grid.CurrentCell = grid[0, 13];
                    grid.BeginEdit(false);
                    Assert.Equal("Pбар", grid[0, 13].Value);
                    ReadRow(form, 13);
                    Assert.Equal("0.1015625", Value(form, 13));
                }
                finally
                {
                    File.Delete(values);
                    File.Delete(map);
                }
                Close(form);
            }
        }
        // Задания прибора GFG-A dP4: отчёт о приборе, архив и журнал событий (вкладки 5 и 7), отчёт (вкладка 8),
        // отладка и преамбула хаба датчиков, команда 0xFE (button4).
        [Fact]
        public void DeviceJobs()
        {
            using (var dev = new DeviceStandIn(Data("gfga-dp4.txt")))
            {
                Form1 form = Open(dev, 8);
                // The slave report fills the device name and serial number boxes.
                Press(form, "buttonSlaveReport");
                Assert.Equal(new[] { "GFG-A-dP4", "010203040506" },
                    new[] { Ctl<TextBox>(form, "textBoxDeviceName").Text, Ctl<TextBox>(form, "textBoxDeviceSerialNumber").Text });

                var worker = Ctl<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker1");
                // Two archive records; button5 starts the read on backgroundWorker1.
                Ctl<NumericUpDown>(form, "numericUpDown1").Value = 2;
                Press(form, "button5");
                // Both conditions are needed: the progress bar is hidden only after the worker's
                // completion handler runs.
                WaitFor(() => !worker.IsBusy && !Ctl<ProgressBar>(form, "progressBar1").Visible);
                var arc = Ctl<DataGridView>(form, "dataGridView1");
                // One column per record plus one more, so 2 records give 3 columns; compare 5
                // records and 6 columns later.
                Assert.Equal(new object[] { 3, 100.5, 95.25 }, new object[] { arc.ColumnCount, arc[1, 2].Value, arc[2, 3].Value });

                Ctl<NumericUpDown>(form, "numericUpDown7").Value = 2;
                Press(form, "button8");
                var events = Ctl<DataGridView>(form, "dataGridView4");
                // Two events requested, so the journal is complete at two rows.
                WaitFor(() => !worker.IsBusy && events.RowCount == 2);
                Assert.Equal((ushort)3, Convert.ToUInt16(events[2, 1].Value));

                Ctl<ComboBox>(form, "comboBoxReport").SelectedIndex = 0;     // часовой отчёт за сутки с расчётного часа
                Press(form, "buttonMakeReport");
                WaitFor(() => Ctl<Button>(form, "buttonPrint").Enabled);
                // Twenty-four hourly rows of 100.5 each give a total of 24 × 100.5, formatted with
                // two decimals in the current culture; "10" is the calculation hour, also sent as
                // 0A in the search frame below.
                Assert.Equal(new[] { "GFG-A-dP4", "1.5", "10", (24 * 100.5).ToString("N2") },
                    new[] { "labelRep_Device", "labelRep_FWVer", "labelRep_Nach", "labelRep_Vr" }.Select(l => Ctl<Label>(form, l).Text).ToArray());
                Assert.Equal(24, Ctl<DataGridView>(form, "dataGridViewReport").RowCount);
                // Each of the 24 hourly records contributes 13 s, so 312 s in all.
                Assert.Equal(TimeSpan.FromSeconds(24 * 13).ToString(), Ctl<Label>(form, "labelRep_NSTime").Text);   // время НС всех 24 записей
                // поиск архива с 10 часов, затем записи за 10 часов: каждый поиск с номером архива
                Saw(dev, "<- 01-10-40-36-00-08-10-00-00-00-00-00-00-00-0A", 2);

                var log = Ctl<TextBoxBase>(form, "listBoxErrors");
                ReadRow(form, 0);
                Saw(dev, "<- 01-04-50-00");
                Application.DoEvents();
                // Checked only after a pump, so frames still queued for the journal would have
                // shown up.
                Assert.DoesNotContain("01-04-50-00", log.Text);     // без отладки кадров в журнале нет
                Ctl<CheckBox>(form, "checkBoxDebugMode").Checked = true;
                // With checkBox2, the byte 0x55 is put in front of every frame, as the next Saw
                // shows.
                Ctl<NumericUpDown>(form, "numericUpDown3").Value = 0x55;
                Ctl<CheckBox>(form, "checkBox2").Checked = true;
                ReadRow(form, 0);
                Saw(dev, "<- 55-01-04-50-00");
                Application.DoEvents();
                // The journal shows the request without the preamble byte.
                Assert.Contains("Запрос: 01-04-50-00", log.Text);
                Assert.Contains("Ответ: " + dev.Log.Last(l => l.StartsWith("-> 01-04")).Substring(3), log.Text);

                Press(form, "button4");
                // The 0xFE command from button4 goes out once.
                Saw(dev, "<? 01-01-FE");

                // Команда 0xFE при закрытом порте: ничего не отправляется, окно не падает.
                Ctl<Button>(form, "buttonClosePort").PerformClick();
                Press(form, "button4");
                Close(form);
            }
        }

        // АКО-00: сводка журнала событий, часы прибора (groupBox12), суточный архив (вкладка 5) и его таблица в файл.
        [Fact]
        public void AkoJournalSummaryAndClock()
        {
            // архивная запись прибора - суточная (0x2000)
            using (var dev = new DeviceStandIn(Data("ako00.txt").Replace("hr 0x10", "hr 0x20") + "\nhr 0x4159 0 0 0 0 0 0 0\n"))
            {
                Form1 form = Open(dev, 9);
                // button9 reads the journal summary into the four labels.
                Press(form, "button9");
                Assert.Equal(new[] { "0x000010", "0x002000", "300", new DateTime(2016, 1, 1).ToString() },
                    new[] { "label33", "label35", "label41", "label37" }.Select(l => Ctl<Label>(form, l).Text).ToArray());

                Press(form, "button13");
                DateTime t = Ctl<DateTimePicker>(form, "dateTimePicker3").Value;
                // After button13 the picker must be 1 to 4 seconds ahead of the current time.
                Assert.InRange((t - DateTime.Now).TotalSeconds, 1, 4);
                Press(form, "button12");
                // Clock write: 7 registers from 0x4159, in the order second, minute, hour, 0, day,
                // month and year minus 2000. Each value is one register with a zero high byte; for
                // example second 56 becomes "00-38".
                Saw(dev, "<- 01-10-41-59-00-07-0E-" + string.Join("-", new[] { t.Second, t.Minute, t.Hour, 0, t.Day, t.Month, t.Year - 2000 }
                    .Select(v => "00-" + v.ToString("X2"))));

                Ctl<DateTimePicker>(form, "dateTimePicker2").Value = new DateTime(2016, 1, 29);
                Ctl<NumericUpDown>(form, "numericUpDown4").Value = 9;
                Ctl<RadioButton>(form, "radioButton2").Checked = true;
                Ctl<NumericUpDown>(form, "numericUpDown1").Value = 2;
                // Daily archive (radioButton2) from the picker date at hour 9, two records.
                Press(form, "button5");
                var arc = Ctl<DataGridView>(form, "dataGridView1");
                WaitFor(() => !Ctl<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker1").IsBusy && arc.ColumnCount == 3);
                Saw(dev, "<- 01-10-41-60-00-07-0E-00-00-00-00-00-09-00-00-00-1E-00-01-00-10");    // вторая запись - 30.01 09:00

                string file = Path.Combine(Path.GetDirectoryName(dev.DataFile), "arc.csv");
                // The save item works on the grid stored as the menu's source, so the grid is set
                // here as if the menu had been opened on it.
                typeof(ContextMenuStrip).GetField("source_control", Any).SetValue(Ctl<ContextMenuStrip>(form, "contextMenuStrip1"), arc);
                string desktop = Environment.GetEnvironmentVariable("XDG_DESKTOP_DIR");
                // The previous value is restored right after the save.
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Path.GetDirectoryName(file));   // окно начинает с "Рабочего стола" (здесь его нет)
                AnswerFileDialog(Ctl<SaveFileDialog>(form, "saveFileDialog1"), file);
                Ctl<ToolStripMenuItem>(form, "сохранитьВФавToolStripMenuItem").PerformClick();
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
                // The saved table starts with its header text.
                Assert.StartsWith("Параметры", File.ReadAllText(file));
                Close(form);
            }
        }

        // Архивы SPi (вкладка 3): после чтения всего архива поиск записи в нём повторяется.
        [Fact]
        public void SPiArchiveSearchAfterWholeArchive()
        {
            using (var dev = new DeviceStandIn(Data("spi.txt")))
            {
                // Index 0 is the SPi device; the whole archive is read before the record search.
                Form1 form = Open(dev, 0);
                Press(form, "buttonReadArc");
                Ctl<DateTimePicker>(form, "dateTimePicker1").Value = new DateTime(2024, 3, 2);
                Press(form, "buttonGetRecord");
                // A second search must give the same single row as the first.
                Press(form, "buttonGetRecord");
                var grid = Ctl<DataGridView>(form, "dataGridViewArcData");
                Assert.Equal(new object[] { 1, 31f }, new object[] { grid.RowCount, grid[1, 0].Value });
                Close(form);
            }
        }

        // Коэффициенты GFG-A (вкладка 6): эталон / измерено; меньше 10 коэффициентов прибору не пишутся,
        // полная таблица пишется в регистры хранения с адреса numericUpDown5; отказ прибора останавливает запись
        // с сообщением; строки "эталон;измерено" из буфера вставляются по столбцам.
        [Fact]
        public void GfgaCoefficients()
        {
            // 32 zero registers from 0x5B2, so addresses 0x5B2 to 0x5D1 exist and 0x5D2 doesn't.
            using (var dev = new DeviceStandIn("unit 1\nhr 0x5B2" + string.Concat(Enumerable.Repeat(" 0", 32))))
            {
                Form1 form = Open(dev, 5);
                Ctl<TabControl>(form, "tabControl1").SelectedTab = Ctl<TabPage>(form, "tabPage6");
                var k = Ctl<DataGridView>(form, "dataGridView2");
                // The table always has 16 rows, whether or not they are filled.
                Assert.Equal(16, k.RowCount);
                for (int i = 0; i < 9; i++)
                {
                    k[0, i].Value = 2f;
                    k[1, i].Value = i + 1f;
                }
                // Column 2 is recomputed as measured / reference: (i + 1) / 2 for rows 0–8.
                Assert.Equal(Enumerable.Range(1, 9).Select(i => i / 2f), Enumerable.Range(0, 9).Select(i => (float)k[2, i].Value));
                bool refused = false;
                // Armed before the press; the refusal message closes, and nothing is written.
                WhenShown(f => f.GetType().Name.Contains("MessageBox"), f => { refused = true; f.Close(); });
                Press(form, "button7");
                Assert.True(refused);                       // "Недостаточное количество коэффициентов"
                Assert.Equal(1, dev.Log.Count);             // только "ready": прибору ничего не ушло

                for (int i = 9; i < 16; i++)
                {
                    k[0, i].Value = 2f;
                    k[1, i].Value = i + 1f;
                }
                Ctl<NumericUpDown>(form, "numericUpDown5").Value = 0x5B2;       // Param5_0: таблица "Перепад на GFG"
                Press(form, "button7");
                // Two registers per coefficient: the 16th lands at 0x5B2 + 15 × 2 = 0x5D0, the
                // last existing pair.
                Saw(dev, "<- FF-01-10-05-", 16);                                 // по записи на коэффициент, с преамбулой хаба
                Saw(dev, "<- FF-01-10-05-D0-00-02-04-41-00-00-00");             // 16-й: 16 / 2 = 8 в 0x5D0

                // Отказ прибора: с Param5_8 девятый коэффициент ложится в 0x5D2, которого у прибора нет;
                // запись останавливается на нём, пользователь получает сообщение.
                string failed = null;
                WhenShown(f => f.GetType().Name.Contains("MessageBox"), f => { failed = f.Text; f.Close(); });
                // Starting at 0x5C2, coefficients 1–8 fit, and the 9th falls at 0x5C2 + 8 × 2 =
                // 0x5D2.
                Ctl<NumericUpDown>(form, "numericUpDown5").Value = 0x5C2;
                Press(form, "button7");
                Assert.Equal("Не удалось записать значение в прибор", failed);
                Saw(dev, "<- FF-01-10-05-D2-");
                // Running total: 16 from the full write, then 9 here, the last of them refused.
                Saw(dev, "<- FF-01-10-05-", 16 + 9);

                // Вставка из буфера строк "эталон;измерено": значения по своим столбцам.
                Clipboard.SetText("4;2\r\n4;6");
                // Each line fills one row in order, and column 2 is recomputed: 2 / 4 = 0.5 and 6
                // / 4 = 1.5.
                Call(form, "вставитьИзБуфераToolStripMenuItem_Click", null);
                Assert.Equal(new object[] { 4f, 2f, 0.5f, 4f, 6f, 1.5f },
                    new object[] { k[0, 0].Value, k[1, 0].Value, k[2, 0].Value, k[0, 1].Value, k[1, 1].Value, k[2, 1].Value });
                Close(form);
            }
        }

        // Автоопрос (вкладка 1): переменная вне групп, на чтение которой прибор ответил исключением, показывает ошибку;
        // после остановки автоопроса пользователем архив читается; автоопрос, не запущенный при занятом обработчике
        // команд, чтение архива не прерывает.
        [Fact]
        public void AutoUpdateStopAndBusyWorker()
        {
            // у прибора нет регистров 0x4022-0x4025: минимальная и максимальная температура (строки 26 и 27, вне групп)
            using (var dev = new DeviceStandIn(Data("gfga-dp4.txt").Replace(" 0xC220 0 0x4270 0", "")))
            {
                Form1 form = Open(dev, 8);
                var grid = Ctl<DataGridView>(form, "dataGridViewWorkVariables");
                // Row 26 is the only row marked, so any error shown comes from its own request.
                grid[grid.Columns["ColumnAutoRead"].Index, 26].Value = "1";
                // Many passes, so auto-poll is still running when the box is unchecked.
                Ctl<NumericUpDown>(form, "numericUpDownAllPasses").Value = 100;
                var autoUpdate = Ctl<CheckBox>(form, "checkBoxAutoUpdate");
                var worker = Ctl<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker1");
                autoUpdate.Checked = true;
                // The cell shows the name of the Modbus exception the device returned.
                WaitFor(() => Value(form, 26) == "IllegalDataAddress", 10000, () => Value(form, 26));
                autoUpdate.Checked = false;                 // автоопрос останавливает пользователь
                WaitFor(() => !worker.IsBusy);

                // Five records; the worker is busy with this read when auto-poll is started below.
                Ctl<NumericUpDown>(form, "numericUpDown1").Value = 5;
                Press(form, "button5");
                bool refused = false;
                WhenShown(f => f.GetType().Name.Contains("MessageBox"), f => { refused = true; f.Close(); });
                autoUpdate.Checked = true;                  // "Обработчик команд занят"
                Assert.True(refused);
                // The archive read must complete despite the refused auto-poll start.
                WaitFor(() => !worker.IsBusy && !Ctl<ProgressBar>(form, "progressBar1").Visible);
                var arc = Ctl<DataGridView>(form, "dataGridView1");
                // One column per record plus one.
                Assert.Equal(6, arc.ColumnCount);          // все 5 записей
                Assert.Equal(100.5, arc[5, 2].Value);
                Close(form);
            }
        }

        // Журнал событий GFG-A dP4 (вкладка 7): прибор не принял номер первого события - окно сообщает об ошибке.
        [Fact]
        public void EventJournalPositionNotSetIsReported()
        {
            using (var dev = new DeviceStandIn("unit 2\n"))    // прибор с другим адресом не отвечает
            {
                Form1 form = Open(dev, 8);
                var shown = new System.Collections.Generic.List<string>();
                // Collects the text of each message box from Mono's private field, then closes the
                // box so the job can go on.
                WhenShown(f => f.GetType().Name.Contains("MessageBox"), f => { shown.Add(Ctl<string>(f, "msgbox_text")); f.Close(); });
                Press(form, "button8");
                // The job is over when the worker is idle and label24 is hidden again.
                WaitFor(() => !Ctl<System.ComponentModel.BackgroundWorker>(form, "backgroundWorker1").IsBusy && !Ctl<Label>(form, "label24").Visible);
                // Exactly one message, with this text.
                Assert.Equal(new[] { "Ошибка чтения данных: НЕТ ОТВЕТА" }, shown);
                Assert.Equal(0, Ctl<DataGridView>(form, "dataGridView4").RowCount);
                Close(form);
            }
        }

        // Часовой отчёт TFG-2S (вкладка 8): время НС за период считает и первую запись.
        [Fact]
        public void Tfg2sHourReportNSTime()
        {
            // запись архива с временем НС 7 с; ответ ReportSlaveID и расчётный час 0 (0x4000)
            using (var dev = new DeviceStandIn(Data("tfg2s.txt") + "\nhr 0x1028 7\nhr 0x4000 0\n" +
                "slaveid 1B 33 01 02 03 04 05 06 FF 54 46 47 2D 32 53 00 24 01 05 02 03 00\n"))
            {
                // Index 13 is TFG-2S.
                Form1 form = Open(dev, 13);
                Ctl<ComboBox>(form, "comboBoxReport").SelectedIndex = 0;
                Ctl<DateTimePicker>(form, "dateTimePickerReport").Value = new DateTime(2016, 3, 1);
                Press(form, "buttonMakeReport");
                // A longer limit than the default 30 s.
                WaitFor(() => Ctl<Button>(form, "buttonPrint").Enabled, 60000);
                Assert.Equal(24, Ctl<DataGridView>(form, "dataGridViewReport").RowCount);
                // All 24 records, the first included, count 7 s each.
                Assert.Equal(TimeSpan.FromSeconds(24 * 7).ToString(), Ctl<Label>(form, "labelRep_NSTime").Text);
                Close(form);
            }
        }
    }
}
