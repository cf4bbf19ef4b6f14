/*
 * Bridges Modbus TCP clients to serial RTU slaves through a shared register cache. One dispatcher
 * thread accepts TCP connections and starts a handler thread for each; a handler reads MBAP frames
 * and answers them from the cache. A second dispatcher starts one thread per configured serial
 * master. Each of those threads polls its slaves, publishes their registers into the same cache
 * and writes back the registers the cache returns. Each side has its own start/stop pair, run flag
 * and state event. Dispose stops both sides and then saves both configurations under the gateway
 * name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Security.Permissions;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;


namespace CALRATOR.ModBusAPI
{
    public class ModBusTCPCachedGatewayAPI
    {
        /// <summary>
        /// Pause used only after the GatewayTimeToTransactionMS setter runs; until then each
        /// handler starts from the settings value TimeToTransactionEMUms.
        /// </summary>
        private int gatewayTimeToTransactionMS = 50;

        public readonly string GatewayName;

        private Thread connectionDispatcherThread;
        /// <summary>
        /// Volatile run flags are written by the caller's thread and polled by the worker threads
        /// on every loop pass. That polling is how stopping works: no thread is aborted.
        /// </summary>
        protected volatile bool isDisposing = false;
        protected volatile bool gatewayMainLoopsInProcess = false;
        protected volatile bool gatewayTimeToTransactionChanged = false;

        private ModBusGatewaySettings internalGatewaySettings = null;
        public ModBusGatewaySettings GatewayMainSettings
        {
            get
            {
                return internalGatewaySettings;
            }
            set
            {
                internalGatewaySettings = value;
            }
        }

        public int GatewayTimeToTransactionMS
        {
            set
            {
                gatewayTimeToTransactionMS = value;
                // Raising the flag makes a running handler copy the new pause at the end of its
                // next loop pass and clear the flag. Because the flag is shared and cleared there,
                // one handler thread may pick up the change while others keep their current pause.
                gatewayTimeToTransactionChanged = true;
            }
        }

        /// <summary>
        /// This cache is shared by the TCP handler threads, which run transactions against it, and
        /// the serial transport threads, which add, refresh and remove units in it.
        /// </summary>
        private MemoryMapsDispatcher memoryMapsDispatcher = new MemoryMapsDispatcher(MBAPHeaderLength);

        public event GatewayStateChangedDelegate GatewayStateChanged;
        protected volatile bool gatewayDebugIsOn;

        public void StartGatewayBegin()
        {
            if(!gatewayMainLoopsInProcess)
            {
                try
                {
                    // The flag is set before the thread starts because the dispatcher loop exits
                    // as soon as it reads false. If thread creation throws, the flag is reset so a
                    // later call can try again.
                    gatewayMainLoopsInProcess = true;
                    connectionDispatcherThread =
                        new Thread(new ThreadStart(ConnectionDispatcherThreadImpl));
                    connectionDispatcherThread.Start();
                }
                catch(Exception) { gatewayMainLoopsInProcess = false; }
            }
        }

        public void StopGateway(bool waitDispatcherThreadDone)
        {
            if(gatewayMainLoopsInProcess)
            {
                // Clearing the flag ends the dispatcher's accept loop, and through it every
                // handler loop. Only when asked does the caller block in Join and then show a
                // message box.
                gatewayMainLoopsInProcess = false;
                if(waitDispatcherThreadDone)
                {
                    try
                    {
                        connectionDispatcherThread.Join();
                        MessageBox.Show("Шлюз остановлен");
                    }
                    catch(Exception E)
                    {
                        MessageBox.Show(E.Message, "Шлюз");
                    }
                }
            }
        }

        public bool GatewayIsAlive
            { get { return (gatewayMainLoopsInProcess || ((connectionDispatcherThread == null) ? false : connectionDispatcherThread.IsAlive)); } }

        public bool GatewayDebugIsOn
        {
            set { gatewayDebugIsOn = value; }
        }

        private const int MBAPHeaderLength = 7;
        /// <summary>
        /// Reads one Modbus TCP ADU into ioBuffer in two stages: the 7-byte MBAP header, then the
        /// number of bytes the header announces. A Receive that returns 0 ends either stage early.
        /// On a timeout the SocketException is caught and its error code is added to errorMessage.
        /// Returns true only for a complete frame; otherwise errorMessage describes the fault and
        /// receivedADULength gives the bytes read.
        /// </summary>
        private static bool ReceiveADUFromSocket(Socket tcpSocket, byte[] ioBuffer, ref int receivedADULength, ref string errorMessage)
        {
            bool ret = false;
            receivedADULength = 0;
            int recvCount = 0;
            try
            {
                do
                {
                    recvCount = tcpSocket.Receive(ioBuffer, receivedADULength, MBAPHeaderLength - receivedADULength, SocketFlags.None);
                    if(recvCount > 0)
                        receivedADULength += recvCount;
                }
                while( (recvCount > 0) && (receivedADULength < MBAPHeaderLength) );
                // Bytes 4–5 hold the length of the unit byte plus the PDU. Subtracting 1 from the
                // low byte leaves the PDU length: header 00 06 gives 5, so the frame totals 7 + 5
                // = 12 bytes.
                int messageLength = (ioBuffer[4] << 8) | (ioBuffer[5] - 1);
                // The header is accepted only when it is complete, the protocol id (bytes 2–3) is
                // zero, the unit id (byte 6) is 1–247 and the PDU length is 1–253. The upper limit
                // fits the 7 + 253 byte buffer the handler allocates.
                if((receivedADULength == MBAPHeaderLength)
                    && (ioBuffer[2] == 0) && (ioBuffer[3] == 0)
                    && (ioBuffer[6] > 0) && (ioBuffer[6] < 248)
                    && (messageLength > 0) && (messageLength < 254) )
                {
                    do
                    {
                        recvCount = tcpSocket.Receive(ioBuffer, receivedADULength, MBAPHeaderLength + messageLength - receivedADULength, SocketFlags.None);
                        if(recvCount > 0)
                            receivedADULength += recvCount;
                    }
                    while( (recvCount > 0) && (receivedADULength < (MBAPHeaderLength + messageLength)) );
                    // A function code alone is not enough: the frame must carry at least 2 PDU
                    // bytes after the header.
                    ret = (receivedADULength == (MBAPHeaderLength + messageLength)) && (receivedADULength > (MBAPHeaderLength + 1));
                    if(!ret)
                    {
                        errorMessage = "READ ERROR: " + BitConverter.ToString(ioBuffer, 0, receivedADULength);
                    }
                }
                else
                {
                    errorMessage = "MBAP ERROR: " + BitConverter.ToString(ioBuffer, 0, receivedADULength);
                }
            }
            catch(Exception E)
            {
                errorMessage = E.Message;
                SocketException SE = E as SocketException;
                if(SE != null)
                {
                    errorMessage += ". Socket Error Code = " + SE.SocketErrorCode.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Serves one accepted client until the gateway stops or the connection goes bad. It polls
        /// for data in 50 ms steps and reads an ADU. The request PDU goes to the memory-map
        /// dispatcher for the unit in byte 6. The same buffer is sent back with the transaction and
        /// protocol id bytes unchanged and only the length field rewritten. Each closing path shuts
        /// down and closes the socket and raises DoneConnection.
        /// </summary>
        private void HandlerOfConnectionThreadImpl(object newConnectedSocket)
        {
            Socket host = newConnectedSocket as Socket;

            int id_thread = Thread.CurrentThread.ManagedThreadId;

            OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.NewConnection, (host.RemoteEndPoint as IPEndPoint).ToString()));

            int pauseBetweenTransactionsMS = GatewayMainSettings.TimeToTransactionEMUms;

            ulong transactionCnt = 0;
            ulong transactionCntDone = 0;
            int receivedLen = 0;
            // Failed reads are counted over the whole connection and never reset by successful
            // ones. Reads 1 to 10 see 10…1 and go on; the 11th sees 0 and ends the connection.
            int err_cnt = 10;
            string recvError = string.Empty;
            try
            {
                host.ReceiveBufferSize = 4096;
                // The 20 ms timeouts make a stalled partial frame fail quickly inside
                // ReceiveADUFromSocket rather than block the loop.
                host.ReceiveTimeout = 20;
                host.SendTimeout = 20;
                // Sized for the MBAP header plus the largest PDU length that ReceiveADUFromSocket
                // accepts (253).
                byte[] ioBuffer = new byte[MBAPHeaderLength + 253];
                bool goodCnnectionState = true;
                do
                {
                    //Ожидать наличия данных в интерфейсе в течении 50 000 microseconds
                    if (host.Poll(50000, SelectMode.SelectRead))
                    {
                        int availableSize = host.Available;
                        // Readable with zero bytes available means the peer has closed the
                        // connection. That case goes to the branch below and stops the loop.
                        if ((availableSize > 0) && ReceiveADUFromSocket(host, ioBuffer, ref receivedLen, ref recvError))
                        {
                            if (gatewayDebugIsOn)
                            {
                                OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.DebugInfo, "RECV: " + BitConverter.ToString(ioBuffer, 0, receivedLen)));
                            }
                            bool result = false;
                            // The response PDU is left in ioBuffer just after the header, and its
                            // length is returned. Zero or less means no reply, which is reported
                            // as a send error and closes the connection.
                            int resLen = memoryMapsDispatcher.ExecuteTransaction(ioBuffer[6], ioBuffer, receivedLen - MBAPHeaderLength);
                            if (resLen > 0)
                            {
                                // The length field counts the unit byte too: a 5-byte response PDU
                                // gives bytes 00 06.
                                ioBuffer[4] = (byte)(resLen + 1 >> 8);
                                ioBuffer[5] = (byte)(resLen + 1 & 0xFF);
                                if (gatewayDebugIsOn)
                                {
                                    OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.DebugInfo, BitConverter.ToString(ioBuffer, 0, MBAPHeaderLength + resLen)));
                                }
                                if (pauseBetweenTransactionsMS > 0)
                                {
                                    Thread.Sleep(pauseBetweenTransactionsMS);
                                }
                                try
                                {
                                    // Success requires the socket to accept the whole frame in one
                                    // Send call. A short send or an exception is treated as
                                    // failure.
                                    result = host.Send(ioBuffer, MBAPHeaderLength + resLen, SocketFlags.None) == (MBAPHeaderLength + resLen);
                                }
                                catch (Exception E)
                                {
                                    recvError = E.Message;
                                }
                            }
                            if (result)
                            {
                                OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.TransactionCountChanged, ++transactionCntDone));
                            }
                            else
                            {
                                OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.Error, "Ошибка отправки"));
                                goodCnnectionState = false;
                            }
                        }
                        else if (availableSize == 0)
                        {
                            if (gatewayDebugIsOn)
                            {
                                OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.DebugInfo, "Socket API (Poll + Available) предлагает читать 0 байт"));
                            }
                            goodCnnectionState = false;
                        }
                        else
                        {
                            if (gatewayDebugIsOn)
                            {
                                OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.DebugInfo, string.Format("Данные НЕ считаны ({0} : {1}). {2}", err_cnt, receivedLen, recvError)));
                            }
                            // Post-decrement: the current count is tested, then lowered; see
                            // err_cnt above for the number of tolerated failures.
                            goodCnnectionState = err_cnt-- > 0;
                        }
                    }
                    else if(host.Poll(50000, SelectMode.SelectError))
                    {
                        goodCnnectionState = false;
                        if (gatewayDebugIsOn)
                        {
                            OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.DebugInfo, "Poll return ERROR"));
                        }
                    }
                    transactionCnt++;
                    // Настройка GatewayTimeToTransaction;
                    if (gatewayTimeToTransactionChanged)
                    {
                        pauseBetweenTransactionsMS = gatewayTimeToTransactionMS;
                        gatewayTimeToTransactionChanged = false;
                    }
                }
                while (gatewayMainLoopsInProcess && (goodCnnectionState));

                // Shutdown runs only on a normal loop exit. Close in finally covers the exception
                // path as well.
                host.Shutdown(SocketShutdown.Both);
            }
            catch(Exception E)
            {
                OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.Error, E.Message));
            }
            finally
            {
                host.Close();
                OnGatewayStateChanged(id_thread, new GatewayState(GatewayStateMode.DoneConnection));
            }
        }

        /// <summary>
        /// Opens the listening socket and accepts clients while the gateway flag stays set,
        /// starting one handler thread per client. On stop or failure it closes the listener, waits
        /// for all handler threads and raises NotStarted.
        /// </summary>
        protected void ConnectionDispatcherThreadImpl()
        {
            List<Thread> handlersThreads = null;
            Socket listeningSocket = null;

            int waitTicks = 0;
            try
            {
                OnGatewayStateChanged(Thread.CurrentThread.ManagedThreadId, new GatewayState(GatewayStateMode.StartingBegin));

                handlersThreads = new List<Thread>();

                listeningSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                listeningSocket.ExclusiveAddressUse = true;
                listeningSocket.LingerState = new LingerOption(false, 10);
                listeningSocket.NoDelay = true;
                listeningSocket.ReceiveBufferSize = 4096;
                listeningSocket.SendBufferSize = 4096;

                // With EnableLANClients off, only local clients can connect, because the socket is
                // bound to loopback.
                listeningSocket.Bind(new IPEndPoint((internalGatewaySettings.EnableLANClients ? IPAddress.Any : IPAddress.Loopback),
                    internalGatewaySettings.TcpPortNumber));
                listeningSocket.Listen(10);
                OnGatewayStateChanged(Thread.CurrentThread.ManagedThreadId, new GatewayState(GatewayStateMode.Ready));
                do
                {
                    Socket host = null;
                    try
                    {
                        // Accept is called only after a 100 ms poll reports a pending connection,
                        // so the loop never blocks indefinitely and keeps checking the run flag.
                        if (listeningSocket.Poll(100000, SelectMode.SelectRead))
                        {
                            host = listeningSocket.Accept();
                        }
                    }
                    catch (SocketException)
                    {
                        host = null;
                    }
                    if (host != null)
                    {
                        Thread newHandler = new Thread(new ParameterizedThreadStart(HandlerOfConnectionThreadImpl));
                        newHandler.Start(host);
                        handlersThreads.Add(newHandler);
                        // After an accept the loop sleeps 10 × 100 ms (waitTicks 9 down to 0),
                        // otherwise 5 × 100 ms. A new client is therefore taken roughly once per
                        // 1.1 s at most. Clearing the run flag cuts the sleep short.
                        waitTicks = 9;
                    }
                    else
                        waitTicks = 4;

                    while ((gatewayMainLoopsInProcess) && (waitTicks >= 0))
                    {
                        Thread.Sleep(100);
                        waitTicks--;
                    }
                }
                while (gatewayMainLoopsInProcess);
            }
            catch (Exception E)
            {
                SocketException SE = E as SocketException;
                if (SE == null)
                {
                    OnGatewayStateChanged(Thread.CurrentThread.ManagedThreadId, new GatewayState(GatewayStateMode.Error, E.Message));
                }
                else
                {
                    OnGatewayStateChanged(Thread.CurrentThread.ManagedThreadId, new GatewayState(GatewayStateMode.Error, string.Format("Сбой соединения: {0} ({1})", SE.Message, SE.SocketErrorCode)));
                }
            }
            finally
            {
                // Reset here too, so an error exit also reports the gateway as stopped and
                // StartGatewayBegin can run again.
                gatewayMainLoopsInProcess = false;
                OnGatewayStateChanged(Thread.CurrentThread.ManagedThreadId, new GatewayState(GatewayStateMode.StoppingBegin));
                if (listeningSocket != null)
                {
                    listeningSocket.Close();
                }
                if (handlersThreads != null)
                {
                    for (int i = 0; i < handlersThreads.Count; i++)
                    {
                        // Handler threads end on their own after seeing the cleared flag, within
                        // about one poll interval plus any pending transaction.
                        handlersThreads[i].Join();
                    }
                }
                OnGatewayStateChanged(Thread.CurrentThread.ManagedThreadId, new GatewayState(GatewayStateMode.NotStarted));
            }
        }

        /// <summary>
        /// Raises GatewayStateChanged from whichever worker thread calls it, never the UI thread.
        /// Subscribers must marshal to the UI themselves. Their exceptions are swallowed so a
        /// faulty subscriber cannot end a worker.
        /// </summary>
        protected void OnGatewayStateChanged(object srcThreadID, GatewayState gtws)
        {
            if(!isDisposing)
            {
                // CompareExchange with null/null only reads the delegate atomically. The copy
                // taken here stays callable even if subscribers detach before it is invoked.
                GatewayStateChangedDelegate handler = Interlocked.CompareExchange(ref GatewayStateChanged, null, null);
                if(handler != null)
                {
                    try
                    {
                        handler(srcThreadID, gtws);
                    }
                    catch(Exception) { }
                }
            }
        }

        /// <summary>
        /// Prototype converter, cloned once per slave device by each transport thread; it is never
        /// used directly for I/O.
        /// </summary>
        private ADeviceIOConverter deviceIOConverter = null;

        public void StartTransportsDispatcher()
        {
            if(!transportsInProcess.IsWorking)
            {
                try
                {
                    // As with the gateway, the flag is set before the thread starts and reset if
                    // starting fails.
                    transportsInProcess.IsWorking = true;
                    transportDispatcherThread =
                        new Thread(new ThreadStart(TransportDispatcherThreadImpl));
                    transportDispatcherThread.Start();
                }
                catch(Exception) { transportsInProcess.IsWorking = false; }
            }
        }

        public void StopTransports(bool waitDispatcherThreadDone)
        {
            if(transportsInProcess.IsWorking)
            {
                // The flag is cleared before the pulse. The dispatcher's wait loop then sees false
                // when it wakes; if it has not yet entered the lock, it sees false and never
                // waits.
                transportsInProcess.IsWorking = false;
                lock(StopSignalVariable)
                {
                    Monitor.Pulse(StopSignalVariable);
                }
                if(waitDispatcherThreadDone)
                {
                    try
                    {
                        transportDispatcherThread.Join();
                        MessageBox.Show("диспетчеру транспортов остановлен");
                    }
                    catch(Exception E)
                    {
                        MessageBox.Show(E.Message, "диспетчеру транспортов");
                    }
                }
            }
        }

        public bool TransportsDispatcherIsAlive
            { get { return (transportsInProcess.IsWorking || ((transportDispatcherThread == null) ? false : transportDispatcherThread.IsAlive)); } }

        private Thread transportDispatcherThread;

        private ModBusIODispatcherSettings internalTransportsSettings = null;
        /// <summary>
        /// Monitor object the transport dispatcher waits on and StopTransports pulses.
        /// </summary>
        private Object StopSignalVariable = new Object();
        public ModBusIODispatcherSettings TransportDispatcherMainSettings
        {
            get
            {
                return internalTransportsSettings;
            }
            set
            {
                internalTransportsSettings = value;
            }
        }

        /// <summary>
        /// Run flag shared by the dispatcher, every transport thread and every converter clone,
        /// which receive it in CreateMyClone.
        /// </summary>
        private WorkFlagsCollection transportsInProcess = new WorkFlagsCollection();

        public event ConvertersStateChangedDelegate TransportStateChanged;

        /// <summary>
        /// Runs one serial master port. It creates a converter per slave, opens the port with
        /// auto-reconnect and then cycles through the slaves. Each cycle it reads input and holding
        /// registers, publishes them to the cache under the device's serial number and writes back
        /// the registers the cache returns. It exits when the run flag clears or a unit id
        /// conflicts. On the way out it removes every unit it registered and disconnects the port.
        /// With no slaves it returns at once and raises no events.
        /// </summary>
        private void HandlerOfThransportThreadImpl(object newTransportParams)
        {
            ModBusTransportMasterSettings transportParams = newTransportParams as ModBusTransportMasterSettings;
            if(transportParams.SlaveDevices.Count == 0)
            {
                return;
            }
            ADeviceIOConverter[] converterDevices = null;
            bool portHasError = false;
            bool transportIsGood = true;
            ModBusRTUSerialPortIO serialPortIO = null;
            SerialPortIOSettings converterSerialPortConnectionSettings = transportParams.PortSettings;
            string threadId = null;
            ModBusCommEventCounters commEventCounters = default(ModBusCommEventCounters);
            List<byte> unitIDBuf = null;
            try
            {
                threadId = converterSerialPortConnectionSettings.SerialPortName;
                OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportStartBegin));

                converterDevices = new ADeviceIOConverter[transportParams.SlaveDevices.Count];
                for(int i = 0; i < converterDevices.Length; i++)
                {
                    converterDevices[i] = deviceIOConverter.CreateMyClone(transportParams.SlaveDevices[i], transportsInProcess);
                }
                unitIDBuf = new List<byte>();
                serialPortIO = new ModBusRTUSerialPortIO(converterSerialPortConnectionSettings);
                serialPortIO.AutoReconnect = true;
                // A failed first connect is only reported; polling still starts and relies on
                // AutoReconnect.
                if(serialPortIO.Connect())
                {
                    OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportReady));
                }
                else
                {
                    OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportError, serialPortIO.LastIOErrorString));
                }
                do
                {
                    for(int N = 0; transportIsGood && transportsInProcess.IsWorking && (N < transportParams.SlaveDevices.Count); N++)
                    {
                        // The 10 ms pauses separate consecutive requests on the serial line.
                        Thread.Sleep(10);
                        bool inputRegsRead = converterDevices[N].ReadInputRegisters(serialPortIO, ref commEventCounters);
                        Thread.Sleep(10);
                        bool holdingRegsRead = converterDevices[N].ReadHoldingRegisters(serialPortIO, ref commEventCounters);
                        if(inputRegsRead || holdingRegsRead)
                        {
                            // A unit is registered in the cache the first time either read
                            // succeeds. Its map sizes come from the converter's current register
                            // arrays.
                            if(!unitIDBuf.Contains(converterDevices[N].SerialDeviceNumber))
                            {
                                if(memoryMapsDispatcher.AddUnit(converterDevices[N].SerialDeviceNumber, (ushort)converterDevices[N].InputRegs.Length, (ushort)converterDevices[N].HoldingRegs.Length))
                                {
                                    unitIDBuf.Add(converterDevices[N].SerialDeviceNumber);
                                }
                                else
                                {
                                    OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportError, string.Format(" Устройство {0} уже обслуживается", converterDevices[N])));
                                    // AddUnit refusing the id ends this transport after the
                                    // current cycle; the finally block then removes the units it
                                    // did register.
                                    transportIsGood = false;
                                }
                            }
                            RegsForWrite[] regsForWrite = null;
                            // Pushes the fresh register values into the cache and receives,
                            // through regsForWrite, registers to write to the device; null means
                            // nothing to write.
                            memoryMapsDispatcher.WriteNewRegsData(converterDevices[N].SerialDeviceNumber, converterDevices[N].InputRegs, converterDevices[N].HoldingRegs, out regsForWrite);
                            if(regsForWrite != null)
                            {
                                converterDevices[N].WriteRegisters(serialPortIO, regsForWrite, ref commEventCounters);
                            }
                        }
                        else
                        {
                            // When both reads fail, the unit is dropped from the cache so TCP
                            // requests for it no longer get cached data. The unit is looked up by
                            // the settings' UnitIDForGateway.
                            if(unitIDBuf.Contains(transportParams.SlaveDevices[N].UnitIDForGateway))
                            {
                                memoryMapsDispatcher.RemoveUnit(transportParams.SlaveDevices[N].UnitIDForGateway);
                                unitIDBuf.Remove(transportParams.SlaveDevices[N].UnitIDForGateway);
                            }
                        }
                    }
                    if(transportIsGood)
                    {
                        if(serialPortIO.GoodRW)
                        {
                            // Ready is raised again only on recovery after an error, not on every
                            // good cycle.
                            if(portHasError)
                            {
                                OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportReady));
                                portHasError = false;
                            }
                            OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportCountsChanged, commEventCounters));
                        }
                        else
                        {
                            portHasError = true;
                            OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportError, serialPortIO.LastIOErrorString));
                        }
                    }
                    // The pause is split into 20 slices so a stop takes effect within one slice.
                    // For example, 1000 ms sleeps 20 × 50 ms. Below 20 ms the integer division
                    // gives 0 and each slice is Sleep(0).
                    int pauseSteps = 20;
                    while((pauseSteps-- > 0) && transportsInProcess.IsWorking)
                    {
                        Thread.Sleep(transportParams.PauseBetweenRequestsMS / 20);
                    }
                }
                while(transportIsGood && (transportsInProcess.IsWorking));
            }
            catch(Exception E)
            {
                OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportError, E.Message + " : " + E.StackTrace));
                // The 10 s delay comes before the stopping events and the cleanup in finally.
                Thread.Sleep(10000);
            }
            finally
            {
                OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportStoppingBegin));
                if(unitIDBuf != null)
                {
                    foreach(byte uid in unitIDBuf)
                        memoryMapsDispatcher.RemoveUnit(uid);
                }
                if(serialPortIO != null)
                {
                    serialPortIO.Disconnect();
                }
                OnConvertersStateChanged(threadId, new ConvertersState(ConvertersStateMode.SingleTransportClosed));
            }
        }

        /// <summary>
        /// Starts one transport thread per configured serial master, each with its own settings
        /// object built from the entry. It then blocks on StopSignalVariable until StopTransports
        /// clears the flag. Before raising DispatcherNotStarted it waits for every transport thread
        /// to finish.
        /// </summary>
        protected void TransportDispatcherThreadImpl()
        {
            List<Thread> transportThreads = null;
            try
            {
                OnConvertersStateChanged(Thread.CurrentThread.ManagedThreadId, new ConvertersState(ConvertersStateMode.DispatcherStartingBegin));
                transportThreads = new List<Thread>();
                foreach(ModBusTransportMasterSettings newTransportSettings in internalTransportsSettings.SerialMasterDevices)
                {
                    Thread ConverterTransportStarter =
                        new Thread(new ParameterizedThreadStart(HandlerOfThransportThreadImpl));
                    ConverterTransportStarter.Start(new ModBusTransportMasterSettings(newTransportSettings));
                    transportThreads.Add(ConverterTransportStarter);
                }
                // The 500 ms sleep gives the transport threads time to start before
                // DispatcherReady is raised; it does not check that they are ready.
                Thread.Sleep(500);
                OnConvertersStateChanged(Thread.CurrentThread.ManagedThreadId, new ConvertersState(ConvertersStateMode.DispatcherReady));
                lock(StopSignalVariable)
                {
                    while(transportsInProcess.IsWorking)
                        Monitor.Wait(StopSignalVariable);
                }
            }
            catch(Exception E)
            {
                OnConvertersStateChanged(Thread.CurrentThread.ManagedThreadId, new ConvertersState(ConvertersStateMode.DispatcherError, E.Message));
                transportsInProcess.IsWorking = false;
            }
            finally
            {
                // Cleared here as well so that, after an error, the transport threads see it and
                // end, letting the Joins below return.
                transportsInProcess.IsWorking = false;
                OnConvertersStateChanged(Thread.CurrentThread.ManagedThreadId, new ConvertersState(ConvertersStateMode.DispatcherStoppingBegin));
                if(transportThreads != null)
                {
                    try
                    {
                        for(int i = 0; i < transportThreads.Count; i++)
                        {
                            transportThreads[i].Join();
                        }
                    }
                    catch(Exception E)
                    {
                        OnConvertersStateChanged(Thread.CurrentThread.ManagedThreadId, new ConvertersState(ConvertersStateMode.DispatcherError, E.Message));
                    }
                }
                OnConvertersStateChanged(Thread.CurrentThread.ManagedThreadId, new ConvertersState(ConvertersStateMode.DispatcherNotStarted));
            }
        }

        /// <summary>
        /// Counterpart of OnGatewayStateChanged for TransportStateChanged. The source is a thread
        /// id for dispatcher events and a port name for transport events.
        /// </summary>
        protected void OnConvertersStateChanged(object srcThreadIdOrPortName, ConvertersState cvts)
        {
            if(!isDisposing)
            {
                ConvertersStateChangedDelegate handler = Interlocked.CompareExchange(ref TransportStateChanged, null, null);
                if(handler != null)
                {
                    try
                    {
                        handler(srcThreadIdOrPortName, cvts);
                    }
                    catch(Exception) { }
                }
            }
        }

        public ModBusTCPCachedGatewayAPI(string gatewayName, ADeviceIOConverter usingDeviceIOConverter)
        {
            // Without a name the type name is used. The name is also the key for loading and
            // saving both configurations.
            this.GatewayName = (gatewayName == null) ? GetType().Name : gatewayName;
            // Without a converter, a RndGenDeviceIOConverter is used as the prototype.
            this.deviceIOConverter = (usingDeviceIOConverter == null) ? (new RndGenDeviceIOConverter()) : usingDeviceIOConverter;
            this.internalGatewaySettings = ModBusGatewaySettings.LoadConfiguration(this.GatewayName);
            this.internalTransportsSettings = ModBusIODispatcherSettings.LoadConfiguration(this.GatewayName);
        }

        public void Dispose()
        {
            // Both sides are stopped and joined before saving, so the settings are written once no
            // worker thread is running.
            if(GatewayIsAlive)
            {
                StopGateway(true);
            }
            if(TransportsDispatcherIsAlive)
            {
                StopTransports(true);
            }
            string ret = string.Empty;
            GatewayMainSettings.SaveConfiguration(this.GatewayName, ref ret);
            TransportDispatcherMainSettings.SaveConfiguration(this.GatewayName, ref ret);
        }
    }
}
