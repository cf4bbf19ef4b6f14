/*
 * Event arguments that carry a gateway state mode with an optional message or count.
 */
using System;

namespace CALRATOR.ModBusAPI {
  public class GatewayState : EventArgs {
    public readonly GatewayStateMode Mode;
    public readonly string Message;
    public readonly UInt64 Count;

    public GatewayState(GatewayStateMode mode) {
      Mode = mode;
    }

    public GatewayState(GatewayStateMode mode, string message) {
      Mode = mode;
      // A null or empty message is stored as string.Empty.
      Message = string.IsNullOrEmpty(message) ? string.Empty : string.Copy(message);
    }

    public GatewayState(GatewayStateMode mode, UInt64 count) {
      Mode = mode;
      Count = count;
    }
  }
}
