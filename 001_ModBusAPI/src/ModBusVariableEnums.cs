/*
 * Enumerations describing Modbus variables: value encodings including several date formats, how
 * dates are shown, byte orders, the memory segment a variable lives in, and which PDU step a
 * routine performs.
 */
using System;

namespace CALRATOR.ModBusAPI
{
    public enum ModBusDataType
    {
        SingleBit = 0,
        Byte = 1,
        SByte = 2,
        Word = 3,
        SWord = 4,
        UInt32 = 5,
        Int32 = 6,
        Float32 = 7,
        DateUnix = 8,
        UInt64 = 9,
        Int64 = 10,
        Float64 = 11,
        DateOLE = 12,
        DateAKO_00 = 13,
        DateSPI_Grand = 14,
        DateOnlySPI_Grand = 15,
        TelefonAKO_00 = 16,
        IPAddressAKO_00 = 17
    }
    public enum ModBusDateTimeViewMode
    {
        OnlyDate = 0,
        OnlyTime = 1,
        DateAndTime = 2
    }

    public enum ModBusBytesOrder
    {
        BE_4321 = 0,
        BE_3412 = 1,
        LE_1234 = 2,
        LE_2143 = 3
    }

    /// <summary>
    /// Segment values 0, 1, 3 and 4 match the usual Modbus reference prefixes 0x, 1x, 3x and 4x;
    /// 0xFF marks no segment.
    /// </summary>
    public enum ModBusMemSegment
    {
        Undefined = 0xFF,
        Coils = 0,
        Inputs = 1,
        HoldingRegisters = 4,
        InputRegisters = 3
    }

    internal enum PDUVariableAction
    {
        MakeReadVarPDU,
        ParseReadVarPDU,
        MakeWriteVarPDU,
        ParseWriteVarPDU
    }

}
