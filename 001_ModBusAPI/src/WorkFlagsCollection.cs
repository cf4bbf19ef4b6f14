/*
 * Shared running flag, volatile so threads see each other's latest writes.
 */
namespace CALRATOR.ModBusAPI {
  public class WorkFlagsCollection {
    public volatile bool IsWorking;
  }
}
