using System;

namespace CALRATOR.ModBusAPI
{
    /// <summary>
    /// Base of a named Modbus variable: its segment, address, register count and text value.
    /// </summary>
    [Serializable]
    public abstract class ModBusVariable
    {
        public string Name;
        public string Description;
        public string ImageResource;
        public UInt16 MemAddress;
        public readonly UInt16 Quantity;
        public bool ReadOnly = true;
        public ModBusMemSegment Segment = ModBusMemSegment.Undefined;
        public ModBusBytesOrder BytesOrder;
        public bool IsBCD;
        public bool ShowHex;


        /// <summary>
        /// Конструктор. Проверяет формат кодировки данных
        /// </summary>
        protected ModBusVariable(String varName, ushort varAddress, ModBusMemSegment varSegment, ushort varQuantity, bool readOnly)
        {
            Name = varName;
            MemAddress = varAddress;
            Segment = varSegment;
            Quantity = varQuantity;
            // Variables in the input segments are always read-only, whatever readOnly says.
            ReadOnly = (varSegment == ModBusMemSegment.InputRegisters || varSegment == ModBusMemSegment.Inputs)
                       || readOnly;
            // Throws on big-endian platforms, so subclasses can rely on little-endian BitConverter
            // layouts.
            if (!BitConverter.IsLittleEndian)
                throw new NotImplementedException("Поддерживается только кодировка LittleEndian");
        }

        // Задает значение переменной из массива буфера ввода/выода в байтовой последовательности и порядке
        public abstract void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset);

        // Записывает значение переменной в массив буфера ввода/выода
        public abstract void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset);

        ///<sumary>
        /// Тип внутренних данных этого класса
        ///</sumary>
        public abstract ModBusDataType ShortType { get; }

        /// <summary>
        /// Значение переменной
        /// </summary>
        public abstract String StringValue { get; set; }
    }

    /// <summary>
    /// Класс, содержащий всю информацию об однобайтовой беззнаковой переменной ставящий ее в соответствие байту в памяти
    /// </summary>
    [Serializable]
    public class ModBusVariableByte : ModBusVariable
    {
        /// <summary>
        /// Selects which byte of the two-byte register holds the value. The upper byte is the first
        /// byte at the offset.
        /// </summary>
        public readonly bool UseUpperByte;
        private byte variableValue;
        /// <summary>
        /// Keeps the other byte of the register so a write-back leaves it unchanged. It is 0 until
        /// SetValueFromPDUData has run.
        /// </summary>
        private byte variableValueHidden;

        /// <summary>
        /// Конструктор класса контейнера всей информации об обычной переменной связанной с определенным байтом в памяти
        /// </summary>
        public ModBusVariableByte(String varName, ushort varAddress, ModBusMemSegment varSegment,
                                  bool useUpperByte, bool isBCD)
            : base(varName, varAddress, varSegment, 1, false)
        {
            IsBCD = isBCD;
            UseUpperByte = useUpperByte;
        }

        public byte Value
        {
            get
            {
                return variableValue;
            }
        }

        ///<sumary>
        /// Тип внутренних данных этого класса
        ///</sumary>
        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.Byte; }
        }

        /// <summary>
        /// Значение переменной расположившейся на предписанном адресе
        /// </summary>
        public override String StringValue
        {
            get
            {
                if (ShowHex)
                    return string.Format("0x{0:X2}", variableValue);
                return variableValue.ToString();
            }
            set  {
                // Writes to a read-only variable are silently ignored.
                if (ReadOnly)
                    return;
                try
                {
                    // A null string gives 0.
                    variableValue = Convert.ToByte(value);
                }
                catch (Exception ex)
                {
                    // Text that does not parse, or is out of range such as "300", stores 255. Any
                    // other exception is rethrown.
                    if (ex is FormatException || ex is OverflowException)
                        variableValue = Byte.MaxValue;
                    else
                        throw;
                }
            }
        }


        #region Считывание и запись в память

        public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            // Both bytes of the register are stored, one as the value and the other kept aside, so
            // WriteValueToPDUData can restore the register.
            variableValue = UseUpperByte ? ioBuffer[dataVarOffset] : ioBuffer[dataVarOffset + 1];
            variableValueHidden = UseUpperByte ? ioBuffer[dataVarOffset + 1] : ioBuffer[dataVarOffset];
            if (IsBCD)
            {
                // Only the value byte is decoded from BCD. The hidden byte stays raw.
                variableValue = BCDConverter.BCDToByte(variableValue);
            }
        }

        public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            // The value is encoded back to BCD before writing, mirroring the decode on read.
            byte mbValue = IsBCD ? BCDConverter.ByteToBCD8(variableValue) : variableValue;
            ioBuffer[dataVarOffset] = UseUpperByte ? mbValue : variableValueHidden;
            ioBuffer[dataVarOffset + 1] = UseUpperByte ? variableValueHidden : mbValue;
        }

        #endregion
    }

    /// <summary>
    /// Класс, содержащий всю информацию об однобайтовой знаковой переменной ставящий ее в соответствие байту в памяти
    /// </summary>
    [Serializable]
    public class ModBusVariableSByte : ModBusVariableByte
    {
        /// <summary>
        /// Конструктор класса-контейнера всей информации об обычной переменной связанной с определенным байтом в памяти
        /// </summary>
        public ModBusVariableSByte(String varName, ushort varAddress, ModBusMemSegment varSegment, bool useUpperByte)
            : base(varName, varAddress, varSegment, useUpperByte, false)
        {
        }

        /// <summary>
        /// Hides the base Value and reinterprets the same byte as signed. For example, 0xFF gives
        /// -1 and 0x80 gives -128. Through a ModBusVariableByte reference, the unsigned value is
        /// returned.
        /// </summary>
        public sbyte Value
        {
            get { return (sbyte)base.Value; }
        }

        ///<sumary>
        /// Тип внутренних данных этого класса
        ///</sumary>
        public override ModBusDataType ShortType
        {
            get { return ModBusDataType.SByte; }
        }

        /// <summary>
        /// Значение переменной расположившейся на предписанном адресе
        /// </summary>
        public override String StringValue
        {
            get
            {
                return Value.ToString();
            }
            // Setting the text is ignored for this type, even when the variable is writable.
            set { }
        }

    }
}
