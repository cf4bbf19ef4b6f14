using System;
using System.Net.Sockets;

namespace CALRATOR.ModBusAPI
{
    #region Дополнительные описания Enum'ов и делегатов для модуля Modbus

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
        GatewayTargetDeviceFailedToRespond = 11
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

    #endregion

    #region Интерфейсы

    public interface IModBusVariableDate
    {
        DateTime DateTimeValue { get; set; }
        ModBusDateTimeViewMode ViewMode { get; }
    }

    #endregion Интерфейсы
}
