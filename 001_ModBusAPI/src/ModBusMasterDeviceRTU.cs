using System;
using System.Threading;

namespace CALRATOR.ModBusAPI {

    // Мастер ModBus RTU поверх последовательного порта: кадр [адрес][PDU][CRC-16 мл., ст.]
    public class ModBusMasterDeviceRTU : ModBusMasterDevice {
        private readonly ModBusRTUSerialPortIO serialPortIO = new ModBusRTUSerialPortIO();

        public ModBusMasterDeviceRTU() : base("ModBus RTU", 1, 260) {
        }

        public ModBusRTUSerialPortIO SerialPortIOInstance { get { return (serialPortIO); } }

        public SerialPortIOSettings PortSettings {
            get { return (serialPortIO.PortSettings); }
            set { serialPortIO.PortSettings = value; }
        }

        public string PortName { get { return (serialPortIO.SerialPortName); } }

        public override bool IsConnected { get { return (serialPortIO.IsConnected); } }

        public override bool Connect() {
            OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.Connecting));
            if (serialPortIO.Connect()) {
                OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.Ready));
                return (true);
            }
            ErrorMessage = serialPortIO.LastIOErrorString;
            OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.Error, ErrorMessage));
            return (false);
        }

        public override void Disconnect() {
            serialPortIO.Disconnect();
            OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.NotConnected));
        }

        public override void ClearRxTxBuffers() {
            serialPortIO.CallResync();
        }

        /// <summary>
        /// Resync first so bytes left over from an earlier exchange cannot be read as part of this
        /// reply. It does nothing while the port is marked bad.
        /// </summary>
        protected override bool MakeADUAndSend(byte slaveDeviceMBAddress, int sendingPDUSize) {
            serialPortIO.CallResync();
            // When set, the preamble byte goes out as its own write, followed by a pause, before
            // the frame itself.
            if (PacketPreambleS.HasValue) {
                if (!serialPortIO.Write(new byte[] { PacketPreambleS.Value }, 1)) return (SendError());
                Thread.Sleep(PacketPreambleDelayMS);
            }
            ioBuffer[0] = slaveDeviceMBAddress;
            // The CRC covers the address and the PDU. It is appended low byte first, so the frame
            // is PDUOffset + sendingPDUSize + 2 bytes.
            ushort crc = CRC16(ioBuffer, 0, PDUOffset + sendingPDUSize);
            ioBuffer[PDUOffset + sendingPDUSize] = (byte)(crc & 0xFF);
            ioBuffer[PDUOffset + sendingPDUSize + 1] = (byte)(crc >> 8);
            DebugFrame("Запрос: ", PDUOffset + sendingPDUSize + 2);
            // SendError runs only when the write fails. It records the error and returns false.
            return (serialPortIO.Write(ioBuffer, PDUOffset + sendingPDUSize + 2) || SendError());
        }

        // receivedPDUSize: на входе ожидаемый размер PDU ответа (0 - по счетчику байт ответа), на выходе полученный.
        protected override bool ReceiveADU(byte slaveDeviceMBAddress, ref int receivedPDUSize, int responseTimeOut) {
            int headSize = 0, tailSize = 0;
            // Read just the address, function code and one more byte (byte count or exception
            // code). Fewer bytes than that are counted as a lost packet.
            if (!serialPortIO.Read(ioBuffer, responseTimeOut, PDUOffset + 2, ref headSize) || headSize < PDUOffset + 2) {
                commEventCounters.LostPackets ++;
                OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.ErrorRead,
                        "Нет ответа от устройства " + slaveDeviceMBAddress));
                return (false);
            }
            // An exception reply (function code high bit set) has a fixed size: one code byte plus
            // CRC. Otherwise use the caller's expected PDU size, or else the byte count: a count
            // of 6 gives PDUOffset + 6 + 4.
            int aduSize = (ioBuffer[PDUOffset] & 0x80) != 0 ? PDUOffset + 4
                        : (receivedPDUSize > 0 ? PDUOffset + receivedPDUSize + 2 : PDUOffset + ioBuffer[PDUOffset + 1] + 4);
            // Clamp so a corrupted byte count cannot run past ioBuffer. The length or CRC check
            // below then rejects the frame.
            if (aduSize > ioBuffer.Length) aduSize = ioBuffer.Length;
            byte[] tail = new byte[aduSize - headSize];
            // The result of this read is not checked. A short tail shows up as received < aduSize.
            if (tail.Length > 0) serialPortIO.Read(tail, responseTimeOut, tail.Length, ref tailSize);
            Buffer.BlockCopy(tail, 0, ioBuffer, headSize, tailSize);
            int received = headSize + tailSize;
            // Reject when the frame is short, the address does not echo the request, or the CRC
            // (stored low byte first) does not match.
            if (received < aduSize || ioBuffer[0] != slaveDeviceMBAddress
                || CRC16(ioBuffer, 0, aduSize - 2) != (ushort)(ioBuffer[aduSize - 2] | ioBuffer[aduSize - 1] << 8)) {
                commEventCounters.BadPackets ++;
                commEventCounters.ResyncPackets ++;
                string badBytes = BitConverter.ToString(ioBuffer, 0, received);
                serialPortIO.CallResync();
                OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.ErrorRead,
                        "Ошибочный пакет: " + badBytes));
                return (false);
            }
            // Return the actual PDU size, which may differ from the expected size, e.g. for an
            // exception reply.
            receivedPDUSize = aduSize - PDUOffset - 2;
            DebugFrame("Ответ: ", aduSize);
            OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.Done));
            return (true);
        }

        // В режиме отладки кадр (байты в hex) уходит сообщением события счетчиков, окно пишет его в журнал.
        private void DebugFrame(string what, int frameSize) {
            if (internalDebugModeFlag)
                OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.EventCountersChanged,
                        commEventCounters, what + BitConverter.ToString(ioBuffer, 0, frameSize)));
        }

        /// <summary>
        /// Keeps the Write(...) || SendError() form: it always returns false.
        /// </summary>
        private bool SendError() {
            ErrorMessage = serialPortIO.LastIOErrorString;
            OnConnectionStateChangedEvent(new StateChangedEventArgs(ModBusMasterState.Error, ErrorMessage));
            return (false);
        }

        // CRC-16 ModBus (полином 0xA001, начальное значение 0xFFFF)
        public static ushort CRC16(byte[] buffer, int offset, int length) {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + length; i ++) {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit ++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return (crc);
        }
    }
}
