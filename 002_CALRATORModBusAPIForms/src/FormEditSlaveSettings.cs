/*
 * A dialog for creating, copying or editing one Modbus slave device: it edits the unit address,
 * name, transaction time, response wait, retry count and a table of variables. The source device
 * and the list of addresses already taken are supplied by the parameterised constructor or by
 * LoadSlaveSettings, and are only applied when Load runs LoadSlaveSettingsInternal. Variables live
 * twice, in modBusVariables and in the grid rows, and each handler keeps the two in the same order
 * so a row index is also a list index. Accepting rebuilds a new device from the controls into
 * SlaveDevice, which stays null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALRATOR.ModBusAPI.Forms.Properties;

namespace CALRATOR.ModBusAPI.Forms
{
    public partial class FormEditSlaveSettings : Form
    {
        /// <summary>
        /// Addresses the user may not pick; rebuilt on every load from srcSlaveDevicesID.
        /// </summary>
        List<int> UsedSlaveDevicesID = new List<int>();
        /// <summary>
        /// Working copy of the variables, index-aligned with dataGridViewVariables rows.
        /// </summary>
        List<ModBusVariable> modBusVariables = new List<ModBusVariable>();
        /// <summary>
        /// One child dialog reused for adding and editing variables; it is disposed on closing and
        /// recreated on the next load.
        /// </summary>
        FormEditVariableProperties newVariableForm = new FormEditVariableProperties();

        public FormEditSlaveSettings()
        {
            InitializeComponent();
        }

        private ModBusSlaveDevice SlaveDeviceSettings
        {
            get
            {
                // The spin boxes hold seconds, the device takes milliseconds: 0.20 s becomes 200
                // ms.
                var res = new ModBusSlaveDevice((byte)numericUpDownSlaveAddress.Value, textBoxSlaveDeviceName.Text,
                    (int)(numericUpDownTimeToTransaction.Value * 1000), (int)(numericUpDownFirstByteTimeOut.Value * 1000), (int)numericUpDownRetryes.Value);
                for (int i = 0; i < modBusVariables.Count; i++)
                {
                    res.AddVariable(modBusVariables[i]);
                }
                return res;
            }
            set
            {
                textBoxSlaveDeviceName.Text = value.Name;
                // Stored values are passed with each control's Minimum and Maximum before being
                // assigned, since a NumericUpDown rejects out-of-range values.
                numericUpDownRetryes.Value = ValueChecker.CheckDecimalValue(value.MaxRetries, numericUpDownRetryes.Minimum, numericUpDownRetryes.Maximum);
                numericUpDownSlaveAddress.Value = ValueChecker.CheckDecimalValue(value.UnitID, numericUpDownSlaveAddress.Minimum, numericUpDownSlaveAddress.Maximum);
                // Milliseconds back to seconds: 200 ms becomes 0.2 s.
                numericUpDownTimeToTransaction.Value = ValueChecker.CheckDecimalValue(value.DOT / 1000M, numericUpDownTimeToTransaction.Minimum, numericUpDownTimeToTransaction.Maximum);
                numericUpDownFirstByteTimeOut.Value = ValueChecker.CheckDecimalValue(value.ResponseTimeOut/1000M , numericUpDownFirstByteTimeOut.Minimum, numericUpDownFirstByteTimeOut.Maximum);
                // Both the list and the grid are emptied before refilling so they stay the same
                // length.
                modBusVariables.Clear();
                dataGridViewVariables.Rows.Clear();
                modBusVariables.AddRange(value.GetVariablesIEnumerator());
                if (modBusVariables.Count > 0)
                {
                    // Adding all rows at once, then filling them by index, keeps row i matched to
                    // modBusVariables[i].
                    dataGridViewVariables.Rows.Add(modBusVariables.Count);
                    for (int i = 0; i < modBusVariables.Count; i++)
                    {
                        EditTableRow(i, modBusVariables[i]);
                    }
                }
                buttonDelete.Enabled = !(dataGridViewVariables.Rows.Count == 0);
            }
        }

        ModBusSlaveDevice ResultSlaveDevice;
        ModBusSlaveDevice srcSlaveDevice;
        IList<int> srcSlaveDevicesID;
        bool isForEdit;

        public FormEditSlaveSettings(ModBusSlaveDevice slaveDevice, IList<int> slaveDevicesID, bool isForEdit)
            : this()
        {
            this.srcSlaveDevice = slaveDevice;
            this.srcSlaveDevicesID = slaveDevicesID;
            this.isForEdit = isForEdit;
        }

        /// <summary>
        /// Only stores the inputs; the controls are filled when Load runs. Clearing
        /// ResultSlaveDevice means SlaveDevice reads null unless this showing is accepted.
        /// </summary>
        public void LoadSlaveSettings(ModBusSlaveDevice slaveDevice, IList<int> slaveDevicesID, bool isForEdit)
        {
            srcSlaveDevice = slaveDevice;
            this.srcSlaveDevicesID = slaveDevicesID;
            this.isForEdit = isForEdit;
            ResultSlaveDevice = null;
        }

        private void LoadSlaveSettingsInternal()
        {
            if (this.DesignMode)
            {
                MessageBox.Show("Design Mode Detect");
                return;
            }

            // The child dialog is disposed in FormClosing, so a fresh one is needed when this form
            // is loaded again.
            if (newVariableForm.IsDisposed)
                newVariableForm = new FormEditVariableProperties();

            UsedSlaveDevicesID.Clear();
            // In edit mode the device's own current address is left out, so saving without
            // changing it is not a conflict; in other modes every listed address counts as taken.
            // If edit mode has no source device, no address is blocked.
            if (srcSlaveDevicesID != null)
                for (int i = 0; i < srcSlaveDevicesID.Count; i++)
                    if (!isForEdit || (srcSlaveDevice != null && srcSlaveDevice.UnitID != srcSlaveDevicesID[i]))
                        UsedSlaveDevicesID.Add(srcSlaveDevicesID[i]);

            Text = Resources.sEditSlaveDeviceNewDevice;
            buttonAccept.Text = Resources.sAdd;
            buttonCancel.Text = Resources.sCancel;

            // With no source device a default one is shown: address 1, 200 ms transaction, 500 ms
            // wait, 1 retry.
            if (srcSlaveDevice == null)
                SlaveDeviceSettings = new ModBusSlaveDevice(1, @"Новое устройство", 200, 500, 1);
            else
            {
                SlaveDeviceSettings = srcSlaveDevice;
                if (isForEdit)
                {
                    Text = Resources.sEditSlaveDeviceSettings;
                    buttonAccept.Text = Resources.sEdit;
                }
                else
                {
                    // When copying an existing device the address is moved to the next one so it
                    // does not start on the source's address; 247, the top of the range, wraps to
                    // 1.
                    numericUpDownSlaveAddress.Value = numericUpDownSlaveAddress.Value == 247 ? 1 : numericUpDownSlaveAddress.Value + 1;
                }
            }
            groupBoxEditVariables.Text = Resources.sTableOfVariables;
            if (dataGridViewVariables.Rows.Count != 0)
            {
                groupBoxEditVariables.Text = Resources.sTableOfVariables + Resources.sTableOfVariablesWithEdit;
                buttonDelete.Enabled = true;
            }
            else
                buttonDelete.Enabled = false;
        }

        public ModBusSlaveDevice SlaveDevice
        {
            get
            {
                return ResultSlaveDevice;
            }
        }

        private void EditTableRow(int rowNumber, ModBusVariable commonVarRef)
        {
            dataGridViewVariables["ColumnVarName", rowNumber].Value = commonVarRef.Name;
            dataGridViewVariables["ColumnVarType", rowNumber].Value = commonVarRef.ShortType.ToString();
            // Shows segment and address as decimal and four hex digits: segment 3, address 10
            // gives "3:000A".
            dataGridViewVariables["ColumnVarAddress", rowNumber].Value = string.Format("{0}:{1:X4}", (int)commonVarRef.Segment, commonVarRef.MemAddress);
            dataGridViewVariables["ColumnvarDescription", rowNumber].Value = commonVarRef.Description;
        }


        private void FormEditSlaveSettings_Load(object sender, EventArgs e)
        {
            if (this.DesignMode)
            {
                textBoxSlaveDeviceName.Text = Resources.sDesignMode;
                return;
            }
            LoadSlaveSettingsInternal();
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            // The designer gives this button DialogResult.Yes; setting None here keeps the dialog
            // open so the user can pick another address.
            if (UsedSlaveDevicesID != null && UsedSlaveDevicesID.Contains((int)numericUpDownSlaveAddress.Value))
            {
                DialogResult = DialogResult.None;
                MessageBox.Show(string.Format(Resources.sSlaveDeviceIsOperate, numericUpDownSlaveAddress.Value),
                    Resources.sConflictOperateOfSlaveDevice, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                // The device is built from the controls only now, so the caller gets nothing while
                // the dialog is cancelled.
                ResultSlaveDevice = SlaveDeviceSettings;
                DialogResult = DialogResult.Yes;
                Close();
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // The new variable is offered with the current list and the index of the last item,
            // not as an edit.
            newVariableForm.LoadVariableProperties(modBusVariables, modBusVariables.Count - 1, false);
            if (newVariableForm.ShowDialog() == DialogResult.Yes)
            {
                if (newVariableForm.UserVariableSettings != null)
                {
                    modBusVariables.Add(newVariableForm.UserVariableSettings);
                    EditTableRow(dataGridViewVariables.Rows.Add(), newVariableForm.UserVariableSettings);
                }
            }
            // Exactly one row after adding means the table has just gone from empty to non-empty,
            // so the edit hint and Delete button are switched on once.
            if (dataGridViewVariables.Rows.Count == 1)
            {
                groupBoxEditVariables.Text = Resources.sTableOfVariables + Resources.sTableOfVariablesWithEdit;
                buttonDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Called when the grid would start editing a cell (F2 in this grid); the whole variable is
        /// edited in the child dialog instead.
        /// </summary>
        private void dataGridViewVariables_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            newVariableForm.LoadVariableProperties(modBusVariables, e.RowIndex, true);
            if (newVariableForm.ShowDialog() == DialogResult.Yes)
            {
                if (newVariableForm.UserVariableSettings != null)
                {
                    modBusVariables[e.RowIndex] = newVariableForm.UserVariableSettings;
                    EditTableRow(e.RowIndex, newVariableForm.UserVariableSettings);
                }
            }
            // Cancelling always stops in-cell editing, so the grid text is changed only through
            // EditTableRow.
            e.Cancel = true;
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            var selRowsCollection = dataGridViewVariables.SelectedRows;
            for (int i = 0; i < selRowsCollection.Count; i++)
            {
                // The variable is removed from the list at the row's index before the row itself,
                // while that index is still valid.
                modBusVariables.RemoveAt(selRowsCollection[i].Index);
                dataGridViewVariables.Rows.Remove(selRowsCollection[i]);
            }
            // Once the table is empty the Delete button and the edit hint are turned off.
            if (dataGridViewVariables.Rows.Count == 0)
            {
                (sender as Button).Enabled = false;
                groupBoxEditVariables.Text = Resources.sTableOfVariables;
            }
        }

        private void buttonDeleteAll_Click(object sender, EventArgs e)
        {
            dataGridViewVariables.Rows.Clear();
            modBusVariables.Clear();
            buttonDelete.Enabled = false;
            groupBoxEditVariables.Text = Resources.sTableOfVariables;
        }

        private void FormEditSlaveSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disposes the shared variable dialog; LoadSlaveSettingsInternal checks IsDisposed and
            // recreates it.
            newVariableForm.Dispose();
        }
    }
}
