/*
 * Serves ModBus register requests from per-unit register caches and queues the client writes for
 * the owner to collect. ExecuteTransaction reads a request PDU from the shared I/O buffer,
 * rewrites that buffer in place as the reply and returns the reply length. Reads are answered from
 * the cached arrays. Accepted writes do not change the cache; they are queued as RegsForWrite
 * entries. WriteNewRegsData refreshes the caches and drains the queue, and GetRegsForWrite only
 * drains it. Every method that uses devicesMemMaps holds a Monitor lock on it while doing so.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CALRATOR.ModBusAPI {
  /// <summary>
  /// One accepted write. RegsWriteData holds the values of a multiple-register write and is null
  /// for a single-register write, whose value is in SingleRegValue.
  /// </summary>
  public struct RegsForWrite {
    public readonly UInt16 StartingAddress;
    public readonly UInt16 SingleRegValue;
    public readonly UInt16[] RegsWriteData;

    public RegsForWrite(UInt16 startingAddress, UInt16[] regsWriteData) {
      StartingAddress = startingAddress;
      SingleRegValue = 0;
      RegsWriteData = regsWriteData;
    }

    public RegsForWrite(UInt16 startingAddress, UInt16 singleRegWriteData) {
      StartingAddress = startingAddress;
      SingleRegValue = singleRegWriteData;
      RegsWriteData = null;
    }
  }

  /// <summary>
  /// Cached registers of one unit. A count of zero leaves that array null, so requests for that
  /// segment are answered with IllegalFunction. The write queue exists only when the unit has
  /// holding registers.
  /// </summary>
  public class SingleDeviceMemoryMap {
    public UInt16[] InputRegistersMap;
    public UInt16[] HoldingRegsMapReadOnly;
    public Queue<RegsForWrite> WriteHRegQueue;

    internal SingleDeviceMemoryMap(UInt16 numberOfInputRegs, UInt16 numberOfHoldingRegs) {
      InputRegistersMap = (numberOfInputRegs > 0) ? new UInt16[numberOfInputRegs] : null;
      if(numberOfHoldingRegs > 0) {
        HoldingRegsMapReadOnly = new UInt16[numberOfHoldingRegs];
        WriteHRegQueue = new Queue<RegsForWrite>();
      }
    }
  }

  public class MemoryMapsDispatcher {
    #region Private fields
    private SortedList<int, SingleDeviceMemoryMap> devicesMemMaps = new SortedList<int, SingleDeviceMemoryMap>();
    /// <summary>
    /// Index of the function code byte in the I/O buffer; every PDU field is read and written
    /// relative to it.
    /// </summary>
    readonly int PDUOffset;
    #endregion
#region Private constructors
    internal MemoryMapsDispatcher(int pduOffset) {
      PDUOffset = pduOffset;
    }
    #endregion
    #region Private static methods
    /// <summary>
    /// Turns the request into an exception reply by adding 128 to the function code byte and
    /// putting the error code after it. The reply is 2 bytes.
    /// </summary>
    private static int MakeModBusErrorPDU(ModBusError errorCode, byte[] ioBuffer, int pduOffset) {
      ioBuffer[pduOffset] += 128;
      ioBuffer[pduOffset + 1] = (byte)errorCode;
      return 2;
    }

    /// <summary>
    /// Writes the reply over the request. The function code stays, the byte count follows it, then
    /// each register high byte first. Quantity must be 1 to 125 (else IllegalDataValue) and the
    /// block must lie inside the cache (else IllegalDataAddress). Example: start 4, quantity 3 on
    /// 10 registers gives byte count 6 and an 8-byte reply.
    /// </summary>
    private static int MakeModBusReadRegsAnswerPDU(ushort[] regsCache, UInt16 startAddress, UInt16 quantity,
      byte[] ioBuffer, int pduOffset) {
      int answerPDUlength = 0;
      if(quantity > 0 && quantity <= 125) {
        if((startAddress + quantity) <= regsCache.Length) {
          ioBuffer[pduOffset + 1] = (byte)(quantity * 2);
          for(int index = 0; index < quantity; index++) {
            ioBuffer[pduOffset + 2 + 2 * index] = (byte)(regsCache[index + startAddress] >> 8);
            ioBuffer[pduOffset + 3 + 2 * index] = (byte)(regsCache[index + startAddress] & 0xFF);
          }
          answerPDUlength = ioBuffer[pduOffset + 1] + 2;
        } else answerPDUlength = MakeModBusErrorPDU(ModBusError.IllegalDataAddress, ioBuffer, pduOffset);
      } else answerPDUlength = MakeModBusErrorPDU(ModBusError.IllegalDataValue, ioBuffer, pduOffset);
      return answerPDUlength;
    }
    
    private static int MakeModBusWriteRegsAnswerPDU(ushort[] regsCache, UInt16 startAddress, UInt16 quantity,
      byte[] ioBuffer, int recvPDULength, int pduOffset) {
      int answerPDUlength = 0;
      // Accepts either a 5-byte single-register write, or a multiple write of 1 to 125 registers
      // whose byte count equals twice the quantity and whose PDU holds all the data. For example,
      // quantity 2 needs byte count 4 and at least 10 bytes.
      if((recvPDULength == 5 && ioBuffer[pduOffset] == (byte)ModBusFunction.WriteSingleRegister) ||
        (quantity > 0 && quantity <= 125 && ((2 * quantity) == ioBuffer[pduOffset + 5]) && recvPDULength >= 6 + 2 * quantity)) {
        if(((recvPDULength > 5) && ((quantity + startAddress) <= regsCache.Length)) ||
          ((recvPDULength <= 5) && (startAddress < regsCache.Length))) {
          // The reply echoes the address and the second request field, which is the value for a
          // single-register write.
          ioBuffer[pduOffset + 1] = (byte)(startAddress >> 8);
          ioBuffer[pduOffset + 2] = (byte)(startAddress & 0xFF);
          ioBuffer[pduOffset + 3] = (byte)(quantity >> 8);
          ioBuffer[pduOffset + 4] = (byte)(quantity & 0xFF);
          answerPDUlength = 5;
        } else answerPDUlength = MakeModBusErrorPDU(ModBusError.IllegalDataAddress, ioBuffer, pduOffset);
      } else answerPDUlength = MakeModBusErrorPDU(ModBusError.IllegalDataValue, ioBuffer, pduOffset);
      return answerPDUlength;
    }
    #endregion
    #region Internal methods
    /// <summary>
    /// Returns the reply length with the reply built in ioBuffer, or 0 when nothing was received.
    /// An unknown unit gives GatewayPathUnavailable. An unhandled function, or one whose segment is
    /// absent, gives IllegalFunction. Any exception gives SlaveDeviceFailure.
    /// </summary>
    internal int ExecuteTransaction(int unitID, byte[] ioBuffer, int recvPDUSize) {
      int answerPDUlength = 0;
      if(recvPDUSize < 1) return answerPDUlength;
      Monitor.Enter(devicesMemMaps);
      try {
        SingleDeviceMemoryMap curDevMemMap;
        if(devicesMemMaps.TryGetValue(unitID, out curDevMemMap)) {
          ModBusFunction funcCode = (ModBusFunction)ioBuffer[PDUOffset];
          bool funcCodeSupported = false;
          UInt16 startAddrInRequest = 0;
          UInt16 quantityInRequest = 0;
          if((funcCode == ModBusFunction.ReadHoldingRegisters) || (funcCode == ModBusFunction.ReadInputRegisters) ||
            (funcCode == ModBusFunction.WriteMultipleRegisters) || (funcCode == ModBusFunction.WriteSingleRegister)) {
            // Both fields are big-endian. For WriteSingleRegister the second field is the register
            // value.
            startAddrInRequest = (UInt16)(ioBuffer[PDUOffset+1] << 8 | ioBuffer[PDUOffset+2]);
            quantityInRequest = (UInt16)(ioBuffer[PDUOffset+3] << 8 | ioBuffer[PDUOffset+4]);
          }
          switch(funcCode) {
            case ModBusFunction.ReadInputRegisters:
              if(curDevMemMap.InputRegistersMap != null) {
                funcCodeSupported = true;
                answerPDUlength = MakeModBusReadRegsAnswerPDU(curDevMemMap.InputRegistersMap, startAddrInRequest,
                  quantityInRequest, ioBuffer, PDUOffset);
              }
              break;
            case ModBusFunction.ReadHoldingRegisters:
              if(curDevMemMap.HoldingRegsMapReadOnly != null) {
                funcCodeSupported = true;
                answerPDUlength = MakeModBusReadRegsAnswerPDU(curDevMemMap.HoldingRegsMapReadOnly, startAddrInRequest,
                  quantityInRequest, ioBuffer, PDUOffset);
              }
              break;
            case ModBusFunction.WriteSingleRegister:
            case ModBusFunction.WriteMultipleRegisters:
              if(curDevMemMap.HoldingRegsMapReadOnly != null && curDevMemMap.WriteHRegQueue != null) {
                funcCodeSupported = true;
                answerPDUlength = MakeModBusWriteRegsAnswerPDU(curDevMemMap.HoldingRegsMapReadOnly,
                  startAddrInRequest, quantityInRequest, ioBuffer, recvPDUSize, PDUOffset);
                // A length of 5 marks an accepted write, since error replies are 2 bytes; only
                // accepted writes are queued.
                if(answerPDUlength == 5) {
                  if(funcCode == ModBusFunction.WriteSingleRegister) {
                    curDevMemMap.WriteHRegQueue.Enqueue(new RegsForWrite(startAddrInRequest, quantityInRequest));
                  } else {
                    // The values start at offset 6, after the header and the byte count, with two
                    // bytes each, high byte first.
                    UInt16[] regsForWrite = new UInt16[quantityInRequest];
                    for(int index = 0; index < quantityInRequest; index++) {
                      regsForWrite[index] = (UInt16)(
                        ioBuffer[PDUOffset + 6 + 2 * index] << 8 | ioBuffer[PDUOffset + 7 + 2 * index]);
                    }
                    curDevMemMap.WriteHRegQueue.Enqueue(new RegsForWrite(startAddrInRequest, regsForWrite));
                  }
                }
              }
              break;
            case ModBusFunction.WriteSingleCoil:
              break;
          }
          if(!funcCodeSupported) answerPDUlength = MakeModBusErrorPDU(ModBusError.IllegalFunction, ioBuffer, PDUOffset);
        } else answerPDUlength = MakeModBusErrorPDU(ModBusError.GatewayPathUnavailable, ioBuffer, PDUOffset);
      } catch(Exception) {
        answerPDUlength = MakeModBusErrorPDU(ModBusError.SlaveDeviceFailure, ioBuffer, PDUOffset);
      } finally {
        Monitor.Exit(devicesMemMaps);
      }
      return answerPDUlength;
    }

    /// <summary>
    /// Returns false when the ID is already registered or creating the map fails. An existing map
    /// is never replaced.
    /// </summary>
    internal bool AddUnit(int unitID, ushort numberOfInputRegs, ushort numberOfHoldingRegs) {
      bool isAdded = false;
      Monitor.Enter(devicesMemMaps);
      try {
        if(!devicesMemMaps.ContainsKey(unitID)) {
          devicesMemMaps.Add(unitID, new SingleDeviceMemoryMap(numberOfInputRegs, numberOfHoldingRegs));
          isAdded = true;
        }
      } catch(Exception) {
      } finally {
        Monitor.Exit(devicesMemMaps);
      }
      return isAdded;
    }

    /// <summary>
    /// Removing an unknown ID has no effect. Queued writes of the unit are dropped together with
    /// its map.
    /// </summary>
    internal void RemoveUnit(int unitID) {
      Monitor.Enter(devicesMemMaps);
      devicesMemMaps.Remove(unitID);
      Monitor.Exit(devicesMemMaps);
    }

    /// <summary>
    /// Copies the new values into the start of each cache, skipping an array longer than its cache.
    /// It then returns all queued writes in arrival order and empties the queue. regsForWrite stays
    /// null when the unit is unknown or nothing is queued.
    /// </summary>
    internal void WriteNewRegsData(int unitID, ushort[] inputRegs, ushort[] holdingRegs,
      out RegsForWrite[] regsForWrite) {
      regsForWrite = null;
      Monitor.Enter(devicesMemMaps);
      try {
        SingleDeviceMemoryMap curDevMemMap;
        if(devicesMemMaps.TryGetValue(unitID, out curDevMemMap)) {
          if(inputRegs != null && inputRegs.Length <= curDevMemMap.InputRegistersMap.Length) {
            Array.Copy(inputRegs, curDevMemMap.InputRegistersMap, inputRegs.Length);
          }
          if(holdingRegs != null && holdingRegs.Length <= curDevMemMap.HoldingRegsMapReadOnly.Length) {
            Array.Copy(holdingRegs, curDevMemMap.HoldingRegsMapReadOnly, holdingRegs.Length);
          }
          if(curDevMemMap.WriteHRegQueue != null && curDevMemMap.WriteHRegQueue.Count > 0) {
            regsForWrite = curDevMemMap.WriteHRegQueue.ToArray();
            curDevMemMap.WriteHRegQueue.Clear();
          }
        }
      } catch(Exception) {
      } finally {
        Monitor.Exit(devicesMemMaps);
      }
    }

    /// <summary>
    /// Drains the write queue without touching the caches. Returns null for an unknown unit, a unit
    /// without holding registers or an empty queue.
    /// </summary>
    internal RegsForWrite[] GetRegsForWrite(int unitID) {
      RegsForWrite[] regsForWrite = null;
      Monitor.Enter(devicesMemMaps);
      try {
        SingleDeviceMemoryMap curDevMemMap;
        if(devicesMemMaps.TryGetValue(unitID, out curDevMemMap) &&
          curDevMemMap.WriteHRegQueue != null && curDevMemMap.WriteHRegQueue.Count > 0) {
          regsForWrite = curDevMemMap.WriteHRegQueue.ToArray();
          curDevMemMap.WriteHRegQueue.Clear();
        }
      } catch(Exception) {
      } finally {
        Monitor.Exit(devicesMemMaps);
      }
      return regsForWrite;
    }
    #endregion
  }
}
