/*
 * Plain data holders for the two record kinds the archive-access code decodes: ArchiveSingleRecord
 * for a periodic archive entry and EventSingleRecord for an event-journal entry. The readers fill
 * the public fields directly. EventSingleRecord also turns its event ID into text and keeps its
 * data bytes as a hex string.
 */
using System;
using CALRATOR.ModBusAPI;
using System.Windows.Forms;

namespace CALRATOR.ModBus.SPISC
{
    partial class Device_TFG2S_VRG_01
    {
        internal class ArchiveSingleRecord
        {
            /// <summary>
            /// Если данных нет - true
            /// </summary>
            public bool NoData;
            public DateTime RecordDate;
            public uint Adr;

            public double Vn;
            public double Vvost_n;
            public double Vsum_n;

            public float Tsr;

            public float Psr;

            /// <summary>
            /// Sets the length of timeNS. The archive reader uses that length to size the register
            /// block it requests, so changing this count changes the read length and the CRC
            /// offset.
            /// </summary>
            public const int C_TimeNSQuantity = 13;
            public ushort cnt_has;
            public ushort Kod_NS;
            public ushort[] timeNS = new ushort[C_TimeNSQuantity];

            public ushort CRC16;
        }

        internal class EventSingleRecord
        {
            public DateTime EventTS;
            public UInt32 EventNumber;
            /// <summary>
            /// ID события (см. EventTxt)
            /// </summary>
            public UInt16 EventID;
            /// <summary>
            /// Тип данных параметра
            /// </summary>
            public UInt16 ParamDataTypeID;
            /// <summary>
            /// ID параметра
            /// </summary>
            public UInt16 ParamID;
            /// <summary>
            /// Кол-во байт в поле данных (DATA)
            /// </summary>
            public UInt16 BytesCount;
            /// <summary>
            /// Данные, считанные из архива, до преобразования
            /// </summary>
            public string DataRAW;
            /// <summary>
            /// Данные, считанные из архива
            /// </summary>
            public string Data;
            public UInt16 Access;
            public UInt16 CRC16;

            /// <summary>
            /// Maps EventID 1 to 8 to fixed Russian descriptions. Any other ID, including 0, yields
            /// null, so callers must handle a missing text.
            /// </summary>
            public string EventTxt
            {
                get
                {
                    string str = null;
                    switch (EventID)
                    {
                        case 1: str = "отключение питания"; break;
                        case 2: str = "включение питания"; break;
                        case 3: str = "изменение коэффициентов через АРМ"; break;
                        case 4: str = "изменение коэффициентов через меню пользователя"; break;
                        case 5: str = "НС ДД"; break;
                        case 6: str = "НС ДТ"; break;
                        case 7: str = "НС Охранная сигнализация"; break;
                        case 8: str = "Инициализация архива"; break;
                    }// switch (EventID)
                    return str;
                }// EventTxt
            }

            /// <summary>
            /// Stores the type and byte count, then renders every byte of data, not just bytesCount
            /// of them, as hyphen-separated hex: bytes 0x01, 0xAB give "01-AB". Data gets the same
            /// string, so no type-based conversion happens here.
            /// </summary>
            public void LoadAndConvertData(byte[] data, int bytesCount, int typeID)
            {
                ParamDataTypeID = (UInt16)typeID;
                BytesCount = (UInt16)bytesCount;
                DataRAW = BitConverter.ToString(data, 0, data.Length);
                Data = DataRAW;
            }
        }// EventSingleRecord
    }
}
