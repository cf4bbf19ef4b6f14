/*
 * Builds ModBus client request PDUs in a buffer at PDUOffset and checks the replies found at the
 * same offset. Each _Make method writes a request, returns its length and sets recvPDUSize to the
 * reply length it expects. The matching _Parse method returns the error code of an exception
 * reply, SlaveDeviceFailure when the reply does not match the request, and None otherwise.
 * Quantity is sent in the low byte only, with the high byte set to 0.
 */
using System;

namespace CALRATOR.ModBusAPI {
  // http://www.modbus.org/specs.php

  static class ModBusPDU {
    /// <summary>
    /// Coils and discrete inputs expect a 3-byte reply: function, byte count and one data byte.
    /// Registers expect 2 bytes plus 2 per register. Example: 4 holding registers give a 5-byte
    /// request and recvPDUSize 10. An Undefined segment still fills the buffer but returns 0.
    /// </summary>
    public static int ReadVariable_Make(ModBusVariable mbVar, byte[] ioBuffer, int PDUOffset, ref int recvPDUSize) {
      byte funcCode = 0;
      recvPDUSize = 3;
      switch(mbVar.Segment) {
        case ModBusMemSegment.Coils:
          funcCode = (byte)ModBusFunction.ReadCoils;
          break;
        case ModBusMemSegment.Inputs:
          funcCode = (byte)ModBusFunction.ReadDiscreteInputs;
          break;
        case ModBusMemSegment.HoldingRegisters:
          funcCode = (byte)ModBusFunction.ReadHoldingRegisters;
          recvPDUSize = 2 + 2 * mbVar.Quantity;
          break;
        case ModBusMemSegment.InputRegisters:
          funcCode = (byte)ModBusFunction.ReadInputRegisters;
          recvPDUSize = 2 + 2 * mbVar.Quantity;
          break;
      }
      ioBuffer[PDUOffset] = funcCode;
      ioBuffer[PDUOffset + 1] = (byte)((mbVar.MemAddress >> 8) & 0xFF);
      ioBuffer[PDUOffset + 2] = (byte)(mbVar.MemAddress & 0xFF);
      ioBuffer[PDUOffset + 3] = 0;
      ioBuffer[PDUOffset + 4] = (byte)mbVar.Quantity;
      return (mbVar.Segment == ModBusMemSegment.Undefined) ? 0 : 5;
    }

    public static ModBusError ReadVariable_Parse(ModBusVariable mbVar, byte[] ioBuffer, int PDUOffset,
      int recvPDUSize) {
      ModBusError transactionResult = ModBusError.None;
      byte funcCode = 0;
      // Stays 1 for coils and inputs, which matches the single data byte that ReadVariable_Make
      // expects.
      byte BytesQuantity = 1;
      switch (mbVar.Segment) {
        case ModBusMemSegment.Coils:
          funcCode = (byte)ModBusFunction.ReadCoils;
          break;
        case ModBusMemSegment.Inputs:
          funcCode = (byte)ModBusFunction.ReadDiscreteInputs;
          break;
        case ModBusMemSegment.HoldingRegisters:
          funcCode = (byte)ModBusFunction.ReadHoldingRegisters;
          BytesQuantity = (byte)(2 * mbVar.Quantity);
          break;
        case ModBusMemSegment.InputRegisters:
          funcCode = (byte)ModBusFunction.ReadInputRegisters;
          BytesQuantity = (byte)(2 * mbVar.Quantity);
          break;
      }
      // An exception reply carries the function code plus 128, followed by the error code.
      if(ioBuffer[PDUOffset] == (funcCode + 128)) {
        transactionResult = (ModBusError)ioBuffer[PDUOffset + 1];
      } else if((ioBuffer[PDUOffset] == funcCode) && (ioBuffer[PDUOffset + 1] == BytesQuantity)) {
        // Only a reply with the right function code and byte count is decoded, starting after
        // those two bytes.
        mbVar.SetValueFromPDUData(ioBuffer, PDUOffset + 2);
      } else transactionResult = ModBusError.SlaveDeviceFailure;
      return transactionResult;
    }

    /// <summary>
    /// useROsegment selects input registers; otherwise holding registers are read.
    /// </summary>
    public static int ReadRegVariables_Make(bool useROsegment, UInt16 begAddr, UInt16 quantity,
      byte[] ioBuffer, int PDUOffset, ref int recvPDUSize) {
      recvPDUSize = 2 + 2 * quantity;
      byte funcCode = (byte)(useROsegment ? ModBusFunction.ReadInputRegisters :
        ModBusFunction.ReadHoldingRegisters);
      ioBuffer[PDUOffset] = funcCode;
      ioBuffer[PDUOffset + 1] = (byte)((begAddr >> 8) & 0xFF);
      ioBuffer[PDUOffset + 2] = (byte)(begAddr & 0xFF);
      ioBuffer[PDUOffset + 3] = 0;
      ioBuffer[PDUOffset + 4] = (byte)quantity;
      return 5;
    }

    /// <summary>
    /// Checks the reply only. The register data stays in the buffer from PDUOffset + 2 for the
    /// caller.
    /// </summary>
    public static ModBusError ReadRegVariables_Parse(bool useROsegment, UInt16 requiredRegsCnt,
      byte[] ioBuffer, int PDUOffset, int recvPDUSize) {
      ModBusError transactionResult = ModBusError.None;
      byte funcCode = (byte)(useROsegment ? ModBusFunction.ReadInputRegisters :
        ModBusFunction.ReadHoldingRegisters);
      if(ioBuffer[PDUOffset] == (funcCode + 128)) {
        transactionResult = (ModBusError)ioBuffer[PDUOffset + 1];
      } else if((ioBuffer[PDUOffset] != funcCode) || (ioBuffer[PDUOffset + 1] != 2 * requiredRegsCnt)) {
        transactionResult = ModBusError.SlaveDeviceFailure;
      }
      return transactionResult;
    }

