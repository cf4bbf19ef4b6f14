/*
 * Event arguments that carry a converters state mode with an optional message or communication
 * event counters. Fields a constructor does not take keep their default values.
 */
using System;

namespace CALRATOR.ModBusAPI {
  public class ConvertersState : EventArgs {
    public readonly ConvertersStateMode Mode;
    public readonly string Message;
    public readonly ModBusCommEventCounters CommEventCounters;

    public ConvertersState(ConvertersStateMode mode) {
      Mode = mode;
    }

    public ConvertersState(ConvertersStateMode mode, string message) {
      Mode = mode;
      Message = message;
    }

    public ConvertersState(ConvertersStateMode mode, ModBusCommEventCounters commEventCounters) {
      Mode = mode;
      CommEventCounters = commEventCounters;
    }

    /// <summary>
    /// The dataBytes text is stored in Message through the two-argument constructor, and the
    /// counters are set after that.
    /// </summary>
    public ConvertersState(ConvertersStateMode mode, ModBusCommEventCounters commEventCounters,
      string dataBytes) : this(mode, dataBytes) {
      CommEventCounters = commEventCounters;
    }
  }
}
