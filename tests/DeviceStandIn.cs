using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace CALRATOR.Tests
{
    // Прибор-заглушка stubs/DeviceStandIn на дальнем конце новой пары псевдотерминалов socat.
    // PortPath - ближний конец, его открывает мастер (процессу тестов нужен LD_PRELOAD=stubs/ptyshim.so, см. test.sh).
    // using (var dev = new DeviceStandIn("unit 1\nhr 0 100 200")) { ... dev.PortPath ... }
    public sealed class DeviceStandIn : IDisposable
    {
        public readonly string PortPath;
        public string DataFile { get { return Path.Combine(dir, "device.txt"); } }
        private readonly string dir = Path.Combine(Path.GetTempPath(), "calrator-" + Guid.NewGuid().ToString("N"));
        private readonly Process socat, device;

        public DeviceStandIn(string dataFileText, params string[] extraArgs)
        {
            Directory.CreateDirectory(dir);
            string dataFile = Path.Combine(dir, "device.txt"), devicePath = Path.Combine(dir, "device");
            File.WriteAllText(dataFile, dataFileText);
            PortPath = Path.Combine(dir, "master");
            socat = Start("socat", "pty,raw,echo=0,link=" + PortPath, "pty,raw,echo=0,link=" + devicePath);
            for (int i = 0; i < 100 && !(File.Exists(PortPath) && File.Exists(devicePath)); i++)
                Thread.Sleep(100);
            var ready = new ManualResetEvent(false);
            device = Start("mono", new[] { Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceStandIn.exe"),
                devicePath, dataFile }.Concat(extraArgs).ToArray());
            device.OutputDataReceived += (s, e) => { if (e.Data != null && e.Data.StartsWith("ready")) ready.Set(); };
            device.BeginOutputReadLine();
            for (int i = 0; i < 300 && !device.HasExited && !ready.WaitOne(100); i++) { }
            if (!ready.WaitOne(0))
            {
                string err = device.HasExited ? device.StandardError.ReadToEnd() : "no answer";
                Dispose();
                throw new InvalidOperationException("DeviceStandIn did not start: " + err);
            }
        }

        private static Process Start(string file, params string[] args)
        {
            return Process.Start(new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true
            });
        }

        public void Dispose()
        {
            foreach (Process p in new[] { device, socat })
            {
                if (p == null) continue;
                try { if (!p.HasExited) p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
                p.Dispose();
            }
            Directory.Delete(dir, true);
        }
    }
}
