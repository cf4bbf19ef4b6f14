/*
 * Converts ModBus variables between typed .NET values and their bytes in a PDU data buffer. It
 * covers 16-, 32- and 64-bit integers (optionally BCD), 32- and 64-bit floats, and several date
 * encodings. Each class reads with SetValueFromPDUData and writes with WriteValueToPDUData at a
 * caller-given offset, and exposes the value both as a typed Value and as text through
 * StringValue. The signed, float, UNIX-date and OLE-date classes inherit the byte handling of an
 * unsigned class and reinterpret the same stored bits, so a Float32 receives its four bytes
 * exactly as a UInt32 does. Multi-register types reorder bytes by BytesOrder, while the remaining
 * date classes use fixed layouts of their own.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace CALRATOR.ModBusAPI
{
    #region Two bytes variables

    /// <summary>
    /// Holds one 16-bit value. The base receives 1, which is half the 2 bytes this class reads and
    /// writes; every class here passes half its byte count.
    /// </summary>
    [Serializable]
    public class ModBusVariableUInt16 : ModBusVariable
    {
        public ModBusVariableUInt16(string varName, ushort varAddress, ModBusMemSegment varSegment, bool isBCD = false, bool readOnly = false)
            : base(varName, varAddress, varSegment, 1, readOnly)
        {
            // IsBCD is a base member; it decides whether the raw register goes through
            // BCDConverter on read and write.
            IsBCD = isBCD;
        }

        /// <summary>
        /// Excluded from serialization, so the current value is not part of a serialized variable's
        /// state.
        /// </summary>
        [NonSerialized]
        protected ushort variableValue;
        public ushort Value
        {
            get { return variableValue; }
            // Writes through Value are dropped for read-only variables, whereas
            // SetValueFromPDUData assigns the field directly, so data read from the device still
            // updates a read-only variable.
            set { if (!ReadOnly) variableValue = value; }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.Word; }
        }

        public override string StringValue
        {
            get
            {
                // Hex output is zero-padded to four digits, e.g. 255 shows as 0x00FF.
                if (ShowHex)
                    return String.Format("0x{0:X4}", variableValue);

                return variableValue.ToString();
            }
            set
            {
                // Read-only variables silently ignore text input.
                if (ReadOnly)
                    return;

                try
                {
                    // Convert.ToUInt16 parses decimal text in the current culture; a null string
                    // yields 0 rather than an exception.
                    variableValue = Convert.ToUInt16(value);
                }
                catch (Exception ex)
                {
                    // Unparseable or out-of-range text such as "abc", "-1" or "70000" stores 65535
                    // instead of throwing; the getter's hex form such as "0x00FF" is not accepted
                    // by this parse either and also stores 65535. Other exceptions propagate.
                    if (ex is FormatException || ex is OverflowException)
                        variableValue = UInt16.MaxValue;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Reads a big-endian 16-bit register: the byte at dataVarOffset is the high byte, so 0x12,
        /// 0x34 gives 0x1234 (4660). With IsBCD set, the raw value is decoded by BCDConverter
        /// before being stored. Two bytes must exist from dataVarOffset.
        /// </summary>
        public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            if (IsBCD)
                variableValue = BCDConverter.BCDToUInt16((ushort)((ioBuffer[dataVarOffset] << 8) | ioBuffer[dataVarOffset +1]));
            else
                variableValue = (ushort)((ioBuffer[dataVarOffset] << 8) | ioBuffer[dataVarOffset + 1]);
        }

        public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            // BCD encoding is applied to a local copy, so variableValue keeps the plain number.
            ushort mbRegValue = IsBCD ? BCDConverter.UInt16ToBCD16(variableValue) : variableValue;
            // High byte first, the inverse of SetValueFromPDUData, so reading and then writing
            // reproduces the same two bytes when IsBCD is off.
            ioBuffer[dataVarOffset] = (byte)(mbRegValue >> 8);
            ioBuffer[dataVarOffset + 1] = (byte)(mbRegValue & 0x00ff);
        }
    }

    /// <summary>
    /// Signed view of the same 16-bit storage; BCD is never enabled for it, and the buffer handling
    /// is inherited unchanged.
    /// </summary>
    [Serializable]
    public class ModBusVariableInt16 : ModBusVariableUInt16
    {
        public ModBusVariableInt16(string varName, ushort varAddress, ModBusMemSegment varSegment, bool readOnly)
            : base(varName, varAddress, varSegment, false, readOnly)
        {
        }

        /// <summary>
        /// Hides rather than overrides the base Value: code holding a ModBusVariableUInt16
        /// reference still sees the unsigned reading. The bits are reinterpreted, so -1 is stored
        /// as 0xFFFF and 0xFFFF reads back as -1.
        /// </summary>
        public new short Value
        {
            get { return (short)variableValue; }
            set { if (!ReadOnly) variableValue = (ushort)value; }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.SWord; }
        }

        /// <summary>
        /// Unlike the base, the getter ignores ShowHex and always prints the signed decimal value.
        /// </summary>
        public override string StringValue
        {
            get { return this.Value.ToString(); }
            // No ReadOnly check is needed here because every assignment goes through Value, whose
            // setter ignores read-only variables.
            set
            {
                try
                {
                    this.Value = Convert.ToInt16(value);
                }
                catch (Exception ex)
                {
                    // Failed or out-of-range text such as "x" or "40000" stores 32767.
                    if (ex is FormatException || ex is OverflowException)
                        this.Value = Int16.MaxValue;
                    else
                        throw;
                }
            }
        }
    }

    #endregion
    #region Four bytes variables

    /// <summary>
    /// Holds a 32-bit value in two registers and uses block8Bytes to assemble its bytes in the
    /// configured BytesOrder.
    /// </summary>
    [Serializable]
    public class ModBusVariableUInt32 : ModBusVariable
    {
        public ModBusVariableUInt32(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusBytesOrder bytesOrder, bool isBCD = false, bool readOnly = false)
            : base(varName, varAddress, varSegment, 2, readOnly)
        {
            IsBCD = isBCD;
            BytesOrder = bytesOrder;
        }

        /// <summary>
        /// The code below relies on Byte0–Byte3 sharing storage with DWord0 (and with
        /// SignedDWord0/Float0 in subclasses), and on Byte4–Byte7 sharing storage with DWord1. Not
        /// serialized.
        /// </summary>
        [NonSerialized]
        protected Convert8BytesBlock block8Bytes = new Convert8BytesBlock();
        public uint Value
        {
            get { return block8Bytes.DWord0; }
            set { if (!ReadOnly) block8Bytes.DWord0 = value; }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.UInt32; }
        }

        public override string StringValue
        {
            get
            {
                // Eight hex digits, zero padded, e.g. 65536 shows as 0x00010000.
                if (ShowHex)
                    return String.Format("0x{0:X8}", block8Bytes.DWord0);

                return block8Bytes.DWord0.ToString();
            }
            set
            {
                if (ReadOnly)
                    return;

                try
                {
                    // Parsing mirrors the 16-bit class: decimal text only, with 4294967295 stored
                    // when the text fails to parse or is out of range.
                    block8Bytes.DWord0 = Convert.ToUInt32(value);
                }
                catch (Exception ex)
                {
                    if (ex is FormatException || ex is OverflowException)
                        block8Bytes.DWord0 = UInt32.MaxValue;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Copies buffer bytes b0..b3 into Byte0..Byte3 in the order set by BytesOrder, then
        /// optionally BCD-decodes the assembled DWord0. BE_3412 reverses all four (b3,b2,b1,b0);
        /// BE_4321 swaps the two byte pairs but keeps each pair's order (b2,b3,b0,b1); LE_1234
        /// swaps the bytes inside each pair (b1,b0,b3,b2); LE_2143 copies straight. A BytesOrder
        /// outside these cases leaves the previous value untouched.
        /// </summary>
        public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            switch (BytesOrder)
            {
                case ModBusBytesOrder.BE_3412:
                    block8Bytes.Byte0 = ioBuffer[dataVarOffset + 3];
                    block8Bytes.Byte1 = ioBuffer[dataVarOffset + 2];
                    block8Bytes.Byte2 = ioBuffer[dataVarOffset + 1];
                    block8Bytes.Byte3 = ioBuffer[dataVarOffset + 0];
                    break;
                case ModBusBytesOrder.BE_4321:
                    block8Bytes.Byte0 = ioBuffer[dataVarOffset + 2];
                    block8Bytes.Byte1 = ioBuffer[dataVarOffset + 3];
                    block8Bytes.Byte2 = ioBuffer[dataVarOffset + 0];
                    block8Bytes.Byte3 = ioBuffer[dataVarOffset + 1];
                    break;
                case ModBusBytesOrder.LE_1234:
                    block8Bytes.Byte0 = ioBuffer[dataVarOffset + 1];
                    block8Bytes.Byte1 = ioBuffer[dataVarOffset + 0];
                    block8Bytes.Byte2 = ioBuffer[dataVarOffset + 3];
                    block8Bytes.Byte3 = ioBuffer[dataVarOffset + 2];
                    break;
                case ModBusBytesOrder.LE_2143:
                    block8Bytes.Byte0 = ioBuffer[dataVarOffset + 0];
                    block8Bytes.Byte1 = ioBuffer[dataVarOffset + 1];
                    block8Bytes.Byte2 = ioBuffer[dataVarOffset + 2];
                    block8Bytes.Byte3 = ioBuffer[dataVarOffset + 3];
                    break;
            }

            // BCD decoding runs after byte placement because it works on the assembled 32-bit
            // number, not on single bytes.
            if (IsBCD)
                block8Bytes.DWord0 = BCDConverter.BCDToUInt32(block8Bytes.DWord0);
        }

        public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            // The value to send is placed in the upper half, DWord1, so BCD encoding never alters
            // DWord0, which still holds Value; Byte4–Byte7 are then emitted.
            block8Bytes.DWord1 = IsBCD ? BCDConverter.UInt32ToBCD32(block8Bytes.DWord0) : block8Bytes.DWord0;

            // Each case is the inverse of the matching read case, shifted up by four. For example,
            // BE_3412 writes Byte7..Byte4 to b0..b3, so a read followed by a write reproduces the
            // buffer bytes when IsBCD is off.
            switch (BytesOrder)
            {
                case ModBusBytesOrder.BE_3412:
                    ioBuffer[dataVarOffset + 0] = block8Bytes.Byte7;
                    ioBuffer[dataVarOffset + 1] = block8Bytes.Byte6;
                    ioBuffer[dataVarOffset + 2] = block8Bytes.Byte5;
                    ioBuffer[dataVarOffset + 3] = block8Bytes.Byte4;
                    break;
                case ModBusBytesOrder.BE_4321:
                    ioBuffer[dataVarOffset + 0] = block8Bytes.Byte6;
                    ioBuffer[dataVarOffset + 1] = block8Bytes.Byte7;
                    ioBuffer[dataVarOffset + 2] = block8Bytes.Byte4;
                    ioBuffer[dataVarOffset + 3] = block8Bytes.Byte5;
                    break;
                case ModBusBytesOrder.LE_1234:
                    ioBuffer[dataVarOffset + 0] = block8Bytes.Byte5;
                    ioBuffer[dataVarOffset + 1] = block8Bytes.Byte4;
                    ioBuffer[dataVarOffset + 2] = block8Bytes.Byte7;
                    ioBuffer[dataVarOffset + 3] = block8Bytes.Byte6;
                    break;
                case ModBusBytesOrder.LE_2143:
                    ioBuffer[dataVarOffset + 0] = block8Bytes.Byte4;
                    ioBuffer[dataVarOffset + 1] = block8Bytes.Byte5;
                    ioBuffer[dataVarOffset + 2] = block8Bytes.Byte6;
                    ioBuffer[dataVarOffset + 3] = block8Bytes.Byte7;
                    break;
            }
        }
    }

    /// <summary>
    /// Signed 32-bit view of the inherited storage, with BCD always off.
    /// </summary>
    [Serializable]
    public class ModBusVariableInt32 : ModBusVariableUInt32
    {
        public ModBusVariableInt32(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusBytesOrder bytesOrder, bool readOnly)
            : base(varName, varAddress, varSegment, bytesOrder, false, readOnly)
        {
        }

        public new int Value
        {
            // SignedDWord0 reinterprets DWord0's bits, so 0xFFFFFFFF reads as -1.
            get { return block8Bytes.SignedDWord0; }
            set { if (!ReadOnly) block8Bytes.SignedDWord0 = value; }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.Int32; }
        }

        public override string StringValue
        {
            get { return this.Value.ToString(); }
            set
            {
                try
                {
                    this.Value = Convert.ToInt32(value);
                }
                catch (Exception ex)
                {
                    // Failed or out-of-range text stores 2147483647; read-only variables are
                    // guarded by the Value setter.
                    if (ex is FormatException || ex is OverflowException)
                        this.Value = Int32.MaxValue;
                    else
                        throw;
                }
            }
        }
    }

    #endregion
    #region Eight bytes variables

    /// <summary>
    /// Holds a 64-bit value across four registers. Unlike the 32-bit class it has no BCD option and
    /// writes straight from the eight bytes without a scratch copy.
    /// </summary>
    [Serializable]
    public class ModBusVariableUInt64 : ModBusVariable
    {
        public ModBusVariableUInt64(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusBytesOrder bytesOrder, bool readOnly = false)
            : base(varName, varAddress, varSegment, 4, readOnly)
        {
            BytesOrder = bytesOrder;
        }

        /// <summary>
        /// All eight bytes overlay QWord0 (and SignedQWord0/Double0 in subclasses), so no spare
        /// half is left for a scratch copy. Not serialized.
        /// </summary>
        [NonSerialized]
        protected Convert8BytesBlock block8Bytes = new Convert8BytesBlock();
        public ulong Value
        {
            get { return block8Bytes.QWord0; }
            set { if (!ReadOnly) block8Bytes.QWord0 = value; }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.UInt64; }
        }

        public override string StringValue
        {
            get
            {
                // Sixteen hex digits, zero padded.
                if (ShowHex)
                    return String.Format("0x{0:X16}", block8Bytes.QWord0);

                return block8Bytes.QWord0.ToString();
            }
            set
            {
                if (ReadOnly)
                    return;

                try
                {
                    // Decimal text only; failures and out-of-range text store
                    // 18446744073709551615.
                    block8Bytes.QWord0 = Convert.ToUInt64(value);
                }
                catch (Exception ex)
                {
                    if (ex is FormatException || ex is OverflowException)
                        block8Bytes.QWord0 = UInt64.MaxValue;
                    else
                        throw;
                }
            }
        }

        /// <summary>
        /// Uses the same four orderings as the 32-bit read, widened to eight bytes. BE_3412
        /// reverses all eight. BE_4321 reverses the order of the four byte pairs while keeping each
        /// pair (b6,b7,b4,b5,b2,b3,b0,b1 into Byte0..Byte7). LE_1234 swaps the bytes inside each
        /// pair, and LE_2143 copies straight. Unknown orders leave the value unchanged.
        /// </summary>
        public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            switch (BytesOrder)
            {
                case ModBusBytesOrder.BE_3412:
                    block8Bytes.Byte0 = ioBuffer[dataVarOffset + 7];
                    block8Bytes.Byte1 = ioBuffer[dataVarOffset + 6];
                    block8Bytes.Byte2 = ioBuffer[dataVarOffset + 5];
                    block8Bytes.Byte3 = ioBuffer[dataVarOffset + 4];
                    block8Bytes.Byte4 = ioBuffer[dataVarOffset + 3];
                    block8Bytes.Byte5 = ioBuffer[dataVarOffset + 2];
                    block8Bytes.Byte6 = ioBuffer[dataVarOffset + 1];
                    block8Bytes.Byte7 = ioBuffer[dataVarOffset + 0];
                    break;
                case ModBusBytesOrder.BE_4321:
                    block8Bytes.Byte0 = ioBuffer[dataVarOffset + 6];
                    block8Bytes.Byte1 = ioBuffer[dataVarOffset + 7];
                    block8Bytes.Byte2 = ioBuffer[dataVarOffset + 4];
                    block8Bytes.Byte3 = ioBuffer[dataVarOffset + 5];
                    block8Bytes.Byte4 = ioBuffer[dataVarOffset + 2];
                    block8Bytes.Byte5 = ioBuffer[dataVarOffset + 3];
                    block8Bytes.Byte6 = ioBuffer[dataVarOffset + 0];
                    block8Bytes.Byte7 = ioBuffer[dataVarOffset + 1];
                    break;
                case ModBusBytesOrder.LE_1234:
                    block8Bytes.Byte0 = ioBuffer[dataVarOffset + 1];
                    block8Bytes.Byte1 = ioBuffer[dataVarOffset + 0];
                    block8Bytes.Byte2 = ioBuffer[dataVarOffset + 3];
                    block8Bytes.Byte3 = ioBuffer[dataVarOffset + 2];
                    block8Bytes.Byte4 = ioBuffer[dataVarOffset + 5];
                    block8Bytes.Byte5 = ioBuffer[dataVarOffset + 4];
                    block8Bytes.Byte6 = ioBuffer[dataVarOffset + 7];
                    block8Bytes.Byte7 = ioBuffer[dataVarOffset + 6];
                    break;
                case ModBusBytesOrder.LE_2143:
                    block8Bytes.Byte0 = ioBuffer[dataVarOffset + 0];
                    block8Bytes.Byte1 = ioBuffer[dataVarOffset + 1];
                    block8Bytes.Byte2 = ioBuffer[dataVarOffset + 2];
                    block8Bytes.Byte3 = ioBuffer[dataVarOffset + 3];
                    block8Bytes.Byte4 = ioBuffer[dataVarOffset + 4];
                    block8Bytes.Byte5 = ioBuffer[dataVarOffset + 5];
                    block8Bytes.Byte6 = ioBuffer[dataVarOffset + 6];
                    block8Bytes.Byte7 = ioBuffer[dataVarOffset + 7];
                    break;
            }
        }

        /// <summary>
        /// Exact inverse of SetValueFromPDUData for each order, so a value read and written back
        /// yields the same eight buffer bytes; nothing is written for an unknown order.
        /// </summary>
        public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            switch (BytesOrder)
            {
                case ModBusBytesOrder.BE_3412:
                    ioBuffer[dataVarOffset + 0] = block8Bytes.Byte7;
                    ioBuffer[dataVarOffset + 1] = block8Bytes.Byte6;
                    ioBuffer[dataVarOffset + 2] = block8Bytes.Byte5;
                    ioBuffer[dataVarOffset + 3] = block8Bytes.Byte4;
                    ioBuffer[dataVarOffset + 4] = block8Bytes.Byte3;
                    ioBuffer[dataVarOffset + 5] = block8Bytes.Byte2;
                    ioBuffer[dataVarOffset + 6] = block8Bytes.Byte1;
                    ioBuffer[dataVarOffset + 7] = block8Bytes.Byte0;
                    break;
                case ModBusBytesOrder.BE_4321:
                    ioBuffer[dataVarOffset + 0] = block8Bytes.Byte6;
                    ioBuffer[dataVarOffset + 1] = block8Bytes.Byte7;
                    ioBuffer[dataVarOffset + 2] = block8Bytes.Byte4;
                    ioBuffer[dataVarOffset + 3] = block8Bytes.Byte5;
                    ioBuffer[dataVarOffset + 4] = block8Bytes.Byte2;
                    ioBuffer[dataVarOffset + 5] = block8Bytes.Byte3;
                    ioBuffer[dataVarOffset + 6] = block8Bytes.Byte0;
                    ioBuffer[dataVarOffset + 7] = block8Bytes.Byte1;
                    break;
                case ModBusBytesOrder.LE_1234:
                    ioBuffer[dataVarOffset + 0] = block8Bytes.Byte1;
                    ioBuffer[dataVarOffset + 1] = block8Bytes.Byte0;
                    ioBuffer[dataVarOffset + 2] = block8Bytes.Byte3;
                    ioBuffer[dataVarOffset + 3] = block8Bytes.Byte2;
                    ioBuffer[dataVarOffset + 4] = block8Bytes.Byte5;
                    ioBuffer[dataVarOffset + 5] = block8Bytes.Byte4;
                    ioBuffer[dataVarOffset + 6] = block8Bytes.Byte7;
                    ioBuffer[dataVarOffset + 7] = block8Bytes.Byte6;
                    break;
                case ModBusBytesOrder.LE_2143:
                    ioBuffer[dataVarOffset + 0] = block8Bytes.Byte0;
                    ioBuffer[dataVarOffset + 1] = block8Bytes.Byte1;
                    ioBuffer[dataVarOffset + 2] = block8Bytes.Byte2;
                    ioBuffer[dataVarOffset + 3] = block8Bytes.Byte3;
                    ioBuffer[dataVarOffset + 4] = block8Bytes.Byte4;
                    ioBuffer[dataVarOffset + 5] = block8Bytes.Byte5;
                    ioBuffer[dataVarOffset + 6] = block8Bytes.Byte6;
                    ioBuffer[dataVarOffset + 7] = block8Bytes.Byte7;
                    break;
            }
        }
    }

    /// <summary>
    /// Signed 64-bit view of the same eight bytes.
    /// </summary>
    [Serializable]
    public class ModBusVariableInt64 : ModBusVariableUInt64
    {
        public ModBusVariableInt64(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusBytesOrder bytesOrder, bool readOnly)
            : base(varName, varAddress, varSegment, bytesOrder, readOnly)
        {
        }

        public new long Value
        {
            // Bits are reinterpreted, so a QWord0 of 0xFFFFFFFFFFFFFFFF reads as -1.
            get { return block8Bytes.SignedQWord0; }
            set { if (!ReadOnly) block8Bytes.SignedQWord0 = value; }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.Int64; }
        }

        public override string StringValue
        {
            get { return this.Value.ToString(); }
            set
            {
                try
                {
                    this.Value = Convert.ToInt64(value);
                }
                catch (Exception ex)
                {
                    // Failed or out-of-range text stores 9223372036854775807.
                    if (ex is FormatException || ex is OverflowException)
                        this.Value = Int64.MaxValue;
                    else
                        throw;
                }
            }
        }
    }

    #endregion
    #region Float and double variables

    /// <summary>
    /// Single-precision float carried in the inherited 32-bit storage. The byte reordering of
    /// ModBusVariableUInt32 applies to its raw bits, and BCD is always off, so no numeric
    /// conversion touches them.
    /// </summary>
    [Serializable]
    public class ModBusVariableFloat32 : ModBusVariableUInt32
    {
        public bool IsMicrochip;
        public ModBusVariableFloat32(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusBytesOrder bytesOrder, bool isMicrochip = false, bool readOnly = false)
            : base(varName, varAddress, varSegment, bytesOrder, false, readOnly)
        {
            IsMicrochip = isMicrochip;
        }

        public new float Value
        {
            // Float0 shares the bytes of DWord0, so the four register bytes are taken as an IEEE
            // 754 single without conversion.
            get { return block8Bytes.Float0; }
            set { if (!ReadOnly) block8Bytes.Float0 = value; }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.Float32; }
        }

        /// <summary>
        /// Unlike the integer classes, the getter ignores ShowHex and formats with the current
        /// culture.
        /// </summary>
        public override string StringValue
        {
            get { return this.Value.ToString(); }
            set
            {
                // Value is set to NaN first, so any text that fails to parse leaves NaN rather
                // than the old number. Read-only variables ignore both assignments through the
                // Value setter. A null string throws at IndexOf after this line.
                Value = Single.NaN;
                float tValue;

                // Text containing '.' is parsed with the invariant culture, anything else with the
                // current one. So "3.5" always gives 3.5, while "3,5" gives 3.5 only where the
                // current decimal separator is a comma. Elsewhere it fails, because
                // NumberStyles.Float allows no thousands separators, and leaves NaN.
                if (value.IndexOf('.') >= 0)
                {
                    if (Single.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out tValue))
                        this.Value = tValue;
                }
                else
                {
                    if (Single.TryParse(value, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out tValue))
                        this.Value = tValue;
                }
            }
        }
    }

    /// <summary>
    /// Double-precision float carried in the inherited 64-bit storage and reordered as
    /// ModBusVariableUInt64 does.
    /// </summary>
    [Serializable]
    public class ModBusVariableFloat64 : ModBusVariableUInt64
    {
        public ModBusVariableFloat64(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusBytesOrder bytesOrder, bool readOnly = false)
            : base(varName, varAddress, varSegment, bytesOrder, readOnly)
        {
        }

        public new double Value
        {
            // Double0 shares the eight bytes of QWord0, so no numeric conversion happens between
            // the register bytes and the double.
            get { return block8Bytes.Double0; }
            set { if (!ReadOnly) block8Bytes.Double0 = value; }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.Float64; }
        }

        public override string StringValue
        {
            get { return this.Value.ToString(); }
            set
            {
                // Same scheme as the float class: NaN first, then an invariant parse when the text
                // has a '.', otherwise a current-culture parse; failures leave NaN.
                Value = Double.NaN;
                Double tValue;

                if (value.IndexOf('.') >= 0)
                {
                    if (Double.TryParse(value, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out tValue))
                        this.Value = tValue;
                }
                else
                {
                    if (Double.TryParse(value, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out tValue))
                        this.Value = tValue;
                }
            }
        }
    }

    #endregion
    #region Datetime variables

    /// <summary>
    /// Seconds counted from dateTimeValueBegin, held in the unsigned 32-bit storage, so byte order
    /// comes from ModBusVariableUInt32 and BCD is off.
    /// </summary>
    [Serializable]
    public class ModBusVariableDateUNIX : ModBusVariableUInt32, IModBusVariableDate
    {
        public new DateTime Value
        {
            // The uint count is widened to long before multiplying by ticks per second, so even
            // 4294967295 seconds cannot overflow; 86400 reads as exactly one day after
            // dateTimeValueBegin. The result has Kind Unspecified, and no time-zone shift is
            // applied.
            get { return dateTimeValueBegin + new TimeSpan(base.Value * TimeSpan.TicksPerSecond); }
            // Only whole seconds are kept, because integer division drops sub-second ticks:
            // 10:00:00.900 stores the same count as 10:00:00. Assigning through base.Value leaves
            // read-only variables unchanged.
            set { base.Value = (uint)((value - dateTimeValueBegin).Ticks / TimeSpan.TicksPerSecond); }
        }

        /// <summary>
        /// Read only by the StringValue getter and by IModBusVariableDate.ViewMode; it has no
        /// effect on the stored seconds.
        /// </summary>
        private ModBusDateTimeViewMode viewModeInternal = ModBusDateTimeViewMode.DateAndTime;

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.DateUnix; }
        }

        /// <summary>
        /// Reference point that Value adds the second count to and subtracts it from.
        /// </summary>
        private DateTime dateTimeValueBegin = new DateTime(1970, 1, 1, 0, 0, 0);

        public ModBusVariableDateUNIX(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusBytesOrder bytesOrder, ModBusDateTimeViewMode viewMode, bool readOnly)
            : base(varName, varAddress, varSegment, bytesOrder, false, readOnly)
        {
            viewModeInternal = viewMode;
        }

        public override string StringValue
        {
            get
            {
                // OnlyDate and OnlyTime use the current culture's short date and long time
                // patterns; any other mode prints the full date and time.
                switch (viewModeInternal)
                {
                    case ModBusDateTimeViewMode.OnlyDate:
                        return this.Value.ToShortDateString();
                    case ModBusDateTimeViewMode.OnlyTime:
                        return this.Value.ToLongTimeString();
                    default:
                        return this.Value.ToString();
                }
            }
            set
            {
                try
                {
                    // DateTime.Parse uses the current culture; failures, including null text, are
                    // swallowed and the previous value stays.
                    this.Value = DateTime.Parse(value);
                }
                catch (Exception)
                {
                }
            }
        }

        #region IModBusVariableDate Members

        /// <summary>
        /// The explicit interface members forward to Value, so the interface setter is subject to
        /// the same ReadOnly check.
        /// </summary>
        DateTime IModBusVariableDate.DateTimeValue
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }

        ModBusDateTimeViewMode IModBusVariableDate.ViewMode
        {
            get { return viewModeInternal; }
        }

        #endregion
    }

    /// <summary>
    /// OLE Automation date (a double) held in the inherited 64-bit storage, so byte order comes
    /// from ModBusVariableUInt64.
    /// </summary>
    [Serializable]
    public class ModBusVariableDateOLE : ModBusVariableUInt64, IModBusVariableDate
    {
        public new DateTime Value
        {
            get
            {
                try
                {
                    // The eight bytes are read as a double; FromOADate throws for values outside
                    // the OLE date range, e.g. arbitrary register contents.
                    return DateTime.FromOADate(this.block8Bytes.Double0);
                }
                catch (Exception)
                {
                    // Falls back to the OLE base date (0.0) instead of propagating the exception.
                    return DateTime.FromOADate(0.0);
                }
            }
            set
            {
                // This Value bypasses the base setter, so the ReadOnly check is repeated here.
                if (!ReadOnly) block8Bytes.Double0 = value.ToOADate();
            }
        }

        /// <summary>
        /// Used only for display and for IModBusVariableDate.ViewMode.
        /// </summary>
        private ModBusDateTimeViewMode viewModeInternal = ModBusDateTimeViewMode.DateAndTime;

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.DateOLE; }
        }

        public ModBusVariableDateOLE(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusBytesOrder bytesOrder, ModBusDateTimeViewMode viewMode, bool readOnly)
            : base(varName, varAddress, varSegment, bytesOrder, readOnly)
        {
            viewModeInternal = viewMode;
        }

        public override string StringValue
        {
            get
            {
                switch (viewModeInternal)
                {
                    case ModBusDateTimeViewMode.OnlyDate:
                        return this.Value.ToShortDateString();
                    case ModBusDateTimeViewMode.OnlyTime:
                        return this.Value.ToLongTimeString();
                    default:
                        return this.Value.ToString();
                }
            }
            set
            {
                try
                {
                    // Current-culture parse; failures are ignored and the previous value remains.
                    this.Value = DateTime.Parse(value);
                }
                catch (Exception)
                {
                }
            }
        }

        #region IModBusVariableDate Members

        DateTime IModBusVariableDate.DateTimeValue
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }

        ModBusDateTimeViewMode IModBusVariableDate.ViewMode
        {
            get { return viewModeInternal; }
        }

        #endregion
    }

    /// <summary>
    /// Date-time laid out over seven 16-bit registers (14 bytes). Each field sits in the low byte
    /// of a register with a zero high byte, and the year is stored as an offset from 2000.
    /// </summary>
    [Serializable]
    public class ModBusVariableDateAKO_00 : ModBusVariable, IModBusVariableDate
    {
        /// <summary>
        /// Fixed invariant pattern used by StringValue in both directions, independent of the view
        /// mode.
        /// </summary>
        internal static readonly string S_xmlDateTimeFormat = "yyyy.MM.dd HH:mm:ss";
        /// <summary>
        /// Selects which half of the 14 bytes holds the date; false puts the time first.
        /// </summary>
        private bool dateDataFirst = false;
        private ModBusDateTimeViewMode viewModeInternal = ModBusDateTimeViewMode.DateAndTime;
        /// <summary>
        /// A public field, which lets TryParseExact in StringValue assign it through out.
        /// </summary>
        public DateTime Value = DateTime.MinValue;


        public ModBusVariableDateAKO_00(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusDateTimeViewMode viewMode, bool readOnly = false)
            : base(varName, varAddress, varSegment, 7, readOnly)
        {
            viewModeInternal = viewMode;
        }

        /// <summary>
        /// Overload that also chooses the field layout; the other constructor leaves dateDataFirst
        /// false.
        /// </summary>
        public ModBusVariableDateAKO_00(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusDateTimeViewMode viewMode, bool readOnly, bool dateDataFirst)
            : this(varName, varAddress, varSegment, viewMode, readOnly)
        {
            this.dateDataFirst = dateDataFirst;
        }

        /// <summary>
        /// Reads only odd offsets. With dateDataFirst: day 3, month 5, year 7, second 9, minute 11,
        /// hour 13. Otherwise: second 1, minute 3, hour 5, day 9, month 11, year 13, and offset 7
        /// is not read. E.g. in the default layout, byte 13 = 5, byte 11 = 12 and byte 9 = 31 give
        /// year 2005, month 12, day 31. Invalid combinations such as month 0 make the constructor
        /// throw, and the catch stores DateTime.MinValue.
        /// </summary>
        public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            try
            {
                if (dateDataFirst)
                    Value = new DateTime(ioBuffer[dataVarOffset + 7] + 2000, ioBuffer[dataVarOffset + 5], ioBuffer[dataVarOffset + 3],
                        ioBuffer[dataVarOffset + 13], ioBuffer[dataVarOffset + 11], ioBuffer[dataVarOffset + 9]);
                else
                    Value = new DateTime(ioBuffer[dataVarOffset + 13] + 2000, ioBuffer[dataVarOffset + 11], ioBuffer[dataVarOffset + 9],
                        ioBuffer[dataVarOffset +  5], ioBuffer[dataVarOffset + 3], ioBuffer[dataVarOffset + 1]);
            }
            catch
            {
                Value = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Writes all 14 bytes and mirrors the read layout, zeroing every even offset and the one
        /// unused odd slot (offset 1 when the date comes first, offset 7 otherwise). The byte cast
        /// keeps only the low eight bits, so only years 2000–2255 round-trip through the offset.
        /// </summary>
        public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            if (dateDataFirst)
            {
                
                ioBuffer[dataVarOffset + 0] = 0;
                ioBuffer[dataVarOffset + 1] = 0;
                ioBuffer[dataVarOffset + 2] = 0;
                ioBuffer[dataVarOffset + 3] = (byte)Value.Day;
                ioBuffer[dataVarOffset + 4] = 0;
                ioBuffer[dataVarOffset + 5] = (byte)Value.Month;
                ioBuffer[dataVarOffset + 6] = 0;
                ioBuffer[dataVarOffset + 7] = (byte)(Value.Year - 2000);
                ioBuffer[dataVarOffset + 8] = 0;
                ioBuffer[dataVarOffset + 9] = (byte)Value.Second;
                ioBuffer[dataVarOffset + 10] = 0;
                ioBuffer[dataVarOffset + 11] = (byte)Value.Minute;
                ioBuffer[dataVarOffset + 12] = 0;
                ioBuffer[dataVarOffset + 13] = (byte)Value.Hour;
            }
            else
            {
                ioBuffer[dataVarOffset + 0] = 0;
                ioBuffer[dataVarOffset + 1] = (byte)Value.Second;
                ioBuffer[dataVarOffset + 2] = 0;
                ioBuffer[dataVarOffset + 3] = (byte)Value.Minute;
                ioBuffer[dataVarOffset + 4] = 0;
                ioBuffer[dataVarOffset + 5] = (byte)Value.Hour;
                ioBuffer[dataVarOffset + 6] = 0;
                ioBuffer[dataVarOffset + 7] = 0;
                ioBuffer[dataVarOffset + 8] = 0;
                ioBuffer[dataVarOffset + 9] = (byte)Value.Day;
                ioBuffer[dataVarOffset + 10] = 0;
                ioBuffer[dataVarOffset + 11] = (byte)Value.Month;
                ioBuffer[dataVarOffset + 12] = 0;
                ioBuffer[dataVarOffset + 13] = (byte)(Value.Year - 2000);
            }
        }

        public override string StringValue
        {
            get
            {
                return this.Value.ToString(S_xmlDateTimeFormat);
            }
            set
            {
                // TryParseExact assigns Value itself through out; on failure Value is reset to
                // DateTime.MinValue. Text must match the pattern exactly, e.g. "2005.12.31
                // 23:59:00", and AssumeLocal marks the result as local time.
                if (!DateTime.TryParseExact(value, S_xmlDateTimeFormat, System.Globalization.DateTimeFormatInfo.InvariantInfo, System.Globalization.DateTimeStyles.AssumeLocal, out Value))
                    this.Value = DateTime.MinValue;
            }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.DateAKO_00; }
        }

        #region IModBusVariableDate Members

        /// <summary>
        /// Interface access reads and writes the public Value field directly.
        /// </summary>
        DateTime IModBusVariableDate.DateTimeValue
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }

        /// <summary>
        /// The view mode is reported here but not used by StringValue.
        /// </summary>
        ModBusDateTimeViewMode IModBusVariableDate.ViewMode
        {
            get { return viewModeInternal; }
        }

        #endregion
    }

    /// <summary>
    /// Date-time packed into four registers (8 bytes): day, month, a big-endian 16-bit year, hour,
    /// minute, second and a millisecond byte.
    /// </summary>
    [Serializable]
    public class ModBusVariableDateSPIGrand : ModBusVariable, IModBusVariableDate
    {
        /// <summary>
        /// The pattern includes milliseconds, though the buffer byte can carry only 0–255 and
        /// writing sends 0.
        /// </summary>
        internal static readonly string S_xmlDateTimeFormat = "yyyy.MM.dd HH:mm:ss.fff";
        private ModBusDateTimeViewMode viewModeInternal = ModBusDateTimeViewMode.DateAndTime;
        public DateTime Value = DateTime.MinValue;


        public ModBusVariableDateSPIGrand(string varName, ushort varAddress, ModBusMemSegment varSegment, ModBusDateTimeViewMode viewMode, bool readOnly = false)
            : base(varName, varAddress, varSegment, 4, readOnly)
        {
            viewModeInternal = viewMode;
        }

        /// <summary>
        /// The year is big-endian across offsets 2 and 3, so 0x07, 0xE8 gives 2024, and offset 7
        /// becomes the millisecond. An invalid field such as day 0 or hour 24 throws in the
        /// DateTime constructor, and DateTime.MinValue is stored.
        /// </summary>
        public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            try
            {
                Value = new DateTime(
                    ioBuffer[dataVarOffset + 3] | (ioBuffer[dataVarOffset + 2] << 8),
                    ioBuffer[dataVarOffset + 1],
                    ioBuffer[dataVarOffset + 0],
                    ioBuffer[dataVarOffset + 4],
                    ioBuffer[dataVarOffset + 5],
                    ioBuffer[dataVarOffset + 6],
                    ioBuffer[dataVarOffset + 7]);
            }
            catch
            {
                Value = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Inverse of the read layout, except that the millisecond byte is always 0, so
        /// milliseconds are lost on write.
        /// </summary>
        public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            ioBuffer[dataVarOffset + 0] = (byte)Value.Day;
            ioBuffer[dataVarOffset + 1] = (byte)Value.Month;
            ioBuffer[dataVarOffset + 2] = (byte)((Value.Year >> 8) & 0xff);
            ioBuffer[dataVarOffset + 3] = (byte)(Value.Year & 0xff);
            ioBuffer[dataVarOffset + 4] = (byte)Value.Hour;
            ioBuffer[dataVarOffset + 5] = (byte)Value.Minute;
            ioBuffer[dataVarOffset + 6] = (byte)Value.Second;
            ioBuffer[dataVarOffset + 7] = 0;
        }

        public override string StringValue
        {
            get { return this.Value.ToString(S_xmlDateTimeFormat); }
            set
            {
                // Requires an exact invariant match including three millisecond digits; failure
                // stores DateTime.MinValue.
                if (!DateTime.TryParseExact(value, S_xmlDateTimeFormat, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeLocal, out Value))
                    this.Value = DateTime.MinValue;
            }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.DateSPI_Grand; }
        }

        #region IModBusVariableDate Members

        DateTime IModBusVariableDate.DateTimeValue
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }

        /// <summary>
        /// Exposed for the interface; StringValue does not consult it.
        /// </summary>
        ModBusDateTimeViewMode IModBusVariableDate.ViewMode
        {
            get { return viewModeInternal; }
        }

        #endregion

    }

    /// <summary>
    /// Date without time in two registers (4 bytes): year offset from 2000, month, day, and an
    /// unused fourth byte.
    /// </summary>
    [Serializable]
    public class ModBusVariableDateOnlySPIGrand : ModBusVariable, IModBusVariableDate
    {
        internal static readonly string S_xmlDateTimeFormat = "yyyy.MM.dd";
        public DateTime Value = DateTime.MinValue;

        public ModBusVariableDateOnlySPIGrand(string varName, ushort varAddress, ModBusMemSegment varSegment, bool readOnly)
            : base(varName, varAddress, varSegment, 2, readOnly)
        {
        }

        /// <summary>
        /// E.g. bytes 24, 2, 29 give year 2024, month 2, day 29. An invalid day or month falls back
        /// to the first day of 2000 rather than DateTime.MinValue.
        /// </summary>
        public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            try
            {
                Value = new DateTime(ioBuffer[dataVarOffset + 0] + 2000, ioBuffer[dataVarOffset + 1], ioBuffer[dataVarOffset + 2]);
            }
            catch
            {
                Value = new DateTime(2000, 1, 1);
            }
        }

        /// <summary>
        /// Time of day is dropped, the fourth byte is always zero, and the year keeps only the low
        /// eight bits of Year - 2000.
        /// </summary>
        public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            ioBuffer[dataVarOffset + 0] = (byte)(Value.Year - 2000);
            ioBuffer[dataVarOffset + 1] = (byte)Value.Month;
            ioBuffer[dataVarOffset + 2] = (byte)Value.Day;
            ioBuffer[dataVarOffset + 3] = 0;
        }

        public override string StringValue
        {
            // Uses the current culture's short date pattern, unlike the fixed pattern of the other
            // date classes.
            get { return this.Value.ToShortDateString(); }
            set
            {
                // TryParse uses the current culture, so the getter's output parses back. A time
                // part in the text is kept in Value but is not written to the buffer.
                if (!DateTime.TryParse(value, out Value))
                    this.Value = DateTime.MinValue;
            }
        }

        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.DateOnlySPI_Grand; }
        }

        #region IModBusVariableDate Members

        DateTime IModBusVariableDate.DateTimeValue
        {
            get
            {
                return Value;
            }
            set
            {
                Value = value;
            }
        }

        /// <summary>
        /// Always OnlyDate, since this class has no view-mode setting.
        /// </summary>
        ModBusDateTimeViewMode IModBusVariableDate.ViewMode
        {
            get { return ModBusDateTimeViewMode.OnlyDate; }
        }

        #endregion
    }

    #endregion
}
