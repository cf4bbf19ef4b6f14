// Заглушка: прибор (ведомое устройство ModBus RTU) на последовательной линии.
// Открывает порт (дальний конец пары псевдотерминалов socat; под Mono нужен LD_PRELOAD=ptyshim.so)
// и отвечает на запросы к своему адресу из памяти, загруженной из файла данных; записи хранит в памяти.
// Запуск: mono DeviceStandIn.exe ПОРТ ФАЙЛ_ДАННЫХ [modem НОМЕР].  Формат файла данных - в README.md.
// С "modem НОМЕР" это ещё и AT-модем перед прибором: в командном режиме отвечает на AT, ATE0/ATE1, AT+CBST,
// ATD<номер> (CONNECT <скорость> на свой номер, иначе NO CARRIER), ATH; в режиме данных (после CONNECT)
// отвечает прибор из той же памяти, пока пауза, "+++", пауза не вернут модем в командный режим.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;

namespace CALRATOR.Stubs {

    partial class DeviceStandIn {
        // Исключение ModBus: код ошибки уходит в ответе [функция | 0x80][код]
        class ModBusException : Exception { public readonly byte Code; public ModBusException(byte code) { Code = code; } }

        byte unit = 1;
        byte[] slaveId = new byte[0];
        readonly Dictionary<int, ushort> hr = new Dictionary<int, ushort>(), ir = new Dictionary<int, ushort>();
        readonly Dictionary<int, bool> coils = new Dictionary<int, bool>(), di = new Dictionary<int, bool>();
        // Функции: код -> обработчик PDU запроса, возвращающий PDU ответа. Новые функции добавляются сюда.
        readonly Dictionary<byte, Func<byte[], byte[]>> functions = new Dictionary<byte, Func<byte[], byte[]>>();
        // Модем: свой номер (null - модема нет), режим данных, эхо, скорость канала по коду AT+CBST
        string modemNumber, atLine = "";
        bool dataMode, echo = true;
        int speed = 9600;
        static readonly Dictionary<string, int> cbstSpeeds = new Dictionary<string, int> { { "0", 9600 }, { "4", 2400 }, { "6", 4800 }, { "7", 9600 }, { "14", 14400 } };

        static int Main(string[] args) {
            if (args.Length < 2) {
                Console.Error.WriteLine("usage: mono DeviceStandIn.exe PORT DATAFILE [modem NUMBER]");
                return (2);
            }
            DeviceStandIn dev = new DeviceStandIn(File.ReadAllLines(args[1])) { dataFile = args[1] };
            if (args.Length > 3 && args[2] == "modem") dev.modemNumber = args[3];
            using (SerialPort port = new SerialPort(args[0], 9600)) {
                port.Open();
                Console.WriteLine("ready " + args[0] + " unit " + dev.unit);
                dev.Serve(port);
            }
            return (0);
        }

        DeviceStandIn(string[] dataLines) {
            for (int n = 0; n < dataLines.Length; n ++) {
                string[] w = dataLines[n].Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                switch (w[0].ToLowerInvariant()) {
                    case "unit":    unit = (byte)Num(w[1]); break;
                    case "slaveid": slaveId = w.Skip(1).Select(s => Convert.ToByte(s, 16)).ToArray(); break;
                    case "hr":      for (int i = 2; i < w.Length; i ++) hr[Num(w[1]) + i - 2] = (ushort)Num(w[i]); break;
                    case "ir":      for (int i = 2; i < w.Length; i ++) ir[Num(w[1]) + i - 2] = (ushort)Num(w[i]); break;
                    case "coil":    for (int i = 2; i < w.Length; i ++) coils[Num(w[1]) + i - 2] = Num(w[i]) != 0; break;
                    case "di":      for (int i = 2; i < w.Length; i ++) di[Num(w[1]) + i - 2] = Num(w[i]) != 0; break;
                    default:        throw new FormatException("data file line " + (n + 1) + ": " + dataLines[n]);
                }
            }
            functions[0x01] = pdu => ReadBits(pdu, coils);
            functions[0x02] = pdu => ReadBits(pdu, di);
            functions[0x03] = pdu => ReadRegs(pdu, hr);
            functions[0x04] = pdu => ReadRegs(pdu, ir);
            functions[0x05] = pdu => {
                int addr = U16(pdu, 1), value = U16(pdu, 3);
                if (value != 0xFF00 && value != 0) throw new ModBusException(3);
                Need(coils, addr, 1, 1);
                coils[addr] = value != 0;
                return (pdu.Take(5).ToArray());
            };
            functions[0x06] = pdu => {
                Need(hr, U16(pdu, 1), 1, 1);
                hr[U16(pdu, 1)] = (ushort)U16(pdu, 3);
                return (pdu.Take(5).ToArray());
            };
            functions[0x0F] = pdu => {
                int addr = U16(pdu, 1), qty = U16(pdu, 3);
                Need(coils, addr, qty, 0x7B0);
                for (int i = 0; i < qty; i ++) coils[addr + i] = (pdu[6 + i / 8] >> (i % 8) & 1) != 0;
                return (pdu.Take(5).ToArray());
            };
            functions[0x10] = pdu => {
                int addr = U16(pdu, 1), qty = U16(pdu, 3);
                Need(hr, addr, qty, 0x7B);
                for (int i = 0; i < qty; i ++) hr[addr + i] = (ushort)U16(pdu, 6 + 2 * i);
                return (pdu.Take(5).ToArray());
            };
            functions[0x11] = pdu => new byte[] { 0x11, (byte)slaveId.Length }.Concat(slaveId).ToArray();
            AddFileFunctions();
        }

        static int Num(string s) {
            return (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? Convert.ToInt32(s.Substring(2), 16) : int.Parse(s));
        }

