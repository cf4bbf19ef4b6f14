/*
 * Wraps a SerialPort for Modbus RTU and derives from the baud rate a ten-character time that
 * bounds reads and writes. Connect opens the port and flushes its buffers. goodRWFlag then gates
 * all reads and writes; I/O failures other than timeouts clear it, and Write reopens the port if
 * auto-reconnect is armed. Reads fetch at most ten bytes per call and take a timeout as the end of
 * a frame. ReadAndAutoSync asks a caller-supplied checker for a frame at offsets 0 to 2 and moves
 * a shifted frame to the buffer start. Most failures are caught and stored in LastIOErrorString.
 */
using System;
using System.IO.Ports;

namespace CALRATOR.ModBusAPI
{
    public class ModBusRTUSerialPortIO : IDisposable
    {
        internal SerialPort ioPort;
        /// <summary>
        /// autoReconnectEnabled holds the caller's setting. autoReconnect is the live copy: Connect
        /// restores it and Disconnect clears it, so Write won't reopen a port the caller closed.
        /// Only a successful Connect sets goodRWFlag.
        /// </summary>
        private bool autoReconnect, autoReconnectEnabled, internalIsSyncroError, goodRWFlag;
        /// <summary>
        /// Holds the ten-character time in milliseconds. It stays 100 with the parameterless
        /// constructor and is recomputed from the baud rate when settings are applied.
        /// </summary>
        private int tenSymbolIOTime = 100;

        public SerialPort SerialPort
        {
            get
            {
                return ioPort;
            }
        }

        #region Конструкторы и деструктор

        /// <summary>
        /// Sets 8 data bits, 256-byte driver buffers, no handshake, and DTR and RTS off. Name, baud
        /// rate, parity and stop bits keep SerialPort's defaults.
        /// </summary>
        public ModBusRTUSerialPortIO()
        {
            try
            {
                ioPort = new SerialPort();
                ioPort.DataBits = 8;
                ioPort.WriteBufferSize = 256;
                ioPort.ReadBufferSize = 256;
                ioPort.DtrEnable = false;
                ioPort.Handshake = System.IO.Ports.Handshake.None;
                ioPort.RtsEnable = false;
            }
            catch (Exception ex)
            {
                LastIOErrorString = ex.Message;
            }
        }

        /// <summary>
        /// Runs the defaults first, then applies the settings. The timeout is computed after the
        /// catch, from whatever baud rate the port holds. At 9600 baud, 275000 / 9600 ≈ 28.6
        /// truncates to 28, and plus 1 gives 29 ms; 115200 baud gives 3 ms.
        /// </summary>
        public ModBusRTUSerialPortIO(SerialPortIOSettings portSettings)
            : this()
        {
            try
            {
                ioPort.PortName = portSettings.SerialPortName;
                ioPort.BaudRate = portSettings.SerialPortBaudRate;
                ioPort.Parity = portSettings.SerialPortParity;
                ioPort.StopBits = portSettings.SerialPortStopBits;
                ioPort.DtrEnable = portSettings.DTREnable;
                ioPort.RtsEnable = portSettings.RTSEnable;
            }
            catch (Exception ex)
            {
                LastIOErrorString = ex.Message;
            }

            // 1 байт в мс равен 1000 / (BaudRate / 11) мс
            // т.е. 10 байт равны 110000/BaudRate == 275000/(2.5*BaudRate);
            // +1 мс для поправки на overrun
            tenSymbolIOTime = (int)(275000f / ioPort.BaudRate) + 1;
        }

        ~ModBusRTUSerialPortIO() // finalizer
        {
            ((IDisposable)this).Dispose();
        }

        #endregion

        /// <summary>
        /// If reading the name throws, the getter returns null and marks the port unusable.
        /// </summary>
        public string SerialPortName
        {
            get
            {
                string res = null;
                try
                {
                    res = ioPort.PortName;
                }
                catch (Exception ex)
                {
                    LastIOErrorString = ex.Message;
                    goodRWFlag = false;
                }
                return res;
            }
            // SerialPort rejects a new name while open, so an open port is closed, renamed and
            // reopened. Connect re-arms the autoReconnect that Disconnect cleared.
            set
            {
                try
                {
                    bool needReconnect = false;
                    if (ioPort.IsOpen)
                    {
                        needReconnect = true;
                        Disconnect();
                    }
                    ioPort.PortName = value;
                    if (needReconnect)
                    {
                        Connect();
                    }
                }
                catch (Exception ex)
                {
                    LastIOErrorString = ex.Message;
                    goodRWFlag = false;
                }
            }
        }

