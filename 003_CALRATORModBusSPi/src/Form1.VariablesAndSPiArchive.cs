/*
 * Handles the Form1 events that talk to slave device 0 through mdev. They read and write single
 * variables or whole register groups from the work-variables grid, read SPi and TFG archives into
 * dataGridViewArcData, write a gas mixture, open the firmware and identification dialogs, and save
 * settings on close. buttonReadArc_Click fills DaysRecordsList and HoursRecordsList, which
 * ReadSPi_Ex_Archives later searches by date without touching the device. Printing runs in steps:
 * buttonMakeReportSPi_Click stores a page handler, buttonPrint_Click resets m_PrintRow and prints,
 * and PrintReportPage advances m_PrintRow page by page. The selected index of comboBoxDevice
 * decides which archive layout and reader the other handlers use.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;
using SPISC.ArchData;
using SPIAPI;
using GasMixtureTFG = SPUDBClient.GasMixtureTFG;
using GasMixtureEditForm = SPUDBClient.GasMixtureEditForm;
using CALRATOR.ModBus.SPISC.Properties;

#endregion

namespace CALRATOR.ModBus.SPISC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reads on demand when the action button of a row is clicked. With groups enabled and the
        /// row's variable in a group, the whole group is read in at most two block requests and the
        /// method returns. Otherwise, or when the variable has no group, only that row's variable
        /// is read. A click on the auto-read check box column is committed at once.
        /// </summary>
        private void dataGridViewWorkVariables_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            ModBusError groupResult = ModBusError.None, lastResult = ModBusError.None;

            // Clicks on the column header row or the row headers carry a negative index, so the
            // method stops before indexing Columns.
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
                return;

            DataGridView dgv = sender as DataGridView;

            if (dgv.Columns[e.ColumnIndex].Name == "ColumnActionButtons")
            {
                if (mdev.IsConnected)
                {
                    mdev.DoWork = true;
                    int rowIndex = e.RowIndex;

                    if (checkBoxUseGroups.Checked)
                    {
                        ModBusSlaveDevice modBusSlaveDevice = mdev.GetSlaveDeviceReferenceByNum(0);
                        ModBusVariable mbVar = modBusSlaveDevice.GetVariableReference(rowIndex);
                        ModbusVariablesGroup mbGroup = modBusSlaveDevice.GetGroupByVariableRef(mbVar);
                        if (mbGroup != null)
                        {
                            // Group members are matched to grid rows by Segment and MemAddress
                            // against the device variable list, so each member's row index is its
                            // position in that list. A member that matches several entries adds
                            // each of them.
                            IList<ModBusVariable> mbVarIList = modBusSlaveDevice.GetVariablesIList();
                            List<int> groupMemberSeqNumbers = new List<int>();
                            foreach (ModBusVariable vGroup in mbGroup.Variables)
                            {
                                for (int i = 0; i < mbVarIList.Count; i++)
                                {
                                    if (vGroup.Segment == mbVarIList[i].Segment &&
                                        vGroup.MemAddress == mbVarIList[i].MemAddress)
                                        groupMemberSeqNumbers.Add(i);
                                }
                            }

                            // Blanks every member's value cell and resets its colour to the name
                            // cell's colour. Invalidate followed by Update repaints the grid
                            // synchronously, so the cleared cells show before the blocking reads
                            // below.
                            for (int i = 0; i < groupMemberSeqNumbers.Count; i++)
                            {
                                dgv[ColumnVarValue.Index, groupMemberSeqNumbers[i]].Value = null;
                                dgv[ColumnVarValue.Index, groupMemberSeqNumbers[i]].Style.BackColor =
                                    dgv["ColumnVarName", groupMemberSeqNumbers[i]].Style.BackColor;
                            }

                            dgv.Invalidate();
                            dgv.Update();

                            // The buffer holds 125 registers and each register takes two bytes,
                            // hence 250 bytes; the block counts read here must stay within that.
                            ushort[] intArray = new ushort[125];
                            byte[] bytesArray = new byte[250];
                            // Item1 and Item2 are passed to both the read and LoadRegisters. Item2
                            // is the register count that bounds the byte copy, and a zero count
                            // skips this block.
                            Tuple<ushort, ushort> tupleData = mbGroup.GetHRegistersInfo();

                            if (tupleData.Item2 > 0)
                            {
                                if (mdev.ReadRegVariables(0, false, tupleData.Item1, tupleData.Item2, out groupResult,
                                    intArray))
                                {
                                    if (groupResult == ModBusError.None)
                                    {
                                        // Each 16-bit register is split high byte first, so 0x1234
                                        // becomes the bytes 0x12 and 0x34 at positions 2*i and
                                        // 2*i+1.
                                        for (int i = 0; i < tupleData.Item2; i++)
                                        {
                                            bytesArray[2*i] = (byte) (intArray[i] >> 8);
                                            bytesArray[2*i + 1] = (byte) (intArray[i] & 0xff);
                                        }
                                        mbGroup.LoadRegisters(bytesArray, tupleData.Item1, tupleData.Item2, false);
                                    }
                                    else
                                    {
                                        // An error reported by the device is stored on the group
                                        // instead of loading data. A false return from the read
                                        // itself is recorded as ConnectionTimedOut.
                                        mbGroup.LastError = groupResult;
                                    }
                                }
                                else
                                {
                                    mbGroup.LastError = ModBusError.ConnectionTimedOut;
                                }
                                // Called after both success and failure. It passes the group as
                                // the user state of a ProgressChangedEventArgs with 0 percent; no
                                // group cell is filled in this method.
                                Autoread_ProgressChanged(null, new ProgressChangedEventArgs(0, mbGroup));
                            }

                            // The same sequence for the Ir block, with the read flag and the
                            // LoadRegisters flag set to true.
                            tupleData = mbGroup.GetIrRegistersInfo();
                            if (tupleData.Item2 > 0)
                            {
                                if (mdev.ReadRegVariables(0, true, tupleData.Item1, tupleData.Item2, out groupResult,
                                    intArray))
                                {
                                    if (groupResult == ModBusError.None)
                                    {
                                        for (int i = 0; i < tupleData.Item2; i++)
                                        {
                                            bytesArray[2*i] = (byte) (intArray[i] >> 8);
                                            bytesArray[2*i + 1] = (byte) (intArray[i] & 0xff);
                                        }
                                        mbGroup.LoadRegisters(bytesArray, tupleData.Item1, tupleData.Item2, true);
                                    }
                                    else
                                    {
                                        mbGroup.LastError = groupResult;
                                    }
                                }
                                else
                                {
                                    mbGroup.LastError = ModBusError.ConnectionTimedOut;
                                }
                                Autoread_ProgressChanged(null, new ProgressChangedEventArgs(0, mbGroup));
                            }
                            // The group path never falls through to the single-variable read
                            // below.
                            return;
                        }
                    }

                    // Single-variable read: the cell is cleared and repainted first, then filled
                    // with the variable's StringValue on success.
                    dataGridViewWorkVariables.Rows[e.RowIndex].Cells["ColumnVarValue"].Style.BackColor =
                        dataGridViewWorkVariables.Rows[e.RowIndex].Cells["ColumnVarName"].Style.BackColor;

                    dgv[ColumnVarValue.Index, e.RowIndex].Value = null;
                    dgv.Invalidate();
                    dgv.Update();
                    if (mdev.ReadVariableValue(0, rowIndex, ref lastResult))
                    {
                        ModBusVariable commonVariable = mdev.GetSlaveDeviceReferenceByNum(0).GetVariableReference(rowIndex);
                        dgv.Rows[rowIndex].Cells["ColumnVarValue"].Value = commonVariable.StringValue;
                    }
                    else
                    {
                        // None, ConnectionTimedOut and InvalidCRCOrChecksum all count as no
                        // response and show the no-response text. Any other error shows the enum
                        // name.
                        switch (lastResult)
                        {
                            case ModBusError.None:
                            case ModBusError.ConnectionTimedOut:
                            case ModBusError.InvalidCRCOrChecksum:
                                dgv.Rows[e.RowIndex].Cells["ColumnVarValue"].Value = "НЕТ ОТВЕТА";
                                break;
                            default:
                                dgv.Rows[e.RowIndex].Cells["ColumnVarValue"].Value = lastResult.ToString();
                                break;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Подключите устройство и повторите попытку", "Устройство не подключено",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Commits the check box edit immediately, so its value changes without the cell having
            // to lose focus.
            if (dgv.Columns[e.ColumnIndex].Name == "ColumnAutoRead")
                dgv.EndEdit(DataGridViewDataErrorContexts.Commit);
        }

        /// <summary>
        /// Turns the start of a cell edit into a dialog instead of in-place editing. A name cell
        /// opens the variable properties editor when auto read is off. A value cell on a connected
        /// device opens a value editor and may write to the device. Only one branch can match a
        /// given cell, because the column names differ.
        /// </summary>
        private void dataGridViewWorkVariables_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if (!mv_autoReadIsOn && dataGridViewWorkVariables.Columns[e.ColumnIndex].Name == "ColumnVarName" &&
                e.RowIndex >= 0)
            //Редактирование переменных (сейчас возможно только при отключенном автоматическом чтении)
            {
                // In-place editing of the name is cancelled, so changes come only from the dialog.
                // The first visible row index is kept in m_selRowNumber before the dialog and
                // LoadSlaveDevice run.
                e.Cancel = true;
                m_selRowNumber = dataGridViewWorkVariables.FirstDisplayedScrollingRowIndex;

                IList<ModBusVariable> mbVarIList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();
                FormEditVariableProperties form = new FormEditVariableProperties(mbVarIList, e.RowIndex, true);
                // ReSharper disable once LocalizableElement
                form.ShowDialog();
                // Only DialogResult.Yes with non-null settings changes the variable; the device is
                // then loaded into the grid again.
                if (form.DialogResult == DialogResult.Yes)
                {
                    if (form.UserVariableSettings != null)
                    {
                        mdev.GetSlaveDeviceReferenceByNum(0).ChangeVariableSettings(e.RowIndex, form.UserVariableSettings);
                        LoadSlaveDevice(mdev.GetSlaveDeviceReferenceByNum(0));
                    }
                }
                form.Dispose();
            }

            //Изменение(запись) значений
            if (mdev.IsConnected && dataGridViewWorkVariables.Columns[e.ColumnIndex].Name == "ColumnVarValue")
            {
                ModBusVariable mbVariable = mdev.GetSlaveDeviceReferenceByNum(0).GetVariableReference(e.RowIndex);
                if (mbVariable != null)
                {
                    // Read-only variables return before any dialog opens.
                    if (mbVariable.ReadOnly)
                    {
                        MessageBox.Show("Переменная только для чтения", "Недопустимая операция",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    bool initialized = false, writeOk = false;
                    ModBusError lastResult = ModBusError.None;
                    FormEditVariableValue form = new FormEditVariableValue(mbVariable);
                    // ReSharper disable once LocalizableElement
                    form.ShowDialog();
                    // Yes writes the edited value to the device. OK only shows the variable's
                    // current StringValue in light gray without writing. Any other result leaves
                    // the cell as it was.
                    if (form.DialogResult == DialogResult.Yes)
                    {
                        initialized = true;
                        writeOk = mdev.WriteVariableValue(0, e.RowIndex, ref lastResult);
                    }
                    else if (form.DialogResult == DialogResult.OK)
                    {
                        dataGridViewWorkVariables.Rows[e.RowIndex].Cells["ColumnVarValue"].Value =
                            mdev.GetSlaveDeviceReferenceByNum(0).GetVariableReference(e.RowIndex).StringValue;
                        dataGridViewWorkVariables.Rows[e.RowIndex].Cells["ColumnVarValue"].Style.BackColor =
                            Color.LightGray;
                        initialized = false;
                    }

                    form.Dispose();

                    // After a write attempt the cell shows either the new StringValue on lime
                    // green, or the not-written text with mdev.ErrorMessage and the error code on
                    // magenta.
                    if (initialized)
                    {
                        if (writeOk)
                        {
                            dataGridViewWorkVariables.Rows[e.RowIndex].Cells["ColumnVarValue"].Value =
                                mdev.GetSlaveDeviceReferenceByNum(0).GetVariableReference(e.RowIndex).StringValue;
                        }
                        else
                        {
                            dataGridViewWorkVariables.Rows[e.RowIndex].Cells["ColumnVarValue"].Value =
                                "НЕ ЗАПИСАНО" +
                                (string.IsNullOrEmpty(mdev.ErrorMessage) ? "???" : mdev.ErrorMessage) + "???" +
                                lastResult;
                        }
                        dataGridViewWorkVariables.Rows[e.RowIndex].Cells["ColumnVarValue"].Style.BackColor =
                            writeOk ? Color.LimeGreen : Color.Magenta;
                    }

                    return;
                }
                else
                {
                    MessageBox.Show("commonVariable == null. Cancel");
                }
            }
        }

        /// <summary>
        /// Keeps the estimated pass count equal to the total pass count whenever the total changes.
        /// </summary>
        private void numericUpDownAllPasses_ValueChanged(object sender, EventArgs e)
        {
            numericUpDownEstimatedPasses.Value = numericUpDownAllPasses.Value;
        }

        /// <summary>
        /// Saves settings and shuts down the connection when the form closes. Order matters: work
        /// is stopped and background activity cancelled, with two-second pauses, before the modem
        /// is released and mdev is disconnected and set to null. Handlers that check mdev for null
        /// rely on this last step.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            mdev.DoWork = false;
            Settings.Default.LastSWVer = P_CurSWVer;
            List<int> AO_Indexes = new List<int>();
            int indexOfAutoReadColumn = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;
            // A row is remembered for auto read when its check box is being edited to checked or
            // its stored value reads "1". Rows with a null value are skipped. The row indexes are
            // serialized, and an empty string means none.
            foreach (DataGridViewRow curRow in dataGridViewWorkVariables.Rows)
            {
                DataGridViewCheckBoxCell cell = curRow.Cells[indexOfAutoReadColumn] as DataGridViewCheckBoxCell;
                if (cell.Value != null)
                {
                    if ((bool) cell.EditingCellFormattedValue || cell.Value.ToString() == "1")
                    {
                        AO_Indexes.Add(curRow.Index);
                    }
                }
            }
            if (AO_Indexes.Count > 0)
                Settings.Default.LastSelAOIndexes = ObjToStr.SerializeToString(AO_Indexes.ToArray());
            else
                Settings.Default.LastSelAOIndexes = string.Empty;

            // The handler is called directly after unchecking, with a null event argument. The
            // sleep gives the stopped activity two seconds to end.
            if (checkBoxAutoUpdate.Checked)
            {
                checkBoxAutoUpdate.Checked = false;
                checkBoxAutoUpdate_CheckedChanged(checkBoxAutoUpdate, null);
                System.Threading.Thread.Sleep(2000);
            }

            // CancelAsync only requests cancellation; the fixed two-second wait gives the worker
            // time to see the request before the connection closes.
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
                System.Threading.Thread.Sleep(2000);
            }

            if (checkBoxAutoUpdate.Checked)
            {
                checkBoxAutoUpdate.Checked = false;
                checkBoxAutoUpdate_CheckedChanged(checkBoxAutoUpdate, null);
            }
            // A modem connection is closed through its own dialog before the settings are saved.
            if (m_ATModem != null)
            {
                var formDisconnectModem = new TFG_GFG_OldProto.FormDisconnectModem(m_ATModem);
                // ReSharper disable once LocalizableElement
                formDisconnectModem.ShowDialog();
                m_ATModem = null;
                buttonCall.Text = "Связь через модем";
            }
            if (textBoxResultFile.Text.Length > 0)
                Settings.Default.LastResultFileName = textBoxResultFile.Text;
            
            Settings.Default.LastAutoUpdatewInterval = numericUpDownInterval.Value;
            Settings.Default.LastNumberOfPasses = numericUpDownAllPasses.Value;
            // The slave device is serialized into SlaveSettingsStr only when one is present.
            ModBusSlaveDevice mbsd = mdev.GetSlaveDeviceReferenceByNum(0);
            if (mbsd != null)
            {
                string sets;
                ObjToStr.SerializeToString(mbsd, out sets);
                Settings.Default.SlaveSettingsStr = sets;
            }
            Settings.Default.LastDevicce = comboBoxDevice.SelectedIndex;
            // Save persists every setting assigned above; dataExport is closed before mdev is
            // disconnected.
            Settings.Default.Save();
            if (dataExport != null)
                dataExport.Close();
            mdev.Disconnect();
            mdev = null;
        }

        /// <summary>
        /// Picks the firmware writer from the runtime type of slave device 0. Four device types use
        /// FormUniFWReflash after the timeout is copied in milliseconds, Device_SPISC uses
        /// FormWriteFirmware, and any other type only gets a message.
        /// </summary>
        private void buttonFirmwareWriter_Click(object sender, EventArgs e)
        {
            ModBusSlaveDevice mbsd = mdev.GetSlaveDeviceReferenceByNum(0);
            if ((mbsd is GFG_A_01_VRG) || (mbsd is AKO_00) || (mbsd is Device_GFG_A_dP4_VRG_01) ||
                (mbsd is Device_TFG2S_VRG_01))
            {
                // The timeout is entered in seconds, so 1.5 gives 1500 ms; the cast drops any
                // fraction of a millisecond.
                mbsd.ResponseTimeOut = (int) (numericUpDownTimeout.Value*1000);
                var form = new FormUniFWReflash(mdev);
                // ReSharper disable once LocalizableElement
                form.ShowDialog();
                form.Dispose();
            }
            else if (mbsd is Device_SPISC)
            {
                var form = new FormWriteFirmware(mdev);
                // ReSharper disable once LocalizableElement
                form.ShowDialog();
                form.Dispose();
            }
            else
            {
                MessageBox.Show("Обновление ПО для данного устройства недоступно");
            }
        }

        /// <summary>
        /// Requests the slave ID report. On success the raw bytes are parsed into SlaveReportData
        /// and shown as hex pairs such as 01-0A-FF. A false result with no error code is reported
        /// as no reply.
        /// </summary>
        private void buttonSlaveReport_Click(object sender, EventArgs e)
        {
            ModBusError lastResult = ModBusError.None;
            byte[] reportBytes = null;
            if (mdev.ReportSlaveID(0, ref reportBytes, ref lastResult))
            {
                SlaveReportData = new SolveNoModBusDeviceReportParser(reportBytes, 0);
                textBoxBytes.Text = BitConverter.ToString(reportBytes);
            }
            else
            {
                if (lastResult == ModBusError.None)
                    MessageBox.Show("Не удалость получить информацию о приборе (нет ответа)", "Сбой получения данных",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                {
                    MessageBox.Show(string.Format("Не удалость получить информацию о приборе. Причина: {0}", lastResult),
                        "Сбой получения данных",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Re-enables device selection and, when auto read is off, runs the add-variable handler
        /// with the same arguments.
        /// </summary>
        private void pictureBox3_Click(object sender, EventArgs e)
        {
            comboBoxDevice.Enabled = true;
            if (!mv_autoReadIsOn)
                buttonAddVariable_Click(sender, e);
        }

        private void checkBoxDebugMode_CheckedChanged(object sender, EventArgs e)
        {
            // mdev is null after Form1_FormClosing, and the null check keeps this handler from
            // failing then.
            if (mdev != null)
                mdev.DebugMode = checkBoxDebugMode.Checked;
        }

        private void checkBoxRecordOnOff_CheckedChanged(object sender, EventArgs e)
        {
            // recordIsOn follows the check box only while dataExport exists; otherwise the flag
            // keeps its value.
            if (dataExport != null)
            {
                CheckBox chb = sender as CheckBox;
                if (chb.Checked)
                    recordIsOn = true;
                else
                    recordIsOn = false;
            }
        }

        private void numericUpDownTimeout_ValueChanged(object sender, EventArgs e)
        {
            if (mdev != null)
            {
                // Seconds from the control become milliseconds on slave 0, so 2.25 gives 2250.
                mdev.GetSlaveDeviceReferenceByNum(0).ResponseTimeOut = (int) (numericUpDownTimeout.Value*1000);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            listBoxErrors.ResetText();
        }

        /// <summary>
        /// Disables the read and report buttons and clears the table, then dispatches by device
        /// index. Index 0 either searches the archive already held in memory or reads records from
        /// the device, index 1 reads the TFG archive, and other indexes do nothing. Hour mode
        /// passes the selected hour; day mode passes -1.
        /// </summary>
        private void buttonGetRecord_Click(object sender, EventArgs e)
        {
            Button theButton = sender as Button;
            theButton.Enabled = false;
            buttonMakeReportSPi.Enabled = false;
            buttonPrintReportSPi.Enabled = false;
            dataGridViewArcData.Rows.Clear();
            int dataHour = radioButtonH.Checked ? (int) numericUpDownHour.Value : -1;
            int numberOfRecords = (int) numericUpDownNumberOfRecords.Value;

            switch (comboBoxDevice.SelectedIndex)
            {
                case 0:
                    if (radioButtonReadAll.Checked)
                    {
                        ReadSPi_Ex_Archives();
                        // Searching memory needs no device, so the button is re-enabled here; the
                        // device readers re-enable it themselves.
                        buttonGetRecord.Enabled = true;
                    }
                    else if (radioButtonReadRec.Checked)
                    {
                        ReadSPi_Ex_SingleRec(dataHour, numberOfRecords);
                    }
                    break;
                case 1:
                    ReadTFG_S_Archives(dataHour);
                    break;
            }
        }

        /// <summary>
        /// Finds the record for the chosen date in the hour or day list loaded by
        /// buttonReadArc_Click and adds one row to the table. label16 reports how many more records
        /// share the key. With neither radio button checked, the method returns without changes.
        /// </summary>
        private void ReadSPi_Ex_Archives()
        {
            List<ArcSPi_SingleRecord> listToSearch = radioButtonH.Checked
                ? HoursRecordsList
                : (radioButtonD.Checked ? DaysRecordsList : null);
            if (listToSearch == null)
                return;
            // The date is packed into the same ushort form as DateSPi, so that a comparison record
            // can be built from it.
            ushort dateToSearch = SPIConvert.SPIPackDate(dateTimePicker1.Value);
            bool notEmpty = listToSearch != null && listToSearch.Count > 0;
            int restOfRecords = 0;
            if (notEmpty)
            {
                ArcSPi_SingleRecord fakeRecord = new ArcSPi_SingleRecord(dateToSearch);
                // BinarySearch needs the list ordered by ArcSPi_SingleRecordComparer. A negative
                // result means no record was found for that date.
                int hitIndex = listToSearch.BinarySearch(fakeRecord, new ArcSPi_SingleRecordComparer());
                if (hitIndex >= 0)
                {
                    // The hit may be any of several records with the same date, so the range is
                    // widened both ways, and stopIndex ends one past the last match. For example,
                    // with equal dates at indexes 3 to 6 and a hit at 5, start is 3 and stop is 7.
                    int startIndex = hitIndex;
                    int stopIndex = hitIndex + 1;
                    while (startIndex > 0 && listToSearch[startIndex - 1].DateSPi == dateToSearch)
                        startIndex--;
                    while (stopIndex < listToSearch.Count && listToSearch[stopIndex].DateSPi == dateToSearch)
                        stopIndex++;

                    if (radioButtonH.Checked)
                    {
                        // Within the date range, the first record whose unpacked hour equals the
                        // chosen hour is shown, and each later match adds to restOfRecords. Three
                        // records at the same hour give one row and a count of 2; no match gives
                        // no row.
                        int hourToSearch = (int) numericUpDownHour.Value, curHour, firstIndex = -1;
                        for (int i = startIndex; i != stopIndex; i++)
                        {
                            curHour = SPIConvert.SPIUnpackTime(listToSearch[i].TimeSPi).Hours;
                            if (curHour == hourToSearch)
                            {
                                if (firstIndex < 0)
                                    firstIndex = i;
                                else
                                    restOfRecords++;
                            }
                        }
                        fakeRecord = firstIndex >= 0 ? listToSearch[firstIndex] : null;
                    }
                    else
                    {
                        // Day mode shows the first record of the date and counts the rest, so
                        // start 3 and stop 7 give 3.
                        fakeRecord = listToSearch[startIndex];
                        restOfRecords = stopIndex - startIndex - 1;
                    }

                    if (fakeRecord != null)
                    {
                        DateTime dt = SPIConvert.SPIUnpackDateTime(fakeRecord.DateSPi, fakeRecord.TimeSPi);
                        string dateStr = radioButtonH.Checked ? dt.ToString("dd.MM.yyyy HH:mm:ss") : dt.ToShortDateString();
                        dataGridViewArcData.Rows.Add(
                            dateStr,
                            fakeRecord.GasVolumeNormal,
                            fakeRecord.GasVolumeWork,
                            fakeRecord.Tavr,
                            fakeRecord.Pavr,
                            fakeRecord.ErrorsFlags,
                            fakeRecord.ErrorsDuration,
                            fakeRecord.HourOfBegin,
                            fakeRecord.RecDuration,
                            fakeRecord.ReservedW1);
                    }

                    // label16 is left unchanged when exactly one record matched.
                    if (restOfRecords > 0)
                    {
                        // ReSharper disable once LocalizableElement
                        label16.Text = string.Format("Найдено {0} совпадений", restOfRecords);
                    }
                    return;
                }
                else
                {
                    label16.Text = "Данные не найдены";
                }
            }
            else
            {
                // ReSharper disable once LocalizableElement
                label16.Text = "Выбранный архив пуст";
            }
        }

        /// <summary>
        /// Reads selected archive records from the device through FormReadSPiArchieves in SpiPart
        /// mode. It passes the date picker value, the hour (negative for days) and the record
        /// count. On OK the day or hour list from the dialog is copied into the table. The read and
        /// report buttons are re-enabled after the dialog closes.
        /// </summary>
        private void ReadSPi_Ex_SingleRec(int hourData, int numberOfRecords)
        {
            if (!mdev.IsConnected)
            {
                MessageBox.Show("Откройте COM-порт и повторите попытку",
                    "Устройство недоступно", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            dataGridViewArcData.Rows.Clear();
            var paramForm = new FormReadSPiArchieves(mdev, 0, dateTimePicker1.Value,
                FormReadSPiArchieves.ReadMode.SpiPart, hourData, numberOfRecords);

            DialogResult dr = paramForm.ShowDialog();

            if (dr == DialogResult.OK)
            {
                // A negative hour selects the day list, otherwise the hour list; a null or empty
                // list leaves the table empty.
                List<ArcSPi_SingleRecord> recsList = hourData < 0 ? paramForm.DaysRecordsList : paramForm.HoursRecordsList;
                if (recsList != null && recsList.Count > 0)
                {
                    DateTime singleDataTime;
                    foreach (ArcSPi_SingleRecord singleData in recsList)
                    {
                        singleDataTime = SPIConvert.SPIUnpackDateTime(singleData.DateSPi, singleData.TimeSPi);
                        if (hourData < 0)
                            dataGridViewArcData.Rows.Add(
                                singleDataTime.ToString("dd.MM.yyyy HH:mm:ss"),
                                singleData.GasVolumeNormal,
                                singleData.GasVolumeWork,
                                singleData.Tavr,
                                singleData.Pavr,
                                singleData.ErrorsFlags,
                                singleData.ErrorsDuration,
                                singleData.HourOfBegin,
                                singleData.RecDuration,
                                singleData.ReservedW1);
                        else
                            dataGridViewArcData.Rows.Add(
                                singleDataTime.ToString("dd.MM.yyyy HH:mm:ss"),
                                singleData.GasVolumeNormal,
                                singleData.GasVolumeWork,
                                singleData.Tavr,
                                singleData.Pavr,
                                singleData.ErrorsFlags,
                                singleData.ErrorsDuration,
                                singleData.HourOfBegin,
                                singleData.RecDuration,
                                singleData.ReservedW1);
                    }
                }
            }
            else
            {
                label16.Text = "Считывание прервано";
            }
            buttonGetRecord.Enabled = true;
            buttonMakeReportSPi.Enabled = true;
            paramForm.Dispose();
        }


        /// <summary>
        /// Reads the TFG archive for the chosen date and hour in TfgConv mode, requesting one
        /// record. A single returned record fills the flow, temperature, pressure and NSTime
        /// columns and leaves the first column blank. Several records also fill Hour into the first
        /// column and NSCode. The read button is re-enabled once the dialog closes; the report
        /// button is not touched.
        /// </summary>
        private void ReadTFG_S_Archives(int hourData)
        {
            if (!mdev.IsConnected)
            {
                MessageBox.Show("Откройте COM-порт и повторите попытку",
                    "Устройство недоступно", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var paramForm = new FormReadSPiArchieves(mdev, 0, dateTimePicker1.Value,
                FormReadSPiArchieves.ReadMode.TfgConv, hourData, 1);

            DialogResult dr = paramForm.ShowDialog();

            if (dr == DialogResult.OK)
            {
                List<SingleTFGArcRecord> archData = paramForm.TFGArcRecordsList;

                if (archData != null)
                {
                    if (archData.Count == 1)
                    {
                        dataGridViewArcData.Rows.Add(
                            null,
                            archData[0].Flow,
                            null,
                            archData[0].Tempetature,
                            archData[0].Pressure,
                            null,
                            archData[0].NSTime,
                            null,
                            null,
                            null
                            );
                    }
                    else
                    {
                        for (int i = 0; i < archData.Count; i++)
                            dataGridViewArcData.Rows.Add(
                                archData[i].Hour,
                                archData[i].Flow,
                                null,
                                archData[i].Tempetature,
                                archData[i].Pressure,
                                archData[i].NSCode,
                                archData[i].NSTime,
                                null,
                                null, null);
                    }
                }
            }
            else
            {
                label16.Text = "Считывание прервано";
            }
            buttonGetRecord.Enabled = true;
            paramForm.Dispose();
        }

        /// <summary>
        /// Отчёт SPi: записи из таблицы архива, печатается кнопкой buttonPrintReportSPi
        /// </summary>
        private void buttonMakeReportSPi_Click(object sender, EventArgs e)
        {
            string title = String.Format("{0} {1}: {2}", groupBox16.Text, comboBoxDevice.Text, groupBox2.Text);
            // The handler captures the title and the table. The title is fixed at click time, so a
            // change of the group captions or of the device needs another click before printing.
            // buttonPrint_Click attaches this handler for buttonPrintReportSPi.
            m_SPiEx_PrintPageEventHandler = (s, pe) => PrintReportPage(pe, title, null, dataGridViewArcData);
            // Printing is allowed only when the table has rows.
            buttonPrintReportSPi.Enabled = dataGridViewArcData.RowCount > 0;
        }

        /// <summary>
        /// Index of the next grid row to print; 0 also marks the first page, where the title is
        /// drawn. buttonPrint_Click resets it and PrintReportPage advances it.
        /// </summary>
        int m_PrintRow;

        /// <summary>
        /// Печать отчёта (buttonPrint - ГФГ-А/КО, buttonPrintReportSPi - SPi) на выбранный принтер
        /// </summary>
        private void buttonPrint_Click(object sender, EventArgs e)
        {
            // The sender picks both the printer list and the page handler, so one method serves
            // both print buttons.
            bool bGFGA = ReferenceEquals(sender, buttonPrint);
            ComboBox prn = bGFGA ? comboBoxPrinter : comboBoxSPiPRn;
            PrintPageEventHandler handler = bGFGA ? m_GFGA_PrintPageEventHandler : m_SPiEx_PrintPageEventHandler;
            if (prn.SelectedIndex < 0)
            {
                MessageBox.Show("Выберите принтер и повторите попытку", "Ошибка печати", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_PrintRow = 0;
            // Print runs synchronously and calls the handler once per page while HasMorePages is
            // true. The handler is detached afterwards, also after an error, so handlers do not
            // pile up on printDocument1.
            printDocument1.PrintPage += handler;
            try
            {
                printDocument1.PrinterSettings.PrinterName = prn.Text;
                printDocument1.Print();
            }
            catch (Exception ex)
            { MessageBox.Show(ex.Message, "Ошибка печати", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            printDocument1.PrintPage -= handler;
        }

        /// <summary>
        /// Страница отчёта: заголовок, надписи группы сведений (на первой странице) и строки таблицы с m_PrintRow
        /// </summary>
        private void PrintReportPage(PrintPageEventArgs e, string title, Control info, DataGridView grid)
        {
            Font font = new Font("Arial", 8.25f); // шрифт окна (Microsoft Sans Serif) под Mono печатается с пропусками букв
            // w is the sum of the visible column widths, and k shrinks the column spacing to fit
            // the margins but never enlarges it. For example, columns 1000 wide and a 700 margin
            // give k = 0.7, so a column 100 wide advances 70; the text itself is not scaled.
            float x = e.MarginBounds.Left, y = e.MarginBounds.Top, h = font.GetHeight(e.Graphics) + 2, w = 0;
            foreach (DataGridViewColumn col in grid.Columns)
                w += col.Visible ? col.Width : 0;
            float k = Math.Min(1f, e.MarginBounds.Width / w);
            // The title and the labels of info are drawn only on the first page, each label at its
            // position within info.
            if (m_PrintRow == 0)
            {
                e.Graphics.DrawString(title, font, Brushes.Black, x, y);
                y += 2 * h;
                if (info != null)
                {
                    foreach (Control c in info.Controls)
                        if (c is Label)
                            e.Graphics.DrawString(c.Text, font, Brushes.Black, x + c.Left, y + c.Top);
                    y += info.Height;
                }
            }
            int first = m_PrintRow;
            // The loop starts one row before first, and that pass prints the header line, so every
            // page repeats the column headers. After each row, m_PrintRow becomes the next row
            // index; for example, printing rows 0 to 29 leaves 30. Printing stops when the next
            // line would cross the bottom margin.
            for (int r = first - 1; r < grid.RowCount && y + h < e.MarginBounds.Bottom; r++, y += h, m_PrintRow = r)
            {
                float cx = x;
                foreach (DataGridViewColumn col in grid.Columns)
                    if (col.Visible)
                    {
                        e.Graphics.DrawString(r < first ? col.HeaderText : Convert.ToString(grid[col.Index, r].FormattedValue),
                            font, Brushes.Black, cx, y);
                        cx += col.Width * k;
                    }
            }
            // Another page is requested while unprinted rows remain, and the next call starts from
            // m_PrintRow.
            e.HasMorePages = m_PrintRow < grid.RowCount;
            font.Dispose();
        }

        /// <summary>
        /// Reads the full SPi archive from the device when device index 0 is selected. It stores
        /// the day and hour lists for later searching and shows the day records, or the hour
        /// records when no day records exist. Each radio button is enabled only when its list has
        /// records, and the search button is enabled when either list has records.
        /// </summary>
        private void buttonReadArc_Click(object sender, EventArgs e)
        {
            dataGridViewArcData.Rows.Clear();

            if (comboBoxDevice.SelectedIndex != 0)
                return;

            // The old lists are dropped first, so a cancelled read leaves nothing to search.
            DaysRecordsList = null;
            HoursRecordsList = null;
            var paramForm = new FormReadSPiArchieves(mdev, 0, dateTimePicker1.Value,
                FormReadSPiArchieves.ReadMode.SpiFULL, -1, 1);

            DialogResult dr = paramForm.ShowDialog();
            bool dayRecordsAvailable = false;
            bool hourRecordsAvailable = false;

            if (dr == DialogResult.OK)
            {
                DaysRecordsList = paramForm.DaysRecordsList;
                HoursRecordsList = paramForm.HoursRecordsList;
                dayRecordsAvailable = DaysRecordsList != null && DaysRecordsList.Count > 0;
                hourRecordsAvailable = HoursRecordsList != null && HoursRecordsList.Count > 0;

                int numOfRecords = (DaysRecordsList != null ? DaysRecordsList.Count : 0) +
                                   (HoursRecordsList != null ? HoursRecordsList.Count : 0);
                // ReSharper disable once LocalizableElement
                label16.Text = dayRecordsAvailable || hourRecordsAvailable
                    ? string.Format("Считано {0} записей", numOfRecords)
                    : "Архив пуст";
                radioButtonH.Enabled = hourRecordsAvailable;
                radioButtonH.Checked = hourRecordsAvailable;
                radioButtonD.Enabled = dayRecordsAvailable;
                radioButtonD.Checked = dayRecordsAvailable;


                dataGridViewArcData.Rows.Clear();

                if (DaysRecordsList != null && DaysRecordsList.Count > 0)
                {
                    foreach (ArcSPi_SingleRecord singleData in DaysRecordsList)
                    {
                        // Nine values are added here, so the tenth column stays blank.
                        dataGridViewArcData.Rows.Add(
                            SPIConvert.SPIUnpackDate(singleData.DateSPi).ToShortDateString(),
                            singleData.GasVolumeNormal,
                            singleData.GasVolumeWork,
                            singleData.Tavr,
                            singleData.Pavr,
                            singleData.ErrorsFlags,
                            singleData.ErrorsDuration,
                            singleData.HourOfBegin,
                            singleData.RecDuration);
                    }
                }
                else if (HoursRecordsList != null && HoursRecordsList.Count > 0)
                {
                    foreach (ArcSPi_SingleRecord singleData in HoursRecordsList)
                    {
                        DateTime date = SPIConvert.SPIUnpackDate(singleData.DateSPi);
                        TimeSpan time = SPIConvert.SPIUnpackTime(singleData.TimeSPi);
                        dataGridViewArcData.Rows.Add(
                            date.Add(time).ToString("dd.MM.yy HH:mm:ss"),
                            singleData.GasVolumeNormal,
                            singleData.GasVolumeWork,
                            singleData.Tavr,
                            singleData.Pavr,
                            singleData.ErrorsFlags,
                            singleData.ErrorsDuration,
                            singleData.HourOfBegin,
                            singleData.RecDuration);
                    }
                }
            }
            else
            {
                label16.Text = "Считывание прервано";
            }
            buttonGetRecord.Enabled = dayRecordsAvailable || hourRecordsAvailable;
            paramForm.Dispose();
        }

        /// <summary>
        /// Sets up the archive table for the chosen device. Full-archive reading is allowed only
        /// for index 0, and the first nine column headers come from SPi_EX_HeaderText or
        /// TFG_S_HeaderText. An empty header hides its column, and the tenth column is not changed.
        /// Other indexes leave the headers as they are. Each header array must have at least nine
        /// entries.
        /// </summary>
        private void comboBoxDevice_SelectedIndexChanged_ArcColumns(object sender, EventArgs e)
        {
            dataGridViewArcData.Rows.Clear();
            radioButtonReadAll.Enabled = comboBoxDevice.SelectedIndex == 0;
            if (comboBoxDevice.SelectedIndex == 0)
            {
                radioButtonReadAll.Checked = true;
            }
            else
            {
                radioButtonReadRec.Checked = true;
            }
            string[] headerText = null;
            switch (comboBoxDevice.SelectedIndex)
            {
                case 0:
                    headerText = SPi_EX_HeaderText;
                    break;
                case 1:
                    headerText = TFG_S_HeaderText;
                    break;
            }
            if (headerText != null)
            {
                for (int i = 0; i < 9; i++)
                {
                    DataGridViewColumn curColumn = dataGridViewArcData.Columns[i];
                    if (string.IsNullOrEmpty(headerText[i]))
                    {
                        curColumn.Visible = false;
                    }
                    else
                    {
                        curColumn.Visible = true;
                        curColumn.HeaderText = headerText[i];
                    }
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // For a ListBox, Text is the text of the selected item, so only that item is copied.
            // With nothing selected the string is empty and the clipboard is left alone.
            string allErrors = listBoxErrors.Text;
            if (!string.IsNullOrEmpty(allErrors))
                Clipboard.SetText(allErrors);
        }

        /// <summary>
        /// Checks the connection, lets the user edit a gas mixture and writes its nine values as
        /// floats to 18 consecutive registers starting at 40. Nothing is written unless the dialog
        /// closes with OK.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            if (!mdev.IsConnected)
            {
                MessageBox.Show("Откройте COM-порт и повторите попытку",
                "Устройство недоступно", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            GasMixtureTFG gm = new GasMixtureTFG();
            var form = new GasMixtureEditForm(gm, 100d);
            DialogResult dr = form.ShowDialog();
            form.Dispose();
            if (dr == DialogResult.OK)
            {
                ushort firstAdr = 40;
                ushort[] dout = new ushort[18];
                // cb takes two floats as Float0 and Float1 and gives them back as Word0 to Word3.
                // Each float is sent as two registers in the order Word1, Word0 for Float0 and
                // Word3, Word2 for Float1. For example, Metan lands in registers 40 and 41, Etan
                // in 42 and 43, and Density_0C in 56 and 57.
                Convert8BytesBlock cb = new Convert8BytesBlock();

                cb.Float0 = (float)gm.Metan;
                cb.Float1 = (float)gm.Etan;
                dout[0] = cb.Word1;
                dout[1] = cb.Word0;
                dout[2] = cb.Word3;
                dout[3] = cb.Word2;
                cb.Float0 = (float)gm.Propan;
                cb.Float1 = (float)gm.Butan;
                dout[4] = cb.Word1;
                dout[5] = cb.Word0;
                dout[6] = cb.Word3;
                dout[7] = cb.Word2;
                cb.Float0 = (float)gm.Pentan;
                cb.Float1 = (float)gm.Nitrogen;
                dout[8] = cb.Word1;
                dout[9] = cb.Word0;
                dout[10] = cb.Word3;
                dout[11] = cb.Word2;
                cb.Float0 = (float)gm.CarbonDioxide;
                cb.Float1 = (float)gm.Oxigen;
                dout[12] = cb.Word1;
                dout[13] = cb.Word0;
                dout[14] = cb.Word3;
                dout[15] = cb.Word2;
                cb.Float0 = (float)gm.Density_0C;
                dout[16] = cb.Word1;
                dout[17] = cb.Word0;


                ModBusError mmerr = ModBusError.None;
                bool okWrite = mdev.WriteRegVariables(0, firstAdr, (ushort)dout.Length, dout, out mmerr);
                // Success needs both a true return and no device error. A false return with None
                // is reported as no reply or damaged data.
                if (okWrite && mmerr == ModBusError.None)
                {
                    MessageBox.Show("Запись данных выполнена");
                }
                else
                {
                    MessageBox.Show((mmerr == ModBusError.None ? "Нет ответа или данные повреждены" :
                        "Исключение " + mmerr), "Ошибка чтения",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
    }
}
