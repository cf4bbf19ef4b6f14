/*
 * Abstract base for device converters that fill local copies of a slave's input and holding
 * registers through a ModBusRTUSerialPortIO link and write registers back. Subclasses size the two
 * buffers through the base constructor, implement the three transfer methods, and produce
 * per-slave instances through CreateMyClone, which receives the slave settings and a work-flags
 * object. The work flags are state shared with SuperSleepMS, so a pause in a derived class ends
 * early once IsWorking turns false.
 */
using System;
using System.Threading;

namespace CALRATOR.ModBusAPI
{
    public abstract class ADeviceIOConverter
    {
        #region members, properties
        protected WorkFlagsCollection workFlags;

        #region registers buffers
        protected UInt16[] inputRegsBuffer;
        protected UInt16[] holdingRegsBuffer;

        public UInt16[] InputRegs { get { return inputRegsBuffer; } }
        public UInt16[] HoldingRegs { get { return holdingRegsBuffer; } }
        #endregion

        protected ModBusTransportSlaveSettings mySettings;

        public abstract ADeviceIOConverter CreateMyClone(ModBusTransportSlaveSettings settings, WorkFlagsCollection workFlagsObject);

        #endregion

        public abstract bool ReadHoldingRegisters(ModBusRTUSerialPortIO serialPortIO, ref ModBusCommEventCounters evensCounters);

        public abstract bool ReadInputRegisters(ModBusRTUSerialPortIO serialPortIO, ref ModBusCommEventCounters evensCounters);

        public abstract bool WriteRegisters(ModBusRTUSerialPortIO serialPortIO, RegsForWrite[] regsForWriteArray, ref ModBusCommEventCounters evensCounters);


        protected ADeviceIOConverter(int numberOfInputRegisters, int numberOfHoldingRegisters, ModBusTransportSlaveSettings newSettings, WorkFlagsCollection workFlagsObject)
        {
            // A count of zero or less leaves the buffer null, so InputRegs or HoldingRegs can
            // return null.
            inputRegsBuffer = (numberOfInputRegisters > 0) ? new UInt16[numberOfInputRegisters] : null;
            holdingRegsBuffer = (numberOfHoldingRegisters > 0) ? new UInt16[numberOfHoldingRegisters] : null;
            mySettings = newSettings;

            this.workFlags = workFlagsObject;
        }

        /// <summary>
        /// Without settings the unit ID reads as 0.
        /// </summary>
        public byte SerialDeviceNumber { get { return (mySettings != null) ? mySettings.UnitIDForGateway : (byte)0; } }

        public virtual void SetSlaveSettings(ModBusTransportSlaveSettings slaveSettings)
        {
            mySettings = slaveSettings;
        }

        protected void SuperSleepMS(ushort milliseconds)
        {
            if (milliseconds == 0)
                return;

            // Sleeps in slices of at most 100 ms and checks IsWorking before each one; 250 ms
            // gives two 100 ms slices and then the 50 ms remainder.
            int sleepPacket = (milliseconds > 100) ? 100 : milliseconds;

            int cnt = milliseconds / sleepPacket;
            while ((cnt-- > 0) && workFlags.IsWorking)
                Thread.Sleep(sleepPacket);
            // A remainder of 10 ms or less is skipped, so a request for 105 ms sleeps only 100 ms.
            if ((workFlags.IsWorking == true) && (milliseconds % sleepPacket > 10))
                Thread.Sleep(milliseconds % sleepPacket);
        }

    }
}
