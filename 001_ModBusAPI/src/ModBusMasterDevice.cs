/*
 * A Modbus master that keeps its slave devices keyed by unit ID and runs request/response
 * exchanges with them through one shared I/O buffer. Each operation builds a PDU into ioBuffer at
 * PDUOffset and passes its length to the subclass's MakeADUAndSend. It then sleeps for the slave's
 * DOT and, if DoWork is still set, calls ReceiveADU, which leaves the reply PDU in the same buffer
 * to be checked or parsed. Outcomes bump commEventCounters, and several operations then raise
 * ConnectionStateChangedEvent with the counters. The buffer and counters have no locking, so
 * exchanges must not overlap.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace CALRATOR.ModBusAPI {

    /// <summary>
    /// Subclasses supply the transport and the framing. MakeADUAndSend must take the PDU already
    /// placed at PDUOffset, and ReceiveADU must put the reply PDU back at the same offset, so the
    /// builders and parsers here line up with the wire.
    /// </summary>
    public abstract class ModBusMasterDevice {
        public readonly string  DeviceName;
        /// <summary>
        /// Volatile so another thread can clear it. It is checked after each send before waiting
        /// for a reply, and in the retry loops; clearing it stops retries and makes the current
        /// exchange return false without reading a reply.
        /// </summary>
        public volatile bool    DoWork = true;
        /// <summary>
        /// Set to mbError.ToString() only by the variable and register methods, and only when
        /// parsing returns an error. It is never cleared here, so it keeps the last error seen.
        /// </summary>
        public string           ErrorMessage = String.Empty;
        /// <summary>
        /// Holds both the request and the reply; the reply overwrites the request in place, which
        /// is why the file-record methods copy the sent PDU first.
        /// </summary>
        protected byte[]        ioBuffer;

        /// <summary>
        /// Keyed by UnitID and kept in ascending key order. A "slave device number" is a position
        /// in that order, so adding or removing a device shifts the numbers of every device with a
        /// higher unit ID.
        /// </summary>
        private SortedList<int, ModBusSlaveDevice> slaveDevicesList = new SortedList<int, ModBusSlaveDevice>();

        public byte?    PacketPreambleS = null;
        public int      PacketPreambleDelayMS = 10;

        /// <summary>
        /// Index in ioBuffer where the PDU starts; the bytes before it are left for the subclass's
        /// ADU header.
        /// </summary>
        protected readonly int PDUOffset;
        protected volatile bool internalDebugModeFlag;
        /// <summary>
        /// Cumulative across all calls; nothing in this class resets it.
        /// </summary>
        protected ModBusCommEventCounters commEventCounters = new ModBusCommEventCounters(0UL);



/////////////////////////////////////////////////////////////////////////////
// Constructor:

        public ModBusMasterDevice(string deviceName, int pduOffset, int ioBufferSize) {
            // The builders write into ioBuffer without bounds checks. ioBufferSize must therefore
            // cover PDUOffset plus the largest PDU plus any trailer the subclass adds; a 4K write
            // of 4096 bytes, for example, fills PDUOffset + 4107 bytes.
            DeviceName  = deviceName;
            PDUOffset   = pduOffset;
            ioBuffer    = new byte[ioBufferSize];
        }


/////////////////////////////////////////////////////////////////////////////
// Public methods & events:

        public abstract void ClearRxTxBuffers();
        public abstract bool Connect();
        public abstract void Disconnect();

        public abstract bool IsConnected { get; }

        protected abstract bool MakeADUAndSend(byte slaveDeviceMBAddress, int sendingPDUSize);
        protected abstract bool ReceiveADU(byte slaveDeviceMBAddress, ref int receivedPDUSize, int responseTimeOut);

		/// <summary>
		/// Only disconnects; overrides can release more.
		/// </summary>
		public virtual void Dispose() {
            Disconnect();
		}

        /// <summary>
        /// Wraps the volatile flag so a subclass can read it safely from its I/O thread.
        /// </summary>
        public bool DebugMode { get { return (internalDebugModeFlag); } set { internalDebugModeFlag = value; } }

        /// <summary>
        /// A duplicate unit ID is rejected with false and the existing device stays; SortedList.Add
        /// would throw on it instead.
        /// </summary>
        public bool AddSlaveDevice(ModBusSlaveDevice newSlaveDevice) {
            if (slaveDevicesList.ContainsKey(newSlaveDevice.UnitID))
                return (false);
            slaveDevicesList.Add(newSlaveDevice.UnitID, newSlaveDevice);
            return (true);
        }

        /// <summary>
        /// Removing an absent ID does nothing.
        /// </summary>
        public void RemoveSlaveDeviceByID(int deviceUnitID) {
            slaveDevicesList.Remove(deviceUnitID);
        }

        public int              SlaveDevicesCount   { get { return (slaveDevicesList.Count); } }
        /// <summary>
        /// Keys come in ascending order, so index i here is the unit ID of slave device number i.
        /// </summary>
        public IList<int>       SlaveDevicesID      { get { return (slaveDevicesList.Keys);  } }

        public event ConnectionStateChanged ConnectionStateChangedEvent;

        /// <summary>
        /// Handlers run synchronously on the calling thread before the exchange method returns;
        /// with no subscribers nothing happens.
        /// </summary>
        protected void OnConnectionStateChangedEvent(StateChangedEventArgs e) {
            if (ConnectionStateChangedEvent != null)
                ConnectionStateChangedEvent(this, e);
        }


/////////////////////////////////////////////////////////////////////////////
// Non-Thread-Safe Public methods for Read/Write MODBUS Variables:

        // Запись переменной по номеру M-Bus-устройства в списке и номеру самой переменной в устройстве:
        public bool WriteVariableValue(int slaveDeviceNum, int varNumber, ref ModBusError mbError) {
            // Returns true only when a reply arrives and parses with no error. An unknown device
            // or variable, or a read-only variable, returns false with mbError None and touches no
            // counter.
            bool result = false;
            mbError = ModBusError.None;

            ModBusSlaveDevice device = GetSlaveDeviceReferenceByNum(slaveDeviceNum);
            ModBusVariable mbVar = (device == null) ? null : device.GetVariableReference(varNumber);
            if (mbVar != null && !mbVar.ReadOnly) {
                int sendAndRecvPDUSize = 0;

                // The builder returns the request length and sets the expected reply size in
                // sendAndRecvPDUSize. A length below 8 is treated like a failed send and counted
                // as unsent.
                int tranLen = ModBusPDU.WriteVariable_Make(mbVar, ioBuffer, PDUOffset, ref sendAndRecvPDUSize);
                if (tranLen >= 8 && MakeADUAndSend(device.UnitID, tranLen)) {
                    commEventCounters.SendedPackets ++;
                    // Pause of DOT before reading the reply.
                    Thread.Sleep(device.DOT);
                    // If DoWork was cleared or no reply came, the method returns false with
                    // mbError None and counts no lost packet.
                    if (DoWork && ReceiveADU(device.UnitID, ref sendAndRecvPDUSize, device.ResponseTimeOut)) {
                        mbError = ModBusPDU.WriteVariable_Parse(mbVar, ioBuffer, PDUOffset, sendAndRecvPDUSize);
                        if (mbError != ModBusError.None) 
                                ErrorMessage = mbError.ToString();
                        else    result = true;
                    }
                }
                else commEventCounters.UnsendedPackets ++;
            }
            return (result);
        }

        // Чтение переменной (или бита) по номерам M-Bus-устройства и самой переменной:
        public bool ReadVariableValue(int slaveDeviceNum, int varNumber, ref ModBusError mbError) {
            // Like the write, but the request must be exactly 5 bytes. The counters event is
            // raised whenever the variable was found, even when sending failed.
            bool result = false;
            mbError = ModBusError.None;
            ModBusSlaveDevice device = GetSlaveDeviceReferenceByNum(slaveDeviceNum);
            ModBusVariable mbVar = (device == null) ? null : device.GetVariableReference(varNumber);
            if (mbVar != null) {
                int sendAndRecvPDUSize = 0;

                int tranLen = ModBusPDU.ReadVariable_Make(mbVar, ioBuffer, PDUOffset, ref sendAndRecvPDUSize);
                if (tranLen == 5 && MakeADUAndSend(device.UnitID, tranLen)) {
                    commEventCounters.SendedPackets ++;
                    Thread.Sleep(device.DOT);
                    if (DoWork && ReceiveADU(device.UnitID, ref sendAndRecvPDUSize, device.ResponseTimeOut)) {
                        mbError = ModBusPDU.ReadVariable_Parse(mbVar, ioBuffer, PDUOffset, sendAndRecvPDUSize);
                        if (mbError != ModBusError.None) 
                            ErrorMessage = mbError.ToString();
                        else    result = true;
                    }
                }
                else commEventCounters.UnsendedPackets ++;
                OnConnectionStateChangedEvent(
                        new StateChangedEventArgs(ModBusMasterState.EventCountersChanged, commEventCounters));
            }
            return (result);
        }

		/// <summary>
		/// Lookup by unit ID rather than by position; null when absent.
		/// </summary>
		public ModBusSlaveDevice GetSlaveDeviceReferenceByID(int slaveDeviceID) {
            ModBusSlaveDevice slaveDevice;
            if (slaveDevicesList.TryGetValue(slaveDeviceID, out slaveDevice)) return (slaveDevice);
			return (null);
		}

		/// <summary>
		/// Lookup by position in unit-ID order. With IDs 3, 7 and 12, number 1 gives device 7 and
		/// number 3 gives null; a negative number makes the Values indexer throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public ModBusSlaveDevice GetSlaveDeviceReferenceByNum(int slaveDeviceNum) {
			if (slaveDeviceNum < slaveDevicesList.Count)
				return (slaveDevicesList.Values[slaveDeviceNum]);
            return (null);
		}

// Спецметоды для работы с архивными М-Бас-файлами:

        public bool WriteFileRecord(int slaveDeviceNum, ushort fileNumber, ushort recordNumber, byte[] dataRec, int startIndex, int dataLendth, ref ModBusError mbError) {
            // Uses full echo checking by default.
            return (WriteFileRecord(slaveDeviceNum, fileNumber, recordNumber, dataRec, startIndex, dataLendth, ref mbError, true));
        }

        public bool WriteFileRecord(int slaveDeviceNum, ushort fileNumber, ushort recordNumber, byte[] dataRec, int startIndex, int dataLendth, ref ModBusError mbError, bool useFullCheck) {
            bool result = false;

            // An unknown device gives 0 retries, so there is one attempt, which returns false.
            int retryCount = GetSlaveDeviceReferenceByNum(slaveDeviceNum)?.MaxRetries ?? 0;
            mbError = ModBusError.None;
            do {
                result = WriteFileRecordSingleRequest(slaveDeviceNum, fileNumber, recordNumber, dataRec, startIndex, dataLendth, ref mbError, useFullCheck);
                // The loop makes up to MaxRetries + 1 attempts. With MaxRetries 2: attempt 1
                // fails, sleep, 2 > 0; attempt 2 fails, sleep, 1 > 0; attempt 3 fails, no sleep, 0
                // > 0 ends it. An exception reply (mbError set) or a cleared DoWork also ends the
                // loop.
                if (!result && retryCount > 0) Thread.Sleep(100);
            } while (DoWork && !result && retryCount -- > 0 && mbError == ModBusError.None);
            return (result);
        }

        public bool WriteFileRecord_4K(int slaveDeviceNum, UInt32 flags, UInt32 address, byte[] dataRec, int startIndex, int dataLendth, ref ModBusError mbError) {
            bool result = false;

            // Same retry scheme as WriteFileRecord, around the 4K request.
            int retryCount = GetSlaveDeviceReferenceByNum(slaveDeviceNum)?.MaxRetries ?? 0;
            mbError = ModBusError.None;
            do {
                result = WriteFileRecordSingleRequest_4K(slaveDeviceNum, flags, address, dataRec, startIndex, dataLendth, ref mbError);
                if (!result && retryCount > 0) Thread.Sleep(100);
            } while (DoWork && !result && retryCount -- > 0 && mbError == ModBusError.None);
            return (result);
        }

        /// <summary>
        /// One exchange with no retry. Success means the slave echoed the request: with
        /// useFullCheck the echo must match byte for byte, and without it any non-exception reply
        /// is accepted.
        /// </summary>
        public bool WriteFileRecordSingleRequest(int slaveDeviceNum, ushort fileNumber, ushort recordNumber, byte[] dataRec, int startIndex, int dataLendth, ref ModBusError mbError, bool useFullCheck) {
            bool result = false;
            mbError     = ModBusError.None;
            bool badPkt = false;

            ModBusSlaveDevice slaveDevice = GetSlaveDeviceReferenceByNum(slaveDeviceNum);

            if (slaveDevice != null) {
                int sendAndRecvPDUSize  = 0;
                int recvPDUSendedSize   = 0;

                // Builds the request in ioBuffer and sets sendAndRecvPDUSize to its length.
                MakePDUWriteFileRecord(fileNumber, recordNumber, dataRec, startIndex, dataLendth, out sendAndRecvPDUSize);
                // Copies the request aside, because the reply will overwrite it in ioBuffer.
                byte[] sendedPayload = new byte[sendAndRecvPDUSize];
                Array.Copy(ioBuffer, PDUOffset, sendedPayload, 0, sendAndRecvPDUSize);

                if (sendAndRecvPDUSize > 0 && MakeADUAndSend(slaveDevice.UnitID, sendAndRecvPDUSize)) {
                    commEventCounters.SendedPackets ++;
                    Thread.Sleep(slaveDevice.DOT);
                    // The expected reply size passed to ReceiveADU is the request size, since an
                    // echo is expected.
                    recvPDUSendedSize = sendAndRecvPDUSize;
                    if (DoWork && ReceiveADU(slaveDevice.UnitID, ref recvPDUSendedSize, slaveDevice.ResponseTimeOut)) {
                        // Same length: with full checking, compare every byte and stop at the
                        // first mismatch; a mismatch counts as a bad packet.
                        if (recvPDUSendedSize == sendAndRecvPDUSize) {     //recvPDU = sendPDU Ok!
                           result = true;
                           if (useFullCheck) {
                             for (int i = 0; result && i < sendAndRecvPDUSize; i++) 
                                result = (sendedPayload[i] == ioBuffer[PDUOffset + i]);
                             if (!result) {
                                 commEventCounters.BadPackets ++; badPkt = true;          //recvPDU <> sendPDU
                             }
                           }
                        }
                        else {
                            // An exception reply carries the function code plus 128 and an error
                            // code in the next byte. mbError gets that code, and the result stays
                            // false.
                            if (ioBuffer[PDUOffset] == ModBusCommand.WriteFileRecord + 128)  //recvPDU = ExceptionPDU
                                mbError = (ModBusError)ioBuffer[PDUOffset + 1];
                            else
                              if (useFullCheck) {
                                  // A reply of another length that is not an exception counts as
                                  // bad only under full checking; otherwise it is accepted.
                                  commEventCounters.BadPackets ++; badPkt = true;
                              }
                              else result = true;
                        }
                    }
                    else commEventCounters.LostPackets ++;
                }
                else commEventCounters.UnsendedPackets ++;
                // A hex dump of ioBuffer from index 0, recvPDUSendedSize + 3 bytes long, is
                // attached only for bad packets.
                OnConnectionStateChangedEvent(
                        new StateChangedEventArgs(ModBusMasterState.EventCountersChanged, commEventCounters,
                                badPkt ? BitConverter.ToString(ioBuffer, 0, recvPDUSendedSize + 3) : null));
            }
            return (result);
        }

        public bool WriteFileRecordSingleRequest_4K(int slaveDeviceNum, UInt32 fpFlags, UInt32 blockAddress, byte[] dataRec, int startIndex, int dataLendth, ref ModBusError mbError) {
            bool result = false;
            mbError     = ModBusError.None;
            bool badPkt = false;
			// fpFlags and blockAddress are loaded into cvt, and its bytes are written to the
			// header in the order Byte3..Byte0, then Byte7..Byte4.
			Convert8BytesBlock cvt = new Convert8BytesBlock();

            ModBusSlaveDevice slaveDevice = GetSlaveDeviceReferenceByNum(slaveDeviceNum);

            if (slaveDevice != null) {
                int recvPDUSendedSize = 0;

                // The 11-byte header is the code byte, the eight bytes from cvt, and the data
                // length high byte first; the data follows.
                ioBuffer[PDUOffset  ] = 0x55;
                cvt.DWord0	= fpFlags;
                cvt.DWord1	= blockAddress;
                ioBuffer[PDUOffset + 1] = cvt.Byte3;
                ioBuffer[PDUOffset + 2] = cvt.Byte2;
                ioBuffer[PDUOffset + 3] = cvt.Byte1;
                ioBuffer[PDUOffset + 4] = cvt.Byte0;
                ioBuffer[PDUOffset + 5] = cvt.Byte7;
                ioBuffer[PDUOffset + 6] = cvt.Byte6;
                ioBuffer[PDUOffset + 7] = cvt.Byte5;
                ioBuffer[PDUOffset + 8] = cvt.Byte4;
                // dataLendth is stored in 16 bits. For 4096 (0x1000) these two bytes are 0x10 and
                // 0x00.
                ioBuffer[PDUOffset + 9] = (byte)(dataLendth >> 8 & 0xFF);
                ioBuffer[PDUOffset +10] = (byte)(dataLendth      & 0xFF);
                Buffer.BlockCopy(dataRec, startIndex, ioBuffer, (PDUOffset + 11), dataLendth);

                // The request is 11 header bytes plus the data; ioBuffer must hold PDUOffset + 11
                // + dataLendth bytes.
                int sendAndRecvPDUSize  = 11 + dataLendth;

                byte[] sendedPayload = new byte[sendAndRecvPDUSize];
                Buffer.BlockCopy(ioBuffer, PDUOffset, sendedPayload, 0, sendAndRecvPDUSize);

                if (sendAndRecvPDUSize > 0 && MakeADUAndSend(slaveDevice.UnitID, sendAndRecvPDUSize)) {
                    commEventCounters.SendedPackets ++;
                    Thread.Sleep(slaveDevice.DOT);
                    // Only the 11-byte header is expected back.
                    recvPDUSendedSize = 11;
                    if (DoWork && ReceiveADU(slaveDevice.UnitID, ref recvPDUSendedSize, slaveDevice.ResponseTimeOut)) {
                        if (recvPDUSendedSize == 11) {     //recvPDU = sendPDU Ok!
                            // Success needs the reply header to equal the sent header byte for
                            // byte. An 11-byte reply that differs returns false without counting a
                            // bad packet.
                            result = (ioBuffer[PDUOffset    ] == 0x55
                                   && ioBuffer[PDUOffset + 1] == cvt.Byte3
                                   && ioBuffer[PDUOffset + 2] == cvt.Byte2
                                   && ioBuffer[PDUOffset + 3] == cvt.Byte1
                                   && ioBuffer[PDUOffset + 4] == cvt.Byte0
                                   && ioBuffer[PDUOffset + 5] == cvt.Byte7
                                   && ioBuffer[PDUOffset + 6] == cvt.Byte6
                                   && ioBuffer[PDUOffset + 7] == cvt.Byte5
                                   && ioBuffer[PDUOffset + 8] == cvt.Byte4
                                   && ioBuffer[PDUOffset + 9] == (byte)(dataLendth >> 8 & 0xFF)
                                   && ioBuffer[PDUOffset +10] == (byte)(dataLendth      & 0xFF));
                        }
                        else {
                            // 0xD5 is the request code 0x55 with the high bit set, which marks an
                            // exception reply with the error code in the next byte.
                            if (ioBuffer[PDUOffset] == 0xD5)  //recvPDU = ExceptionPDU
                                mbError = (ModBusError)ioBuffer[PDUOffset + 1];
                            else {
                                // Any other reply length counts as a bad packet and gets a dump in
                                // the event.
                                commEventCounters.BadPackets ++; badPkt = true;
                            }
                        }
                    }
                    else commEventCounters.LostPackets ++;
                }
                else commEventCounters.UnsendedPackets ++;
                OnConnectionStateChangedEvent(
                        new StateChangedEventArgs(ModBusMasterState.EventCountersChanged, commEventCounters,
                                badPkt ? BitConverter.ToString(ioBuffer, 0, recvPDUSendedSize + 3) : null));
            }
            return (result);
        }

        /// <summary>
        /// Same exchange and checks as WriteFileRecordSingleRequest_4K, but with code 0x54 and
        /// exception code 0xD4.
        /// </summary>
        public bool CheckFileRecordSingleRequest_4K(int slaveDeviceNum, UInt32 fpFlags, UInt32 blockAddress, byte[] dataRec, int startIndex, int dataLendth, ref ModBusError mbError) {
            bool result = false;
            mbError     = ModBusError.None;
            bool badPkt = false;
			Convert8BytesBlock cvt = new Convert8BytesBlock();

            ModBusSlaveDevice slaveDevice = GetSlaveDeviceReferenceByNum(slaveDeviceNum);

            if (slaveDevice != null) {
                int recvPDUSendedSize = 0;

                ioBuffer[PDUOffset  ] = 0x54;
                cvt.DWord0	= fpFlags;
                cvt.DWord1	= blockAddress;
                ioBuffer[PDUOffset + 1] = cvt.Byte3;
                ioBuffer[PDUOffset + 2] = cvt.Byte2;
                ioBuffer[PDUOffset + 3] = cvt.Byte1;
                ioBuffer[PDUOffset + 4] = cvt.Byte0;
                ioBuffer[PDUOffset + 5] = cvt.Byte7;
                ioBuffer[PDUOffset + 6] = cvt.Byte6;
                ioBuffer[PDUOffset + 7] = cvt.Byte5;
                ioBuffer[PDUOffset + 8] = cvt.Byte4;
                ioBuffer[PDUOffset + 9] = (byte)(dataLendth >> 8 & 0xFF);
                ioBuffer[PDUOffset +10] = (byte)(dataLendth      & 0xFF);
                Buffer.BlockCopy(dataRec, startIndex, ioBuffer, (PDUOffset + 11), dataLendth);

                int sendAndRecvPDUSize  = 11 + dataLendth;

                byte[] sendedPayload = new byte[sendAndRecvPDUSize];
                Buffer.BlockCopy(ioBuffer, PDUOffset, sendedPayload, 0, sendAndRecvPDUSize);

                if (sendAndRecvPDUSize > 0 && MakeADUAndSend(slaveDevice.UnitID, sendAndRecvPDUSize)) {
                    commEventCounters.SendedPackets ++;
                    Thread.Sleep(slaveDevice.DOT);
                    recvPDUSendedSize = 11;
                    if (DoWork && ReceiveADU(slaveDevice.UnitID, ref recvPDUSendedSize, slaveDevice.ResponseTimeOut)) {
                        if (recvPDUSendedSize == 11) {     //recvPDU = sendPDU Ok!
                            result = (ioBuffer[PDUOffset    ] == 0x54
                                   && ioBuffer[PDUOffset + 1] == cvt.Byte3
                                   && ioBuffer[PDUOffset + 2] == cvt.Byte2
                                   && ioBuffer[PDUOffset + 3] == cvt.Byte1
                                   && ioBuffer[PDUOffset + 4] == cvt.Byte0
                                   && ioBuffer[PDUOffset + 5] == cvt.Byte7
                                   && ioBuffer[PDUOffset + 6] == cvt.Byte6
                                   && ioBuffer[PDUOffset + 7] == cvt.Byte5
                                   && ioBuffer[PDUOffset + 8] == cvt.Byte4
                                   && ioBuffer[PDUOffset + 9] == (byte)(dataLendth >> 8 & 0xFF)
                                   && ioBuffer[PDUOffset +10] == (byte)(dataLendth      & 0xFF));
                        }
                        else {
                            if (ioBuffer[PDUOffset] == 0xD4)  //recvPDU = ExceptionPDU
                                mbError = (ModBusError)ioBuffer[PDUOffset + 1];
                            else {
                                commEventCounters.BadPackets ++; badPkt = true;
                            }
                        }
                    }
                    else commEventCounters.LostPackets ++;
                }
                else commEventCounters.UnsendedPackets ++;
                OnConnectionStateChangedEvent(
                        new StateChangedEventArgs(ModBusMasterState.EventCountersChanged, commEventCounters,
                                badPkt ? BitConverter.ToString(ioBuffer, 0, recvPDUSendedSize + 3) : null));
            }
            return (result);
        }
        /// <summary>
        /// Layout: function code; byte count = dataLendth + 7; reference type 6; file number and
        /// record number, each high byte first; record length in registers (high byte 0, low byte
        /// dataLendth / 2); then the data. For dataLendth 20: byte count 27, record length 10, PDU
        /// size 29. Both count bytes fit only while dataLendth is at most 248, and an odd length is
        /// halved with truncation.
        /// </summary>
        private void MakePDUWriteFileRecord(ushort fileNumber, ushort recordNumber, byte[] dataRec, int startIndex, int dataLendth, out int sendAndRecvPDUSize) {
            sendAndRecvPDUSize = 9 + dataLendth;
            ioBuffer[PDUOffset  ] = ModBusCommand.WriteFileRecord;
            ioBuffer[PDUOffset+1] = (byte)(dataLendth + 7);
            ioBuffer[PDUOffset+2] = 0x6;
            ioBuffer[PDUOffset+3] = (byte)(fileNumber >> 8);
            ioBuffer[PDUOffset+4] = (byte)(fileNumber & 0xFF);
            ioBuffer[PDUOffset+5] = (byte)(recordNumber >> 8);
            ioBuffer[PDUOffset+6] = (byte)(recordNumber & 0xFF);
            ioBuffer[PDUOffset+7] = 0;
            ioBuffer[PDUOffset+8] = (byte)(dataLendth / 2);
            for (int i = 0; i < dataLendth; i ++) 
                    ioBuffer[PDUOffset+9+i] = dataRec[startIndex+i];
        }
        /// <summary>
        /// Sends the one-byte ReportSlaveID request. On success, dataRec holds the reply without
        /// its function code; on any failure it stays null.
        /// </summary>
        public bool ReportSlaveID(int slaveDeviceNum, ref byte[] dataRec, ref ModBusError mbError) {
            dataRec = null;
            bool result = false;
            mbError     = ModBusError.None;
            bool normTx = false, badPkt = false;

            ModBusSlaveDevice slaveDevice = GetSlaveDeviceReferenceByNum(slaveDeviceNum);
            if (slaveDevice != null) {

                int sendAndRecvPDUSize  = 1;
                int recvPDUSendedSize   = 0;

                ioBuffer[PDUOffset] = ModBusCommand.ReportSlaveID;

                if (MakeADUAndSend(slaveDevice.UnitID, sendAndRecvPDUSize)) {
                    commEventCounters.SendedPackets ++; normTx = true;
                    Thread.Sleep(slaveDevice.DOT);
                    if (DoWork && ReceiveADU(slaveDevice.UnitID, ref recvPDUSendedSize, slaveDevice.ResponseTimeOut)) {
                        // Needs the function code echoed and more than 2 bytes; a 6-byte reply
                        // yields 5 bytes in dataRec.
                        if (ioBuffer[PDUOffset] == ModBusCommand.ReportSlaveID && recvPDUSendedSize > 2) {
                            dataRec = new byte[recvPDUSendedSize - 1];
                            Array.Copy(ioBuffer, PDUOffset+1, dataRec, 0, recvPDUSendedSize - 1);
                            result = true;
                        }
                        else {
                            // An exception reply sets mbError from its second byte. Any other
                            // reply counts as bad.
                            if (ioBuffer[PDUOffset] == ModBusCommand.ReportSlaveID + 128) mbError = (ModBusError)ioBuffer[PDUOffset+1];
                            else {
                                commEventCounters.BadPackets ++; badPkt = true;
                            }
                        }
                    }
                }
                else {
                    // normTx is set on both send outcomes, so one counters event fires whenever
                    // the device exists. A bad packet adds a second event with the dump. A missing
                    // reply counts no lost packet here.
                    commEventCounters.UnsendedPackets ++; normTx = true;
                }
                if (normTx)  OnConnectionStateChangedEvent(
                        new StateChangedEventArgs(ModBusMasterState.EventCountersChanged, commEventCounters));
                if (badPkt) OnConnectionStateChangedEvent(
                        new StateChangedEventArgs(ModBusMasterState.EventCountersChanged, commEventCounters,
                        BitConverter.ToString(ioBuffer, 0, recvPDUSendedSize + 3)));
            }
            return (result);
        }
        ///
        /// <summary>
        /// Метод чтения регистров сегментов аналоговых и регистров состояния.
        /// </summary>
        ///
        public bool ReadRegVariables(int slaveDeviceNum, bool useROsegment, ushort begAddr, ushort quantity,
						out ModBusError mbError, ushort[] readedRegsBuf ) {
            // Returns true only when the reply parses cleanly; readedRegsBuf is caller-owned and
            // must hold at least quantity entries.
            bool result = false;
            mbError     = ModBusError.None;

            ModBusSlaveDevice slaveDevice = GetSlaveDeviceReferenceByNum(slaveDeviceNum);

            if (slaveDevice != null) {
                int sendAndRecvPDUSize  = 0;
                // useROsegment is passed to the builder to pick the register segment. The request
                // must be exactly 5 bytes, or it is counted as unsent.
                int tranLen = ModBusPDU.ReadRegVariables_Make(useROsegment, begAddr, quantity, ioBuffer, PDUOffset, ref sendAndRecvPDUSize);
                if( tranLen == 5 && MakeADUAndSend(slaveDevice.UnitID, tranLen) ) {
                    commEventCounters.SendedPackets ++;
                    Thread.Sleep(slaveDevice.DOT);
                    if (DoWork && ReceiveADU(slaveDevice.UnitID, ref sendAndRecvPDUSize, slaveDevice.ResponseTimeOut)) {
                        mbError = ModBusPDU.ReadRegVariables_Parse(useROsegment, quantity, ioBuffer, PDUOffset, sendAndRecvPDUSize );
                        if (mbError != ModBusError.None) 
                                ErrorMessage = mbError.ToString();
                        else{
							for( int i = 0; i < quantity; i++  ) {
                        		// Registers come after the function code and byte count as
                        		// big-endian pairs; bytes 0x01 0x2C decode to 300.
                        		readedRegsBuf[i] = (ushort)(ioBuffer[PDUOffset + 2+2*i] << 8 | ioBuffer[PDUOffset + 3+2*i]);
							}
							result = true;         
						}
                    }
                }
                else commEventCounters.UnsendedPackets ++;
                // Raised once the device is found, whether or not the send succeeded.
                OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.EventCountersChanged, commEventCounters));
            }					
            return (result);
        }								

        ///
        /// <summary>
        /// Метод записи регистров сегментов аналоговых и регистров состояния.
        /// </summary>
        ///
        public bool WriteRegVariables( int slaveDeviceNum, ushort begAddr, ushort quantity,
            ushort[] regsForWrite, out ModBusError mbError ) {

            // Mirrors WriteVariableValue for a block of registers: the request must be at least 8
            // bytes, no event is raised, and a missing reply returns false with mbError None.
            bool result			=  false;
            mbError				=  ModBusError.None;

            ModBusSlaveDevice slaveDevice = GetSlaveDeviceReferenceByNum(slaveDeviceNum);

            if (slaveDevice != null) {
                int sendAndRecvPDUSize  = 0;

                int tranLen = ModBusPDU.WriteRegVariables_Make(begAddr, quantity, regsForWrite, ioBuffer, PDUOffset, ref sendAndRecvPDUSize);
                if (tranLen >= 8 && MakeADUAndSend(slaveDevice.UnitID, tranLen)) {
                    commEventCounters.SendedPackets ++;
                    Thread.Sleep(slaveDevice.DOT);
                    if (DoWork && ReceiveADU(slaveDevice.UnitID, ref sendAndRecvPDUSize, slaveDevice.ResponseTimeOut)) {
                        // The parser gets begAddr and quantity along with the reply, and its
                        // error, if any, goes to mbError and ErrorMessage.
                        mbError = ModBusPDU.WriteRegVariables_Parse(begAddr, quantity, ioBuffer, PDUOffset, sendAndRecvPDUSize);
                        if (mbError != ModBusError.None) 
                                ErrorMessage = mbError.ToString();
                        else    result = true;
                    }
                }
                else commEventCounters.UnsendedPackets ++;
            }
            return (result);
		} 
    }
}
