using System;

namespace CALRATOR.ModBusAPI
{
    /// <summary>
    /// Класс, содержащий всю информацию об однобитовой переменной ставящий ее в соответствие биту в памяти
    /// </summary>
	[Serializable]
    public class ModBusVariableSingleBit : ModBusVariable
    {
        private readonly String valueWhenFlagIsFalse;
        private readonly String valueWhenFlagIsTrue;
        /// <summary>
        /// Not serialized, so a deserialized instance starts as false.
        /// </summary>
        [NonSerialized] private bool variableValue;

        /// <summary>
        /// Конструктор класса-контейнера всей информации об однобитовой переменной связанной с определенным битом в памяти
        /// </summary>
        public ModBusVariableSingleBit(String varName, ushort varAddress, ModBusMemSegment varSegment, bool readOnly, String falseString, String trueString)
            : base(varName, varAddress, varSegment, 1, readOnly)
        {
            // Null strings fall back to "0" and "1".
            valueWhenFlagIsFalse = falseString ?? "0";
            valueWhenFlagIsTrue = trueString ?? "1";
        }

        /// <summary>
        /// Значение переменной
        /// </summary>
        public bool Value
        {
            get { return variableValue; }
            set { variableValue = value; }
        }

        
        /// <summary>
        /// Значение переменной в строковом представлении. "0" или "1", если значения не переопределены в конструкторе
        /// </summary>
        public override String StringValue
        {
            get
            {
                if (!variableValue)
                    return valueWhenFlagIsFalse;
                return valueWhenFlagIsTrue;
            }
            // Only an exact, case-sensitive match with the true string gives true. Any other text,
            // including null, sets false.
            set { variableValue = value == valueWhenFlagIsTrue; }
        }
			
		///<sumary>
		/// Тип внутренних данных этого класса
		///</sumary>
		public override ModBusDataType ShortType
		{

			get { return ModBusDataType.SingleBit; }
			
		}

        public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            // Only the lowest bit of the byte counts, so 0x03 reads as true and 0x02 as false.
            variableValue = (ioBuffer[dataVarOffset] & 1) == 1;
        }

        public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset)
        {
            // Writes the whole byte as 0 or 1, clearing any other bits at this offset.
            ioBuffer[dataVarOffset] = (byte)(variableValue ? 1 : 0);
        }
    }

}
