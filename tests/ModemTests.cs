using System;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using CALRATOR.ModBus.SPISC.Properties;
using CALRATOR.ModBusAPI;
using GALDELIX;
using TFG_GFG_OldProto;
using Xunit;
using static CALRATOR.Tests.ModBusMasterDeviceRTUTests;
using static CALRATOR.Tests.FormsTests;

namespace CALRATOR.Tests
{
    // Связь через AT-модем, как в окне программы: модем на порту мастера RTU, вызов FormCallDevice,
    // разрыв FormDisconnectModem; прибор-заглушка в режиме модема со своим номером.
    public class ModemTests
    {
        const string Number = "5551234";

        static bool Read(ModBusMasterDevice master, ushort[] regs)
        {
            ModBusError err;
            // Reads regs.Length registers starting at address 0 into regs and returns the master's
            // success flag; the error code is discarded.
            return master.ReadRegVariables(0, false, 0, (ushort)regs.Length, out err, regs);
        }

        // Набор номера кнопкой окна; возвращает текст состояния окна
        static string Call(UniATModem modem, string number, out DialogResult result)
        {
            using (var form = new FormCallDevice(modem))
            {
                form.Show();
                Ctl<TextBox>(form, "textBoxPhone").Text = number;
                Ctl<Button>(form, "buttonCall").PerformClick();
                // The result and label text are taken inside the using block, before the form is
                // disposed.
                result = form.DialogResult;
                return Ctl<Label>(form, "labelState").Text;
            }
        }

        [Fact]
        public void CallReadThroughModemAndHangUp()
        {
            using (var dev = new DeviceStandIn("unit 1\nhr 0 100 200\n", "modem", Number))
            {
                var master = Connect(dev);
                var modem = new UniATModem(master.SerialPortIOInstance.SerialPort);
                // The expected "CONNECT 4800" reply is checked against this stored speed index.
                Settings.Default.LastModemSpeedIndex = 2;
                Assert.Equal("CONNECT 4800", Call(modem, Number, out DialogResult result));
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(StateEnum.CommCSD, modem.State);
                var regs = new ushort[2];
                Assert.True(Read(master, regs));
                Assert.Equal(new ushort[] { 100, 200 }, regs);

                using (var form = new FormDisconnectModem(modem))
                {
                    form.Show();
                    var button = Ctl<Button>(form, "buttonClose");
                    // Pumps messages for up to 10 seconds until buttonClose enables, so the
                    // window's hang-up can proceed; the label is checked even if the wait timed
                    // out.
                    for (DateTime end = DateTime.Now.AddSeconds(10); !button.Enabled && DateTime.Now < end; )
                        Application.DoEvents();
                    Assert.Equal("Связь разорвана", Ctl<Label>(form, "labelState").Text);
                }
                Assert.Equal(StateEnum.Ready, modem.State);
                // The same read must now fail because the link is down.
                Assert.False(Read(master, regs));
                master.Disconnect();
            }
        }

        [Fact]
        public void WrongNumberOrNoModemGivesNoCall()
        {
            using (var dev = new DeviceStandIn("unit 1\nhr 0 100\n", "modem", Number))
            {
                var master = Connect(dev);
                var modem = new UniATModem(master.SerialPortIOInstance.SerialPort);
                // The retry setting is lowered to 2 before the failing call.
                Settings.Default.LastMaxModemRetry = 2;
                Assert.Equal("Связь не установлена: NO CARRIER", Call(modem, "5550000", out DialogResult result));
                // DialogResult.None means the failed call does not close the window with a result.
                Assert.Equal(DialogResult.None, result);
                // The dialled number is stored in settings even though the call failed.
                Assert.Equal("5550000", Settings.Default.LastPhoneNumber);
                Assert.Equal(StateEnum.Ready, modem.State);
                Assert.False(Read(master, new ushort[1]));
                master.Disconnect();
            }
            // Прибор без модема: на AT никто не отвечает
            using (var dev = new DeviceStandIn("unit 1\nhr 0 100\n"))
            {
                var master = Connect(dev);
                var modem = new UniATModem(master.SerialPortIOInstance.SerialPort);
                Assert.Equal("Модем не отвечает: нет ответа", Call(modem, Number, out DialogResult result));
                // With no modem the state is NotConnected, unlike the Ready state left after NO
                // CARRIER.
                Assert.Equal(StateEnum.NotConnected, modem.State);
                master.Disconnect();
            }
        }
    }
}
