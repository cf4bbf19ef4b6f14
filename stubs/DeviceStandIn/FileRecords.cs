// Заглушка (продолжение DeviceStandIn): память прошивки прибора.
// 0x15 (Write File Record, как у SPi-SC): записи хранятся по файлам, запись N - байты с 2*N; ответ - эхо запроса.
//      После каждой записи файл сохраняется рядом с файлом данных: ФАЙЛ_ДАННЫХ.fileXX (XX - номер файла, hex).
// 0x55 (запись блока): [флаги 4][адрес 4][длина 2][данные]; блок хранится по адресу; ответ - первые 11 байт запроса.
// 0x54 (проверка блока): тот же запрос; ответ - первые 11 байт, если по адресу хранятся те же данные, иначе исключение 0x08.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALRATOR.Stubs {

    partial class DeviceStandIn {
        string dataFile;
        readonly Dictionary<int, List<byte>> files = new Dictionary<int, List<byte>>();
        readonly Dictionary<int, byte[]> blocks = new Dictionary<int, byte[]>();

        void AddFileFunctions() {
            functions[0x15] = pdu => {
                // No range check here; the ModBus standard allows files 1..0xFFFF and records
                // 0..9999 only.
                for (int i = 2; i < 2 + pdu[1]; i += 7 + 2 * U16(pdu, i + 5)) {
                    if (pdu[i] != 6) throw new ModBusException(2);
                    int file = U16(pdu, i + 1), offset = 2 * U16(pdu, i + 3), length = 2 * U16(pdu, i + 5);
                    if (!files.ContainsKey(file)) files[file] = new List<byte>();
                    List<byte> mem = files[file];
                    while (mem.Count < offset + length) mem.Add(0);
                    for (int j = 0; j < length; j ++) mem[offset + j] = pdu[i + 7 + j];
                    File.WriteAllBytes(dataFile + ".file" + file.ToString("X2"), mem.ToArray());
                }
                return (pdu);
            };
            functions[0x55] = pdu => {
                blocks[U16(pdu, 5) << 16 | U16(pdu, 7)] = pdu.Skip(11).Take(U16(pdu, 9)).ToArray();
                return (pdu.Take(11).ToArray());
            };
            functions[0x54] = pdu => {
                byte[] held;
                if (!blocks.TryGetValue(U16(pdu, 5) << 16 | U16(pdu, 7), out held) || !held.SequenceEqual(pdu.Skip(11).Take(U16(pdu, 9))))
                    throw new ModBusException(8);
                return (pdu.Take(11).ToArray());
            };
        }
    }
}