    /// <summary>
    /// The byte count is 1 for coils and twice the quantity for registers, and the variable encodes
    /// its value from offset 6. Returns 6 plus the byte count, or 0 for an Undefined segment. The
    /// expected reply is a 5-byte echo.
    /// </summary>
    public static int WriteVariable_Make(ModBusVariable mbVar, byte[] ioBuffer, int PDUOffset, ref int recvPDUSize) {
      byte funcCode = 0;
      recvPDUSize = 5;
      int bytesQuantity = 1;
      switch (mbVar.Segment) {
        case ModBusMemSegment.Coils:
          funcCode = (byte)ModBusFunction.WriteMultipleCoils;
          break;
        case ModBusMemSegment.HoldingRegisters:
          funcCode = (byte)ModBusFunction.WriteMultipleRegisters;
          bytesQuantity = 2 * mbVar.Quantity;
          break;
      }
      ioBuffer[PDUOffset] = funcCode;
      ioBuffer[PDUOffset + 1] = (byte)((mbVar.MemAddress >> 8) & 0xFF);
      ioBuffer[PDUOffset + 2] = (byte)(mbVar.MemAddress & 0xFF);
      ioBuffer[PDUOffset + 3] = 0;
      ioBuffer[PDUOffset + 4] = (byte)mbVar.Quantity;
      ioBuffer[PDUOffset + 5] = (byte)bytesQuantity;
      mbVar.WriteValueToPDUData(ioBuffer, PDUOffset + 6);
      return (mbVar.Segment == ModBusMemSegment.Undefined) ? 0 : 6 + bytesQuantity;
    }

    public static ModBusError WriteVariable_Parse(ModBusVariable mbVar, byte[] ioBuffer, int PDUOffset,
      int recvPDUSize) {
      ModBusError transactionResult = ModBusError.None;
      byte funcCode = 0;
      switch (mbVar.Segment) {
        case ModBusMemSegment.Coils:
          funcCode = (byte)ModBusFunction.WriteMultipleCoils;
          break;
        case ModBusMemSegment.HoldingRegisters:
          funcCode = (byte)ModBusFunction.WriteMultipleRegisters;
          break;
      }
      if(ioBuffer[PDUOffset] == (funcCode + 128)) {
        transactionResult = (ModBusError)ioBuffer[PDUOffset + 1];
      } else {
        UInt16 recvAddr = (UInt16)(ioBuffer[PDUOffset + 1] << 8 | ioBuffer[PDUOffset + 2]);
        UInt16 recvQuantity = (UInt16)(ioBuffer[PDUOffset + 3] << 8 | ioBuffer[PDUOffset + 4]);
        // A normal reply must echo the function code, address and quantity of the request.
        if((ioBuffer[PDUOffset] != funcCode) || (recvAddr != mbVar.MemAddress) || (recvQuantity != mbVar.Quantity)) {
          transactionResult = ModBusError.SlaveDeviceFailure;
        }
      }
      return transactionResult;
    }

    /// <summary>
    /// Example: quantity 2 with values 0x1234 and 0x0005 writes byte count 4 and bytes 12 34 00 05
    /// from offset 6, then returns 10. regsForWrite must hold at least quantity values.
    /// </summary>
    public static int WriteRegVariables_Make(UInt16 begAddr, UInt16 quantity, UInt16[] regsForWrite,
      byte[] ioBuffer, int PDUOffset, ref int recvPDUSize) {
      recvPDUSize = 5;
      ioBuffer[PDUOffset] = (byte)ModBusFunction.WriteMultipleRegisters;
      ioBuffer[PDUOffset + 1] = (byte)((begAddr >> 8) & 0xFF);
      ioBuffer[PDUOffset + 2] = (byte)(begAddr & 0xFF);
      ioBuffer[PDUOffset + 3] = 0;
      ioBuffer[PDUOffset + 4] = (byte)quantity;
      ioBuffer[PDUOffset + 5] = (byte)(2 * quantity);
      for(int index = 0; index < quantity; index++) {
        ioBuffer[PDUOffset + 6 + 2 * index] = (byte)(regsForWrite[index] >> 8);
        ioBuffer[PDUOffset + 7 + 2 * index] = (byte)(regsForWrite[index] & 0xFF);
      }
      return 6 + 2 * quantity;
    }

    /// <summary>
    /// Applies the same echo check as WriteVariable_Parse, against the given address and quantity.
    /// </summary>
    public static ModBusError WriteRegVariables_Parse(UInt16 begAddr, UInt16 quantity, byte[] ioBuffer, int PDUOffset,
      int recvPDUSize) {
      ModBusError transactionResult = ModBusError.None;
      byte funcCode = (byte)ModBusFunction.WriteMultipleRegisters;
      if (ioBuffer[PDUOffset] == (funcCode + 128)) {
        transactionResult = (ModBusError)ioBuffer[PDUOffset + 1];
      } else {
        UInt16 recvAddr = (UInt16)(ioBuffer[PDUOffset + 1] << 8 | ioBuffer[PDUOffset + 2]);
        UInt16 recvQuantity = (UInt16)(ioBuffer[PDUOffset + 3] << 8 | ioBuffer[PDUOffset + 4]);
        if ((ioBuffer[PDUOffset] != funcCode) || (recvAddr != begAddr) || (recvQuantity != quantity)) {
          transactionResult = ModBusError.SlaveDeviceFailure;
        }
      }
      return transactionResult;
    }
  }
}
