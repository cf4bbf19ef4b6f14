/*
 * Describes the SPI-SC corrector's input registers as one display group, and decodes a device
 * identification report from a byte buffer into flags, codes, a serial number and a name. The
 * device class fills variablesList in its constructor and passes the span of new entries to
 * MakeNewGroupAndAddToBuf. The parser does all its decoding in its constructor, so its readonly
 * fields are fixed once it is built. Its two text properties map the stored codes to table entries
 * each time they are read.
 */
using System;
using System.Text;
using System.Windows.Forms;

using CALRATOR.ModBusAPI;
using CALRATOR.ModBus;
using System.IO.Ports;
using System.Drawing;
using CALRATOR.ModBus.SPISC;

namespace CALRATOR.ModBus.SPISC
{
    [System.Serializable]
    class Device_SPISC : ModBusSlaveDevice
    {

        public Device_SPISC() : 
            base(1, "Корректор расхода газа SPI-SC", 20, 1000, 4) {
            // Every Float32 variable below uses this register order; the UInt16 entries take no
            // order argument.
            ModBusBytesOrder bytesOrder = ModBusBytesOrder.BE_3412;
            bool isMicrochip = false;

            // StartK and finishK hold variablesList.Count before and after the additions, so
            // together they bracket the entries handed to MakeNewGroupAndAddToBuf.
            int StartK;
            int finishK;

            //Первая группа                        
            StartK = variablesList.Count;
            variablesList.Add(new ModBusVariableFloat32("Время работы устройства, ч", 0x0000, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, true));
            variablesList.Add(new ModBusVariableFloat32("Объём за прошлый месяц, нм³", 0x0006, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, true));
            variablesList.Add(new ModBusVariableFloat32("Объём за текущий месяц, нм³", 0x0008, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, true));
            variablesList.Add(new ModBusVariableFloat32("Объём за текущий час, нм³", 0x000a, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, true));
            variablesList.Add(new ModBusVariableFloat32("Температура газа, °С", 0x000c, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, true));
            variablesList.Add(new ModBusVariableFloat32("Давление газа, МПа", 0x000e, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, true));
            variablesList.Add(new ModBusVariableUInt16("Текущие флаги ошибок", 0x0014, ModBusMemSegment.InputRegisters, false, false));
            variablesList.Add(new ModBusVariableUInt16("Расчётный час", 0x0018, ModBusMemSegment.InputRegisters, false, false));
            // A Float32 spans two registers, so this one takes 0x0019 and 0x001A, right after the
            // single-register UInt16 at 0x0018.
            variablesList.Add(new ModBusVariableFloat32("Коэффициент сжимаемости", 0x0019, ModBusMemSegment.InputRegisters, bytesOrder, isMicrochip, true));

            finishK = variablesList.Count;
            MakeNewGroupAndAddToBuf(StartK, finishK, Color.GreenYellow, "Параметры 1");
        }


    }

    /// <summary>
    /// Reads a length-prefixed report: the byte at offset gives the report size N, and the report's
    /// own bytes follow at offset+1 through offset+N.
    /// </summary>
    public class SolveNoModBusDeviceReportParser
    {
        public readonly int DeviceProducerCode;
        public readonly bool WithBootLoader;
        public readonly bool SerialModel;
        public readonly bool Modification;
        public readonly bool Autonomous;
        public readonly bool SpecialModel;
        public readonly int DeviceTypeCode;
        public readonly int DeviceVersion;
        public readonly ulong DeviceSerialNumber;
        public readonly bool DeviceRunStatus;
        public readonly string DeviceName;

        /// <summary>
        /// The last entry is the fallback for any code at or past its index.
        /// </summary>
        private string[] producerStrings = { "ИП \"Сделай сам\"", "Прибор-Юг", "Неизвестный" };

        public String DeviceManufacturer
        {
            get
            {
                // The producer code is a three-bit field (0–7); codes 0 and 1 index the table
                // directly, while 2 and above, e.g. 5, return the last entry.
                if (DeviceProducerCode >= (producerStrings.Length - 1))
                {
                    return producerStrings[producerStrings.Length - 1];
                }
                else
                {
                    return producerStrings[DeviceProducerCode];
                }
            }
        }

        public bool PilotModel
        {
            get
            {
                return !SerialModel;
            }
        }

        private string[] nameStrings = { "Самоделка", "SPi-Ex", "GFG", "TFG", "RS", "WR", "Неизвестный прибор" };

        public String DeviceType
        {
            get
            {
                // The type code is four bits (0–15); codes 0–5 index the table, and 6 or more
                // return the final fallback entry.
                if (DeviceTypeCode >= (nameStrings.Length - 1))
                {
                    return nameStrings[nameStrings.Length - 1];
                }
                else
                {
                    return nameStrings[DeviceTypeCode];
                }
            }
        }

        public SolveNoModBusDeviceReportParser(byte[] reportData, int offset)
        {
            int tmpReportSize = reportData[offset];
            if (tmpReportSize >= 10)
            {
                // This is read only when the report is at least 10 bytes; shorter reports leave
                // the code at 0, which maps to the first table entry.
                DeviceProducerCode = (reportData[offset + 1] >> 4) & 0x07;
            }
            // The flag bits, type and version come from bytes 1 and 2 whatever the reported size.
            WithBootLoader = ((reportData[offset + 1] & 0x80) != 0);
            SerialModel = ((reportData[offset + 1] & 0x08) != 0);
            Modification = ((reportData[offset + 1] & 0x04) != 0);
            Autonomous = ((reportData[offset + 1] & 0x02) != 0);
            SpecialModel = ((reportData[offset + 1] & 0x01) != 0);
            DeviceTypeCode = (reportData[offset + 2] >> 4) & 0x0F;
            DeviceVersion = (reportData[offset + 2] & 0x0F);
            DeviceSerialNumber = 0;
            // Bytes offset+3 to offset+8 are combined most-significant first into a 48-bit value,
            // e.g. 00 00 00 01 02 03 gives 0x010203.
            for (int i = 0; i < 6; i++)
            {
                DeviceSerialNumber = (DeviceSerialNumber << 8) | reportData[offset + 3 + i];
            }
            // This needs the report to reach byte 9 and that byte to be exactly 0xFF.
            DeviceRunStatus = (tmpReportSize >= 9 && reportData[offset + 9] == 0xFF);
            // The name starts at offset+10 and ends at the first zero byte; reports under 10 bytes
            // skip the search and give -1.
            int nameIndex = tmpReportSize < 10 ? -1 : Array.IndexOf(reportData, (byte)0, offset + 10);
            // Size 14 with no terminator gives 14 - 9 = 5 name bytes, offset+10 through offset+14.
            if (nameIndex < 0 || nameIndex > offset + tmpReportSize) // ноль за концом отчёта - имя до конца отчёта
            {
                nameIndex = tmpReportSize - 9;
            }
            else
            {
                // Converts the terminator position into a length, e.g. a zero at offset+12 gives
                // 2.
                nameIndex -= offset + 10;
            }
            // A zero or negative length, as for any report of 9 bytes or fewer, leaves DeviceName
            // null.
            if (nameIndex > 0)
            {
                DeviceName = Encoding.GetEncoding("Windows-1251").GetString(reportData, offset + 10, nameIndex);
            }
        }
    }



}