        /// <summary>
        /// Настройки последовательного порта клиента/сервера
        /// </summary>
        public SerialPortIOSettings PortSettings
        {
            // Uses the same close, apply and reopen pattern for every setting. A failed reopen
            // leaves GoodRW false and records its message.
            set
            {
                try
                {
                    bool needReconnect = false;
                    if (ioPort.IsOpen)
                    {
                        needReconnect = true;
                        Disconnect();
                    }
                    ioPort.PortName = value.SerialPortName;
                    ioPort.BaudRate = value.SerialPortBaudRate;
                    ioPort.Parity = value.SerialPortParity;
                    ioPort.StopBits = value.SerialPortStopBits;
                    ioPort.DtrEnable = value.DTREnable;
                    ioPort.RtsEnable = value.RTSEnable;
                    if (needReconnect)
                    {
                        Connect();
                    }
                }
                catch (Exception ex)
                {
                    LastIOErrorString = ex.Message;
                    goodRWFlag = false;
                }
                // 1 байт в мс равен 1000 / (BaudRate / 11) мс
                // т.е. 10 байт равны 110000/BaudRate == 275000/(2.5*BaudRate);
                // +1 мс для поправки на overrun
                tenSymbolIOTime = (int)(275000f / ioPort.BaudRate) + 1;
            }
            get
            {
                // Forces Handshake back to None before the snapshot; data bits and buffer sizes
                // are not returned. Nothing here is caught.
                ioPort.Handshake = System.IO.Ports.Handshake.None;
                return new SerialPortIOSettings(ioPort.PortName, ioPort.BaudRate, ioPort.Parity, ioPort.StopBits, ioPort.DtrEnable, ioPort.RtsEnable);
            }
        }

        public bool GoodRW { get { return goodRWFlag; } }
        public bool AutoReconnect
        {
            get { return autoReconnectEnabled; }
            set { autoReconnect = autoReconnectEnabled = value; }
        }

