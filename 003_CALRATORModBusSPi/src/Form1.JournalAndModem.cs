/*
 * Event handlers of the main window for a Modbus metering device: choosing the device type,
 * showing stored hourly or daily archive records, exporting grids to the clipboard or to text
 * files, reading and decoding the device journal, setting up a modem call and probing the serial
 * line. Most handlers work through the shared master device `mdev`, and every device request
 * requires `mdev` to be connected. The modem object `m_ATModem` is built on the same serial port
 * that `mdev` uses. Archive and event reads run on `backgroundWorker1`. Their DoWork,
 * ProgressChanged and RunWorkerCompleted handlers are chosen per device type, kept in the
 * `m_workerEventHandler_*` fields and attached just before the worker starts.
 */
using System;
using System.IO.Ports;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using CALRATOR.ModBusAPI;
using CALRATOR.ModBus.SPISC.Properties;
using SPIAPI;
using System.ServiceProcess;
using GALDELIX;
using TFG_GFG_OldProto;


namespace CALRATOR.ModBus.SPISC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Resets the slave device only when the selected index differs from the one saved in
        /// settings, so a repeated event with the same index does no work.
        /// </summary>
        private void comboBoxDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (Settings.Default.LastDevicce != comboBoxDevice.SelectedIndex)
            {
                Settings.Default.LastDevicce = comboBoxDevice.SelectedIndex;

                // The first slave (number 0) is removed by its unit id and the saved slave
                // settings are cleared, so `LoadSlaveDevice(null)` builds a fresh slave instead of
                // restoring the old device's configuration.
                CALRATOR.ModBusAPI.ModBusSlaveDevice sdev = mdev.GetSlaveDeviceReferenceByNum(0);
                if (sdev != null)
                    mdev.RemoveSlaveDeviceByID((int)sdev.UnitID);

                Settings.Default.SlaveSettingsStr = String.Empty;
                LoadSlaveDevice(null);
            }
     }
    
        /// <summary>
        /// Rebuilds the archive grid from `HoursRecordsList` whether the button was checked or
        /// unchecked. The grid is cleared first, so an empty or null list leaves it empty.
        /// </summary>
        private void radioButtonH_CheckedChanged(object sender, EventArgs e)
        {
            dataGridViewArcData.Rows.Clear();
            // The hour selector is meaningful only for hourly records, so it is visible only while
            // hourly mode is checked.
            numericUpDownHour.Visible = radioButtonH.Checked;

            if (HoursRecordsList != null && HoursRecordsList.Count > 0)
                foreach (ArcSPi_SingleRecord rec in HoursRecordsList)
                {
                    // Hourly records carry both a packed date and a packed time, so each row shows
                    // a full timestamp. Daily rows below use the date alone.
                    DateTime dt = SPIConvert.SPIUnpackDateTime(rec.DateSPi, rec.TimeSPi);
                    dataGridViewArcData.Rows.Add(dt.ToString("dd.MM.yyyy HH:mm:ss"), rec.GasVolumeNormal,
                        rec.GasVolumeWork, rec.Tavr, rec.Pavr, rec.ErrorsFlags, rec.ErrorsDuration, rec.HourOfBegin, rec.RecDuration, rec.ReservedW1);
                }
        }

        /// <summary>
        /// Same as the hourly handler, but fills the grid from `DaysRecordsList` and shows only the
        /// unpacked date.
        /// </summary>
        private void radioButtonD_CheckedChanged(object sender, EventArgs e)
        {
            dataGridViewArcData.Rows.Clear();
            if (DaysRecordsList != null && DaysRecordsList.Count > 0)
                foreach (ArcSPi_SingleRecord rec in DaysRecordsList)
                    dataGridViewArcData.Rows.Add(SPIConvert.SPIUnpackDate(rec.DateSPi).ToShortDateString(), rec.GasVolumeNormal,
                        rec.GasVolumeWork, rec.Tavr, rec.Pavr, rec.ErrorsFlags, rec.ErrorsDuration, rec.HourOfBegin, rec.RecDuration, rec.ReservedW1);
        }

        private void radioButtonReadAll_CheckedChanged(object sender, EventArgs e)
        {
            // Reading the whole archive requires both this mode to be selected and an open
            // connection.
            buttonReadArc.Enabled = radioButtonReadAll.Checked && mdev.IsConnected;
        }
    
        private void radioButtonReadRec_CheckedChanged(object sender, EventArgs e)
        {
            // The hourly and daily radio buttons follow the single-record button, so the record
            // type can be chosen only when a single-record read is possible.
            buttonGetRecord.Enabled = radioButtonReadRec.Checked && mdev.IsConnected;
            radioButtonH.Enabled = buttonGetRecord.Enabled;
            radioButtonD.Enabled = buttonGetRecord.Enabled;
        }


        /// <summary>
        /// Adjusts the shared grid context menu for the grid that opened it. Copy items are enabled
        /// only when there are rows to copy.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip menu = sender as ContextMenuStrip;
            DataGridView grid = menu.SourceControl as DataGridView;
            bool enabled = grid != null && grid.RowCount > 0;
            this.toolStripCopy.Enabled = enabled;
            this.toolStripMenuItem1.Enabled = enabled;
            // Saving to a file is offered for every non-empty grid except `dataGridView4`.
            сохранитьВФавToolStripMenuItem.Visible = enabled && !ReferenceEquals(grid, dataGridView4);
            // Pasting is offered only on `dataGridView2`, and only while the clipboard holds text.
            вставитьИзБуфераToolStripMenuItem.Visible = Clipboard.ContainsText() && ReferenceEquals(grid, dataGridView2);
        }

        /// <summary>
        /// Copies the grid that opened the context menu, including only visible columns and cells.
        /// A delimiter follows every value, so each line ends with one trailing delimiter.
        /// </summary>
        private void CopyToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            ContextMenuStrip parent = item.Owner as ContextMenuStrip;
            DataGridView dw = parent.SourceControl as DataGridView;
            string str = String.Empty;
            char delimiter = ' ';

            // The menu item's Tag picks the delimiter: "0" gives ';', "1" gives a tab, and any
            // other tag keeps the space.
            switch (item.Tag.ToString())
            {
                case "0": delimiter = ';'; break;
                case "1": delimiter = '\t'; break;
            }

            foreach (DataGridViewColumn col in dw.Columns)
                if (col.Visible)
                {
                    str += col.HeaderText + delimiter;
                }
            str += "\r\n";

            foreach (DataGridViewRow row in dw.Rows)
            {
                for (int i = 0; i < row.Cells.Count; i++)
                    if (row.Cells[i].Visible)
                        str += (row.Cells[i].Value != null ? row.Cells[i].Value.ToString() : "") + delimiter;
                str += "\r\n";
            }

            Clipboard.SetText(str);
        }

        /// <summary>
        /// Copies either the archive grid or the journal grid, chosen by which menu item was
        /// clicked, not by the menu's source control. Unlike the method above, hidden columns are
        /// included and separators appear only between values, with no trailing one.
        /// </summary>
        private void toolStripCopy_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem mi = sender as ToolStripMenuItem;
            if (mi == null)
                return;
            // Any sender other than `toolStripCopy` is taken to mean the journal grid.
            DataGridView dw = (ReferenceEquals(sender, this.toolStripCopy)) ? dataGridViewArcData : dataGridViewJournal;
            string colSeparator = " ";
            switch (mi.Tag.ToString())
            {
                case "0": colSeparator = ";"; break;
                case "1": colSeparator = "\t"; break;
            }
            StringWriter sw = new StringWriter();
            // `firstcol` is false until the first value has been written, so the separator goes
            // before every value except the first on each line.
            bool firstcol = false;
            foreach (DataGridViewColumn col in dw.Columns)
            {
                if (firstcol)
                    sw.Write(colSeparator);
                else
                    firstcol = true;
                sw.Write(col.HeaderText);
            }
            sw.WriteLine();
            foreach (DataGridViewRow row in dw.Rows)
            {
                firstcol = false;
                foreach (DataGridViewColumn col in dw.Columns)
                {
                    if (firstcol)
                        sw.Write(colSeparator);
                    else
                        firstcol = true;
                    // Values are written by column index, so each cell lines up with its header.
                    // Null values write nothing.
                    sw.Write(row.Cells[col.Index].Value);
                }
                sw.WriteLine();
            }
            Clipboard.SetText(sw.ToString());
        }

        /// <summary>
        /// The journal grid is saved as the journal. Any other source grid is treated as an
        /// archive, and the hourly or daily radio button decides its default file name.
        /// </summary>
        private void сохранитьВФавToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DataGridView dw; bool bArhive;
            if (!ReferenceEquals(contextMenuStrip1.SourceControl, dataGridViewJournal))
            {
                dw = contextMenuStrip1.SourceControl as DataGridView;
                bArhive = true;
            }
            else
            {
                dw = dataGridViewJournal;
                bArhive = false;
            }

            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(
                Environment.SpecialFolder.DesktopDirectory);
            // The default name is the grid kind followed by the current date in ddMMMyyyy form.
            saveFileDialog1.FileName = String.Format("{0} {1}", bArhive ?
                (radioButtonH.Checked ? "Часовой архив" : "Суточный архив") :
                "Журнал", DateTime.Now.ToString("ddMMMyyyy"));
            DialogResult result = saveFileDialog1.ShowDialog();

            if (result != DialogResult.OK)
                return;

            // The filter chosen in the dialog also chooses the column separator in
            // `SaveGridToFile`.
            SaveGridToFile(dw, saveFileDialog1.FileName, saveFileDialog1.FilterIndex);
        }

        private void buttonGFGAReportSaveToFile_Click(object sender, EventArgs e)
        {
            // The report's file name starts with the report chosen in `comboBoxReport`, followed
            // by the current date.
            saveFileDialog2.FileName = String.Format("{0} {1}", comboBoxReport.Text, DateTime.Now.ToString("ddMMMyyyy"));
            if (saveFileDialog2.ShowDialog() == DialogResult.OK)
                SaveGridToFile(dataGridViewReport, saveFileDialog2.FileName, saveFileDialog2.FilterIndex);
        }

        /// <summary>
        /// Writes all columns, hidden ones included, as a header line followed by one line per row.
        /// Filter index 1 gives ';' separated output, and any other index gives tab separated
        /// output.
        /// </summary>
        private void SaveGridToFile(DataGridView dw, string fileName, int filterIndex)
        {
            string colSeparator = (filterIndex == 1 ? ";" : "\t");

            StringWriter sw = new StringWriter();
            bool firstcol = false;
            foreach (DataGridViewColumn col in dw.Columns)
            {
                if (firstcol)
                    sw.Write(colSeparator);
                else
                    firstcol = true;
                sw.Write(col.HeaderText);
            }
            sw.WriteLine();
            foreach (DataGridViewRow row in dw.Rows)
            {
                firstcol = false;
                foreach (DataGridViewColumn col in dw.Columns)
                {
                    if (firstcol)
                        sw.Write(colSeparator);
                    else 
                        firstcol = true;
                    sw.Write(row.Cells[col.Index].Value);
                }
                sw.WriteLine();
            }
            try
            {
                // Text is written in `Encoding.Default`. Write errors are only reported in a
                // message box and are not passed on to the caller.
                File.WriteAllText(fileName, sw.ToString(), Encoding.Default);
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message, "Ошибка сохранения в файл", MessageBoxButtons.OK, MessageBoxIcon.Error); }
        }

        /// <summary>
        /// Reads journal records into `dataGridViewJournal` through a modal read form. The grid is
        /// cleared first.
        /// </summary>
        private void buttonReadJournal_Click(object sender, EventArgs e)
        {
            dataGridViewJournal.Rows.Clear();
            // The start time keeps the picker's date and hour and drops minutes and seconds. For
            // example, 14:37 becomes 14:00 on the same day.
            DateTime t0 = dateTimePickerJournal.Value.Date;
            t0 = t0.AddHours(dateTimePickerJournal.Value.Hour);
            // The message-journal radio button selects journal number 50, and otherwise 53 is
            // used.
            byte journal = (radioButtonJournalMessages.Checked ? (byte)50 : (byte)53);
            // The read form's static row callback is set before the form is created, so each
            // record it reads is decoded by `AddRowToJournalTable` below.
            FormReadSPiJournal.AddRowToJournalTable = AddRowToJournalTable;
            FormReadSPiJournal f = new FormReadSPiJournal(mdev, 0, t0, journal,
                (int)numericUpDownJournalRecords.Value, dataGridViewJournal);
            DialogResult = f.ShowDialog();
            f.Dispose();
        }

        /// <summary>
        /// Decodes one 32-bit journal word and appends it as a row. The high 16 bits select the
        /// message text, and their top two bits give the severity. The low 16 bits are shown as the
        /// code. For example, rawMsg 0x40010005 gives val 0x4001 (16385), e = 1 ("Предупреждение"),
        /// the message "Потеряны часовые записи" and code 5.
        /// </summary>
        internal static void AddRowToJournalTable(DataGridView table, DateTime recTime, uint rawMsg)
        {
            ushort val = (ushort)(rawMsg >> 16);
            ushort code = (ushort)(rawMsg & 0xFFFF);
            string msgType;
            string message;
            int e = val >> 14;
            switch (e)
            {
            case 1: msgType = "Предупреждение"; break; //0x4000 - 0x7FFF
            case 2: msgType = "Ошибка"; break; //0x8000 - 0xBFFF
            case 3: msgType = "Критическая ошибка"; break; //0xC000 - 0xFFFF
            default: msgType = "Сообщение"; break; //0x0000 - 0x3FFF
            }

            // Values not listed here produce a text holding the decimal value, so unknown entries
            // still get a row.
            switch (val)
            {
                case 53249: message = "Ошибка сохранения часовой записи в архиве"; break;
                case 53250: message = "Ошибка сохранения дневной записи в архиве"; break;
                case 53251: message = "Ошибка сохранения основных параметров"; break;
                case 53252: message = "Ошибка сохранения контрактных параметров в EEPROM"; break;
                case 53253: message = "Ошибка сохранения настроечных параметров в EEPROM"; break;
                case 53254: message = "Ошибка сохранения параметров протокола MODBUS в EEPROM"; break;
                case 53255: message = "Ошибка сохранения системных параметров в EEPROM"; break;
                case 53256: message = "Ошибка сохранения паролей в EEPROM"; break;
                case 36865: message = "Ошибка чтения основных параметров"; break;
                case 36866: message = "Ошибка чтения контрактных параметров из EEPROM"; break;
                case 36867: message = "Ошибка чтения настроечных параметров из EEPROM"; break;
                case 36868: message = "Ошибка чтения параметров протокола MODBUS из EEPROM"; break;
                case 36869: message = "Ошибка чтения системных параметров из EEPROM"; break;
                case 36870: message = "Ошибка чтения паролей из EEPROM"; break;
                case 20481: message = "Перезапуск прибора через время более 1 секунды"; break;
                case 16385: message = "Потеряны часовые записи"; break;
                case 16386: message = "Потеряны дневные записи"; break;
                case 16387: message = "Произошел спонтанный сброс устройства"; break;
                case 16388: message = "Ошибка измерения давления"; break;
                case 16389: message = "Ошибка измерения температуры"; break;
                case 16390: message = "Ошибка измерения объема газа"; break;
                case 16391: message = "Внешнее вмешательство в схему измерения"; break;
                case 16392: message = "Утечка газа"; break;
                case 16393: message = "Значение давления находится вне заданных пределов"; break;
                case 16394: message = "Значение температуры находится вне заданных пределов"; break;
                case 16395: message = "Значение объема газа находится вне заданных пределов"; break;
                case 4097: message = "Смена системного времени"; break;
                case 4098: message = "Смена системной даты"; break;
                case 4099: message = "Смена расчетного часа"; break;
                case 4100: message = "Смена веса импульса"; break;
                case 4101: message = "Смена коэффициента сжимаемости газа"; break;
                case 4102: message = "Смена контрактной температуры"; break;
                case 4103: message = "Смена контрактного давления"; break;
                case 4104: message = "Смена контрактного рабочего объема"; break;
                case 4105: message = "Смена контрактного нормализованного объема"; break;
                case 8193: message = "Открытие клапана"; break;
                case 8194: message = "Закрытие клапана"; break;
                case 8195: message = "Смена адреса MODBUS"; break;
                case 8196: message = "Смена скорости обмена MODBUS"; break;
                case 8197: message = "Питание восстановлено"; break;
                case 8198: message = "Ошибка измерения давления устранена"; break;
                case 8199: message = "Ошибка измерения температуры устранена"; break;
                case 8200: message = "Ошибка измерения объема устранена"; break;
                case 8201: message = "Внешнее воздействие снято"; break;
                case 8202: message = "Утечка газа устранена"; break;
                case 8203: message = "Измеренное значение давления в допустимом диапазоне"; break;
                case 8204: message = "Измеренное значение температуры в допустимом диапазоне"; break;
                case 8205: message = "Измеренное значение объема в допустимом диапазоне"; break;
                case 32768: message = "Пониженное напряжение питания модема"; break;
                case 16384: message = "Пониженное напряжение питания корректора"; break;
                case 1024: message = "Сброс устройства/выключение питания"; break;
                case 512: message = "Обнаружено срабатывание анализатора газа"; break;
                case 256: message = "Ошибка канала измерения объема газа"; break;
                case 128: message = "Повышенное напряжение питания"; break;
                case 64: message = "Пониженное напряжение питания"; break;
                case 32: message = "Температура устройства находится за пределами -30°С..+55°С"; break;
                case 16: message = "Температура устройства находится в пределах -30°С..-25°С либо +50°С..+55°С"; break;
                case 8: message = "Измеренное значение давления превышает либо равняется 10МПа"; break;
                case 4: message = "Температура газа находится за пределами -40°С..+60°С"; break;
                case 2: message = "Отсутствует или неисправен датчик давления"; break;
                case 1: message = "Отсутствует или неисправен датчик температуры"; break;
                default: message = "Неизвестная ошибка: код " + val.ToString(); break;
            }

            // The row number shown in the row header is one-based, so the first added row (index
            // 0) is labelled "1".
            int i = table.Rows.Add(recTime, rawMsg, msgType, code, message);
            table.Rows[i].HeaderCell.Value = (i + 1).ToString();
        }

        private void numericUpDownAddress_ValueChanged(object sender, EventArgs e)
        {
            // The chosen Modbus address becomes the unit id of the first slave device. The value
            // is cast to a byte.
            mdev.GetSlaveDeviceReferenceByNum(0).UnitID = (byte)(this.numericUpDownAddress.Value);
        }

        /// <summary>
        /// Opens the connection if needed, then either ends an active modem session or sets up a
        /// new call over the RTU serial port.
        /// </summary>
        private void buttonCall_Click(object sender, EventArgs e)
        {
            if (!mdev.IsConnected)
                mdev.Connect();
            if (m_ATModem != null)
            {
                // A confirmation is asked only while the modem is in a CSD or voice session. If
                // the user answers No, the handler goes on to set up a new modem on the same port.
                if (m_ATModem.State == StateEnum.CommCSD || m_ATModem.State == StateEnum.CommVoice)
                {
                    DialogResult res = MessageBox.Show("Идёт обмен данными по модему. Завершить сеанс связи?",
                            "Модем занят", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
    
                    if (res == DialogResult.Yes)
                    {
                        // After the disconnect dialog, the modem reference is dropped and the
                        // labels are reset. Returning here keeps a new call from starting right
                        // away.
                        FormDisconnectModem f = new FormDisconnectModem(m_ATModem);
                        f.ShowDialog();
                        f.Dispose();
                        m_ATModem = null;
                        buttonCall.Text = "Управление модемом";
                        groupBox8.Text = "Связь через модем";
                        return;
                    }
                }
            }

            // настройка модема
            if (mdev.IsConnected && mdev is ModBusMasterDeviceRTU)
            { 
                // The modem object shares the serial port owned by the RTU master, so modem
                // commands and Modbus traffic use one port.
                m_ATModem = new UniATModem((mdev as ModBusMasterDeviceRTU).SerialPortIOInstance.SerialPort);
                FormCallDevice fcd = new FormCallDevice(m_ATModem);
                if (fcd.ShowDialog() == DialogResult.OK)
                {
                    groupBox8.Text = "Связь через модем - ОК";
                    // A successful call raises the response timeout to at least 5 seconds.
                    if (numericUpDownTimeout.Value < 5.0M)
                    {
                        Settings.Default.ResponceTimeout = 5.0M;
                        numericUpDownTimeout.Value = 5.0M;
                    }
                    // The timeout handler is called directly because setting `Value` raises
                    // `ValueChanged` only when the value actually changes. This way the timeout is
                    // applied even when it was already 5 or more.
                    numericUpDownTimeout_ValueChanged(numericUpDownTimeout, EventArgs.Empty);
                }
                else
                {
                    // A cancelled or failed call drops the modem object, and later handlers treat
                    // a null modem as no modem session.
                    m_ATModem = null;
                    groupBox8.Text = "Связь по модему отсутствует";
                }
                fcd.Dispose();
            }
        }

        private void splitContainer4_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Sends a raw 3-byte request straight to the RTU serial port, bypassing the Modbus layer,
        /// and prints every byte received as hex text in `listBoxErrors`.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            if (!mdev.IsConnected || !(mdev is ModBusMasterDeviceRTU))
                return;
            SerialPort port = (mdev as ModBusMasterDeviceRTU).SerialPortIOInstance.SerialPort;
            byte[] buf = new byte[512];
            //1-й байт адрес кк
            //2-й байт; если бит 0 установлен, возвращать данные только при успешной передаче.
            //если бит 1 установлен, возвращать данные независимо от успеха передачи.
            //3-й байт код функции.
            //далее зависит от кода функции.
            buf[0] = 1; buf[1] = 1; buf[2] = 254;
            // Both buffers are cleared so that bytes left over from earlier traffic are not taken
            // as the reply.
            port.DiscardInBuffer();
            port.DiscardOutBuffer();
            port.Write(buf, 0, 3);
            // Waits in 500 ms steps until the first reply byte arrives, for at most ten steps
            // (about 5 seconds).
            int to = 10;
            do
            {
                Thread.Sleep(500);
            } while (--to > 0 && port.BytesToRead == 0);
            int idx = 0, bytes;
            // Reads only while bytes are waiting. After each chunk it sleeps one second to let the
            // rest of the reply arrive, and it stops at the first check that finds the input
            // empty.
            while (port.BytesToRead > 0) // без ответа: Read(..., 0) под Mono ждёт и падает по таймауту
            {
                bytes = port.Read(buf, idx, port.BytesToRead);
                idx += bytes;
                Thread.Sleep(1000);
            }
            // `idx` counts the bytes read, so only the received part of the buffer is printed.
            // With no reply, an empty line is added.
            listBoxErrors.AppendText(BitConverter.ToString(buf, 0, idx) + "\r\n");
            listBoxErrors.ScrollToCaret();
        }

        private void numericUpDownArcNumber_ValueChanged(object sender, EventArgs e)
        {
            // The control shows archive numbers starting at 1, while `mv_ArcNumber` starts at 0,
            // so 1 is stored as 0.
            mv_ArcNumber = (ushort)(this.numericUpDownArcNumber.Value - 1);
        }

        /// <summary>
        /// Starts a background read of the archive for the device type stored in
        /// `comboBoxDevice.Tag`. The read is refused while the worker is still busy.
        /// </summary>
        private void buttonReadArhiveGFGA_KO_Click(object sender, EventArgs e)
        {
            if (backgroundWorker1.IsBusy)
            {
                MessageBox.Show("Обработчик команд занят. Завершите выполняющиеся задачи и попробуйте снова");
                return;
            }
            // The radio buttons set the archive type passed to the worker: 0x1000 by default,
            // 0x2000 for `radioButton2` and 0x3000 for `radioButton3`.
            int arcType = 0x1000;
            if (radioButton2.Checked) arcType = 0x2000;
            else if (radioButton3.Checked) arcType = 0x3000;

            label24.ResetText();

            // Both rows and columns are removed, since the worker's handlers rebuild the grid
            // layout for the device being read.
            this.dataGridView1.Rows.Clear();
            this.dataGridView1.Columns.Clear();

            // The device type in the Tag selects the DoWork and ProgressChanged handlers. If no
            // type matches, the fields keep whatever handlers they held before.
            if (comboBoxDevice.Tag is GFG_A_03_VRG)
            {
                m_workerEventHandler_DoWork = new DoWorkEventHandler(ReadGFGA_03_Archive_DoWork);
                m_workerEventHandler_ProgressChanged = new ProgressChangedEventHandler(ReadGFGA_Archive_ProgressChanged);
            }
            else if (comboBoxDevice.Tag is GFG_A_01_VRG)  //GFG_A_01 
            {
                m_workerEventHandler_DoWork = new DoWorkEventHandler(ReadGFGA_01_Archive_DoWork);
                m_workerEventHandler_ProgressChanged = new ProgressChangedEventHandler(ReadGFGA_Archive_ProgressChanged); ;
            }
            else if (comboBoxDevice.Tag is Device_GFG_A_dP4_VRG_01) //Device_GFG_A_dP4_VRG_01
            {
                // The archive number is read again from its control here, so the dP4 read uses the
                // current value even if the change event did not run.
                mv_ArcNumber = (ushort)(this.numericUpDownArcNumber.Value - 1);
                m_workerEventHandler_DoWork = new DoWorkEventHandler(ReadGFGA_dP4_Archive_DoWork);
                m_workerEventHandler_ProgressChanged = new ProgressChangedEventHandler(ReadGFGA_dP4_Archive_ProgressChanged);
            }
            else if (comboBoxDevice.Tag is AKO_00)
            {
                m_workerEventHandler_DoWork = new DoWorkEventHandler(ReadKO_Archive_DoWork);
                m_workerEventHandler_ProgressChanged = new ProgressChangedEventHandler(ReadKO_Archive_ProgressChanged);
            }
            else if (comboBoxDevice.Tag is Device_TFG2S_VRG_01)
            {
                m_workerEventHandler_DoWork = new DoWorkEventHandler(ReadTFG2S_Archive_DoWork);
                m_workerEventHandler_ProgressChanged = new ProgressChangedEventHandler(ReadTFG2S_Archive_ProgressChanged);
            }

            // All device types share one completion handler.
            m_workerEventHandler_RunWorkerCompleted = new RunWorkerCompletedEventHandler(ReadGFGA_Archive_RunWorkerComplete);

            // The handlers are attached with `+=` at each start, so the worker runs the handlers
            // chosen in this call.
            backgroundWorker1.DoWork += m_workerEventHandler_DoWork;
            backgroundWorker1.ProgressChanged += m_workerEventHandler_ProgressChanged;
            backgroundWorker1.RunWorkerCompleted += m_workerEventHandler_RunWorkerCompleted;

            DateTime dt = dateTimePicker2.Value.Date;

            // The worker argument holds, in order: the start time (picker date plus
            // `numericUpDown4` hours), `numericUpDown1`, `numericUpDown2`, the archive type and
            // two flags set to true.
            backgroundWorker1.RunWorkerAsync(new Tuple<DateTime, int, ushort, ushort, bool, bool>(dt.AddHours((int)numericUpDown4.Value),
                (int)numericUpDown1.Value, (ushort)(this.numericUpDown2.Value), (ushort)arcType, true, true));
        }

        /// <summary>
        /// Starts a background read of the event journal. The dP4 device has its own handlers, and
        /// every other device uses the KO ones.
        /// </summary>
        private void buttonReadEvents_KO_Click(object sender, EventArgs e)
        {
            // The events grid is cleared before the busy check, so it is emptied even when the
            // read is refused.
            this.dataGridView4.Rows.Clear();
            if (backgroundWorker1.IsBusy)
            {
                MessageBox.Show("Обработчик команд занят. Завершите выполняющиеся задачи и попробуйте снова");
                return;
            }
            int eventNumberAddr = (int)this.numericUpDown8.Value;
            this.dataGridView1.Rows.Clear();
            this.dataGridView1.Columns.Clear();

            if (comboBoxDevice.Tag is Device_GFG_A_dP4_VRG_01) //Device_GFG_A_dP4_VRG_01
            {
                m_workerEventHandler_DoWork = new DoWorkEventHandler(ReadGFG_dP4_JEvents_DoWork);
                m_workerEventHandler_ProgressChanged = new ProgressChangedEventHandler(ReadGFG_dP4_JEvents_ProgressChanged);
            }
            else {
                m_workerEventHandler_DoWork = new DoWorkEventHandler(ReadKO_JEvents_DoWork);
                m_workerEventHandler_ProgressChanged = new ProgressChangedEventHandler(ReadKO_JEvents_ProgressChanged);
            }
            m_workerEventHandler_RunWorkerCompleted = new RunWorkerCompletedEventHandler(ReadGFGA_Archive_RunWorkerComplete);

            backgroundWorker1.DoWork += m_workerEventHandler_DoWork;
            backgroundWorker1.ProgressChanged += m_workerEventHandler_ProgressChanged;
            backgroundWorker1.RunWorkerCompleted += m_workerEventHandler_RunWorkerCompleted;

            uint start = (uint)this.numericUpDown6.Value;
            uint eventsCount = (uint)this.numericUpDown7.Value;

            // The worker argument holds, in order: the value of `numericUpDown8`, the first event
            // to read and the number of events.
            backgroundWorker1.RunWorkerAsync(new Tuple<int, uint, uint>(eventNumberAddr, start, eventsCount));
        }
    }
}