        static int U16(byte[] b, int offset) { return (b[offset] << 8 | b[offset + 1]); }

        // Все адреса addr..addr+qty-1 должны быть в памяти, иначе исключение 0x02
        static void Need<T>(Dictionary<int, T> mem, int addr, int qty, int maxQty) {
            if (qty < 1 || qty > maxQty) throw new ModBusException(3);
            for (int i = 0; i < qty; i ++) if (!mem.ContainsKey(addr + i)) throw new ModBusException(2);
        }

        static byte[] ReadBits(byte[] pdu, Dictionary<int, bool> mem) {
            int addr = U16(pdu, 1), qty = U16(pdu, 3);
            Need(mem, addr, qty, 0x7D0);
            byte[] reply = new byte[2 + (qty + 7) / 8];
            reply[0] = pdu[0];
            reply[1] = (byte)(reply.Length - 2);
            for (int i = 0; i < qty; i ++) if (mem[addr + i]) reply[2 + i / 8] |= (byte)(1 << (i % 8));
            return (reply);
        }

        static byte[] ReadRegs(byte[] pdu, Dictionary<int, ushort> mem) {
            int addr = U16(pdu, 1), qty = U16(pdu, 3);
            Need(mem, addr, qty, 0x7D);
            byte[] reply = new byte[2 + 2 * qty];
            reply[0] = pdu[0];
            reply[1] = (byte)(2 * qty);
            for (int i = 0; i < qty; i ++) {
                reply[2 + 2 * i] = (byte)(mem[addr + i] >> 8);
                reply[3 + 2 * i] = (byte)mem[addr + i];
            }
            return (reply);
        }

        // Кадр: [адрес][PDU][CRC-16 мл., ст.]. Кадр ищется с любого смещения (байт преамбулы, мусор),
        // он закончен, когда сходится CRC; после паузы в 200 мс недособранные байты сбрасываются.
        void Serve(SerialPort port) {
            List<byte> rx = new List<byte>();
            byte[] chunk = new byte[512];
            port.ReadTimeout = 200;
            while (true) {
                int n;
                try { n = port.Read(chunk, 0, chunk.Length); }
                catch (TimeoutException) {
                    if (dataMode && Encoding.ASCII.GetString(rx.ToArray()) == "+++") {
                        dataMode = false;
                        port.Write("\r\nOK\r\n");
                    }
                    rx.Clear();
                    continue;
                }
                if (n <= 0) return;                 // линия закрыта (ошибка чтения тоже завершает работу)
                if (modemNumber != null && !dataMode) {
                    Modem(port, Encoding.ASCII.GetString(chunk, 0, n));
                    continue;
                }
                rx.AddRange(chunk.Take(n));
                for (int start = 0; start + 4 <= rx.Count; start ++) {
                    byte[] adu = rx.Skip(start).ToArray();
                    if ((adu[0] != unit && adu[0] != 0) || CRC16(adu, adu.Length - 2) != (adu[adu.Length - 2] | adu[adu.Length - 1] << 8))
                        continue;
                    Console.WriteLine("<- " + BitConverter.ToString(rx.ToArray()));
                    rx.Clear();
                    byte[] reply = Answer(adu);
                    if (reply != null) port.Write(reply, 0, reply.Length);
                    break;
                }
            }
        }

        // Командный режим модема: строка до CR с начала "AT", ответы словами
        void Modem(SerialPort port, string text) {
            if (echo) port.Write(text);
            foreach (char c in text) {
                if (c != '\r') { atLine += c; continue; }
                int at = atLine.ToUpperInvariant().IndexOf("AT");
                string cmd = at < 0 ? null : atLine.Substring(at + 2).Trim().ToUpperInvariant(), reply = "ERROR";
                atLine = "";
                if (cmd == null) continue;
                Console.WriteLine("AT" + cmd);
                if (cmd == "" || cmd == "H" || cmd == "H0") reply = "OK";
                else if (cmd == "E0" || cmd == "E1") { echo = cmd == "E1"; reply = "OK"; }
                else if (cmd.StartsWith("+CBST=") && cbstSpeeds.TryGetValue(cmd.Substring(6).Split(',')[0], out int cbst)) {
                    speed = cbst;
                    reply = "OK";
                }
                else if (cmd.StartsWith("D")) {
                    dataMode = cmd.Substring(1).TrimStart('T', 'P') == modemNumber;
                    reply = dataMode ? "CONNECT " + speed : "NO CARRIER";
                }
                port.Write("\r\n" + reply + "\r\n");
            }
        }

        byte[] Answer(byte[] adu) {
            byte[] pdu = adu.Skip(1).Take(adu.Length - 3).ToArray(), replyPDU;
            Func<byte[], byte[]> function;
            try {
                if (!functions.TryGetValue(pdu[0], out function)) throw new ModBusException(1);
                replyPDU = function(pdu);
            }
            catch (ModBusException e) { replyPDU = new byte[] { (byte)(pdu[0] | 0x80), e.Code }; }
            catch (IndexOutOfRangeException) { replyPDU = new byte[] { (byte)(pdu[0] | 0x80), 3 }; }
            if (adu[0] == 0) return (null);     // широковещательный запрос: без ответа
            byte[] reply = new[] { unit }.Concat(replyPDU).Concat(new byte[2]).ToArray();
            ushort crc = CRC16(reply, reply.Length - 2);
            reply[reply.Length - 2] = (byte)crc;
            reply[reply.Length - 1] = (byte)(crc >> 8);
            Console.WriteLine("-> " + BitConverter.ToString(reply));
            return (reply);
        }

        // CRC-16 ModBus (полином 0xA001, начальное значение 0xFFFF)
        static ushort CRC16(byte[] buffer, int length) {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i ++) {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit ++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return (crc);
        }
    }
}
