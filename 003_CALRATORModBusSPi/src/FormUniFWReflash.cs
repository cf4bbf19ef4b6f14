using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using System.IO;

using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
  // Универсальная запись прошивки (GFG-A, АКО-00, ТФГ2С): функции 0x55 (запись блока) и 0x54 (проверка блока).
  // Раскладка блоков: данные Intel HEX-файла кладутся по линейным адресам (с учетом записей 02 и 04) и режутся
  // на блоки по BlockSize = 128 байт с адресами, кратными 128; байты блока, которых нет в файле, = 0xFF.
  // Блок уходит одним запросом: флаги = 0, адрес = линейный адрес начала блока, длина = 128, данные блока.
  // "Прошить" записывает все блоки, затем проверяет каждый: устройство сравнивает присланный блок с записанным.
  // Отчет - о первом неудачном блоке или об успехе.
  public class FormUniFWReflash : Form
  {
    private const int BlockSize = 128;
    private readonly ModBusMasterDevice masterDeviceRef;
    private readonly SortedList<int, byte[]> firmwareBlocks = new SortedList<int, byte[]>();
    private readonly OpenFileDialog openFileDialogFirmware = new OpenFileDialog { DefaultExt = "hex", Filter = "Intel hex-files|*.hex|Все файлы|*.*" };
    private readonly ListBox listBoxCurrentState = new ListBox { Dock = DockStyle.Fill, ScrollAlwaysVisible = true };
    private readonly ProgressBar progressBarFlushingProgress = new ProgressBar { Dock = DockStyle.Bottom };
    private readonly FlowLayoutPanel panelButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
    private readonly Button buttonSelectFirmwareFile = new Button { Text = "Загрузить файл", AutoSize = true };
    private readonly Button buttonFlushDevice = new Button { Text = "Прошить", AutoSize = true, Enabled = false };
    private event FWUniReflasherProgressChangedDlg ProgressChanged;

    public FormUniFWReflash(ModBusMasterDevice masterDeviceRef)
    {
      this.masterDeviceRef = masterDeviceRef;
      Text = "Запись прошивки";
      ClientSize = new System.Drawing.Size(400, 390);
      panelButtons.Controls.AddRange(new Control[] { buttonSelectFirmwareFile, buttonFlushDevice });
      Controls.AddRange(new Control[] { listBoxCurrentState, progressBarFlushingProgress, panelButtons });
      buttonSelectFirmwareFile.Click += buttonSelectFirmwareFile_Click;
      // Verification runs only if every block was written without error.
      buttonFlushDevice.Click += (s, e) => { if (ProcessBlocks(true)) ProcessBlocks(false); };
      ProgressChanged += (s, progress, info) =>
      {
        progressBarFlushingProgress.Value = progress;
        listBoxCurrentState.Items.Add(info);
        listBoxCurrentState.SelectedIndex = listBoxCurrentState.Items.Count - 1;
        Update();
      };
    }

    private void buttonSelectFirmwareFile_Click(object sender, EventArgs e)
    {
      if (openFileDialogFirmware.ShowDialog() != DialogResult.OK)
        return;
      firmwareBlocks.Clear();
      listBoxCurrentState.Items.Clear();
      try
      {
        int baseLinearAddress = 0, lineNum = 0, byteCount = 0;
        HexTypeRec recType = HexTypeRec.NoneRec;
        using (StreamReader firmwareFile = new StreamReader(openFileDialogFirmware.OpenFile(), Encoding.Default))
          while (recType != HexTypeRec.EndFileRec && !firmwareFile.EndOfStream)
          {
            int offset;
            byte[] byteData;
            recType = ParseSingleStringLine(++lineNum, firmwareFile.ReadLine(), out offset, out byteData);
            if (recType == HexTypeRec.ULBA)
              baseLinearAddress = (byteData[0] << 8 | byteData[1]) << 16;
            else if (recType == HexTypeRec.USBA)
              baseLinearAddress = (byteData[0] << 8 | byteData[1]) << 4;
            else if (recType == HexTypeRec.DataRec)
              for (int i = 0; i < byteData.Length; ++i, ++byteCount)
              {
                int address = baseLinearAddress + offset + i;
                byte[] block;
                // The block key is the address rounded down to a multiple of 128. For example,
                // 0x1234 goes to block 0x1200 at index 0x34. A new block starts as all 0xFF, so
                // bytes missing from the file are sent as 0xFF.
                if (!firmwareBlocks.TryGetValue(address - address % BlockSize, out block))
                  firmwareBlocks.Add(address - address % BlockSize, block = Enumerable.Repeat((byte)0xFF, BlockSize).ToArray());
                block[address % BlockSize] = byteData[i];
              }
          }
        // The loop also ends at end of stream. A file without the end record is rejected, and the
        // catch clears every block collected so far.
        if (recType != HexTypeRec.EndFileRec)
          throw new Exception("Маркер конца файла не обнаружен");
        listBoxCurrentState.Items.Add(String.Format("Прошивка загружена ({0} байт, {1} блоков)", byteCount, firmwareBlocks.Count));
      }
      catch (Exception F)
      {
        // Clearing here keeps a partly parsed file from being flashed, because the button is
        // enabled only when blocks remain.
        firmwareBlocks.Clear();
        listBoxCurrentState.Items.Add("Ошибка загрузки файла: " + F.Message);
      }
      buttonFlushDevice.Enabled = firmwareBlocks.Count > 0;
    }

    // Строка :LLAAAATT[данные]CC; строки короче 11 символов или без ':' пропускаются (NoneRec)
    private static HexTypeRec ParseSingleStringLine(int lineNumber, string lineForParsing, out int offset, out byte[] byteData)
    {
      byte[] rec = null;
      offset = 0;
      byteData = null;
      if (lineForParsing.Length < 11 || lineForParsing[0] != ':')
        return HexTypeRec.NoneRec;
      // A valid line is ':' followed by hex pairs, so its length is odd. An even length or a bad
      // hex digit leaves rec null, and the line is reported as a count mismatch.
      if (lineForParsing.Length % 2 == 1)
        try { rec = Enumerable.Range(0, lineForParsing.Length / 2).Select(i => Convert.ToByte(lineForParsing.Substring(1 + 2 * i, 2), 16)).ToArray(); }
        catch (FormatException) { }
      // rec[0] is the data length. The full record adds 5 bytes: the count, two address bytes, the
      // type and the checksum.
      if (rec == null || rec[0] + 5 != rec.Length)
        throw new Exception(String.Format("В строке {0} несовпадает количество данных", lineNumber));
      // All bytes, the checksum included, must sum to 0 modulo 256.
      if (rec.Sum(b => b) % 256 != 0)
        throw new Exception(String.Format("В строке {0} несовпадает контрольная сумма", lineNumber));
      offset = rec[1] << 8 | rec[2];
      // Data starts after the 4 header bytes and stops before the checksum.
      byteData = rec.Skip(4).Take(rec[0]).ToArray();
      switch (rec[3])
      {
        case 0x00: return HexTypeRec.DataRec;
        case 0x01: return HexTypeRec.EndFileRec;
        case 0x02: return HexTypeRec.USBA;
        case 0x04: return HexTypeRec.ULBA;
      }
      throw new Exception(String.Format("В строке {0} указан неизвестный тип записи ({1:X2})", lineNumber, rec[3]));
    }

    // Запись (write) или проверка всех блоков по порядку; false - на первом неудачном блоке
    private bool ProcessBlocks(bool write)
    {
      ModBusError mbex = ModBusError.None;
      int n = 0;
      foreach (KeyValuePair<int, byte[]> block in firmwareBlocks)
      {
        bool ok = write ? masterDeviceRef.WriteFileRecord_4K(0, 0, (uint)block.Key, block.Value, 0, BlockSize, ref mbex)
                        : masterDeviceRef.CheckFileRecordSingleRequest_4K(0, 0, (uint)block.Key, block.Value, 0, BlockSize, ref mbex);
        // Progress is the percentage of blocks done. For example, the 3rd of 12 blocks gives 25. A
        // failure resets the bar to 0 and logs the ModBus error returned through mbex.
        ProgressChanged(this, ok ? ++n * 100 / firmwareBlocks.Count : 0, String.Format(ok ? "Блок {0:X8} {1}" : "Блок {0:X8} не {1}: {2}",
          block.Key, write ? "записан" : "прошел проверку", mbex));
        if (!ok)
          return false;
      }
      ProgressChanged(this, 100, write ? "Прошивка записана" : "Прошивка проверена");
      return true;
    }
  }
}
