/*
 * Runs the Modbus TCP cached gateway and its serial transport end to end. socat links two pseudo
 * terminals, and the transport dispatcher works on one end of the pair. A loopback TCP client
 * sends hand-built Modbus TCP frames through Ask and decodes register replies with Regs. Each test
 * instance gets a fresh temporary folder, and XDG_CONFIG_HOME points into it so that saved
 * settings land there. Dispose kills socat, restores the variable and deletes the folder. The
 * required order is: start the transports, start the gateway, wait for the Ready state events,
 * then query. Stopping reverses that order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CALRATOR.ModBusAPI;
using Xunit;

namespace CALRATOR.Tests
{
    // Шлюз Modbus TCP с кэшем регистров: транспорт на паре псевдотерминалов socat, клиент TCP на loopback.
    public class GatewayTests : IDisposable
    {
        /// <summary>
        /// A GUID makes the folder unique, so separate test instances do not share socat links or
        /// configuration files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "gw" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Read before the constructor overrides it, so Dispose can restore the caller's value,
        /// which may be null.
        /// </summary>
        readonly string cfgHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        Process socat;

        public GatewayTests()
        {
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "cfg")); // файлы настроек: во временную папку
        }

        public void Dispose()
        {
            // Only the tests that need the pty pair start socat, so it can be null here.
            if (socat != null && !socat.HasExited) socat.Kill();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", cfgHome);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Binding to port 0 makes the OS choose an unused loopback port; the listener is then
        /// stopped so the gateway can bind that port.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Builds one serial master at 9600 baud, no parity, one stop bit, with one slave that the
        /// gateway serves under unitID. The save/load test reads the first 100 back as
        /// PauseBetweenRequestsMS.
        /// </summary>
        static ModBusIODispatcherSettings Transport(string portName, byte unitID) =>
            new ModBusIODispatcherSettings(false, new List<ModBusTransportMasterSettings> {
                new ModBusTransportMasterSettings(100, 1, new SerialPortIOSettings(portName, 9600, Parity.None, StopBits.One),
                    new List<ModBusTransportSlaveSettings> { new ModBusTransportSlaveSettings(200, 200, unitID, 1) }) });

        /// <summary>
        /// Transaction id shared by every Ask call. It is incremented before each request so the
        /// reply header can be matched against it.
        /// </summary>
        static ushort tid = 0x1200;

        // Запрос Modbus TCP; проверяет заголовок ответа, возвращает PDU ответа.
        static byte[] Ask(NetworkStream s, byte unit, params byte[] pdu)
        {
            tid++;
            var adu = new byte[7 + pdu.Length];
            // MBAP header layout: bytes 0–1 are the transaction id, 2–3 the protocol id (left 0),
            // 4–5 the length of the unit id plus the PDU, and 6 the unit id. Only the low length
            // byte is set, so a PDU must stay under 255 bytes.
            adu[0] = (byte)(tid >> 8); adu[1] = (byte)tid; adu[5] = (byte)(pdu.Length + 1); adu[6] = unit;
            pdu.CopyTo(adu, 7);
            s.Write(adu, 0, adu.Length);
            var head = new byte[7];
            // A stream read may return fewer bytes than asked, so the loop keeps reading until all
            // 7 header bytes are in.
            for (int n = 0; n < 7; ) n += s.Read(head, n, 7 - n);
            Assert.Equal(new byte[] { (byte)(tid >> 8), (byte)tid, 0, 0, 0 }, new[] { head[0], head[1], head[2], head[3], head[4] });
            Assert.Equal(unit, head[6]);
            // The length field counts the unit id, so the PDU is one byte shorter. For example, a
            // length of 3 means a 2-byte exception reply.
            var reply = new byte[head[5] - 1];
            for (int n = 0; n < reply.Length; ) n += s.Read(reply, n, reply.Length - n);
            return reply;
        }

        static ushort[] Regs(byte[] reply)
        {
            // In a register read reply, byte 1 is the byte count. It must equal the PDU length
            // minus the function and count bytes, so 10 registers give 20.
            Assert.Equal(reply.Length - 2, reply[1]);
            var r = new ushort[reply[1] / 2];
            // Each register is rebuilt big-endian from its two bytes.
            for (int i = 0; i < r.Length; i++) r[i] = (ushort)(reply[2 + 2 * i] << 8 | reply[3 + 2 * i]);
            return r;
        }

        static bool WaitFor(Func<bool> cond)
        {
            // Checks the condition every 100 ms for about 10 s. The final evaluation counts, so a
            // success that arrives at the last moment still passes.
            for (int i = 0; i < 100 && !cond(); i++) Thread.Sleep(100);
            return cond();
        }

        [Fact]
        public void ServesConverterMapsToTcpClient()
        {
            string a = Path.Combine(dir, "A"), b = Path.Combine(dir, "B");
            // socat creates two linked pseudo terminals and exposes them as the symlinks A and B.
            // The raw and echo=0 options pass bytes through unaltered in both directions.
            socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={a} pty,raw,echo=0,link={b}") { UseShellExecute = false });
            // The symlinks exist only once socat is running, so the test waits for them before any
            // port is opened.
            Assert.True(WaitFor(() => File.Exists(a) && File.Exists(b)));

            int port = FreePort();
            var gw = new ModBusTCPCachedGatewayAPI("gw" + port, new RndGenDeviceIOConverter());
            // Per the save/load test's field order: LAN clients off, run-after-load off, listening
            // on the free port, transaction emulation time 0.
            gw.GatewayMainSettings = new ModBusGatewaySettings(false, false, port, 0);
            // The transport serves unit id 5 on pty A. Nothing is attached to B in this test.
            gw.TransportDispatcherMainSettings = Transport(a, 5);
            var gwModes = new List<GatewayStateMode>();
            var trModes = new List<ConvertersStateMode>();
            // The lists are locked on every access in the WaitFor checks because state events may
            // be raised on other threads.
            gw.GatewayStateChanged += (o, e) => { lock (gwModes) gwModes.Add(e.Mode); };
            gw.TransportStateChanged += (o, e) => { lock (trModes) trModes.Add(e.Mode); };
            // The transports start before the gateway, and both Ready events are awaited before
            // any client connects.
            gw.StartTransportsDispatcher();
            gw.StartGatewayBegin();
            Assert.True(WaitFor(() => { lock (gwModes) return gwModes.Contains(GatewayStateMode.Ready); }));
            Assert.True(WaitFor(() => { lock (trModes) return trModes.Contains(ConvertersStateMode.SingleTransportReady); }));

            using (var c = new TcpClient())
            {
                c.Connect(IPAddress.Loopback, port);
                var s = c.GetStream();
                byte[] r = null;
                // Карта устройства появляется после первого опроса транспорта.
                Assert.True(WaitFor(() => (r = Ask(s, 5, 4, 0, 0, 0, 10))[0] == 4));
                // The request is function 4 (read input registers) from address 0 for 10
                // registers. Any first byte other than 4, such as an exception reply, makes
                // WaitFor retry.
                Assert.All(Regs(r), v => Assert.InRange(v, 3000, 3999));
                // Function 3 reads the holding registers over the same range.
                Assert.All(Regs(Ask(s, 5, 3, 0, 0, 0, 10)), v => Assert.InRange(v, 4000, 4999));

                // Function 6 writes 0x04D2 (1234) to register 2, and the reply must echo the
                // request exactly.
                Assert.Equal(new byte[] { 6, 0, 2, 0x04, 0xD2 }, Ask(s, 5, 6, 0, 2, 0x04, 0xD2));
                // Function 16 writes two registers starting at 7: byte count 4, then the values 7
                // and 8. The reply echoes only the address and quantity.
                Assert.Equal(new byte[] { 16, 0, 7, 0, 2 }, Ask(s, 5, 16, 0, 7, 0, 2, 4, 0, 7, 0, 8));
                // The written values are awaited by polling, not expected on the very next read.
                Assert.True(WaitFor(() => { var h = Regs(Ask(s, 5, 3, 0, 0, 0, 10)); return h[2] == 1234 && h[7] == 7 && h[8] == 8; }));
                // Запись нескольких регистров без счётчика байт и данных не подтверждается
                Assert.Equal(new byte[] { 0x90, 3 }, Ask(s, 5, 16, 0, 3, 0, 2));

                // Expected exception replies. Function 1 is not served (code 1). Reading 5
                // registers from address 8 passes the readable range 0–9 (code 2). Writing
                // register 10 is also out of range (code 2). Unit 6 is not configured, which gives
                // code 10.
                Assert.Equal(new byte[] { 0x81, 1 }, Ask(s, 5, 1, 0, 0, 0, 1));
                Assert.Equal(new byte[] { 0x83, 2 }, Ask(s, 5, 3, 0, 8, 0, 5));
                Assert.Equal(new byte[] { 0x86, 2 }, Ask(s, 5, 6, 0, 10, 0, 1));
                Assert.Equal(new byte[] { 0x84, 10 }, Ask(s, 6, 4, 0, 0, 0, 1));
            }

            // Both stops are only requested here; WaitFor then watches the alive flags until both
            // report false.
            gw.StopGateway(false);
            gw.StopTransports(false);
            Assert.True(WaitFor(() => !gw.GatewayIsAlive && !gw.TransportsDispatcherIsAlive));
            // Closing shows up as a transport event, and the gateway's last reported mode is
            // NotStarted again. Its listener is gone, so a new connection is refused.
            Assert.Contains(ConvertersStateMode.SingleTransportClosed, trModes);
            Assert.Equal(GatewayStateMode.NotStarted, gwModes[gwModes.Count - 1]);
            var e = Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, port));
            Assert.Equal(SocketError.ConnectionRefused, e.SocketErrorCode);
        }

        [Fact]
        public void TransportWaitsForFirstByteOfSlowDevice()
        {
            string a = Path.Combine(dir, "A"), b = Path.Combine(dir, "B");
            socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={a} pty,raw,echo=0,link={b}") { UseShellExecute = false });
            Assert.True(WaitFor(() => File.Exists(a) && File.Exists(b)));

            // Uses the serial IO class directly, without the gateway. Pty A is the master side and
            // B plays the device.
            var io = new ModBusRTUSerialPortIO(new SerialPortIOSettings(a, 9600, Parity.None, StopBits.One));
            using (var device = new SerialPort(b, 9600))
            {
                Assert.True(io.Connect());
                device.Open();
                // Прибор отвечает через 150 мс: позже десяти символов (29 мс), но раньше времени ожидания первого байта
                byte[] reply = { 1, 3, 2, 0x12, 0x34, 0xB5, 0x33 }, buf = new byte[16];
                // The reply is written from another thread so that ReadAndAutoSync is already
                // waiting when the bytes arrive.
                var answer = new Thread(() => { Thread.Sleep(150); device.Write(reply, 0, reply.Length); });
                answer.Start();
                int n = 0, offset = 0;
                // The callback gets the buffer, the bytes received so far, the start offset and a
                // size by reference. Here it accepts a frame once seven bytes from the offset are
                // in and the first of them is address 1.
                Assert.True(io.ReadAndAutoSync(buf, 1000, reply.Length, ref n, ref offset,
                    (byte[] data, int len, int off, ref int size) => len - off >= reply.Length && data[off] == 1));
                answer.Join();
                // n is the byte count the call filled in. The frame must arrive unchanged.
                Assert.Equal(reply, buf.Take(n));
                io.Disconnect();
            }
        }

        [Fact]
        public void SettingsSavedAndLoadedBack()
        {
            string err = null;
            // err is passed as the assertion message so that a failed save shows its reason.
            Assert.True(new ModBusGatewaySettings(true, true, 5123, 70).SaveConfiguration("cfg", ref err), err);
            // Loading by the same name reads the file back from the temporary configuration
            // folder.
            var g = ModBusGatewaySettings.LoadConfiguration("cfg");
            Assert.Equal(new object[] { true, true, 5123, 70 }, new object[] { g.EnableLANClients, g.RunAfterLoad, g.TcpPortNumber, g.TimeToTransactionEMUms });

            Assert.True(Transport("ttyX", 9).SaveConfiguration("cfg", ref err), err);
            // The transport settings are checked field by field: port name, baud rate, parity,
            // pause between requests, and the slave's gateway unit id.
            var t = ModBusIODispatcherSettings.LoadConfiguration("cfg").SerialMasterDevices[0];
            Assert.Equal(new object[] { "ttyX", 9600, Parity.None, 100, (byte)9 },
                new object[] { t.PortSettings.SerialPortName, t.PortSettings.SerialPortBaudRate, t.PortSettings.SerialPortParity, t.PauseBetweenRequestsMS, t.SlaveDevices[0].UnitIDForGateway });
        }
    }
}