        /// <summary>
        /// Reports only whether the port is open, or false if that check throws. An open port can
        /// still have GoodRW false.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                bool flag = false;
                try
                {
                    flag = ioPort.IsOpen;
                }
                catch (Exception)
                { }
                return flag;
            }
        }

        /// <summary>
        /// Keeps the latest caught failure's message, or "No Data" after an empty read. Successful
        /// calls don't clear it.
        /// </summary>
        public string LastIOErrorString;

        #region Устройство как клиент

        /// <summary>
        /// goodRWFlag is set before CallResync because CallResync does nothing without it. The
        /// result is false only when opening throws; a failed flush still returns true but leaves
        /// GoodRW false.
        /// </summary>
        public bool Connect()
        {
            bool result = true;
            goodRWFlag = false;
            try
            {
                if (!ioPort.IsOpen)
                {
                    ioPort.Open();
                }
                if (ioPort.IsOpen)
                {
                    goodRWFlag = true;
                    autoReconnect = autoReconnectEnabled;
                    CallResync();
                }
            }
            catch (Exception ex)
            {
                LastIOErrorString = ex.Message;
                goodRWFlag = false;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// autoReconnect is cleared only when an open port is actually closed.
        /// </summary>
        public void Disconnect()
        {
            goodRWFlag = false;
            try
            {
                if (ioPort.IsOpen)
                {
                    ioPort.Close();
                    autoReconnect = false;
                }
            }
            catch (Exception ex)
            {
                LastIOErrorString = ex.Message;
            }
        }

        /// <summary>
        /// Drops stale bytes from an earlier exchange so they aren't read as the start of the next
        /// frame. A failure here marks the port bad.
        /// </summary>
        public void CallResync()
        {
            if (goodRWFlag)
            {
                internalIsSyncroError = false;
                try
                {
                    ioPort.DiscardOutBuffer();
                    ioPort.DiscardInBuffer();
                }
                catch (Exception ex)
                {
                    LastIOErrorString = ex.Message;
                    goodRWFlag = false;
                }
            }
        }


        public bool Read(byte[] ioBuffer, int bytesToRead, ref int numberOfBytesReaded)
        {
            return Read(ioBuffer, tenSymbolIOTime, bytesToRead, ref numberOfBytesReaded);
        }

        /// <summary>
        /// Метод чтения данных из последовательного порта.
        /// </summary>
        /// <param name="ioBuffer">Буфер приема данных. Размер буфера должен быть достаточным для размещения
        /// максимального по размеру корректного пакета.</param>
        /// <param name="tenSymbolTimeOut">Время в мс. равное времени получения на текущей скорости 10 символов.
        /// Если время ожидания начала получения пакета данных или пропуски в пакете данных интервалов между 10
        /// байтами этот таймаут будет считатся окончанием текущего пакета.
        /// </param>
        /// <param name="bytesToRead">Количество байт которое необходимо для прочтения.</param>
        /// <param name="numberOfBytesReaded">Возвращаемое количество фактическое количество байт прочтенных
        /// </param>
        /// <returns>Если прочтено хотябы что-то - возвращает true. При ошибке или если данные не получены
        /// возвращает false.
        /// </returns>
        public bool Read(byte[] ioBuffer, int tenSymbolTimeOut, int bytesToRead, ref int numberOfBytesReaded)
        {
            // Returns before zeroing numberOfBytesReaded, so an unusable port leaves the caller's
            // count untouched.
            if (!goodRWFlag)
            {
                return false;
            }

            int rd = 0;
            numberOfBytesReaded = 0;
            try
            {
                // A non-positive or oversized request fills the whole buffer: with a 256-byte
                // buffer and bytesToRead 0, up to 256 bytes are read.
                if (bytesToRead <= 0 || bytesToRead > ioBuffer.Length)
                {
                    bytesToRead = ioBuffer.Length;
                }
                // The timeout applies to each Read call. Silence longer than it, before the first
                // byte or between chunks, ends the frame.
                ioPort.ReadTimeout = tenSymbolTimeOut;
                do
                {
                    // Requests at most ten bytes per call. For 25 bytes the requests are 10, 10
                    // and 5 when each call returns all it asked for.
                    rd = ioPort.Read(ioBuffer, numberOfBytesReaded,
                                     (bytesToRead - numberOfBytesReaded) >= 10 ? 10 :
                                     bytesToRead - numberOfBytesReaded);
                    numberOfBytesReaded += rd;
                } while (rd > 0 && numberOfBytesReaded < bytesToRead);
            }
            catch (Exception ex)
            {
                // A timeout is the normal end of a frame: bytes already read are kept, and "No
                // Data" is recorded only when nothing arrived. Any other error drops the count and
                // marks the port bad.
                if (ex is TimeoutException)
                {
                    if (numberOfBytesReaded == 0)
                    {
                        LastIOErrorString = "No Data";
                    }
                }
                else
                {
                    goodRWFlag = false;
                    numberOfBytesReaded = 0;
                    LastIOErrorString = ex.Message;
                }
            }
            return numberOfBytesReaded > 0;
        }

        /// <summary>
        /// Runs the same loop as Read but fills from bufferOffset and relies on the ReadTimeout set
        /// by an earlier Read.
        /// </summary>
        private bool ReadNext(byte[] ioBuffer, int bufferOffset, int bytesToRead, ref int numberOfBytesReaded)
        {
            if (!goodRWFlag)
            {
                return false;
            }

            int rd = 0;
            numberOfBytesReaded = 0;
            try
            {
                // The request is clamped to the space after bufferOffset: with a 256-byte buffer
                // at offset 250, a request for 10 becomes 6.
                if (bytesToRead <= 0 || bytesToRead > ioBuffer.Length - bufferOffset)
                {
                    bytesToRead = ioBuffer.Length - bufferOffset;
                }
                do
                {
                    rd = ioPort.Read(ioBuffer, bufferOffset + numberOfBytesReaded,
                                     (bytesToRead - numberOfBytesReaded) >= 10 ? 10 :
                                     bytesToRead - numberOfBytesReaded);
                    numberOfBytesReaded += rd;
                } while (rd > 0 && numberOfBytesReaded < bytesToRead);
            }
            catch (Exception ex)
            {
                if (ex is TimeoutException)
                {
                    if (numberOfBytesReaded == 0)
                    {
                        LastIOErrorString = "No Data";
                    }
                }
                else
                {
                    goodRWFlag = false;
                    numberOfBytesReaded = 0;
                    LastIOErrorString = ex.Message;
                }
            }
            return numberOfBytesReaded > 0;
        }

        public bool ReadAndAutoSync(byte[] ioBuffer, int firstReceivedSymbolTimeout,
                int bytesForRead, ref int numberOfReadedBytes, ref int goodDataOffset, CheckGoodDataBlock goodDataBlockChecker)
        {
            return ReadAndAutoSync(ioBuffer, firstReceivedSymbolTimeout, tenSymbolIOTime,
                bytesForRead, ref numberOfReadedBytes, ref goodDataOffset, goodDataBlockChecker);

        }

        public bool ReadAndAutoSync(byte[] ioBuffer, int firstReceivedSymbolTimeout, int tenSymbolTimeOut,
                int bytesForRead, ref int numberOfReadedBytes, ref int goodDataOffset, CheckGoodDataBlock goodDataBlockChecker)
        {
            // Returns before touching goodDataOffset or numberOfReadedBytes.
            if (!goodRWFlag)
            {
                return false;
            }
            int readedBytes1 = 0, readedBytes2 = 0;
            if (bytesForRead <= 0 || bytesForRead > ioBuffer.Length)
            {
                bytesForRead = ioBuffer.Length;
            }

            // -1 means no frame was found and yields the false result. The loop below polls every
            // millisecond until a byte waits or the first-byte timeout passes; TickCount
            // subtraction survives wraparound.
            goodDataOffset = -1;
            // ожидание первого символа ответа не дольше firstReceivedSymbolTimeout мс
            for (int tStart = Environment.TickCount; Environment.TickCount - tStart < firstReceivedSymbolTimeout && ioPort.BytesToRead == 0; )
                System.Threading.Thread.Sleep(1);
            if (Read(ioBuffer, tenSymbolTimeOut, bytesForRead, ref readedBytes1))
            {
                // Starts at the requested size; the checker may replace it with the real frame
                // length.
                int goodBlockSize = bytesForRead;
                // Offsets 0, 1 and 2 are tried in turn and the first accepted one wins. With a
                // null checker nothing is accepted and the call returns false.
                for (int i = 0; goodDataBlockChecker != null && goodDataOffset < 0 && i <= 2; i++)
                {
                    // проверяем смещение 0, потом смещение 1,
                    // потом смещение 2.
                    if (goodDataBlockChecker(ioBuffer, readedBytes1, i, ref goodBlockSize))
                    {
                        goodDataOffset = i;
                    }
                }
                // если не получается.
                if (goodDataOffset < 0 && readedBytes1 == bytesForRead)
                {
                    // Runs only when no offset fit and the read filled bytesForRead exactly, since
                    // leading junk may hold back the frame's tail. For an 8-byte frame after 2
                    // junk bytes, the two appended bytes complete it, and the check finds it at
                    // offset 2.
                    if (ReadNext(ioBuffer, readedBytes1, 2, ref readedBytes2))
                    {
                        for (int i = 1; goodDataBlockChecker != null && goodDataOffset < 0 && i <= 2; i++)
                        {
                            // проверяем смещение 1, потом смещение 2.
                            if (goodDataBlockChecker(ioBuffer, readedBytes1 + readedBytes2,
                                                     i, ref goodBlockSize))
                            {
                                goodDataOffset = i;
                            }
                        }
                    }
                }
                // если мы поймали именно корректный пакет, а не прикол какой-то 
                // и если данных после пакета было прочитано больше 
                // (это может приводить к торможению или ошибкам в обработке входящих пакетов
                // если между двумя корректными пакетами попал какой-то мусор) и можно переместить
                // корректный пакет, то давай корректный пакет переместим.
                if (goodDataOffset > 0 && goodBlockSize > 0 &&
                    goodDataOffset + goodBlockSize < ioBuffer.Length)
                {
                    // Copying forward works in place because each source byte lies ahead of its
                    // destination: with offset 1 and size 8, bytes 1 to 8 become 0 to 7. Trailing
                    // bytes drop from the count.
                    for (int i = 0; i < goodBlockSize; i++)
                    {
                        ioBuffer[i] = ioBuffer[goodDataOffset + i];
                    }
                    numberOfReadedBytes = goodBlockSize;
                }
                else
                {
                    // With offset 0 or no frame, the count covers every byte read, including any
                    // bytes after the frame.
                    numberOfReadedBytes = readedBytes1 + readedBytes2;
                }
            }


            return goodDataOffset >= 0;
        }

        /// <summary>
        /// A bad port is reopened only while autoReconnect is armed. Otherwise nothing is written
        /// and the call returns false, and any exception marks the port bad.
        /// </summary>
        public bool Write(byte[] ioBuffer, int bytesToWrite)
        {
            bool result = false;
            try
            {
                if (!goodRWFlag && autoReconnect)
                {
                    Disconnect();
                    Connect();
                }
                if (internalIsSyncroError)
                {
                    CallResync();
                }
                if (goodRWFlag)
                {
                    // The timeout grows with each started ten bytes: 25 bytes at 29 ms give 29 ×
                    // (25 / 10 + 1) = 87 ms.
                    ioPort.WriteTimeout = tenSymbolIOTime * ((bytesToWrite / 10) + 1);
                    ioPort.Write(ioBuffer, 0, bytesToWrite);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                LastIOErrorString = ex.Message;
                goodRWFlag = false;
            }
            return result;
        }

        #endregion

        /// <summary>
        /// Explicit interface implementation, so callers reach it through an IDisposable reference
        /// or a using statement.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Disconnect();
        }

    }
}
