/*
 * Maps a four-register date and time to a DateTime. The year is read as an offset from 2000, bytes
 * 3 and 4 are ignored, and the text form uses one fixed invariant format.
 */
using System;

namespace CALRATOR.ModBusAPI {
  /// <summary>
  /// Дата и время из ВДТ (ВУДТ-400) БЕЗ поля дня недели (формат SPI_Grand)
  /// Занимает 4 слова (8 байт)
  /// Формат в 8 байтах: 0-YY, 1-MM, 2-DD, 3-0, 4-0, 5-HH, 6-MM, 7-SS
  /// </summary>
  [Serializable]
  public class ModBusVariableDateTime2SPIGrand : ModBusVariable, IModBusVariableDate {
    #region Private fields
    /// <summary>
    /// Exposed only through IModBusVariableDate.ViewMode; it plays no part in encoding.
    /// </summary>
    ModBusDateTimeViewMode viewModeInternal = ModBusDateTimeViewMode.DateAndTime;
    #endregion
    #region Public fields
    internal static readonly string S_xmlDateTimeFormat = "yyyy.MM.dd HH:mm:ss.fff";
    public DateTime Value = DateTime.MinValue;
    #endregion
    #region Public constructors
    public ModBusVariableDateTime2SPIGrand(string varName, UInt16 varAddress, ModBusMemSegment varSegment,
        ModBusDateTimeViewMode viewMode, bool readOnly)
      : base(varName, varAddress, varSegment, 4, readOnly) {
      viewModeInternal = viewMode;
    }
    #endregion
    #region Public overrides methods
    /// <summary>
    /// Bytes that do not form a valid date, such as month 0, make the DateTime constructor throw,
    /// and Value then becomes DateTime.MinValue.
    /// </summary>
    public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset) {
      try {
        Value = new DateTime(ioBuffer[dataVarOffset] + 2000, //Year
          ioBuffer[dataVarOffset + 1], //Month
          ioBuffer[dataVarOffset + 2], //Day
          ioBuffer[dataVarOffset + 5], //Hour
          ioBuffer[dataVarOffset + 6], //Minute
          ioBuffer[dataVarOffset + 7]); //Second
      } catch {
        Value = DateTime.MinValue;
      }
    }

    public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset) {
      // The year is stored in one byte as Year minus 2000, so only years 2000 to 2255 fit, and the
      // cast keeps the low 8 bits. Seconds are the finest unit sent.
      ioBuffer[dataVarOffset] = (byte)(Value.Year - 2000);//Year
      ioBuffer[dataVarOffset + 1] = (byte)Value.Month;//Month
      ioBuffer[dataVarOffset + 2] = (byte)Value.Day;//Day
      ioBuffer[dataVarOffset + 3] = 0;//DayOfWeek
      ioBuffer[dataVarOffset + 4] = 0;//00 
      ioBuffer[dataVarOffset + 5] = (byte)Value.Hour;//Hour
      ioBuffer[dataVarOffset + 6] = (byte)Value.Minute;//Minute
      ioBuffer[dataVarOffset + 7] = (byte)Value.Second;//Second
    }
    #endregion
    #region Public properties
    public override string StringValue {
      get { return Value.ToString(S_xmlDateTimeFormat); }
      // Parsing needs the exact format including milliseconds. Any other text sets Value to
      // DateTime.MinValue.
      set { if (!DateTime.TryParseExact(value, S_xmlDateTimeFormat, 
        System.Globalization.DateTimeFormatInfo.InvariantInfo,
        System.Globalization.DateTimeStyles.AssumeLocal, out Value)) Value = DateTime.MinValue; }
    }

    public override ModBusDataType ShortType { get { return ModBusDataType.DateSPI_Grand; } }
    #endregion
    #region Explicit interface implementation
    DateTime IModBusVariableDate.DateTimeValue {
      get { return Value; }
      set { Value = value; }
    }
 
    ModBusDateTimeViewMode IModBusVariableDate.ViewMode { get { return viewModeInternal; } }
    #endregion
  }
}
