/*
 * Provides the helpers both test classes share, and tests the library's editing dialogs. Ctl reads
 * any instance field by name, Click presses a named button, and WhenShown answers a modal form
 * from a timer. Each dialog test shows the form without blocking, fills its private controls,
 * presses its accept button, then checks DialogResult and the object the dialog returns or edits.
 * Where a dialog opens through ShowDialog or from a button inside another dialog, the call blocks
 * until it closes, so its answer is armed with WhenShown beforehand.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALRATOR.ModBus.SPISC;
using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;
using Xunit;

namespace CALRATOR.Tests
{
    // Диалоги 002 под Xvfb: значения ставятся в их же контролы, приём - их же кнопками.
    public class FormsTests
    {
        internal static T Ctl<T>(object owner, string name)
        {
            // Looks the field up on owner's runtime type; a name not found makes GetField return
            // null and the call throw, and a field of another type fails the cast to T.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        internal static void Click(Form form, string button)
        {
            Ctl<Button>(form, button).PerformClick();
        }

        // Модальное окно (ShowDialog, MessageBox) обслуживается таймером, пока его цикл сообщений идёт.
        internal static Timer WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread through whatever message loop is
            // running, including the nested loop of ShowDialog or a message box. This lets it act
            // while the test's own call is blocked.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The most recently opened visible match wins, so a nested dialog is chosen over
                // the form that opened it.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible && match(x));
                if (f == null) return;
                // Stopped before act, because act may itself block in a modal loop and later ticks
                // would run it again; each timer acts once at most.
                timer.Stop();
                act(f);
            };
            timer.Start();
            // Returned so the caller can stop it when the form may never appear; otherwise it
            // keeps ticking until a match.
            return timer;
        }

        static Timer CloseMessageBox()
        {
            // Closes the next message box without reading it, used where the test only needs the
            // refusal to pass.
            return WhenShown(f => f.GetType().Name.Contains("MessageBox"), f => f.Close());
        }

        [Fact]
        public void VariablePropertiesAddAndEditKeepFlags()
        {
            var hr = new ModBusVariableUInt16("Давление", 0x10, ModBusMemSegment.HoldingRegisters, false, true) { ShowHex = true };
            var list = new List<ModBusVariable> { hr };

            // Add mode (false) with one variable at 0x10.
            using (var form = new FormEditVariableProperties(list, 0, false))
            {
                form.Show();
                // The proposed address is the next free one, 0x11, and the used address is listed
                // as "HR:0010h".
                Assert.Equal(0x11, Ctl<NumericUpDown>(form, "numericUpDownVarAddress").Value);
                Assert.Contains("HR:0010h", Ctl<ListBox>(form, "listBoxUsedAddresses").Items.Cast<string>());
                Ctl<TextBox>(form, "textBoxVarName").Text = "Температура";
                Ctl<ComboBox>(form, "comboBoxDataType").SelectedIndex = (int)ModBusDataType.Float32;
                // Segment index 1 yields HoldingRegisters, as checked below.
                Ctl<ComboBox>(form, "comboBoxMemSegment").SelectedIndex = 1;
                Click(form, "buttonAccept");
                // The accepted result is a new object of the chosen data type, not the list entry.
                var added = Assert.IsType<ModBusVariableFloat32>(form.UserVariableSettings);
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal(new object[] { "Температура", (ushort)0x11, ModBusMemSegment.HoldingRegisters },
                    new object[] { added.Name, added.MemAddress, added.Segment });
            }

            list.Add(new ModBusVariableUInt16("Код", 0x20, ModBusMemSegment.HoldingRegisters, true, false));
            foreach (int n in new[] { 0, 1 })
                using (var form = new FormEditVariableProperties(list, n, true))
                {
                    form.Show();
                    Click(form, "buttonAccept");
                    var edited = form.UserVariableSettings;
                    Assert.Equal(new[] { list[n].ReadOnly, list[n].IsBCD, list[n].ShowHex },
                        new[] { edited.ReadOnly, edited.IsBCD, edited.ShowHex });
                }

            // Порядок байт 64-битной переменной выбирается при добавлении
            using (var form = new FormEditVariableProperties(list, 0, false))
            {
                form.Show();
                Ctl<ComboBox>(form, "comboBoxDataType").SelectedIndex = (int)ModBusDataType.UInt64;
                var order = Ctl<ComboBox>(form, "comboBoxBytesOrder");
                // Choosing a 64-bit type enables the byte-order box; index 2 maps to LE_1234.
                Assert.True(order.Enabled);
                order.SelectedIndex = 2;
                Click(form, "buttonAccept");
                Assert.Equal(ModBusBytesOrder.LE_1234, Assert.IsType<ModBusVariableUInt64>(form.UserVariableSettings).BytesOrder);
            }
        }

        [Fact]
        public void VariableValueWritesNumberHexAndDate()
        {
            var word = new ModBusVariableUInt16("Слово", 0, ModBusMemSegment.HoldingRegisters);
            using (var form = new FormEditVariableValue(word))
            {
                form.Show();
                form.numericUpDown.Value = 1234;
                // buttonWrite closes with Yes and stores the value in the variable itself.
                Click(form, "buttonWrite");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal((ushort)1234, word.Value);
            }
            using (var form = new FormEditVariableValue(word))
            {
                form.Show();
                Ctl<CheckBox>(form, "checkBoxIsHex").Checked = true;
                // With hex mode on, the text is parsed as hex.
                form.numericUpDown.Text = "BEEF";
                // button1 also stores the value but closes with OK instead of Yes.
                Click(form, "button1");
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal((ushort)0xBEEF, word.Value);
            }
            var date = new ModBusVariableDateUNIX("Часы", 0, ModBusMemSegment.HoldingRegisters, ModBusBytesOrder.BE_3412,
                ModBusDateTimeViewMode.DateAndTime, false);
            using (var form = new FormEditVariableValue(date))
            {
                form.Show();
                form.dateTimePicker.Value = new DateTime(2024, 5, 17, 10, 20, 30);
                Click(form, "buttonWrite");
                // Date and time written through the picker come back unchanged from the variable.
                Assert.Equal(new DateTime(2024, 5, 17, 10, 20, 30), ((IModBusVariableDate)date).DateTimeValue);
            }
            // BCD в четырёх регистрах: шестнадцать десятичных цифр
            var bcd64 = new ModBusVariableUInt64("Объём", 0, ModBusMemSegment.HoldingRegisters, ModBusBytesOrder.BE_3412) { IsBCD = true, Value = 1234567890123456 };
            using (var form = new FormEditVariableValue(bcd64))
            {
                form.Show();
                // Accepting unchanged must keep all 16 BCD digits in the four registers.
                Click(form, "buttonWrite");
                Assert.Equal(1234567890123456UL, bcd64.Value);
            }
        }

        [Fact]
        public void SlaveSettingsNewDeviceAndRefusedAddress()
        {
            // No template and no used-address list: the dialog creates a new device from the name
            // and address typed in.
            using (var form = new FormEditSlaveSettings(null, null, false))
            {
                form.Show();
                Ctl<TextBox>(form, "textBoxSlaveDeviceName").Text = "Корректор";
                Ctl<NumericUpDown>(form, "numericUpDownSlaveAddress").Value = 5;
                Click(form, "buttonAccept");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal("Корректор", form.SlaveDevice.Name);
                Assert.Equal(5, form.SlaveDevice.UnitID);
            }
            var used = new ModBusSlaveDevice(3, "Счётчик", 200, 500, 1);
            using (var form = new FormEditSlaveSettings(used, new List<int> { 3 }, false))
            {
                form.Show();
                // With 3 in use, the proposed address is 4.
                Assert.Equal(4, Ctl<NumericUpDown>(form, "numericUpDownSlaveAddress").Value);
                Ctl<NumericUpDown>(form, "numericUpDownSlaveAddress").Value = 3;
                CloseMessageBox();
                // A used address is refused with a message: no device is returned and the form
                // stays open.
                Click(form, "buttonAccept");
                Assert.Null(form.SlaveDevice);
                Assert.True(form.Visible);
            }
            // Новое устройство без образца: адреса других устройств тоже заняты
            using (var form = new FormEditSlaveSettings(null, new List<int> { 1 }, false))
            {
                form.Show();
                CloseMessageBox();
                // Accepting the address the dialog starts with is refused, because of the used
                // list.
                Click(form, "buttonAccept");
                Assert.Null(form.SlaveDevice);
            }
        }

        [Fact]
        public void SlaveSettingsReloadedForAnotherDevice()
        {
            var first = new ModBusSlaveDevice(3, "Счётчик", 200, 500, 1);
            first.AddVariable(new ModBusVariableUInt16("Давление", 0x10, ModBusMemSegment.HoldingRegisters));
            var second = new ModBusSlaveDevice(4, "Корректор", 200, 500, 1);
            second.AddVariable(new ModBusVariableUInt16("Температура", 0x20, ModBusMemSegment.HoldingRegisters));
            var ids = new List<int> { 3, 4 };
            using (var form = new FormEditSlaveSettings(first, ids, true))
            {
                // ShowDialog blocks, so the accept click comes from the timer.
                WhenShown(f => f is FormEditSlaveSettings, f => Click(f, "buttonAccept"));
                Assert.Equal(DialogResult.Yes, form.ShowDialog());

                // Тот же диалог для другого устройства: добавить переменную и принять свой адрес
                form.LoadSlaveSettings(second, ids, true);
                WhenShown(f => f is FormEditSlaveSettings, f =>
                {
                    // Armed before buttonAdd, which opens the variable dialog modally; it is
                    // accepted with its defaults, adding one variable.
                    WhenShown(v => v is FormEditVariableProperties, v => Click(v, "buttonAccept"));
                    Click(f, "buttonAdd");
                    // A refusal may or may not appear; the timer is stopped right after so it
                    // can't close a later box, and closing f if still visible lets ShowDialog
                    // return either way.
                    Timer refusal = CloseMessageBox();
                    Click(f, "buttonAccept");
                    refusal.Stop();
                    if (f.Visible) f.Close();
                });
                form.ShowDialog();
                Assert.NotNull(form.SlaveDevice);
                // The second device keeps its address 4 and now has two variables, shown as two
                // grid rows.
                Assert.Equal(new[] { 4, 2, 2 }, new[] { form.SlaveDevice.UnitID, form.SlaveDevice.VariablesCount,
                    Ctl<DataGridView>(form, "dataGridViewVariables").Rows.Count });
            }
        }

        [Fact]
        public void MasterSettingsSlaveTableAndPortAccepted()
        {
            var master = new ModBusMasterDeviceRTU();
            master.AddSlaveDevice(new ModBusSlaveDevice(1, "Корректор", 200, 500, 1));
            using (var form = new FormEditMasterSettings(master))
            {
                form.Show();
                var grid = Ctl<DataGridView>(form, "dataGridViewSlaveDevices");
                Assert.Equal("Корректор", grid[0, 0].Value);
                WhenShown(f => f is FormEditSlaveSettings, f => Click(f, "buttonAccept"));
                // The new slave dialog is accepted with its defaults and gets the next ID, 2,
                // which the grid shows in row 1.
                Click(form, "buttonAddSlaveDevice");
                Assert.Equal(new[] { 1, 2 }, master.SlaveDevicesID);
                Assert.Equal("2", grid[1, 1].Value);

                var port = Ctl<COMPortSettingsUserControl>(form, "comPortSettingsUserControl");
                ((ISerialPortSettings)port).SetSerialPortName("COM7");
                Ctl<ComboBox>(port, "comboBoxBaudRate").Text = "19200";
                // Accepting copies the embedded port control's name and baud rate into the
                // master's PortSettings.
                Click(form, "buttonAccept");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                Assert.Equal("COM7", master.PortSettings.SerialPortName);
                Assert.Equal(19200, master.PortSettings.SerialPortBaudRate);
            }
        }

        [Fact]
        public void TransportMasterReturnsSettingsAndRefusesUsedPortAndUnitID()
        {
            var existing = new ModBusTransportMasterSettings(1000, 1, new SerialPortIOSettings("COM1", 9600, Parity.None, StopBits.One),
                new List<ModBusTransportSlaveSettings> { new ModBusTransportSlaveSettings(200, 200, 1, 1) });
            var list = new List<ModBusTransportMasterSettings> { existing };
            using (var form = new FormEditTransportMaster())
            {
                form.Show();
                ((ITransportMasterSettings)form).LoadTransportMasterSettings(list, 0, false);
                var port = (ISerialPortSettings)Ctl<COMPortSettingsUserControl>(form, "comPortSettingsUserControl");
                CloseMessageBox();
                // Accepting on a used port is refused: a message, and DialogResult stays None.
                Click(form, "buttonAccept");
                Assert.Equal(DialogResult.None, form.DialogResult);

                // Unit ID 1 занят: диалог устройства предлагает 2, ставим 1 - отказ, затем 7 - принято
                decimal proposed = 0;
                DialogResult refused = DialogResult.Abort;
                // The slave dialog is modal, so both attempts run inside the timer callback,
                // before buttonAddSlave returns.
                WhenShown(f => f is FormEditTransportSlaveDevice, f =>
                {
                    var unitID = Ctl<NumericUpDown>(f, "numericUpDownUnitID");
                    proposed = unitID.Value;
                    unitID.Value = 1;
                    CloseMessageBox();
                    Click(f, "buttonAccept");
                    refused = f.DialogResult;
                    // After the refusal the same dialog stays open; 7 is free and is accepted.
                    unitID.Value = 7;
                    Click(f, "buttonAccept");
                });
                Click(form, "buttonAddSlave");
                Assert.Equal(new object[] { 2m, DialogResult.None }, new object[] { proposed, refused });
                port.SetSerialPortName("COM2");
                Click(form, "buttonAccept");
                Assert.Equal(DialogResult.Yes, form.DialogResult);
                var result = ((ITransportMasterSettings)form).GetTransportMasterSettings();
                Assert.Equal("COM2", result.PortSettings.SerialPortName);
                // The existing slave with gateway Unit ID 1 is kept, and the new one with 7
                // follows it.
                Assert.Equal(new byte[] { 1, 7 }, result.SlaveDevices.Select(s => s.UnitIDForGateway));
            }
        }

        [Fact]
        public void COMPortSettingsLoadedAndGotBack()
        {
            using (var control = new COMPortSettingsUserControl())
            {
                ISerialPortSettings port = control;
                port.LoadSerialPortIOSettings(new SerialPortIOSettings("/dev/ttyUSB3", 19200, Parity.Even, StopBits.Two, true, false), false);
                // The settings come back unchanged, including the parity, stop bits and the
                // DSR/RTS flags.
                Assert.Equal("Порт /dev/ttyUSB3: скорость = 19200, чётность = Even, стоповых бит = Two, DSR = True, RTS = False",
                    port.GetSerialPortIOSettings().ToString());
            }
        }
    }
}
