/*
 * Declares interfaces for loading and reading back transport-master and serial-port settings. It
 * also declares the handler delegates and mode enums for state notifications from the converters
 * dispatcher and from the gateway.
 */
using System.Collections.Generic;

namespace CALRATOR.ModBusAPI
{
    public interface ITransportMasterSettings
    {
        void LoadTransportMasterSettings(List<ModBusTransportMasterSettings> masterSettingsSrcList, int index, bool isEditMode);
        ModBusTransportMasterSettings GetTransportMasterSettings();
    }

    public interface ISerialPortSettings
    {
        void LoadSerialPortIOSettings(SerialPortIOSettings srcSettingsRef, bool jumpToNextPort);
        void SetSerialPortName(string newSerialPortName);
        SerialPortIOSettings GetSerialPortIOSettings();
    }
    public delegate void ConvertersStateChangedDelegate(object sender, ConvertersState cvts);

    /// <summary>
    /// Modes 0 to 4 concern the dispatcher as a whole, and modes 5 to 10 concern a single
    /// transport.
    /// </summary>
    public enum ConvertersStateMode
    {
        DispatcherNotStarted = 0,
        DispatcherStartingBegin = 1,
        DispatcherReady = 2,
        DispatcherStoppingBegin = 3,
        DispatcherError = 4,
        SingleTransportStartBegin = 5,
        SingleTransportReady = 6,
        SingleTransportStoppingBegin = 7,
        SingleTransportClosed = 8,
        SingleTransportError = 9,
        SingleTransportCountsChanged = 10
    }

    public delegate void GatewayStateChangedDelegate(object sender, GatewayState gtws);

    public enum GatewayStateMode
    {
        NotStarted = 0,
        StartingBegin = 1,
        Ready = 2,
        NewConnection = 3,
        TransactionCountChanged = 4,
        DoneConnection = 5,
        StoppingBegin = 6,
        Error = 7,
        DebugInfo = 8
    }
}
