/*
 * Parses the data of a Modbus 0x11 identification reply into public string fields. The upper
 * nibbles of the first two bytes select the manufacturer and device names, the next six bytes form
 * the serial number, and a zero-terminated Windows-1251 string gives the identifier. When the
 * marker byte is 0xFF, tagged extension records that follow can fill the manufacturer and firmware
 * versions, but only if those fields are still empty.
 */
using System;
using System.Text;

namespace CALRATOR.ModBus.SPISC
{
    class ModbusCmdx11_Parser
    {
        static string[] S_CommonBuilders = new string[] { 
        "Неизв. производитель",
        "Приборный завод Альфа", 
    };
        /// <summary>
        /// Indexed by the first payload byte of a 0x18 extension record.
        /// </summary>
        static string[] S_ExBuilders = new string[] { S_CommonBuilders[0], S_CommonBuilders[1] };

        static string[] S_CommonDevices = new string[] {
        "Неизв. устройство",
        "SPi",
        "GFG",
        "TFG",
        "RS",
        "Вычислитель расхода",
        "Контроллер объекта" 
    };

        public string Manufacturer;
        public string Device;
        public string DeviceIdentificator;
        public string FirmwareVer, FirmwareVerM;
        public string SerialNumber;

        /// <summary>
        /// 0x11 Команда чтения идентификации устройства SPi
        /// </summary>
        public bool LoadAndParseData(byte[] data, int offset, int length)
        {
            bool RetVal = false;
            // From here on, length is an absolute end index in data, which bounds the extension
            // loop.
            length += offset; // конец кадра в data
            try
            {
                // Only the upper nibble counts: for example 0x15 gives 1, the second builder,
                // while 2 or more leaves Manufacturer unchanged.
                int builder_id = (data[offset] >> 4) & 0xF;
                offset++;
                int device_id = (data[offset] >> 4) & 0xF;
                offset++;
                // Big-endian 48-bit value: for example bytes 00 00 00 01 02 03 give 66051.
                ulong serial_num =
                    ((ulong)data[offset] << 40) |
                    ((ulong)data[offset + 1] << 32) |
                    ((ulong)data[offset + 2] << 24) |
                    ((ulong)data[offset + 3] << 16) |
                    ((ulong)data[offset + 4] << 8) |
                    ((ulong)data[offset + 5]);
                SerialNumber = serial_num.ToString();
                offset += 6;
                bool neededExtnd = data[offset] == 0xFF;
                if (builder_id < S_CommonBuilders.Length) { Manufacturer = S_CommonBuilders[builder_id]; }
                if (device_id < S_CommonDevices.Length) { Device = S_CommonDevices[device_id]; }
                // The search starts after the marker byte. An empty identifier (devInd equal to
                // offset) is not stored, and -1 (no terminator) also skips the extensions.
                int devInd = Array.IndexOf(data, (byte)0, ++offset); //offset - указывает на тип устройства
                if (devInd > offset)
                    DeviceIdentificator = System.Text.Encoding.GetEncoding(1251).GetString(data, offset, devInd - offset);
                if (neededExtnd)
                {
                    if (devInd >= offset && devInd < data.Length)
                    {
                        int extOfs = devInd + 1;
                        do
                        {
                            // Record layout is a tag byte, then payload. The low nibble of the tag
                            // gives the payload length, so 0x24 carries 4 bytes read as two
                            // major.minor pairs.
                            int idLen = data[extOfs] & 0x0F;
                            // A record that would run past the buffer ends the loop.
                            if (extOfs + idLen + 1 < data.Length)
                            {
                                switch (data[extOfs++])
                                {
                                    case 0x18:
                                        if (String.IsNullOrEmpty(Manufacturer))
                                            if (data[extOfs] < S_ExBuilders.Length)
                                                Manufacturer = S_ExBuilders[data[extOfs]];
                                        break;
                                    case 0x24:
                                        if (String.IsNullOrEmpty(FirmwareVer))
                                            FirmwareVer = String.Format("{0}.{1}", data[extOfs], data[extOfs + 1]);
                                        if (String.IsNullOrEmpty(FirmwareVerM))
                                            FirmwareVerM = String.Format("{0}.{1}", data[extOfs + 2], data[extOfs + 3]);
                                        break;
                                    default:
                                        break;
                                }
                                // extOfs already passed the tag byte, so this lands on the next
                                // tag.
                                extOfs += idLen;
                            }
                            else
                                extOfs = data.Length;
                        }
                        while (extOfs < data.Length && extOfs < length);
                    }
                }
                RetVal = true;
            }
            catch { }
            return RetVal;
        }
    }
}
