/*
 * Declares the frame-check callback used by serial reads, the connection-state handler, and the
 * states a master reports.
 */
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace CALRATOR.ModBusAPI
{
    #region Описания классов и их методов

    /// <summary>
    /// Returns true when a valid block starts at offset, and reports that block's length through
    /// goodDataBlockSize.
    /// </summary>
    public delegate bool CheckGoodDataBlock(byte[] ioBuffer, int recvDataLength, int offset, ref int goodDataBlockSize);
    public delegate void ConnectionStateChanged(object sender, StateChangedEventArgs e);

    public enum ModBusMasterState
    {
        Connecting = 0,
        Ready = 1,
        Disconnecting = 2,
        NotConnected = 3,
        Error = 4,
        DebugMessage = 5,
        EventCountersChanged = 6,
        Done = 7,
        ErrorRead = 8
    }

    #endregion
}
