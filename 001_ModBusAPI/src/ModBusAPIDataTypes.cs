/*
 * Defines the data carried by a ModBus master: communication counters, state-change event
 * arguments, per-slave and per-port transport settings, a dispatcher settings object stored on
 * disk, and an 8-byte overlay used to convert register data. The settings nest: a dispatcher holds
 * a list of master settings, and each master holds port settings and a list of slave settings.
 * SaveConfiguration first calls LoadConfiguration and writes the file only when the stored copy
 * differs. LoadConfiguration limits deserialized types through a nested binder and returns
 * defaults on any failure. Convert8BytesBlock is filled by a Load method for a given
 * ModBusBytesOrder, then read through its overlapping typed fields or copied back out.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CALRATOR.ModBusAPI
{
    /// <summary>
    /// Счетчики событий обмена данными
    /// </summary>
    public struct ModBusCommEventCounters
    {
        /// <summary>
        /// Счетчик неотправленных запросов
        /// </summary>
        public ulong UnsendedPackets;
        
        /// <summary>
        /// Счетчик отправленных запросов
        /// </summary>
        public ulong SendedPackets;

        /// <summary>
        /// Счетчик потерянных запросов
        /// </summary>
        public ulong LostPackets;

        /// <summary>
        /// Счетчик первичных сообщений об ошибках
        /// </summary>
        public ulong BadPackets;

        /// <summary>
        /// Счетчик синхронизированных после ошибки запросов
        /// </summary>
        public ulong ResyncPackets;

        /// <summary>
        /// Sets all five counters to the same start value, for example 0 for a reset; a
        /// default-constructed struct also has every counter at zero.
        /// </summary>
        public ModBusCommEventCounters(ulong initValue)
        {
            UnsendedPackets = initValue;
            SendedPackets = initValue;
            LostPackets = initValue;
            BadPackets = initValue;
            ResyncPackets = initValue;
        }
    }

    /// <summary>
    /// Аргументы событий об изменении данных в гейте
    /// </summary>
    public class StateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// A field the chosen constructor does not assign keeps its default: Message stays null and
        /// EventCounters has all counters at zero.
        /// </summary>
        public readonly ModBusMasterState TypeOfAction;
        public readonly ModBusCommEventCounters EventCounters;
        public readonly String Message;

        /// <summary>
        /// Конструктор
        /// </summary>
        public StateChangedEventArgs(ModBusMasterState typeOfAction)
        {
            TypeOfAction = typeOfAction;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public StateChangedEventArgs(ModBusMasterState typeOfAction, String message)
        {
            TypeOfAction = typeOfAction;
            Message = message;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public StateChangedEventArgs(ModBusMasterState typeOfAction, ModBusCommEventCounters eventCounters)
        {
            TypeOfAction = typeOfAction;
            EventCounters = eventCounters;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public StateChangedEventArgs(ModBusMasterState typeOfAction, ModBusCommEventCounters eventCounters, String bytesData)
            : this(typeOfAction, eventCounters)
        {
            // Chaining through the counters constructor sets TypeOfAction and EventCounters first;
            // the bytesData text is then stored in the same Message field that the two-argument
            // form uses.
            Message = bytesData;
        }
    }

    /// <summary>
    /// Класс-контейнер всех необходимых настроек для отправки закродированного ADU-сообщения в другой транспорт для дальнейшей передачи по каналу связи
    /// </summary>
    [Serializable]
    public class ModBusTransportSlaveSettings : ICloneable
    {
        /// <summary>
        /// Адрес устройства, которому адресован пакет, описанный полями <see cref="ModBusTransportSlaveSettings"/> для протокола ModBus TCP
        /// </summary>
        public byte UnitIDForGateway = 1;

        /// <summary>
        /// ModBus Address для RTU ведомого устройства
        /// </summary>
        public byte RTUDeviceAddress = 1;

        /// <summary>
        /// Время ожидания первого байта ответа
        /// </summary>
        public int FirstByteTimeOutMS = 200;

        /// <summary>
        /// Интервал простоя шины 
        /// </summary>
        public int TimeToTransactionMS = 200;
        
        /// <summary>
        /// Конструктор для настроек ведомых устройств ModBus
        /// </summary>
        public ModBusTransportSlaveSettings(int firstByteTimeOutMS, int timeToTransactionMS, byte unitIDForGateway, byte rtuDeviceAddress)
        {
            FirstByteTimeOutMS = firstByteTimeOutMS;
            TimeToTransactionMS = timeToTransactionMS;
            UnitIDForGateway = unitIDForGateway;
            RTUDeviceAddress = rtuDeviceAddress;
        }

        /// <summary>
        /// Builds a field-by-field copy through the main constructor, which overwrites the field
        /// initializer defaults (1, 1, 200, 200) with the source values.
        /// </summary>
        public ModBusTransportSlaveSettings(ModBusTransportSlaveSettings src)
            : this(src.FirstByteTimeOutMS, src.TimeToTransactionMS, src.UnitIDForGateway, src.RTUDeviceAddress)
        {
        }

        //Реализация интерфейса ICloneable
        object ICloneable.Clone()
        {
            // Because the interface is implemented explicitly, Clone can be called only through an
            // ICloneable reference; it returns a new, independent instance.
            return new ModBusTransportSlaveSettings(this);
        }
    }

    /// <summary>
    /// Класс-контейнер всех необходимых настроек для отправки закродированного ADU-сообщения в другой транспорт для дальнейшей передачи по каналу связи
    /// </summary>
    [Serializable]
    public class ModBusTransportMasterSettings
    {
        /// <summary>
        /// Количество попыток установить соединение
        /// </summary>
        public int RepeatRequests;

        /// <summary>
        /// Интервал между повторами запросов
        /// </summary>
        public int PauseBetweenRequestsMS = 1000;

        /// <summary>
        /// Настройки сериал порта, из которого отправляется ADU-сообщение
        /// </summary>
        public SerialPortIOSettings PortSettings;

        /// <summary>
        /// Коллекция объектов, описывающих настройки конкретных ведомых устройств. 
        /// </summary>
        public List<ModBusTransportSlaveSettings> SlaveDevices; 

        /// <summary>
        /// Конструктор объекта, содержащего все необходимые настройки ведущего устройства на сериал порту
        /// </summary>
        public ModBusTransportMasterSettings(int pauseBetweenRequestsMS, int repeatRequests, SerialPortIOSettings portSettings, List<ModBusTransportSlaveSettings> slaveSettingsList)
        {
            PauseBetweenRequestsMS = pauseBetweenRequestsMS;
            RepeatRequests = repeatRequests;
            PortSettings = portSettings;
            // Only the list reference is stored, so later changes the caller makes to that list
            // also show here.
            SlaveDevices = slaveSettingsList;
        }

        /// <summary>
        /// Passes null for the list, then builds a new list with one new
        /// ModBusTransportSlaveSettings per source element, so editing the copy's slaves leaves src
        /// unchanged. PortSettings is passed through as is. src.SlaveDevices must not be null,
        /// because its Count is read here.
        /// </summary>
        public ModBusTransportMasterSettings(ModBusTransportMasterSettings src)
            : this(src.PauseBetweenRequestsMS, src.RepeatRequests, src.PortSettings, null)
        {
            SlaveDevices = new List<ModBusTransportSlaveSettings>(src.SlaveDevices.Count);
            foreach (ModBusTransportSlaveSettings tSettingSrc in src.SlaveDevices)
                SlaveDevices.Add(new ModBusTransportSlaveSettings(tSettingSrc));
        }

    }

    /// <summary>
    /// Top-level configuration for one gateway, saved to and loaded from a per-gateway file with
    /// BinaryFormatter.
    /// </summary>
    [Serializable]
    public class ModBusIODispatcherSettings
    {
        /// <summary>
        /// Указывает, будет ли устройство запущено нотификаторм при его создании (например, при загрузке конфига, чтобы пользователю не надо было заново запускать приложение шлюза)
        /// </summary>
        public bool RunAfterLoad;

        /// <summary>
        /// Список настроек для всех серил-портов раутера
        /// </summary>
        public List<ModBusTransportMasterSettings> SerialMasterDevices;

        /// <summary>
        /// Ограничивает набор типов, допустимых при чтении файла конфигурации
        /// </summary>
        private sealed class ConfigurationBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// BinaryFormatter calls this for every type named in the stream. A type that cannot be
            /// resolved (GetType with throwOnError false returns null) or that fails IsAllowed
            /// stops deserialization with a SerializationException, which LoadConfiguration
            /// catches.
            /// </summary>
            public override Type BindToType(String assemblyName, String typeName)
            {
                Type tType = Type.GetType(typeName + ", " + assemblyName, false);
                if (tType == null || !IsAllowed(tType))
                    throw new System.Runtime.Serialization.SerializationException("Недопустимый тип в файле конфигурации: " + typeName);
                return tType;
            }

            /// <summary>
            /// Applied recursively. For example, int[] passes through its element type, and
            /// List&lt;ModBusTransportMasterSettings&gt; passes because List&lt;&gt; is the only
            /// generic definition accepted and its argument comes from this assembly.
            /// Dictionary&lt;,&gt; or object is rejected.
            /// </summary>
            private static bool IsAllowed(Type tType)
            {
                if (tType.IsArray)
                    return IsAllowed(tType.GetElementType());
                if (tType.IsGenericType)
                {
                    if (tType.GetGenericTypeDefinition() != typeof(List<>))
                        return false;
                    foreach (Type tArg in tType.GetGenericArguments())
                        if (!IsAllowed(tArg))
                            return false;
                    return true;
                }
                return tType.Assembly == typeof(ModBusIODispatcherSettings).Assembly || tType.IsPrimitive || tType.IsEnum ||
                       tType == typeof(String) || tType == typeof(Decimal) || tType == typeof(DateTime) || tType == typeof(TimeSpan);
            }
        }

        /// <summary>
        /// Получение имени файла конфигурации раутера на основе его имени
        /// </summary>
        private static String GetConfigFileFullName(String gatewayName)
        {
            // Builds the path ApplicationData\<executing assembly
            // name>\TransportsDispatcher_<gatewayName>.bin. For example, gatewayName "Main" gives
            // ...\TransportsDispatcher_Main.bin.
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + '\\' + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + "\\TransportsDispatcher_" + gatewayName + ".bin";
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        public ModBusIODispatcherSettings()
        {
            // Starts with an empty, non-null list; LoadConfiguration returns this state whenever
            // reading fails.
            SerialMasterDevices = new List<ModBusTransportMasterSettings>();
        }

        /// <summary>
        /// Конструктор объекта
        /// </summary>
        public ModBusIODispatcherSettings(bool runAfterLoad, List<ModBusTransportMasterSettings> masterDevicesList)
        {
            RunAfterLoad = runAfterLoad;
            // The list is kept by reference, and a null list is accepted here. Equals reads its
            // Count, so a null list would throw there.
            SerialMasterDevices = masterDevicesList;
        }

        /// <summary>
        /// Сохраняет конфигурацию в файл путем сериализации раутера
        /// </summary>
        /// <param name="gatewayName">Имя раутера</param>
        /// <param name="errorMessage">Строка для сообщения об ошибке</param>
        /// <returns>Возвращает истину, если сохранение прошло нормально</returns>
        public bool SaveConfiguration(String gatewayName, ref String errorMessage)
        {
            // Reads the current file first so an unchanged configuration is not rewritten. Since
            // LoadConfiguration substitutes defaults on failure, a missing file is compared as
            // RunAfterLoad false with an empty list.
            ModBusIODispatcherSettings tConfigLoaded = LoadConfiguration(gatewayName);
            bool bRes = false;
            // Example: when there is no file and this object also has RunAfterLoad false and no
            // masters, the two compare equal, nothing is written, and the method returns true.
            if (tConfigLoaded == null || !tConfigLoaded.Equals(this))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter tFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                System.IO.FileStream tFileWriter = null;
                bool bTryToCreateDirectory = false;
                // The first pass only tries to open the file. If that fails with
                // DirectoryNotFoundException, the next pass creates the folder and tries once
                // more. Any other failure ends the loop with tFileWriter null and errorMessage
                // set.
                do
                {
                    try
                    {
                        if (bTryToCreateDirectory)
                        {
                            // Cuts the full file name at its last backslash to get the folder
                            // path.
                            System.IO.Directory.CreateDirectory(GetConfigFileFullName(gatewayName).Substring(0, GetConfigFileFullName(gatewayName).LastIndexOf('\\')));
                            bTryToCreateDirectory = false;
                        }
                        tFileWriter = new System.IO.FileStream(GetConfigFileFullName(gatewayName), System.IO.FileMode.OpenOrCreate);
                    }
                    catch (Exception e)
                    {
                        // Only a missing directory triggers another pass. Every failure, retried
                        // or not, leaves its message in errorMessage.
                        bTryToCreateDirectory = e is System.IO.DirectoryNotFoundException;
                        errorMessage = e.Message;
                    }

                } while (tFileWriter == null && bTryToCreateDirectory);
                if (tFileWriter != null)
                {
                    // Success is assumed once the stream is open and is reset if serialization
                    // throws. That exception's text is not copied into errorMessage.
                    bRes = true;
                    try
                    {
                        tFormatter.Serialize(tFileWriter, this);
                        tFileWriter.Flush();
                    }
                    catch (Exception)
                    {
                        bRes = false;
                    }
                    finally
                    {
                        // Closing in finally releases the file handle even when Serialize throws.
                        tFileWriter.Close();
                    }
                }
            }
            else
                bRes = true;
            // True either after a successful write or when the stored configuration already
            // matched.
            return bRes;
        }

        /// <summary>
        /// Compares RunAfterLoad, the list lengths, and then the elements pairwise by index with
        /// their Equals method. The loop stops at the first mismatch.
        /// </summary>
        private bool Equals(ModBusIODispatcherSettings y)
        {
            //Сравниваем поля
            bool tEqual = RunAfterLoad == y.RunAfterLoad &&
                          (SerialMasterDevices.Count == y.SerialMasterDevices.Count);

            for (int i = 0; i < SerialMasterDevices.Count && tEqual; i++)
                tEqual = SerialMasterDevices[i].Equals(y.SerialMasterDevices[i]);
            return tEqual;
        }

        /// <summary>
        /// Загружает конфигурацию раутера из файла
        /// </summary>
        /// <param name="gatewayName">Имя раутера</param>
        /// <returns>Десериализованный раутер</returns>
        public static ModBusIODispatcherSettings LoadConfiguration(String gatewayName)
        {
            // Always returns an object. Any exception, such as a missing file, a type rejected by
            // the binder, or a failed cast, is replaced by a fresh default instance, so callers
            // cannot tell a missing file from a corrupt one.
            ModBusIODispatcherSettings tRes = null;
            try
            {
                //Чтение файла
                System.IO.FileStream tFileReader = new System.IO.FileStream(GetConfigFileFullName(gatewayName), System.IO.FileMode.Open);
                try
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter tFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // Without this binder the formatter would resolve any type named in the file.
                    // With it, only the types accepted by IsAllowed can be created.
                    tFormatter.Binder = new ConfigurationBinder();
                    tRes = (ModBusIODispatcherSettings)tFormatter.Deserialize(tFileReader);
                }
                finally
                {
                    tFileReader.Close();
                }
            }
            catch (Exception)
            {
                tRes = new ModBusIODispatcherSettings();
            }
            return tRes;
        }
    }

    /// <summary>
    /// Explicit layout puts every field over the same 8 bytes, so writing bytes and reading Float0,
    /// DWord0, Double0 and the other fields reinterprets the same memory. On a little-endian
    /// machine, Byte0 is the least significant byte of Word0, DWord0 and QWord0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [Serializable]
    public struct Convert8BytesBlock
    {
        [FieldOffset(0)] public byte Byte0;
        [FieldOffset(1)] public byte Byte1;
        [FieldOffset(2)] public byte Byte2;
        [FieldOffset(3)] public byte Byte3;
        [FieldOffset(4)] public byte Byte4;
        [FieldOffset(5)] public byte Byte5;
        [FieldOffset(6)] public byte Byte6;
        [FieldOffset(7)] public byte Byte7;

        [FieldOffset(0)] public sbyte SignedByte0;
        [FieldOffset(1)] public sbyte SignedByte1;
        [FieldOffset(2)] public sbyte SignedByte2;
        [FieldOffset(3)] public sbyte SignedByte3;
        [FieldOffset(4)] public sbyte SignedByte4;
        [FieldOffset(5)] public sbyte SignedByte5;
        [FieldOffset(6)] public sbyte SignedByte6;
        [FieldOffset(7)] public sbyte SignedByte7;

        [FieldOffset(0)] public UInt16 Word0;
        [FieldOffset(2)] public UInt16 Word1;
        [FieldOffset(4)] public UInt16 Word2;
        [FieldOffset(6)] public UInt16 Word3;

        [FieldOffset(0)] public Int16 SignedWord0;
        [FieldOffset(2)] public Int16 SignedWord1;
        [FieldOffset(4)] public Int16 SignedWord2;
        [FieldOffset(6)] public Int16 SignedWord3;

        [FieldOffset(0)] public UInt32 DWord0;
        [FieldOffset(4)] public UInt32 DWord1;

        [FieldOffset(0)] public Int32 SignedDWord0;
        [FieldOffset(4)] public Int32 SignedDWord1;

        [FieldOffset(0)] public Single Float0;
        [FieldOffset(4)] public Single Float1;

        [FieldOffset(0)] public UInt64 QWord0;

        [FieldOffset(0)] public Int64 SignedQWord0;

        [FieldOffset(0)] public Double Double0;

        /// <summary>
        /// Fills only Byte0..Byte3, so Byte4..Byte7 keep earlier contents. An order not listed
        /// leaves the block unchanged. Example with buffer 11 22 33 44: LE_1234 gives DWord0
        /// 0x44332211 on a little-endian machine, and BE_4321 reverses the bytes to 0x11223344.
        /// </summary>
        public void LoadDataFromBytesBuf_4(byte[] bytesBuf, int offset, ModBusBytesOrder bo)
        {
            switch (bo)
            {
                case ModBusBytesOrder.LE_1234:
                    {
                        Byte0 = bytesBuf[offset];
                        Byte1 = bytesBuf[offset + 1];
                        Byte2 = bytesBuf[offset + 2];
                        Byte3 = bytesBuf[offset + 3];
                        break;
                    }
                case ModBusBytesOrder.LE_2143:
                    {
                        Byte0 = bytesBuf[offset + 1];
                        Byte1 = bytesBuf[offset];
                        Byte2 = bytesBuf[offset + 3];
                        Byte3 = bytesBuf[offset + 2];
                        break;
                    }
                case ModBusBytesOrder.BE_3412:
                    {
                        Byte0 = bytesBuf[offset + 2];
                        Byte1 = bytesBuf[offset + 3];
                        Byte2 = bytesBuf[offset];
                        Byte3 = bytesBuf[offset + 1];
                        break;
                    }
                case ModBusBytesOrder.BE_4321:
                    {
                        Byte0 = bytesBuf[offset + 3];
                        Byte1 = bytesBuf[offset + 2];
                        Byte2 = bytesBuf[offset + 1];
                        Byte3 = bytesBuf[offset];
                        break;
                    }
            }
        }

        /// <summary>
        /// Reads regsBuf[offset] and regsBuf[offset+1], treating each register's high byte as the
        /// first on the wire. The offset increments change only the local copy. Example with
        /// registers 0x1122, 0x3344: LE_1234 gives DWord0 0x44332211, while both BE_3412 and
        /// BE_4321 give 0x11223344.
        /// </summary>
        public void LoadDataFromTwoModbusRegs(UInt16[] regsBuf, int offset, ModBusBytesOrder bo)
        {
            switch (bo)
            {
                case ModBusBytesOrder.LE_1234:
                    {
                        Byte0 = (byte)(regsBuf[offset] >> 8);
                        Byte1 = (byte)(regsBuf[offset] & 0xFF);
                        offset++;
                        Byte2 = (byte)(regsBuf[offset] >> 8);
                        Byte3 = (byte)(regsBuf[offset] & 0xFF);
                        break;
                    }
                case ModBusBytesOrder.LE_2143:
                    {
                        // Whole-register assignment keeps each register's bytes in host order.
                        // With 0x1122, 0x3344 this gives DWord0 0x33441122 on a little-endian
                        // machine.
                        Word0 = regsBuf[offset++];
                        Word1 = regsBuf[offset++];
                        break;
                    }
                case ModBusBytesOrder.BE_3412:
                    {
                        Word1 = regsBuf[offset++];
                        Word0 = regsBuf[offset++];
                        break;
                    }
                case ModBusBytesOrder.BE_4321:
                    {
                        // The first register's high byte goes to the most significant position
                        // Byte3. The result equals the BE_3412 case, with the first register
                        // ending up as Word1.
                        Byte3 = (byte)(regsBuf[offset] >> 8);
                        Byte2 = (byte)(regsBuf[offset] & 0xFF);
                        offset++;

                        Byte1 = (byte)(regsBuf[offset] >> 8);
                        Byte0 = (byte)(regsBuf[offset] & 0xFF);
                        break;
                    }
            }
        }

        /// <summary>
        /// Same scheme as the two-register loader, over four registers and all 8 bytes. For BE_3412
        /// and BE_4321, QWord0 becomes r0&lt;&lt;48 | r1&lt;&lt;32 | r2&lt;&lt;16 | r3 on a
        /// little-endian machine, where r0 is the register at offset.
        /// </summary>
        public void LoadDataFromFourModbusRegs(UInt16[] regsBuf, int offset, ModBusBytesOrder bo)
        {
            switch (bo)
            {
                case ModBusBytesOrder.LE_1234:
                    {
                        Byte0 = (byte)(regsBuf[offset] >> 8);
                        Byte1 = (byte)(regsBuf[offset] & 0xFF);
                        offset++;
                        Byte2 = (byte)(regsBuf[offset] >> 8);
                        Byte3 = (byte)(regsBuf[offset] & 0xFF);
                        offset++;
                        Byte4 = (byte)(regsBuf[offset] >> 8);
                        Byte5 = (byte)(regsBuf[offset] & 0xFF);
                        offset++;
                        Byte6 = (byte)(regsBuf[offset] >> 8);
                        Byte7 = (byte)(regsBuf[offset] & 0xFF);
                        break;
                    }
                case ModBusBytesOrder.LE_2143:
                    {
                        Word0 = regsBuf[offset++];
                        Word1 = regsBuf[offset++];
                        Word2 = regsBuf[offset++];
                        Word3 = regsBuf[offset++];
                        break;
                    }
                case ModBusBytesOrder.BE_3412:
                    {
                        Word3 = regsBuf[offset++];
                        Word2 = regsBuf[offset++];
                        Word1 = regsBuf[offset++];
                        Word0 = regsBuf[offset++];
                        break;
                    }
                case ModBusBytesOrder.BE_4321:
                    {
                        Byte7 = (byte)(regsBuf[offset] >> 8);
                        Byte6 = (byte)(regsBuf[offset] & 0xFF);
                        offset++;

                        Byte5 = (byte)(regsBuf[offset] >> 8);
                        Byte4 = (byte)(regsBuf[offset] & 0xFF);
                        offset++;

                        Byte3 = (byte)(regsBuf[offset] >> 8);
                        Byte2 = (byte)(regsBuf[offset] & 0xFF);
                        offset++;

                        Byte1 = (byte)(regsBuf[offset] >> 8);
                        Byte0 = (byte)(regsBuf[offset] & 0xFF);
                        break;
                    }
            }
        }

        /// <summary>
        /// Inverse of LoadDataFromTwoModbusRegs for each order, so loading two registers and
        /// copying them back with the same order returns the original values. The method writes
        /// regsBuf[offset] and regsBuf[offset+1], and an unlisted order writes nothing.
        /// </summary>
        public void CopyDataToTwoModbusRegs(UInt16[] regsBuf, int offset, ModBusBytesOrder bo)
        {
            switch (bo)
            {
                case ModBusBytesOrder.LE_1234:
                    {
                        // Shifting promotes the bytes to int. The mask keeps the combined value
                        // within 16 bits before the cast, for example Byte0 0x11 and Byte1 0x22
                        // give 0x1122.
                        regsBuf[offset] = (UInt16)(((Byte0 << 8) | Byte1) & 0xFFFF);
                        regsBuf[++offset] = (UInt16)(((Byte2 << 8) | Byte3) & 0xFFFF);
                        break;
                    }
                case ModBusBytesOrder.LE_2143:
                    {
                        regsBuf[offset] = Word0;
                        regsBuf[++offset] = Word1;
                        break;
                    }
                case ModBusBytesOrder.BE_3412:
                    {
                        regsBuf[offset] = Word1;
                        regsBuf[++offset] = Word0;
                        break;
                    }
                case ModBusBytesOrder.BE_4321:
                    {
                        regsBuf[offset] = (UInt16)(((Byte3 << 8) | Byte2) & 0xFFFF);
                        regsBuf[++offset] = (UInt16)(((Byte1 << 8) | Byte0) & 0xFFFF);
                        break;
                    }
            }
        }

        /// <summary>
        /// Copies the low four bytes in memory order without any byte-order handling. The caller
        /// must already have arranged them with a Load method.
        /// </summary>
        public void Copy4BytesTo(byte[] buf, int offset)
        {
            buf[offset] = Byte0;
            buf[offset + 1] = Byte1;
            buf[offset + 2] = Byte2;
            buf[offset + 3] = Byte3;
        }

        /// <summary>
        /// Copies all eight bytes in memory order. For a Double0 value on a little-endian machine,
        /// this writes the least significant byte first.
        /// </summary>
        public void Copy8BytesTo(byte[] buf, int offset)
        {
            buf[offset] = Byte0;
            buf[offset + 1] = Byte1;
            buf[offset + 2] = Byte2;
            buf[offset + 3] = Byte3;
            buf[offset + 4] = Byte4;
            buf[offset + 5] = Byte5;
            buf[offset + 6] = Byte6;
            buf[offset + 7] = Byte7;
        }
    }

}
