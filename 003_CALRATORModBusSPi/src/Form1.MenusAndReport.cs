/*
 * Event handlers on the main form for the context menus, a two-column coefficient table, packet
 * preamble settings, journal summary info, saving and loading holding register values and register
 * maps, setting the device clock, batch writes and report building. Most handlers work on slave
 * device 0 of mdev, whose variable list is indexed in step with the rows of
 * dataGridViewWorkVariables, so a list index and a grid row index name the same register. A report
 * runs in three steps: buttonMakeReport_Click packs the report type and a start register into one
 * int, backgroundWorkerPrint_DoWork reads the slave ID and the start value off the UI thread, and
 * backgroundWorkerPrint_RunWorkerCompleted fills the labels and, for hourly or daily reports, sets
 * up the archive controls and starts the archive read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;



namespace CALRATOR.ModBus.SPISC
{
#region Класс формы приложения
public partial class Form1 : Form
{
#region Методы класса формы приложения

/// <summary>
/// Row selection items are blocked while auto update is on. Pasting needs both clipboard text and a
/// selected cell, because the paste handler starts at the first selected cell. Group writing
/// follows the groups checkbox.
/// </summary>
private void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
{
    SelectIR_ToolStripMenuItem.Enabled = !checkBoxAutoUpdate.Checked;
    снятьВыборToolStripMenuItem.Enabled = !checkBoxAutoUpdate.Checked;
    вставкаЗначенийToolStripMenuItem.Enabled = Clipboard.ContainsText() && dataGridViewWorkVariables.SelectedCells.Count > 0;
    WriteGroupToolStripMenuItem.Enabled = checkBoxUseGroups.Checked;
}

/// <summary>
/// Only the grid cells are cleared; the StringValue of each ModBusVariable behind a row is left as
/// it was.
/// </summary>
void очиститьЯчейкиToolStripMenuItem_Click(object sender, EventArgs e)
{
    int colIndex = dataGridViewWorkVariables.Columns["ColumnVarValue"].Index;
    foreach (DataGridViewRow i in dataGridViewWorkVariables.Rows)
    {
        DataGridViewCell cell = i.Cells[colIndex];
        cell.Value = null;
    }
}

void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
{
    // The 16 rows are created only on the first visit to the tab, while RowCount is still 0, so
    // values typed earlier survive later tab switches. The row headers are numbered 1 to 16.
    if (object.ReferenceEquals(tabControl1.SelectedTab, tabPage6) && dataGridView2.RowCount == 0)
    {
        dataGridView2.RowCount = 16;
        foreach (DataGridViewRow i in dataGridView2.Rows)
        {
            i.HeaderCell.Value = (i.Index + 1).ToString();    
        }
    }
}

/// <summary>
/// The coefficients are the ratios in column 2. Rows with no ratio are skipped, so coefficient n is
/// the n-th computed ratio, not the value in row n. At least 10 are needed before anything is
/// written.
/// </summary>
void button7_Click(object sender, EventArgs e)
{
    List<float> kValues = new List<float>();
    foreach (DataGridViewRow dr in dataGridView2.Rows)
    {
        if (dr.Cells[2].Value is float)
        {
            kValues.Add((float)dr.Cells[2].Value);
        }
    }

    if (kValues.Count < 10)
    {
        MessageBox.Show("Недостаточное количество коэффициентов");
        return;
    }

    ModBusError er = default(ModBusError);

    {
        IList<ModBusVariable> currList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();
        ModBusVariable baseAddr = null;
        // Finds the holding register whose address equals numericUpDown5. The coefficients are
        // then written to that entry and to the entries that follow it in list order, not to the
        // following addresses.
        foreach (ModBusVariable mbv in currList)
        {
            if (mbv.Segment == ModBusMemSegment.HoldingRegisters && mbv.MemAddress == numericUpDown5.Value)
            {
                baseAddr = mbv;
                break;
            }
        }
        if (baseAddr != null)
        {
            currList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();
            int baseIdx = currList.IndexOf(baseAddr);
            // Example: if the base entry is at list index 20 and there are 12 coefficients, the
            // list must have at least 32 entries. Otherwise nothing is written.
            if (baseIdx + kValues.Count > currList.Count)
            {
                MessageBox.Show("Недостаточное количество регистров для коэффициентов");
                return;
            }
            for (int i = 0; i < kValues.Count; i++)
            {
                // The value goes in as text in the current culture and each register is written on
                // its own. The first failed write stops the loop, so the coefficients before it
                // stay written. A false result with ModBusError.None is reported as an exchange
                // failure.
                currList[i + baseIdx].StringValue = kValues[i].ToString();
                if (!mdev.WriteVariableValue(0, i + baseIdx, ref er))
                {
                    MessageBox.Show(
                        "Коэффициент " + (i + 1) + " не записан: " + (er == ModBusError.None ? "сбой при обмене данными" : er.ToString()),
                        "Не удалось записать значение в прибор",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error
                        );
                    break;
                }
            }
        }
    }


}

void dataGridView2_CellValueChanged(object sender, DataGridViewCellEventArgs e)
{
    // Column 2 is skipped because it is the computed column. Writing it below raises this event
    // again, and this check ends that second call at once.
    if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex == 2)
    {
        return;
    }

    DataGridView dgv = sender as DataGridView;

    object x1 = dgv[0, e.RowIndex].Value;
    object x2 = dgv[1, e.RowIndex].Value;

    float f;
    // A cell can still hold text that was not turned into a float during validation, so the text
    // is parsed again in the current culture.
    if (x1 != null && !(x1 is float))
    {
        if (float.TryParse(x1.ToString(), out f))
        {
            x1 = f;
        }   
    }

    if (x2 != null && !(x2 is float))
    {
        if (float.TryParse(x2.ToString(), out f))
        {
            x2 = f;
        }
    }

    // Ratio = column 1 / column 0, for example 10 / 4 = 2.5. A zero or negative column 0 value, or
    // any non-numeric input, clears the ratio.
    if (x1 is float && x2 is float && (float)x1 > 0)
    {
        dgv[2, e.RowIndex].Value = ((float)x2 / (float)x1);
    }
    else
    {
        dgv[2, e.RowIndex].Value = null;
    }
}

/// <summary>
/// Turns valid edited text into a stored float, so the value-changed handler sees a float. Bad text
/// sets Cancel, which keeps the editor open. An empty entry is accepted.
/// </summary>
void dataGridView2_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
{
    if (e.RowIndex < 0 || e.ColumnIndex < 0 || e.ColumnIndex == 2)
    {
        return;
    }

    DataGridView dgv = sender as DataGridView;

    string val = dgv[e.ColumnIndex, e.RowIndex].EditedFormattedValue.ToString();
    if (!string.IsNullOrEmpty(val))
    {
        float f;
        if (float.TryParse(val.ToString(), out f))
        {
            dgv[e.ColumnIndex, e.RowIndex].Value = f;
        }
        else
        {
            e.Cancel = true;
        }
    }
}

void вставитьИзБуфераToolStripMenuItem_Click(object sender, EventArgs e)
{
    string clip = Clipboard.GetText();
    // RemoveEmptyEntries drops the empty pieces left between "\r" and "\n", so each text line
    // becomes one table row.
    string[] lines = clip.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

    int column = 0;
    // Lines fill rows from the top, whatever cell is selected. At most 16 lines are used, one per
    // table row.
    for (int i = 0; i < lines.Length && i < 16; i++)
    {
        string[] v = lines[i].Split(new char[] { ';' });
        // A line with no semicolon goes into the column of the first selected cell. If nothing is
        // selected, the column from the previous line, or 0, is kept.
        if (v.Length == 1 && dataGridView2.SelectedCells.Count > 0)
        {
            column = dataGridView2.SelectedCells[0].ColumnIndex;
        }

        for (int j = 0; j < v.Length && j < 2; j++)
        {
            float x;
            if (float.TryParse(v[j], out x))
            {
                // A line such as "2;5" sets column 0 to 2 and column 1 to 5. That raises the
                // value-changed handler, which puts 2.5 into column 2. A field that does not parse
                // clears its cell.
                dataGridView2[v.Length == 1 ? column : j, i].Value = x;
            }
            else
            {
                dataGridView2[v.Length == 1 ? column : j, i].Value = null;
            }   
        }
    }
}

void checkBox2_CheckedChanged(object sender, EventArgs e)
{
    if (mdev == null)
    {
        return;
    }

    numericUpDown3.Enabled = checkBox2.Checked;
    numericUpDown9.Enabled = checkBox2.Checked;

    // A null PacketPreambleS means the preamble is off. The numericUpDown3 handler tests for that
    // null, so it only updates the value while the preamble is on. The delay is set in both
    // branches.
    if (checkBox2.Checked)
    {
        mdev.PacketPreambleS = (byte)numericUpDown3.Value;
        mdev.PacketPreambleDelayMS = (byte)numericUpDown9.Value;
    }
    else
    {
        mdev.PacketPreambleS = null;
        mdev.PacketPreambleDelayMS = (byte)numericUpDown9.Value;
    }
}

void numericUpDown3_ValueChanged(object sender, EventArgs e)
{
    if (mdev == null)
    {
        return;
    }

    // Only updates the preamble value while it is on, so changing the number does not turn the
    // preamble back on.
    if (mdev.PacketPreambleS != null)
    {
        mdev.PacketPreambleS = (byte)numericUpDown3.Value;
    }
}

void numericUpDown9_ValueChanged(object sender, EventArgs e)
{
    if (mdev == null)
    {
        return;
    }

    mdev.PacketPreambleDelayMS = (byte)numericUpDown9.Value;
}

void button6_Click(object sender, EventArgs e)
{
    // The stored slave settings are cleared before loading, so nothing saved earlier is picked up
    // when LoadSlaveDevice gets null.
    Properties.Settings.Default.SlaveSettingsStr = String.Empty;
    LoadSlaveDevice(null);
}

void button9_Click(object sender, EventArgs e)
{
    // The five labels are cleared first, so values from an earlier read do not stay on screen
    // after a failed read.
    label33.ResetText();
    label35.ResetText();
    label41.ResetText();
    label37.ResetText();
    label39.ResetText();

    string errMsg;
    AKO_00.SummaryJEventsInfo readResult = AKO_00.ReadSummaryJournalInfo(mdev, out errMsg, 28672);
    // The error box appears only when there is no result and a message was returned. A null result
    // with no message leaves the labels empty without any notice.
    if (readResult == null && errMsg != null)
    {
        MessageBox.Show("Ошибка чтения данных: " + errMsg);       
    }

    if (readResult != null)
    {
        // X6 pads the address to six hex digits, so 0x1A2B is shown as 0x001A2B.
        label33.Text = "0x" + readResult.BeginAddress.ToString("X6");
        label35.Text = "0x" + readResult.EndAddress.ToString("X6");
        label41.Text = readResult.EventsQuantity.ToString();

        // DateTime.MinValue marks a missing timestamp, and in that case the label stays empty.
        if (readResult.BeginTDT > DateTime.MinValue)
        {
            label37.Text = readResult.BeginTDT.ToString();   
        }

        if (readResult.EndTDT > DateTime.MinValue)
        {
            label39.Text = readResult.EndTDT.ToString();
        }
    }
}

void button10_Click(object sender, EventArgs e)
{
    if (backgroundWorker1.IsBusy)
    {
        // CancelAsync only sets CancellationPending; the worker's DoWork handler has to check that
        // flag and stop.
        backgroundWorker1.CancelAsync();
    }  
}

void сохранитьЗначенияВФайлToolStripMenuItem_Click(object sender, EventArgs e)
{
    saveFileDialog1.Filter = "Файл CSV|*.csv|Файл с разделением табуляцией|*.txt";
    saveFileDialog1.DefaultExt = "csv";
    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
    {
        StreamWriter sw = File.CreateText(saveFileDialog1.FileName);

        int autoReadColumnIndex = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;
        int valueColumnIndex = dataGridViewWorkVariables.Columns["ColumnVarValue"].Index;

        IList<ModBusVariable> varsList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();
        foreach (DataGridViewRow dr in dataGridViewWorkVariables.Rows)
        {

            DataGridViewCheckBoxCell cell = dr.Cells[autoReadColumnIndex] as DataGridViewCheckBoxCell;
            // A row counts as checked if its checkbox is ticked in the current edit, or if its
            // stored value is "1", which is how selectGrpMenuItem_Click marks rows.
            if (cell.Value != null && ((bool)cell.EditingCellFormattedValue || cell.Value.ToString() == "1"))
            {
                ModBusVariable mbv = varsList[dr.Index];
                // Only writable holding registers are saved. The line format is four hex digits of
                // the address, a space, the value and a space, then the name, for example "1A2B
                // 12.5 Name". This is the same for both file filters.
                if (mbv.Segment == ModBusMemSegment.HoldingRegisters && !mbv.ReadOnly)
                {
                    if (mbv.ShowHex)
                    {
                        // ShowHex is switched off only while the line is written, so the value is
                        // saved in decimal form. It is then turned back on for the grid.
                        mbv.ShowHex = false;
                        sw.WriteLine("{0:X4} {1} {2}", mbv.MemAddress, mbv.StringValue, mbv.Name);
                        mbv.ShowHex = true;
                    }
                    else
                    {
                        sw.WriteLine("{0:X4} {1} {2}", mbv.MemAddress, mbv.StringValue, mbv.Name);
                    }
                }
            }
        }
        sw.Close();
    }

}

void загрузитьЗначенияИзФайлаToolStripMenuItem_Click(object sender, EventArgs e)
{
    openFileDialog1.Filter = "Файл CSV|*.csv|Файл с разделением табуляцией|*.txt";
    openFileDialog1.DefaultExt = "csv";
    if (openFileDialog1.ShowDialog() == DialogResult.OK)
    {
        int valueColumnIndex = dataGridViewWorkVariables.Columns["ColumnVarValue"].Index;
        foreach (DataGridViewRow dr in dataGridViewWorkVariables.Rows)
        {
            // The value column is cleared first, so after loading only the registers found in the
            // file show a value.
            dr.Cells[valueColumnIndex].Value = null;
        }

        IList<ModBusVariable> currVarList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();

        StreamReader sr = File.OpenText(openFileDialog1.FileName);
        while (!sr.EndOfStream)
        { 
            string l = sr.ReadLine();     
            // Lines shorter than 8 characters are skipped; with four address digits and a
            // separator, the value starts at index 5.
            if(!string.IsNullOrEmpty(l) && l.Length >= 8)
            {
                // The search starts at index 5 to step past the address and the first separator,
                // and it ends at the next space or tab. For "1A2B 12.5 Name" it finds index 9, so
                // the value is "12.5".
                int fListIdx = l.IndexOfAny(new char[]{' ', '\t'}, 5);
                if(fListIdx < 5) { fListIdx = l.Length; } // стандартный разделитель не обнаружен (100% длина результата)

                ushort addr;
                // fListIdx > 5 rejects an empty value. The first four characters are parsed as a
                // hex address with the invariant culture.
                if (fListIdx > 5 && ushort.TryParse(l.Substring(0, 4), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.NumberFormatInfo.InvariantInfo, out addr))
                {
                    // There is no break, so every holding register entry with that address gets
                    // the value. The grid row with the same index is updated to match.
                    for (int i = 0; i < currVarList.Count; i++ )
                    {
                        if(currVarList[i].Segment == ModBusMemSegment.HoldingRegisters && currVarList[i].MemAddress == addr)
                        {
                            if(currVarList[i].ShowHex) // без этого 4607 -> 4012
                            {
                                currVarList[i].ShowHex = false;
                                currVarList[i].StringValue = l.Substring(5, fListIdx - 5);
                                currVarList[i].ShowHex = true;
                            }
                            else
                            {
                                currVarList[i].StringValue = l.Substring(5, fListIdx - 5);
                            }
                            dataGridViewWorkVariables[valueColumnIndex, i].Value = currVarList[i].StringValue;
                        }
                    }
                }
            }
        }
        sr.Close();
    }
}

void button12_Click(object sender, EventArgs e)
{
    DateTime v = dateTimePicker3.Value;
    // Seven words in the order seconds, minutes, hours, 0, day, month, year - 2000. They are sent
    // in one multi-register write starting at 16729, so the device gets the time and date
    // together.
    ushort[] buff = { 
                        (ushort)v.Second, 
                        (ushort)v.Minute, 
                        (ushort)v.Hour, 
                        0,
                        (ushort)v.Day, 
                        (ushort)v.Month, 
                        (ushort)(v.Year - 2000) 
                    };

    ModBusError er = default(ModBusError);
    if (!mdev.WriteRegVariables(0, 16729, (ushort)buff.Length, buff, out er))
    {
        MessageBox.Show(
            "Запись не выполнена: " + (er == ModBusError.None ? "сбой при обмене данными" : er.ToString()),
            "Не удалось записать значение в прибор",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error
            );
    }
}

void button13_Click(object sender, EventArgs e)
{
    // The picker is set to three seconds after now, and the seven list entries starting at the
    // holding register 16729 are filled in the same order button12 writes. Nothing is sent to the
    // device here.
    DateTime v = DateTime.Now.AddSeconds(3);
    dateTimePicker3.Value = v;
    IList<ModBusVariable> varList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();

    for (int i = 0; i < varList.Count; i++ )
    {
        if (varList[i].Segment == ModBusMemSegment.HoldingRegisters && varList[i].MemAddress == 16729)
        {
            // The six list entries after the match are taken to be the other clock fields in
            // order; both StringValue and grid column 1 are set for each.
            varList[i].StringValue = v.Second.ToString();
            varList[i + 1].StringValue = v.Minute.ToString();
            varList[i + 2].StringValue = v.Hour.ToString();
            varList[i + 3].StringValue = "0";
            varList[i + 4].StringValue = v.Day.ToString();
            varList[i + 5].StringValue = v.Month.ToString();
            varList[i + 6].StringValue = (v.Year - 2000).ToString();

            dataGridViewWorkVariables[1, i].Value = v.Second;
            dataGridViewWorkVariables[1, i + 1].Value = v.Minute;
            dataGridViewWorkVariables[1, i + 2].Value = v.Hour;
            dataGridViewWorkVariables[1, i + 3].Value = 0;
            dataGridViewWorkVariables[1, i + 4].Value = v.Day;
            dataGridViewWorkVariables[1, i + 5].Value = v.Month;
            dataGridViewWorkVariables[1, i + 6].Value = (v.Year - 2000);
            break;
        }
    }
}

void записатьВсеHRToolStripMenuItem_Click(object sender, EventArgs e)
{
    // A null address list makes the dialog write every holding register. FailWriteIndex is read
    // before Dispose and compared as a register address; a negative value means no write failed.
    FormWriteVariables fwv = new FormWriteVariables(mdev, null);
    fwv.ShowDialog();
    int writeFailed = fwv.FailWriteIndex;
    fwv.Dispose();

    if (writeFailed >= 0)
    {
        IList<ModBusVariable> currList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();
        for (int i = 0; i < currList.Count; i++)
        {
            // Selects the first grid row holding the register that failed, so the user can see
            // where the write stopped.
            if (currList[i].Segment == ModBusMemSegment.HoldingRegisters && currList[i].MemAddress == writeFailed)
            {
                dataGridViewWorkVariables.Rows[i].Selected = true;
                break;
            }
        }
    }
}

void записатьОтмеченныеHRToolStripMenuItem_Click(object sender, EventArgs e)
{
    List<ushort> addrs = new List<ushort>();

    IList<ModBusVariable> currList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();
    int autoReadColumnIndex = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;
    foreach (DataGridViewRow dr in dataGridViewWorkVariables.Rows)
    {

        DataGridViewCheckBoxCell cell = dr.Cells[autoReadColumnIndex] as DataGridViewCheckBoxCell;
        // Uses the same checked-row test as the save handler, and only holding registers are
        // collected. cell.RowIndex doubles as the index into currList.
        if (cell.Value != null && ((bool)cell.EditingCellFormattedValue || cell.Value.ToString() == "1") && currList[cell.RowIndex].Segment == ModBusMemSegment.HoldingRegisters)
        {
            addrs.Add(currList[cell.RowIndex].MemAddress);
        }
    }

    FormWriteVariables fwv = new FormWriteVariables(mdev, addrs);
    fwv.ShowDialog();
    int writeFailed = fwv.FailWriteIndex;
    fwv.Dispose();

    if (writeFailed >= 0)
    {
        for (int i = 0; i < currList.Count; i++)
        {
            if (currList[i].Segment == ModBusMemSegment.HoldingRegisters && currList[i].MemAddress == writeFailed)
            {
                dataGridViewWorkVariables.Rows[i].Selected = true;
                break;
            }
        }
    }
}

void selectGrpMenuItem_Click(object sender, EventArgs e)
{
    if (dataGridViewWorkVariables.SelectedCells.Count > 0)
    {
        // Only the row of the first selected cell decides the group.
        int rowNum = dataGridViewWorkVariables.SelectedCells[0].RowIndex;
        if (rowNum >= 0)
        {
            ModBusSlaveDevice dev = mdev.GetSlaveDeviceReferenceByNum(0);
            IList<ModBusVariable> vlc = dev.GetVariablesIList();

            ModBusVariable v = vlc[rowNum];
            ModbusVariablesGroup g = mdev.GetSlaveDeviceReferenceByNum(0).GetGroupByVariableRef(v);
            if (g != null)
            {
                List<int> selRowNums = new List<int>();
                foreach (ModBusVariable vg in g.Variables)
                {
                    for (int i = 0; i < vlc.Count; i++)
                    {
                        // Group members are matched to rows by segment and address, not by
                        // reference, so every row with a matching register is marked.
                        if (vg.Segment == vlc[i].Segment && vg.MemAddress == vlc[i].MemAddress)
                        {
                            selRowNums.Add(i);
                        }
                    }
                }

                int autocolIdx = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;

                for(int i = 0; i < selRowNums.Count; i++)
                {
                    DataGridViewCheckBoxCell cell = dataGridViewWorkVariables[autocolIdx, selRowNums[i]] as DataGridViewCheckBoxCell;
                    // "1" is the stored checked value. For a selected cell, its current edit state
                    // is also set to true, because the checked test reads
                    // EditingCellFormattedValue first.
                    cell.Value = "1";

                    if(cell.Selected)
                    {
                        cell.EditingCellFormattedValue = true;
                    }
                }
            }
        }
    }
}

void сохранитьКартуРегистровToolStripMenuItem_Click(object sender, EventArgs e)
{
    saveFileDialog1.Filter = "Файл карты регистров |*.rmap";
    saveFileDialog1.DefaultExt = "rmap";

    string dataToSave = null;
    // The map is built before the dialog opens, so a failure is reported without asking for a file
    // name.
    object p = mdev.GetSlaveDeviceReferenceByNum(0);
    if (p != null)
    {
        ObjToStr.SerializeToString(p, out dataToSave);
    }

    if (string.IsNullOrEmpty(dataToSave))
    {
        MessageBox.Show("Ошибка формирования карты регистров");
        return;
    }

    if (saveFileDialog1.ShowDialog() == DialogResult.OK)
    {
        File.WriteAllText(saveFileDialog1.FileName, dataToSave);
    }  
}

void загрузитьКартуРегистровToolStripMenuItem_Click(object sender, EventArgs e)
{
    openFileDialog1.Filter = "Файл карты регистров |*.rmap";
    openFileDialog1.DefaultExt = "rmap";
    if (openFileDialog1.ShowDialog() == DialogResult.OK)
    {
        string loadedData = File.ReadAllText(openFileDialog1.FileName);
        // The as-cast gives null when the file holds some other type, and LoadSlaveDevice then
        // gets null.
        LoadSlaveDevice(ObjToStr.DeserializeFromString(loadedData) as ModBusSlaveDevice);     
    }
}

void вставкаЗначенийToolStripMenuItem_Click(object sender, EventArgs e)
{
    string clip = Clipboard.GetText();
    string[] lines = clip.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
    if(lines != null && lines.Length > 0)
    {
        ModBusSlaveDevice sd = mdev.GetSlaveDeviceReferenceByNum(0);
        IList<ModBusVariable> curList = sd.GetVariablesIList();
        // Values go in row by row from the first selected cell; the menu item is enabled only when
        // a cell is selected.
        int curr = dataGridViewWorkVariables.SelectedCells[0].RowIndex;
        for (int i = 0; i < lines.Length && curr < curList.Count; i++ )
        {
            // Only the first token of each line, up to a space, semicolon or tab, is used, so
            // "7;x" gives "7".
            int endChar = lines[i].IndexOfAny(new char[] {' ', ';', '\t' });
            if (endChar < 0) 
            { 
                endChar = lines[i].Length;
            }
            // A read-only or non-holding row uses up its line without taking the value. Line i
            // always goes to the start row + i, and the loop stops at the end of the list.
            if (curList[curr].Segment == ModBusMemSegment.HoldingRegisters && !curList[curr].ReadOnly)
            {
                curList[curr].StringValue = lines[i].Substring(0, endChar);
                dataGridViewWorkVariables[1, curr].Value = curList[curr].StringValue;
            }
            curr++;
        }
    }

}

void comboBoxReport_SelectedIndexChanged(object sender, EventArgs e)
{
    ComboBox cb = sender as ComboBox;

    dataGridViewReport.RowCount = 0;

    // Report type 0 is hourly, 1 is daily and 2 lists parameters. The date applies only to 0 and
    // 1, and the columns from index 2 onward are hidden for type 2.
    dateTimePickerReport.Enabled = (cb.SelectedIndex >= 0) & !(cb.SelectedIndex == 2);
        
    for (int i = 2; i < dataGridViewReport.ColumnCount; i++)
    {
        dataGridViewReport.Columns[i].Visible = !(cb.SelectedIndex == 2);
    }

    if (cb.SelectedIndex == 2)
    {
        ColumnReport_H.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        ColumnReport_H.Width = 250;
        ColumnReport_Vr.Width = 80;
        ColumnReport_Vr.HeaderText = "Значение";
        ColumnReport_Vr.DefaultCellStyle.Format = null;
    }
    else
    {
        ColumnReport_H.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
        ColumnReport_H.Width = 40;
        ColumnReport_Vr.Width = 60;
        ColumnReport_Vr.HeaderText = "Vp,\u00A0м³";
        ColumnReport_Vr.DefaultCellStyle.Format = "N2";
    }

    switch (cb.SelectedIndex)
    {
        case 0:
            label48.Text = "Дата";
            label50.Text = "Расчётный час";
            dateTimePickerReport.CustomFormat = "dd.MM.yyyy";
            ColumnReport_H.HeaderText = "Час";
            break;

        case 1:
            label48.Text = "Месяц";
            label50.Text = "Расчётные сутки";
            dateTimePickerReport.CustomFormat = "MMMM yyyy";
            ColumnReport_H.HeaderText = "День";
            break;

        case 2:
            ColumnReport_H.HeaderText = "Параметр";
            break;
    }

    // произвести форматирование отчёта
    if (cb.SelectedIndex == 0 || cb.SelectedIndex == 1)
    {
        // For hourly and daily reports, the three volume columns are hidden when the selected
        // device is Device_TFG2S_VRG_01.
        bool isTFG = comboBoxDevice.Tag is Device_TFG2S_VRG_01;
        ColumnReport_Vr.Visible = !isTFG;
        ColumnReport_Vr_vost.Visible = !isTFG;
        ColumnReport_Vr_sum.Visible = !isTFG;
    }
}

void buttonMakeReport_Click(object sender, EventArgs e)
{
    labelRep_Device.ResetText();
    labelRep_Serial.ResetText();
    labelRep_FWVer.ResetText();
    labelRep_MFWVer.ResetText();

    labelRep_Vr.ResetText();
    labelRep_Vvost_r.ResetText();
    labelRep_Vsum_r.ResetText();

    labelRep_Vn.ResetText();
    labelRep_Vvost_n.ResetText();
    labelRep_Vsum_n.ResetText();

    labelRep_NSTime.ResetText();

    dataGridViewReport.RowCount = 0;
    buttonPrint.Enabled = false;

    // The labels are cleared even when the worker is busy, but a new read starts only when it is
    // idle.
    if (!backgroundWorkerPrint.IsBusy)
    {
        int startRegAddr = 0;
        // No selection counts as report type 0. For types 0 and 1, the start register depends on
        // the device type, the daily one being the next address after the hourly one. Otherwise it
        // stays 0.
        int rcode = comboBoxReport.SelectedIndex < 0 ? 0 : comboBoxReport.SelectedIndex;
        if (rcode <= 1)
        {
            if (comboBoxDevice.Tag is Device_GFG_A_dP4_VRG_01)
            {
                startRegAddr = rcode == 0 ? 16425 : 16426;
            }

            if (comboBoxDevice.Tag is GFG_A_01_VRG)
            {
                startRegAddr = rcode == 0 ? 16424 : 16425;
            }

            if (comboBoxDevice.Tag is Device_TFG2S_VRG_01)
            {
                startRegAddr = rcode == 0 ? 16384 : 16385;
            }
        }

        // Both values travel in one int, with the type in the upper 16 bits and the address in the
        // lower 16: type 1 and 16425 give 65536 + 16425 = 81961.
        backgroundWorkerPrint.RunWorkerAsync((rcode << 16) | (startRegAddr & 0xFFFF));
    }
}

void backgroundWorkerPrint_DoWork(object sender, DoWorkEventArgs e)
{
    // Unpacks the argument: 81961 & 0xFFFF = 16425 and 81961 >> 16 = 1. This handler touches no
    // controls; all UI work waits for RunWorkerCompleted.
    int rct = (int)e.Argument;
    ushort startRegAddr = (ushort)(rct & 0xFFFF);
    rct = (rct >> 16) & 0xFFFF;

    byte[] slIdData = null;
    ModBusError err = ModBusError.None;
    if (mdev.ReportSlaveID(0, ref slIdData, ref err))
    {
        ModbusCmdx11_Parser mod = new ModbusCmdx11_Parser();
        // Parsing starts at offset 1, so the first byte of the slave ID reply is left out.
        mod.LoadAndParseData(slIdData, 1, slIdData.Length - 1);

        ushort dstDate = 0;
        ushort[] outBuff = new ushort[10];
        ModBusError outErr = default(ModBusError);

        if (rct == 0 && mdev.ReadRegVariables(0, false, startRegAddr, 1, out outErr, outBuff) && outErr == ModBusError.None)
        {
            // An hour outside 0..23 becomes 0. If the read fails, dstDate also stays 0.
            dstDate = (ushort)(outBuff[0] < 0 || outBuff[0] >= 24 ? 0 : outBuff[0]);
        }

        if (rct == 1 && mdev.ReadRegVariables(0, false, startRegAddr, 1, out outErr, outBuff) && outErr == ModBusError.None)
        {
            // A day outside 1..31 becomes 1.
            dstDate = (ushort)(outBuff[0] <= 0 || outBuff[0] > 31 ? 1 : outBuff[0]);
        }

        // A tuple means success. A string carries the error message for the completed handler.
        e.Result = new Tuple<ModbusCmdx11_Parser, ushort, int>(mod, dstDate, rct);
    }
    else
    {
        e.Result = "Не удалось прочитать информацию от прибора: " + err.ToString();
    }
}

void backgroundWorkerPrint_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
{
    // A worker exception or a string result both end up in the error box.
    Tuple<ModbusCmdx11_Parser, ushort, int> rep = e.Error == null ? e.Result as Tuple<ModbusCmdx11_Parser, ushort, int> : null;
    if (rep == null)
    {
        MessageBox.Show(e.Error != null ? e.Error.Message : e.Result as string, "Ошибка при чтении данных", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return;
    }
    m_mb11Parser = rep.Item1;
    labelRep_Device.Text = rep.Item1.DeviceIdentificator;
    labelRep_Serial.Text = rep.Item1.SerialNumber;
    labelRep_FWVer.Text = rep.Item1.FirmwareVer;
    labelRep_MFWVer.Text = rep.Item1.FirmwareVerM;
    labelRep_Nach.Text = rep.Item2.ToString();
    // Type 2 ends after the device labels; the archive settings below only apply to types 0 and 1.
    if (rep.Item3 > 1)
        return;
    // архив за период отчёта: часовой за сутки с расчётного часа или суточный за месяц
    DateTime dt = dateTimePickerReport.Value.Date;
    // Daily reports start on the first of the picked month, so for day 17, AddDays(1 - 17) goes
    // back 16 days. Hourly reports start on the picked date at the hour read from the device.
    dateTimePicker2.Value = rep.Item3 == 0 ? dt : dt.AddDays(1 - dt.Day);
    numericUpDown4.Value = rep.Item3 == 0 ? rep.Item2 : 0;
    // 24 hourly records, or one daily record for each day of the picked month.
    numericUpDown1.Value = rep.Item3 == 0 ? 24 : DateTime.DaysInMonth(dt.Year, dt.Month);
    radioButton1.Checked = rep.Item3 == 0;
    radioButton2.Checked = rep.Item3 == 1;
    m_ReportId = rep.Item3;
    // Starts the archive read with the controls set above, passing buttonMakeReport as the sender.
    buttonReadArhiveGFGA_KO_Click(buttonMakeReport, EventArgs.Empty);
}
#endregion 

}  // class Form1
#endregion

} // namespace CALRATOR.ModBus.SPISC
