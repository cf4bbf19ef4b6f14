/*
 * Device converter that generates register values instead of exchanging them with a device, using
 * ten input and ten holding registers. Each read first connects the port if GoodRW is false. If
 * GoodRW is still false, the read counts an unsent packet and fails; otherwise it fills a buffer
 * from a Random instance and counts a sent packet. Writes go straight into the holding buffer
 * without touching the port.
 */
using System;


namespace CALRATOR.ModBusAPI
{
    public sealed class RndGenDeviceIOConverter : CALRATOR.ModBusAPI.ADeviceIOConverter
    {
        /// <summary>
        /// Seeded from the current millisecond, so seeds fall in 0 to 999; each clone gets its own
        /// generator.
        /// </summary>
        private System.Random rndGen = new System.Random(System.DateTime.Now.Millisecond);

        public RndGenDeviceIOConverter() : base(10, 10, null, null)
        {
        }

        /// <summary>
        /// Takes only the buffer sizes from src, so register values start at zero in the clone.
        /// </summary>
        private RndGenDeviceIOConverter(RndGenDeviceIOConverter src, ModBusTransportSlaveSettings newSettings, WorkFlagsCollection workFlagsObject)
            : base(src.InputRegs.Length, src.HoldingRegs.Length, newSettings, workFlagsObject)
        {
        }

        public override ADeviceIOConverter CreateMyClone(ModBusTransportSlaveSettings settings, WorkFlagsCollection workFlagsObject)
        {
            return new RndGenDeviceIOConverter(this, settings, workFlagsObject);
        }

        public override bool ReadHoldingRegisters(ModBusRTUSerialPortIO serialPortIO, ref ModBusCommEventCounters eventCounters)
        {
            if (serialPortIO.GoodRW == false)
                serialPortIO.Connect();
            if (serialPortIO.GoodRW == true)
            {
                // Generated values are 4000 to 4999 and never zero, so the holding registers are
                // filled once. Later reads return true without counting a packet, unless a write
                // sets register 0 to 0.
                if (holdingRegsBuffer[0] == 0)
                {
                    for (int cnt = 0; cnt < holdingRegsBuffer.Length; cnt++)
                        holdingRegsBuffer[cnt] = (ushort)(rndGen.Next() % 1000 + 4000);
                    eventCounters.SendedPackets = eventCounters.SendedPackets + 1;
                }
                
                return true;
            }
            else
            {
                eventCounters.UnsendedPackets = eventCounters.UnsendedPackets + 1;
                return false;
            }
        }

        public override bool ReadInputRegisters(ModBusRTUSerialPortIO serialPortIO, ref ModBusCommEventCounters eventCounters)
        {
            if (serialPortIO.GoodRW == false)
                serialPortIO.Connect();
            if (serialPortIO.GoodRW == true)
            {
                // Input registers are regenerated on every successful call, in the range 3000 to
                // 3999.
                for (int cnt = 0; cnt < inputRegsBuffer.Length; cnt++)
                    inputRegsBuffer[cnt] = (ushort)(rndGen.Next() % 1000 + 3000);
                eventCounters.SendedPackets = eventCounters.SendedPackets + 1;
                return true;
            }
            else
            {
                eventCounters.UnsendedPackets = eventCounters.UnsendedPackets + 1;
                return false;
            }
        }

        public override bool WriteRegisters(ModBusRTUSerialPortIO serialPortIO, RegsForWrite[] regsForWriteArray, ref ModBusCommEventCounters evensCounters)
        {
            for (int i = 0; i < regsForWriteArray.Length; i++)
            {
                RegsForWrite rfw = regsForWriteArray[i];
                // A null RegsWriteData means a single-register write of SingleRegValue. Otherwise
                // the block is copied from StartingAddress, which is used directly as the buffer
                // index.
                if (rfw.RegsWriteData == null)
                    holdingRegsBuffer[rfw.StartingAddress] = rfw.SingleRegValue;
                else
                    for (int j = 0; j < rfw.RegsWriteData.Length; j++)
                        holdingRegsBuffer[rfw.StartingAddress + j] = rfw.RegsWriteData[j];
            }
            // An empty request array returns false.
            return regsForWriteArray.Length > 0;
        }

    }
}
