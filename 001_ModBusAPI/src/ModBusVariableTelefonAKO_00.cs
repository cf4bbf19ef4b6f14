/*
 * Defines two ModBus variable types. The first is a phone number kept as a code page 1251 string
 * with the two bytes of every register swapped. The second is an IPv4 address held in a 32-bit
 * register variable, with the first octet in the top byte. The string ends at the first zero byte
 * on read and is zero-padded to the full register area on write.
 */
using System;
using System.Text;

namespace CALRATOR.ModBusAPI {
  /// <summary>
  /// Телефонный номер: строка в кодировке 1251, байты в каждом слове переставлены
  /// </summary>
  [Serializable]
  public class ModBusVariableTelefonAKO_00 : ModBusVariable {
    public string Value = string.Empty;
    #region Public constructors
    /// <summary>
    /// Ten registers give room for 20 characters.
    /// </summary>
    public ModBusVariableTelefonAKO_00(string varName, UInt16 varAddress, ModBusMemSegment varSegment,
      bool readOnly)
      : base(varName, varAddress, varSegment, 10, readOnly) { }

    public ModBusVariableTelefonAKO_00(string varName, UInt16 varAddress, ModBusMemSegment varSegment,
      UInt16 regsQuantity, bool readOnly)
      : base(varName, varAddress, varSegment, regsQuantity, readOnly) { }
    #endregion
    #region Public overrides methods
    /// <summary>
    /// Swaps each register's bytes back, then decodes up to the first zero byte, or all bytes if
    /// there is none. Any failure leaves an empty string.
    /// </summary>
    public override void SetValueFromPDUData(byte[] ioBuffer, int dataVarOffset) {
      try {
        int regsCount = Quantity;
        byte[] textBytes = new byte[2 * regsCount];
        for(int index = 0; index < regsCount; index++) {
          textBytes[2 * index] = ioBuffer[dataVarOffset + 2 * index + 1];
          textBytes[2 * index + 1] = ioBuffer[dataVarOffset + 2 * index];
        }
        int textLength = Array.IndexOf<byte>(textBytes, 0);
        Value = Encoding.GetEncoding(1251).GetString(textBytes, 0, textLength < 0 ? textBytes.Length : textLength);
      } catch {
        Value = string.Empty;
      }
    }

    public override void WriteValueToPDUData(byte[] ioBuffer, int dataVarOffset) {
      // Encodes at most 2 × Quantity characters (one byte each in code page 1251), zero-fills the
      // rest and swaps each pair. Example: "123" in 2 registers becomes '1','2','3',0 and is sent
      // as '2','1',0,'3'.
      int bytesCount = Encoding.GetEncoding(1251).GetBytes(Value, 0, Math.Min(Value.Length, 2 * Quantity), ioBuffer, dataVarOffset);
      for(int index = bytesCount; index < 2 * Quantity; index++) {
        ioBuffer[dataVarOffset + index] = 0;
      }
      for(int index = 0; index < Quantity; index++) {
        byte tmpByte = ioBuffer[dataVarOffset + 2 * index];
        ioBuffer[dataVarOffset + 2 * index] = ioBuffer[dataVarOffset + 2 * index + 1];
        ioBuffer[dataVarOffset + 2 * index + 1] = tmpByte;
      }
    }
    #endregion
    #region Public properties
    public override string StringValue {
      get { return Value; }
      set { Value = value; }
    }

    public override ModBusDataType ShortType { get { return ModBusDataType.TelefonAKO_00; } }
    #endregion
  }

  /// <summary>
  /// IP-адрес устройства из ВСПЭК при записи должен записываться с обратным порядком байтов
  /// </summary>
  [Serializable]
  public class ModBusVariableIPAddressAKO_00 : ModBusVariableUInt32 {
    /// <summary>
    /// The getter parses StringValue. The setter ignores null and packs octets a.b.c.d as a
    /// &lt;&lt; 24 | b &lt;&lt; 16 | c &lt;&lt; 8 | d.
    /// </summary>
    public System.Net.IPAddress Value {
      get { return System.Net.IPAddress.Parse(StringValue); }
      set {
         if(value != null) {
          byte[] bytesIP = value.GetAddressBytes();
          base.Value = ((UInt32)bytesIP[0] << 24) | ((UInt32)bytesIP[1] << 16) |
            ((UInt32)bytesIP[2] << 8) | bytesIP[3];
          // « - побитовый сдвиг влево
        }
      }
    }
    #region Public constructors
    /// <summary>
    /// IP-адрес устройства из ВСПЭК при записи должен записываться с обратным порядком байтов
    /// </summary>
    /// <param name="varName">Название переменной</param>
    /// <param name="varAddress">Адрес переменной в памяти устройства</param>
    /// <param name="varSegment">Сегмент памяти</param>
    /// <param name="bytesOrder">Порядок байтов</param>
    /// <param name="readOnly">Только на чтение</param>
    public ModBusVariableIPAddressAKO_00(string varName, UInt16 varAddress, ModBusMemSegment varSegment,
      ModBusBytesOrder bytesOrder, bool readOnly)
      : base(varName, varAddress, varSegment, bytesOrder, false, readOnly) { }
    #endregion
    #region Public properties
    public override ModBusDataType ShortType { get { return ModBusDataType.IPAddressAKO_00; } }

    public override string StringValue {
      get {
        // Octets are printed from Byte3 down to Byte0 of the stored value. The Value getter parses
        // this text, so both rely on this order.
        Convert8BytesBlock curConvert;
        curConvert = default(Convert8BytesBlock);
        curConvert.DWord0 = base.Value;
        return string.Format("{0}.{1}.{2}.{3}", new object[] { 
          curConvert.Byte3, curConvert.Byte2, curConvert.Byte1, curConvert.Byte0 });
      }
      set {
        System.Net.IPAddress outValue;
        // Text that is not a valid IP address is ignored, and the stored value is kept.
        if(System.Net.IPAddress.TryParse(value, out outValue)) Value = outValue;
      }
    }
    #endregion
  }
}
