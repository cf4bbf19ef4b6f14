/*
 * Drives the two firmware forms as a user would. LoadHex writes an Intel HEX file, points the
 * form's open dialog at it and clicks the load button. Modal answers file dialogs and closes
 * message boxes from a timer, so the forms' modal loops return. The SPi-SC test then checks the
 * files found next to the device data file. The other tests check the status lines in
 * listBoxCurrentState, including those for rejected files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALRATOR.ModBus.SPISC;
using Xunit;
using static CALRATOR.Tests.FormsTests;

namespace CALRATOR.Tests
{
    // Запись прошивки в прибор-заглушку, как по кнопке главного окна: FormWriteFirmware для SPi-SC (0x15),
    // FormUniFWReflash для GFG-A и других (0x55/0x54).
    public class FirmwareTests
    {
        // SPi-SC: имя прибора с 0x40 (вектора, файл 0x55), программа с 0x2000 (файл 0xAA)
        const string SpiscHex = ":020000040000FA\n:0C0040005350492D53432076312E3200DE\n" +
            ":10200000000102030405060708090A0B0C0D0E0F58\n:10201000101112131415161718191A1B1C1D1E1F48\n:00000001FF\n";
        // С 0x08000000: строка через границу блоков 0x80 и слово в 0x2000
        const string UniHex = ":020000040800F2\n:1000780078797A7B7C7D7E7F808182838485868780\n:04200000DEADBEEFA4\n:00000001FF\n";

        // Действие формы, пока таймер обслуживает её модальные окна: диалогу открытия файла дает path, окна сообщений
        // закрывает; результат - их заголовки.
        internal static List<string> Modal(Action act, string path = null)
        {
            var captions = new List<string>();
            // A WinForms Timer ticks on the UI thread through the message loop, so it still runs
            // while act is blocked inside a modal dialog's loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();   // иначе таймер срабатывает снова, пока закрывается окно
                // The forms are copied with ToList because closing one changes
                // Application.OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Visible).ToList())
                    if (f.GetType().DeclaringType == typeof(CommonDialog))
                    {
                        // The path goes into the first combo box with DropDown style, the editable
                        // file name field.
                        f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                        // BeginInvoke posts the click, so it runs after this tick handler has
                        // returned.
                        f.BeginInvoke((Action)((Button)f.AcceptButton).PerformClick);
                    }
                    else if (f.GetType().Name.Contains("MessageBox"))
                    {
                        captions.Add(f.Text);
                        f.Close();
                    }
                // Restarted after each pass, so windows that open later are handled too.
                timer.Start();
            };
            timer.Start();
            // The timer is disposed even if act throws, so it does not keep acting on forms of
            // later tests.
            try { act(); } finally { timer.Dispose(); }
            return captions;
        }

        // "Загрузить файл": файл path с текстом hex; диалог открывается в его каталоге (последний каталог диалога
        // Mono хранит в ~/.mono и может быть уже удален)
        static List<string> LoadHex(Form form, string path, string hex)
        {
            File.WriteAllText(path, hex);
            Ctl<OpenFileDialog>(form, "openFileDialogFirmware").InitialDirectory = Path.GetDirectoryName(path);
            return Modal(() => Click(form, "buttonSelectFirmwareFile"), path);
        }

        [Fact]
        public void FormWriteFirmwareWritesHexFileIntoFileRecords()
        {
            using (var dev = new DeviceStandIn("unit 1\n"))
            using (var form = new FormWriteFirmware(ModBusMasterDeviceRTUTests.Connect(dev, new Device_SPISC())))
            {
                form.Show();
                Assert.Equal(new[] { "Ошибка загрузки файла" },     // контрольная сумма в строке 4, после строк с данными
                    LoadHex(form, dev.DataFile + ".bad.hex", SpiscHex.Replace("1E1F48", "1E1F49")));
                Assert.False(Ctl<Button>(form, "buttonFlushDevice").Enabled);

                Assert.Empty(LoadHex(form, dev.DataFile + ".hex", SpiscHex));
                Assert.Equal(3, Ctl<ListBox>(form, "listBoxFirmwareCode").Items.Count);
                Assert.Equal(new[] { "Прошивальщик" }, Modal(() => Click(form, "buttonFlushDevice")));
                // From 0x2000 fileAA holds the 32 bytes 0 to 31 of the two data lines, followed by
                // 32 zero bytes.
                Assert.Equal(Enumerable.Range(0, 32).Select(b => (byte)b).Concat(new byte[32]),
                    File.ReadAllBytes(dev.DataFile + ".fileAA").Skip(0x2000));
                Assert.Equal("SPI-SC v1.2\0", new string(File.ReadAllBytes(dev.DataFile + ".file55").Select(b => (char)b).ToArray()));
                Assert.Equal(new byte[] { 0, 0xFF }, File.ReadAllBytes(dev.DataFile + ".fileFF"));
            }
        }

        [Fact]
        public void FormUniFWReflashWritesAndChecksBlocks()
        {
            using (var dev = new DeviceStandIn("unit 1\n"))
            using (var form = new FormUniFWReflash(ModBusMasterDeviceRTUTests.Connect(dev, new GFG_A_01_VRG())))
            {
                form.Show();
                var state = Ctl<ListBox>(form, "listBoxCurrentState").Items;
                LoadHex(form, dev.DataFile + ".hex", UniHex);
                Click(form, "buttonFlushDevice");
                // 20 bytes is the 16-byte line plus the 4-byte word. The 16 bytes at 0x08000078
                // run to 0x08000087, so they fill two 0x80 blocks, and the word makes a third
                // block at 0x08002000.
                Assert.Equal(new[] { "Прошивка загружена (20 байт, 3 блоков)", "Блок 08000000 записан", "Блок 08000080 записан",
                    "Блок 08002000 записан", "Прошивка записана", "Блок 08000000 прошел проверку", "Блок 08000080 прошел проверку",
                    "Блок 08002000 прошел проверку", "Прошивка проверена" }, state.Cast<string>());

                // Only the form gets the changed word; the device still holds the block written
                // above.
                LoadHex(form, dev.DataFile + ".hex", UniHex.Replace("DEADBEEFA4", "DEADBEEEA5"));
                // проверка блоков, которой заканчивается "Прошить": прибор хранит иной блок
                typeof(FormUniFWReflash).GetMethod("ProcessBlocks", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { false });
                Assert.Equal("Блок 08002000 не прошел проверку: MemoryParityError", state[state.Count - 1]);
            }
        }

        [Fact]
        public void FormUniFWReflashRefusesMalformedHex()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".hex");
            // A null master is enough here, since only loading and the button state are tested,
            // never a write.
            using (var form = new FormUniFWReflash(null))
            {
                form.Show();
                var state = Ctl<ListBox>(form, "listBoxCurrentState").Items;
                LoadHex(form, path, UniHex);
                Assert.True(Ctl<Button>(form, "buttonFlushDevice").Enabled);
                foreach (var bad in new[] {
                    new[] { "EFA4", "EFA5", "В строке 3 несовпадает контрольная сумма" },
                    new[] { ":04200000", ":05200000", "В строке 3 несовпадает количество данных" },
                    new[] { "00DEADBEEFA4", "03DEADBEEFA1", "В строке 3 указан неизвестный тип записи (03)" },
                    new[] { ":00000001FF", "", "Маркер конца файла не обнаружен" } })
                {
                    LoadHex(form, path, UniHex.Replace(bad[0], bad[1]));
                    // After each failed load the list holds only that error line.
                    Assert.Equal(new[] { "Ошибка загрузки файла: " + bad[2] }, state.Cast<string>());
                    // A failed load disables the write button even though the valid file had
                    // enabled it.
                    Assert.False(Ctl<Button>(form, "buttonFlushDevice").Enabled);
                }
            }
            // path is not inside a DeviceStandIn directory, so this test deletes it itself.
            File.Delete(path);
        }
    }
}
