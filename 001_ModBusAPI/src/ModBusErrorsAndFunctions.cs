/*
 * Declares the Modbus error codes, the function codes for reading and writing coils and registers,
 * two extra command bytes, and an interface for variables that carry a date value.
 */
using System;
using System.Net.Sockets;

namespace CALRATOR.ModBusAPI
{
    #region Дополнительные описания Enum'ов и делегатов для модуля Modbus

    /// <summary>
    /// Values 1 to 11 follow the standard exception codes a Modbus slave sends back. Values from
    /// 0xF0 up lie outside that range, so link failures stay distinct from device replies.
    /// </summary>
    public enum ModBusError : byte
    {
        None = 0,
        IllegalFunction = 1,
        IllegalDataAddress = 2,
        IllegalDataValue = 3,
        SlaveDeviceFailure = 4,
        Acknowledge = 5,
        SlaveDeviceBusy = 6,
        MemoryParityError = 8,
        GatewayPathUnavailable = 10,
        GatewayTargetDeviceFailedToRespond = 11,
        ConnectionTimedOut = 0xF0,
        InvalidCRCOrChecksum = 0xF1,
        CannotConnectToSlaveDevice = 0xF2,
        noResponse_busy = 0xF3,
        packageError_timeout = 0xF4
    }

    internal enum ModBusFunction : byte
    {
        ReadCoils = 1,
        ReadDiscreteInputs = 2,
        ReadHoldingRegisters = 3,
        ReadInputRegisters = 4,
        WriteSingleCoil = 5,
        WriteSingleRegister = 6,
        WriteMultipleCoils = 15,
        WriteMultipleRegisters = 16
    }

    internal static class ModBusCommand
    {
        public const byte ReportSlaveID = 0x11;
        public const byte WriteFileRecord = 0x15;
    }

    #endregion

    #region Интерфейсы

    public interface IModBusVariableDate
    {
        DateTime DateTimeValue { get; set; }
        ModBusDateTimeViewMode ViewMode { get; }
    }

    #endregion Интерфейсы
}
