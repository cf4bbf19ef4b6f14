/*
 * Keeps a list of ModBusVariable items and maps raw register data onto them. The two Info methods
 * report the address window that covers all holding-register or all input-register variables.
 * LoadRegisters takes the bytes of a register block and hands each variable lying wholly inside
 * that block its slice. LastError is reset at the start of each load.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;

namespace CALRATOR.ModBusAPI
{
    /// <summary>
    /// This class provides methods for setting, storing, and getting the values of ModBus data models on ModBus (slave) device
    /// </summary>
    [System.Serializable]
    public class ModbusVariablesGroup
    {
        #region common definitions, properties, etc
        internal List<ModBusVariable> variables = new List<ModBusVariable>();

        public List<ModBusVariable> Variables { get { return variables; } }

        public Color BackgroundColor = System.Drawing.Color.Transparent;
        public string Name = "ModbusVariablesGroup";
        #endregion

        /// <summary>
        /// Returns (lowest start address, span to the highest end); variables at 10 with Quantity 2
        /// and at 20 with Quantity 4 give (10, 14). With no holding-register variables it returns
        /// (0xFFFF, 0).
        /// </summary>
        public Tuple<UInt16, UInt16> GetHRegistersInfo()
        {
            UInt16 hrTempMin = 0xFFFF;
            UInt16 hrTempMax = 0;

            foreach (ModBusVariable hrTemp in variables)
                if (hrTemp.Segment == ModBusMemSegment.HoldingRegisters)
                {
                    if (hrTempMin > hrTemp.MemAddress)
                        hrTempMin = hrTemp.MemAddress;
                    if (hrTempMax < (hrTemp.MemAddress + hrTemp.Quantity))
                        hrTempMax = (ushort)(hrTemp.MemAddress + hrTemp.Quantity);
                }

            return new Tuple<UInt16, UInt16>(hrTempMin, (ushort)((hrTempMax > hrTempMin) ? (hrTempMax - hrTempMin) : 0));
        }

        /// <summary>
        /// Same calculation as GetHRegistersInfo, for input-register variables.
        /// </summary>
        public Tuple<UInt16, UInt16> GetIrRegistersInfo()
        {
            UInt16 irTempMin = 0xFFFF;
            UInt16 irTempMax = 0;

            foreach (ModBusVariable irTemp in variables)
                if (irTemp.Segment == ModBusMemSegment.InputRegisters)
                {
                    if (irTempMin > irTemp.MemAddress)
                        irTempMin = irTemp.MemAddress;
                    if (irTempMax < (irTemp.MemAddress + irTemp.Quantity))
                        irTempMax = (ushort)(irTemp.MemAddress + irTemp.Quantity);
                }

            return new Tuple<UInt16, UInt16>(irTempMin, (ushort)((irTempMax > irTempMin) ? (irTempMax - irTempMin) : 0));
        }

        public ModBusError LastError;

        /// <summary>
        /// bufData holds two bytes per register starting at beginAddress; isReadOnlySegment set to
        /// true selects input registers, and false selects holding registers.
        /// </summary>
        public void LoadRegisters(byte[] bufData, ushort beginAddress, ushort quantity, bool isReadOnlySegment)
        {
            LastError = ModBusError.None;

            foreach (ModBusVariable tempVar in variables)
            {
                // A variable is loaded only if all its registers fall inside the block: with
                // beginAddress 100 and quantity 10, one at 104 with Quantity 2 reads from byte
                // offset 8, while one at 108 with Quantity 4 ends at 112 and is left unchanged.
                if ((tempVar.Segment == ModBusMemSegment.HoldingRegisters) && (!isReadOnlySegment) &&
                    (tempVar.MemAddress >= beginAddress) &&
                    ((tempVar.MemAddress + tempVar.Quantity) <= (beginAddress + quantity)))
                    tempVar.SetValueFromPDUData(bufData, 2 * (tempVar.MemAddress - beginAddress));
                else
                    if ((tempVar.Segment == ModBusMemSegment.InputRegisters) &&
                        (isReadOnlySegment && (tempVar.MemAddress >= beginAddress) &&
                        ((tempVar.MemAddress + tempVar.Quantity) <= (beginAddress + quantity))))
                        tempVar.SetValueFromPDUData(bufData, 2 * (tempVar.MemAddress - beginAddress));
            }
        }
    }
}
