/*
 * Declares SIM/GSM connection states and call outcomes as enums with explicit integer values, plus
 * delegate signatures for incoming-call, incoming-connect and incoming-message callbacks.
 */
using System.Windows.Forms;

namespace GALDELIX
{
    internal enum StateEnum
    {
        NotConnected = 0,
        NotSupported = 1,
        NoSIM = 2,
        NeedPIN = 3,
        SIMLocked = 4,
        SIMDamaged = 5,
        Calling = 6,
        CommCSD = 7,
        CommVoice = 8,
        Ready = 9,
        GSMOff = 10,
        Damage = 11
    };

    internal enum CallResult
    {
        Cancelled = 0,
        ConnectOK = 1,
        Busy = 2,
        NoAnswer = 3,
        NoCarrier = 4,
        OtherError = 5
    }

    internal delegate void IncomingCallDlg(object sender, IncomingCallParams callParams);
    /// <summary>
    /// The connect callback gets the connection speed as an int alongside an untyped user-data
    /// object.
    /// </summary>
    internal delegate void IncomingConnectDlg(object sender, int speed, object incommingCallUserData);
    internal delegate void IncomingMessageDlg(object sender, IncomingMessageParams msgParams);
}
