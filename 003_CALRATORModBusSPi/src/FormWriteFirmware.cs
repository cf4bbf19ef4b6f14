/*
 * Loads an Intel HEX firmware file into a sorted address-to-bytes map and then writes it to a
 * ModBus slave through file-record writes. The file button parses each line with
 * ParseSingleStringLine, which checks length and checksum and decodes payloads through
 * FromHexStringToByteArray, while the click handler tracks the extended base address and fills
 * firmwareData. The flush button, enabled only once firmwareData holds data, builds one contiguous
 * byte image from that map. It then powers the device off, waits, writes 64-byte blocks from
 * 0x2000 upward, writes a small block from offset 0x40, waits again and powers the device back on.
 * Slave 0's response timeout is raised for the session and restored at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.IO;

using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
  public partial class FormWriteFirmware: Form
  {
    ///<summary>
    /// Ссылка на мастер-устройство
    ///</summary>
    private ModBusMasterDevice masterDeviceRef;

    /// <summary>
    /// Содержимое файла прошивки
    /// </summary>
    private SortedList<int, byte[]> firmwareData = new SortedList<int, byte[]>();

    /// <summary>
    /// Последнее сообщение об ошибке
    /// </summary>
    private string lastErrorString = string.Empty;
    /// <summary>
    /// Block size in bytes for each data write, and the multiple the firmware image length is
    /// rounded up to.
    /// </summary>
    private readonly Int32 dataAlign = 64;

    public FormWriteFirmware()
    {
      InitializeComponent();
    }

    public FormWriteFirmware(ModBusMasterDevice masterDeviceRef)
      : this()
    {
      this.masterDeviceRef = masterDeviceRef;
    }

    // Обеспечиваем ожидание готовности
    private void waitTime(Int32 milliseconds)
    {
      // Blocks the UI thread for about the given time in 25 ms steps while draining the progress
      // bar; nothing else runs until it returns.
      listBoxCurrentState.Items.Add("Ожидание готовности...");
      listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;
      progressBarFlushingProgress.Minimum = 0;
      // The extra 25 keeps Value in range: for 5024 ms the bar starts at 5049 and the loop runs
      // 201 times, ending at 24.
      progressBarFlushingProgress.Maximum = milliseconds + 25;
      progressBarFlushingProgress.Value = progressBarFlushingProgress.Maximum;
      do
      {
        System.Threading.Thread.Sleep(25);
        progressBarFlushingProgress.Value -= 25;
        milliseconds -= 25;
        // Only repaints; input messages are not processed during the wait.
        this.Update();
      }
      while (milliseconds > 0);
    }

    private void buttonSelectFirmwareFile_Click(object sender, EventArgs e)
    {
      if (openFileDialogFirmware.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        // Any earlier image is discarded before parsing, so a failed load leaves nothing to flash.
        firmwareData.Clear();
        listBoxFirmwareCode.Items.Clear();

        StreamReader firmwareFile = null;
        try
        {
          firmwareFile = new StreamReader(
              openFileDialogFirmware.OpenFile(), Encoding.Default );
          bool fileParsed = true;

          // Текущий номер строки
          Int32 lineNum = 0;

          // Текущий регистр базового адреса
          Int32 baseLinearAddress = 0;
          byte[] byteData;
          ushort offset;
          do
          {
            ++lineNum;
            // Records typed NoneRec, such as blank lines or lines not starting with ':', match no
            // case and are skipped.
            switch( ParseSingleStringLine(lineNum, firmwareFile.ReadLine(), out offset, out byteData) )
            {
              case HexTypeRec.EndFileRec:
                fileParsed = false;
              break;

              case HexTypeRec.BadRec:
                throw new Exception(lastErrorString);

              case HexTypeRec.ULBA:
                // Type 04 sets the upper 16 address bits, e.g. payload 00 01 gives base 0x10000.
                baseLinearAddress = ( byteData[0] << 8 | byteData[1] ) << 16;
              break;

              case HexTypeRec.USBA:
                // Type 02 is a segment value times 16, e.g. payload 10 00 gives base 0x10000.
                baseLinearAddress = ( byteData[0] << 8 | byteData[1] ) << 4;
              break;

              case HexTypeRec.DataRec:
                // SortedList.Add throws on a key already present, so two data records at the same
                // absolute address end the load through the catch block.
                firmwareData.Add( baseLinearAddress + offset, byteData );
              break;
            }
          }
          while (fileParsed == true && !firmwareFile.EndOfStream);

          // fileParsed turns false only on an end-of-file record; reaching the end of the stream
          // without one is reported as an error.
          if (!fileParsed)
          {
            Int32 byteCount = 0;
            foreach (KeyValuePair<int, byte[]> dataLine in firmwareData)
            {
              // Each record is shown as an eight-digit hex address followed by its dash-separated
              // bytes, e.g. "00010000 : 01-02-03".
              listBoxFirmwareCode.Items.Add(String.Format("{0:X8} : {1}", dataLine.Key, BitConverter.ToString(dataLine.Value)));
              byteCount += dataLine.Value.Length;
            }

            buttonFlushDevice.Enabled = true;
            progressBarFlushingProgress.Enabled = true;
            listBoxCurrentState.Items.Add(String.Format("Прошивка загружена ({0} байт)", byteCount));
          }
          else
          {
            throw new Exception("Маркер конца файла не обнаружен");
          }
        }
        catch (Exception F)
        {
          // Partial data from a failed parse is dropped so the flush button stays disabled.
          firmwareData.Clear();
          MessageBox.Show(F.Message, "Ошибка загрузки файла", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        finally
        {
          if (firmwareFile != null)
            firmwareFile.Dispose();
        }
      }

      // Runs even when the dialog is cancelled, so a previously loaded image stays flashable.
      buttonFlushDevice.Enabled = firmwareData.Count > 0;
    }

    /// <summary>
    /// Returns the record type and fills offset and byteData only for lines that pass the length
    /// and checksum checks; bad lines set lastErrorString and return BadRec.
    /// </summary>
    private HexTypeRec ParseSingleStringLine(Int32 lineNumber, string lineForParsing, out ushort offset, out byte[] byteData)
    {
      HexTypeRec resultType = HexTypeRec.NoneRec;
      byteData = null;
      offset = 0;

      // Минимальная строка - 11 сиволов
      // :LLAAAATT[data]CC
      if (lineForParsing.Length >= 11 && lineForParsing[0] == ':')
      {
        int byteCount = Convert.ToInt32(lineForParsing.Substring(1, 2), 16);
        // The declared byte count must match the line exactly: 11 framing characters plus two hex
        // digits per data byte.
        if (byteCount * 2 + 11 == lineForParsing.Length)
        {
          byte checkСum = 0;
          // Sums every byte from the count field up to the checksum, then takes the two's
          // complement; for ":00000001FF" the sum is 1 and 256 - 1 = 0xFF matches.
          for (int i = 1; i < lineForParsing.Length - 2; i += 2)
            checkСum += Convert.ToByte(lineForParsing.Substring(i, 2), 16);
          checkСum = (byte)((256 - checkСum) & 0xff);

          if (checkСum == Convert.ToByte(lineForParsing.Substring(lineForParsing.Length - 2, 2), 16))
          {
            byte recordType = Convert.ToByte(lineForParsing.Substring(7, 2), 16);
            // offset is the 16-bit address field, relative to the current base address kept by the
            // caller.
            offset = Convert.ToUInt16(lineForParsing.Substring(3, 4), 16);
            switch (recordType)
            {
              case 0x00: // Стандартная запись данных
                resultType = HexTypeRec.DataRec;
                byteData = FromHexStringToByteArray(ref lineForParsing, 9, byteCount);
                break;

              case 0x01: // конец файла
                resultType = HexTypeRec.EndFileRec;
                break;

              case 0x02: // Extended Segment Address Record - 0x1000
                resultType = HexTypeRec.USBA;
                byteData = FromHexStringToByteArray(ref lineForParsing, 9, byteCount);
                break;

              case 0x04: // Extended Linear Address Record - Up to 0xFFFF 0000
                resultType = HexTypeRec.ULBA;
                byteData = FromHexStringToByteArray(ref lineForParsing, 9, byteCount);
                break;

              default:
                resultType = HexTypeRec.BadRec;
                lastErrorString = string.Format("В строке {0} указан неизвестный тип записи ({1:X2})", lineNumber, recordType);
                break;
            }
          }
          else
          {
            resultType = HexTypeRec.BadRec;
            lastErrorString = string.Format("В строке {0} несовпадает контрольная сумма ({1:X2})", lineNumber, checkСum);
          }
        }
        else
        {
          resultType = HexTypeRec.BadRec;
          lastErrorString = string.Format("В строке {0} несовпадает количество данных", lineNumber);
        }
      }

      return resultType;
    }


    private byte[] FromHexStringToByteArray(ref string hexDataStr, int beginIndex, int resultBytesArrayLength)
    {
      byte[] result = new byte[resultBytesArrayLength];

      // The array is filled only when the string holds enough characters from beginIndex;
      // otherwise it is returned all zeros.
      for (int i = 0; i < result.Length && (hexDataStr.Length - beginIndex) >= (2 * result.Length); ++i)
        result[i] = Convert.ToByte(hexDataStr.Substring(beginIndex + 2 * i, 2), 16);

      return result;
    }

    private void FormWriteFirmware_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Selects keys below 0x1FFFF, so records at higher addresses are kept out of the flashed
    /// image; Last throws when no key qualifies, ending in the catch block.
    /// </summary>
    private bool LessThan0x1FFFF(int x)
    {
      return x < 0x1FFFF;
    }

    /// <summary>
    /// Записываем прошивку пачками по 64 байта
    /// </summary>
    private void buttonFlushDevice_Click(object sender, EventArgs e)
    {
      // This value is what gets written back as the timeout if the current one is never read.
      Int32 masterDeviceTimeout = 500;
      try
      {
        if (masterDeviceRef != null && masterDeviceRef.IsConnected)
        {
          // Увеличиваем таймаут ответа устройства
          masterDeviceTimeout = masterDeviceRef.GetSlaveDeviceReferenceByNum(0).ResponseTimeOut;
          masterDeviceRef.GetSlaveDeviceReferenceByNum(0).ResponseTimeOut = 2000;

          // Корректная процедура записи прошивки:
          ModBusError mbex = ModBusError.None;
          
          // 1. Выключаем устройство
          listBoxCurrentState.Items.Add("Отключение устройства...");
          // Writing 00 00 to record 0 of file 0xFF turns the device off; nothing else is sent
          // unless this succeeds.
          if (masterDeviceRef.WriteFileRecord(0, 0xFF, 0, new byte[2] { 0, 0 }, 0, 2, ref mbex))
          {
            listBoxCurrentState.Items.Add("Устройство отключено");

            // Hides the window's title-bar buttons until the sequence ends.
            ControlBox = false;
            this.Cursor = Cursors.No;

            // 1.1 Подготавливаем блок прошивки

            // 1.1.1 Определяем последний регистр
            Int32 lastData = firmwareData.Keys.Last(LessThan0x1FFFF);

            // 1.1.2 Подсчитываем длину прошивки для записи
            Int32 firmwareLen = lastData + firmwareData[lastData].Length;
            // Длину прошивки округляем до размера блока
            if (firmwareLen % dataAlign > 0)
            {
              // Pads to a whole block, e.g. last key 0x1234 with 16 bytes gives 4676, 4676 % 64 =
              // 4, so 60 bytes are added to reach 4736.
              firmwareLen += (dataAlign - firmwareLen % dataAlign);
              listBoxCurrentState.Items.Add(String.Format("Последний блок дополнен до {0}", firmwareLen));
            }
            
            // 1.1.4 Заполняем массив данных для записи
            byte[] dataForWrite = new byte[firmwareLen];
            // Keys are ascending, so the first key past lastData ends the copy; each record lands
            // at its absolute address and gaps stay zero.
            foreach (KeyValuePair<int, byte[]> dataLine in firmwareData)
            {
              if (dataLine.Key > lastData)
                break;

              Array.Copy(dataLine.Value, 0, dataForWrite, dataLine.Key, dataLine.Value.Length );
            }
            
            // Ожидаем готовности устройства
            waitTime(5024);
            // Clears the master's receive and transmit buffers after the long wait.
            masterDeviceRef.ClearRxTxBuffers();

            // Minimum 2000 stays below every value set later, since the first one is 0x2040.
            progressBarFlushingProgress.Minimum = 2000;
            progressBarFlushingProgress.Maximum = dataForWrite.Length;

            bool isFlushSuccess = true;

            // 2. Записываем прошивку
            // Записываем пачками по dataAlign байт
            if( dataForWrite.Length > 0x2000 )
            {
              listBoxCurrentState.Items.Add("Запись данных (программа пользователя)");

              // Bytes below 0x2000 are not sent by this loop; the register address is half the
              // byte offset, so 0x2000 goes to register 0x1000.
              Int32 writeOffset = 0x2000;
              // Because the length is a multiple of 64, writeOffset ends exactly at Length, which
              // is the bar's Maximum.
              while (isFlushSuccess && writeOffset < dataForWrite.Length)
              {
                do
                {
                  if (isFlushSuccess)
                    System.Threading.Thread.Sleep(50);

                  isFlushSuccess = masterDeviceRef.WriteFileRecord(0x00, 0xAA, (ushort)(writeOffset / 2), dataForWrite, writeOffset, dataAlign, ref mbex);
                  if (isFlushSuccess)
                  {
                    listBoxCurrentState.Items.Add(String.Format("Успешная запись по адресу {0:X6}. Осталось {1} байт", writeOffset, dataForWrite.Length - writeOffset));
                    listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;
                  }
                  else
                  {
                    DialogResult dr = MessageBox.Show("Невозможно записать данные с адресом 0x" + writeOffset.ToString("X"),
                      "Ошибка записи. MB Exception = " + mbex.ToString(), MessageBoxButtons.RetryCancel, MessageBoxIcon.Hand);

                    masterDeviceRef.ClearRxTxBuffers();
                    // Cancel leaves isFlushSuccess false, which ends the outer loop after the
                    // offset step.
                    if (dr != DialogResult.Retry)
                      break;
                  }
                }
                while (!isFlushSuccess);

                writeOffset += dataAlign;
                progressBarFlushingProgress.Value = writeOffset;
                this.Update();
              }
            }

            // Выделяем данные для B_ZONE_xx
            Int32 off = Array.IndexOf<byte>(dataForWrite, 0, 0x48, 46);
            listBoxCurrentState.Items.Add("Конец строки найден в позиции " + off.ToString("X4"));
            listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;
            // Looks for a zero byte in 0x48..0x75; its distance from 0x40 becomes the size, or
            // 0x36 if none is found, then it is raised to the next even number: zero at 0x50 gives
            // 0x10 and then 0x12, zero at 0x51 gives 0x11 and then 0x12, and 0x36 becomes 0x38.
            Int32 bboff = off >= 0 ? off - 0x40 : 0x36;
            bboff += (bboff % 2 == 0 ? 2 : 1);

            listBoxCurrentState.Items.Add("Размер данных для записи = " + bboff.ToString("X4"));
            listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;
            listBoxCurrentState.Items.Add(String.Format("Запись {0} байт данных (ВПУ)", bboff ));
            listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;

            // 3. Записываем вектора прерывания ВПУ в B_ZONE_##
            mbex = ModBusError.None; // MB Exception - 0, нормальное завершение
            listBoxCurrentState.Items.Add(BitConverter.ToString( dataForWrite, 0x40, bboff ));
            listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;

            if (isFlushSuccess)
            {
              masterDeviceRef.ClearRxTxBuffers();
              // Иначе устройство не отвечает - особенности?
              System.Threading.Thread.Sleep(50);
            }


            // Вектора управления записываются ВСЕГДА
            bool blocksWritten = isFlushSuccess;
            // This block is written even when the data blocks failed; blocksWritten keeps the
            // earlier result for the final message.
            isFlushSuccess = masterDeviceRef.WriteFileRecord(0x00, 0x55, 0x00, dataForWrite, 0x40, bboff, ref mbex, false);

            if (isFlushSuccess)
            {
              listBoxCurrentState.Items.Add("Вектора управления записаны");
              listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;
            }
            else
              MessageBox.Show("Ошибка записи сведений об устройстве. MB Exception = " +mbex.ToString(), "Ошибка записи");

            listBoxCurrentState.Items.Add("Обновление прошивки завершено. Включаю устройство...");

            // Не запускать устройство без 5 секунд задержки - он "моргает от счастья"
            waitTime(5024);

            // 4. Включаем устройство
            listBoxCurrentState.Items.Add("Включение устройства...");
            ControlBox = true;

            if (isFlushSuccess)
            {
              masterDeviceRef.ClearRxTxBuffers();
              System.Threading.Thread.Sleep(50);
            }

            // Writing 00 FF to the same record used for power-off turns the device back on.
            if (masterDeviceRef.WriteFileRecord(0, 0xFF, 0, new byte[2] { 0x00, 0xFF }, 0, 2, ref mbex)) // Не FF FF
            {
              listBoxCurrentState.Items.Add("Устройство включено");
              listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;

            }
            else
              isFlushSuccess = false;

            // Success is reported only if the data blocks, the block at 0x40 and power-on all
            // succeeded.
            MessageBox.Show(blocksWritten && isFlushSuccess ? "Обновление прошивки завершено" : "Обновление прошивки завершено с ошибками", "Прошивальщик",
              MessageBoxButtons.OK, blocksWritten && isFlushSuccess ? MessageBoxIcon.Information : MessageBoxIcon.Hand);
          }
          else
            throw new Exception("Не могу отключить устройство: " + mbex.ToString());
        }
      }
      catch (Exception F)
      {
        // The stack trace is the message body and the exception text is in the caption.
        MessageBox.Show(F.StackTrace, "Сбой процесса записи: " + F.Message, MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      
      // Возвращаем таймаут обратно
      if (masterDeviceRef != null)
        masterDeviceRef.GetSlaveDeviceReferenceByNum(0).ResponseTimeOut = masterDeviceTimeout;
      // Runs after both success and failure so the window can be closed again and the cursor
      // returns to normal.
      ControlBox = true;
      this.Cursor = Cursors.Default;
    }
  }
}
