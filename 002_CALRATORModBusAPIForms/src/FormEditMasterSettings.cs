/*
 * A modal dialog that edits one ModBus RTU master: its serial port settings and its list of slave
 * devices, shown one per row in a grid. The constructor takes the caller's master or creates a new
 * one. Load fills the port control and the grid from that master. The add, delete and edit
 * handlers then change the master's slave list and the grid together, matching rows to devices by
 * the address column. Slave list changes go into the master as they happen, while port settings
 * are copied back only by Accept. The caller reads the result through UserMasterDeviceObject.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALRATOR.ModBusAPI.Forms.Properties;

namespace CALRATOR.ModBusAPI.Forms
{
    public class FormEditMasterSettings : Form
    {
        private IContainer components;
        private COMPortSettingsUserControl comPortSettingsUserControl;
        private Button buttonAccept;
        private Button buttonCancel;
        private Button buttonAddSlaveDevice;
        private DataGridView dataGridViewSlaveDevices;
        private Button buttonDelete;
        private GroupBox groupBoxSlaveDevices;
        private DataGridViewTextBoxColumn ColumnSlaveName;
        private DataGridViewTextBoxColumn ColumnSlaveAddress;
        private DataGridViewTextBoxColumn ColumnSlaveState;
        private DataGridViewTextBoxColumn ColumnNumberOfVariables;
        private DataGridViewTextBoxColumn ColumnTimeToTransaction;
        private DataGridViewTextBoxColumn ColumnResponseTimeOut;
        public PictureBox pictureBoxTurbo;

        /// <summary>
        /// The master being edited, set by the parameterised constructor. All handlers modify this
        /// object in place rather than a copy.
        /// </summary>
        private ModBusMasterDeviceRTU masterDeviceRefRTU;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle stateCellStyle = new DataGridViewCellStyle();
            this.buttonAccept = new Button();
            this.buttonCancel = new Button();
            this.buttonAddSlaveDevice = new Button();
            this.dataGridViewSlaveDevices = new DataGridView();
            this.ColumnSlaveName = new DataGridViewTextBoxColumn();
            this.ColumnSlaveAddress = new DataGridViewTextBoxColumn();
            this.ColumnSlaveState = new DataGridViewTextBoxColumn();
            this.ColumnNumberOfVariables = new DataGridViewTextBoxColumn();
            this.ColumnTimeToTransaction = new DataGridViewTextBoxColumn();
            this.ColumnResponseTimeOut = new DataGridViewTextBoxColumn();
            this.buttonDelete = new Button();
            this.groupBoxSlaveDevices = new GroupBox();
            this.pictureBoxTurbo = new PictureBox();
            this.comPortSettingsUserControl = new COMPortSettingsUserControl();
            ((ISupportInitialize)(this.dataGridViewSlaveDevices)).BeginInit();
            this.groupBoxSlaveDevices.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxTurbo)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonAccept
            // 
            this.buttonAccept.AccessibleRole = AccessibleRole.None;
            this.buttonAccept.DialogResult = DialogResult.Yes;
            this.buttonAccept.Enabled = false;
            this.buttonAccept.Location = new Point(431, 131);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new Size(90, 39);
            this.buttonAccept.TabIndex = 2;
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new EventHandler(this.buttonAccept_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleRole = AccessibleRole.None;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(527, 131);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 38);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            // 
            // buttonAddSlaveDevice
            // 
            this.buttonAddSlaveDevice.AccessibleRole = AccessibleRole.None;
            this.buttonAddSlaveDevice.Location = new Point(168, 132);
            this.buttonAddSlaveDevice.Name = "buttonAddSlaveDevice";
            this.buttonAddSlaveDevice.Size = new Size(90, 38);
            this.buttonAddSlaveDevice.TabIndex = 4;
            this.buttonAddSlaveDevice.Text = "Добавить устройство";
            this.buttonAddSlaveDevice.UseVisualStyleBackColor = true;
            this.buttonAddSlaveDevice.Click += new EventHandler(this.buttonAddSlaveDevice_Click);
            // 
            // dataGridViewSlaveDevices
            // 
            this.dataGridViewSlaveDevices.AccessibleRole = AccessibleRole.None;
            this.dataGridViewSlaveDevices.AllowUserToAddRows = false;
            this.dataGridViewSlaveDevices.AllowUserToDeleteRows = false;
            this.dataGridViewSlaveDevices.AllowUserToResizeColumns = false;
            this.dataGridViewSlaveDevices.AllowUserToResizeRows = false;
            this.dataGridViewSlaveDevices.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            this.dataGridViewSlaveDevices.BorderStyle = BorderStyle.Fixed3D;
            this.dataGridViewSlaveDevices.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSlaveDevices.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnSlaveName,
            this.ColumnSlaveAddress,
            this.ColumnSlaveState,
            this.ColumnNumberOfVariables,
            this.ColumnTimeToTransaction,
            this.ColumnResponseTimeOut});
            this.dataGridViewSlaveDevices.Dock = DockStyle.Fill;
            this.dataGridViewSlaveDevices.EditMode = DataGridViewEditMode.EditOnF2;
            this.dataGridViewSlaveDevices.Location = new Point(3, 16);
            this.dataGridViewSlaveDevices.MultiSelect = false;
            this.dataGridViewSlaveDevices.Name = "dataGridViewSlaveDevices";
            this.dataGridViewSlaveDevices.RowHeadersVisible = false;
            this.dataGridViewSlaveDevices.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSlaveDevices.ShowCellErrors = false;
            this.dataGridViewSlaveDevices.ShowEditingIcon = false;
            this.dataGridViewSlaveDevices.ShowRowErrors = false;
            this.dataGridViewSlaveDevices.Size = new Size(615, 211);
            this.dataGridViewSlaveDevices.TabIndex = 5;
            this.dataGridViewSlaveDevices.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridViewSlaveDevices_CellBeginEdit);
            // 
            // ColumnSlaveName
            // 
            this.ColumnSlaveName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnSlaveName.FillWeight = 90F;
            this.ColumnSlaveName.HeaderText = "Имя устройства";
            this.ColumnSlaveName.Name = "ColumnSlaveName";
            // 
            // ColumnSlaveAddress
            // 
            this.ColumnSlaveAddress.HeaderText = "Адрес";
            this.ColumnSlaveAddress.Name = "ColumnSlaveAddress";
            this.ColumnSlaveAddress.Width = 61;
            // 
            // ColumnSlaveState
            // 
            stateCellStyle.NullValue = "Неизвестно";
            this.ColumnSlaveState.DefaultCellStyle = stateCellStyle;
            this.ColumnSlaveState.HeaderText = "Состояние";
            this.ColumnSlaveState.Name = "ColumnSlaveState";
            this.ColumnSlaveState.Width = 84;
            // 
            // ColumnNumberOfVariables
            // 
            this.ColumnNumberOfVariables.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnNumberOfVariables.FillWeight = 90F;
            this.ColumnNumberOfVariables.HeaderText = "Количество переменных";
            this.ColumnNumberOfVariables.Name = "ColumnNumberOfVariables";
            this.ColumnNumberOfVariables.Width = 90;
            // 
            // ColumnTimeToTransaction
            // 
            this.ColumnTimeToTransaction.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnTimeToTransaction.HeaderText = "Длительность транзакции";
            this.ColumnTimeToTransaction.Name = "ColumnTimeToTransaction";
            // 
            // ColumnResponseTimeOut
            // 
            this.ColumnResponseTimeOut.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            this.ColumnResponseTimeOut.FillWeight = 90F;
            this.ColumnResponseTimeOut.HeaderText = "Таймаут ответа";
            this.ColumnResponseTimeOut.Name = "ColumnResponseTimeOut";
            this.ColumnResponseTimeOut.Width = 90;
            // 
            // buttonDelete
            // 
            this.buttonDelete.AccessibleRole = AccessibleRole.None;
            this.buttonDelete.Enabled = false;
            this.buttonDelete.Location = new Point(264, 131);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(90, 38);
            this.buttonDelete.TabIndex = 6;
            this.buttonDelete.Text = "Удалить устройство";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // groupBoxSlaveDevices
            // 
            this.groupBoxSlaveDevices.Controls.Add(this.dataGridViewSlaveDevices);
            this.groupBoxSlaveDevices.Dock = DockStyle.Bottom;
            this.groupBoxSlaveDevices.Location = new Point(0, 174);
            this.groupBoxSlaveDevices.Name = "groupBoxSlaveDevices";
            this.groupBoxSlaveDevices.Size = new Size(621, 230);
            this.groupBoxSlaveDevices.TabIndex = 7;
            this.groupBoxSlaveDevices.TabStop = false;
            // 
            // pictureBoxTurbo
            // 
            this.pictureBoxTurbo.AccessibleRole = AccessibleRole.None;
            this.pictureBoxTurbo.Location = new Point(168, 2);
            this.pictureBoxTurbo.Name = "pictureBoxTurbo";
            this.pictureBoxTurbo.Size = new Size(450, 123);
            this.pictureBoxTurbo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBoxTurbo.TabIndex = 8;
            this.pictureBoxTurbo.TabStop = false;
            // 
            // comPortSettingsUserControl
            // 
            this.comPortSettingsUserControl.AccessibleRole = AccessibleRole.None;
            this.comPortSettingsUserControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.comPortSettingsUserControl.AutoSize = true;
            this.comPortSettingsUserControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.comPortSettingsUserControl.Location = new Point(3, 3);
            this.comPortSettingsUserControl.Name = "comPortSettingsUserControl";
            this.comPortSettingsUserControl.Size = new Size(163, 161);
            this.comPortSettingsUserControl.TabIndex = 0;
            // 
            // FormEditMasterSettings
            // 
            this.AcceptButton = this.buttonAccept;
            this.AccessibleRole = AccessibleRole.None;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(621, 404);
            this.Controls.Add(this.comPortSettingsUserControl);
            this.Controls.Add(this.pictureBoxTurbo);
            this.Controls.Add(this.groupBoxSlaveDevices);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonAddSlaveDevice);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditMasterSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.FormEditMasterSettings_Load);
            ((ISupportInitialize)(this.dataGridViewSlaveDevices)).EndInit();
            this.groupBoxSlaveDevices.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxTurbo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FormEditMasterSettings()
        {
            InitializeComponent();
        }

        public ModBusMasterDeviceRTU UserMasterDeviceObject
        {
            get { return masterDeviceRefRTU; }
        }

        /// <summary>
        /// this() runs InitializeComponent first, so the window title set here is not overwritten
        /// by the designer code.
        /// </summary>
        public FormEditMasterSettings(ModBusMasterDevice masterDeviceRef)
            : this()
        {
            if (masterDeviceRef == null)
            {
                masterDeviceRefRTU = new ModBusMasterDeviceRTU();
                Text = "Новое устройство ModBus Master";
            }
            else
            {
                masterDeviceRefRTU = masterDeviceRef as ModBusMasterDeviceRTU;
                Text = "Изменение параметров ModBus Master";

                // The as-cast gives null for any other ModBusMasterDevice subtype, so a non-RTU
                // master is rejected here rather than failing later in Load.
                if (masterDeviceRefRTU == null)
                {
                    throw new NotImplementedException("Поддерживается только ModBusMasterDeviceRTU");
                }
            }
        }
        /// <summary>
        /// Редактирование строчки в таблице параметров подчиненных устройств
        /// </summary>
        private void EditTableRow(int rowNumber, ModBusSlaveDevice slaveDevice)
        {
            // The address cell stores UnitID as a string and is the key the other handlers parse
            // back with Convert.ToInt32 to find the device. Time values get a unit suffix, e.g.
            // DOT 100 becomes "100 мс". The state column is never written, so it shows its
            // NullValue placeholder.
            dataGridViewSlaveDevices[ColumnSlaveName.Name, rowNumber].Value = slaveDevice.Name;
            dataGridViewSlaveDevices[ColumnSlaveAddress.Name, rowNumber].Value = slaveDevice.UnitID.ToString();
            dataGridViewSlaveDevices[ColumnNumberOfVariables.Name, rowNumber].Value = slaveDevice.VariablesCount.ToString();
            dataGridViewSlaveDevices[ColumnTimeToTransaction.Name, rowNumber].Value = string.Format(@"{0} мс", slaveDevice.DOT);
            dataGridViewSlaveDevices[ColumnResponseTimeOut.Name, rowNumber].Value = string.Format(@"{0} мс", slaveDevice.ResponseTimeOut);
            buttonDelete.Enabled = dataGridViewSlaveDevices.Rows.Count > 0;
        }

        private void FormEditMasterSettings_Load(object sender, EventArgs e)
        {
            buttonCancel.Text = Resources.sCancel;
            buttonAccept.Text = Resources.sAccept;

            ModBusMasterDevice md = null;
            if (masterDeviceRefRTU != null)
            {
                comPortSettingsUserControl.LoadSerialPortIOSettings(masterDeviceRefRTU.PortSettings, false);
                md = masterDeviceRefRTU;
            }

            if (md != null)
            {
                for (int n = 0; n < md.SlaveDevicesCount; n++)
                {
                    EditTableRow(dataGridViewSlaveDevices.Rows.Add(), md.GetSlaveDeviceReferenceByNum(n));
                }
                // Accept starts enabled only if the master already has at least one slave.
                buttonAccept.Enabled = (md.SlaveDevicesCount > 0);
            }
            groupBoxSlaveDevices.Text = Resources.sTableOfSlaveDevices;
            // When rows exist, the group header gets the edit hint appended.
            if (dataGridViewSlaveDevices.Rows.Count != 0)
            {
                buttonDelete.Enabled = true;
                groupBoxSlaveDevices.Text = Resources.sTableOfSlaveDevices + Resources.sTableOfSlaveDevicesWithEdit;
            }
            else
            {
                buttonDelete.Enabled = false;
            }
        }

        private void buttonAddSlaveDevice_Click(object sender, EventArgs e)
        {
            // При добавлении устройства в список задается свободный для записи адрес от последнего устройства в списке
            // По умолчанию изначально - это следующий адрес за предьщущим
            FormEditSlaveSettings slaveSettingsForm = null;

            // For a non-empty list, the last grid row's address is parsed back to an ID. The
            // device with that ID and the set of used IDs are passed to the slave dialog.
            if (masterDeviceRefRTU.SlaveDevicesCount == 0)
            {
                slaveSettingsForm = new FormEditSlaveSettings(null, null, false);
            }
            else
            {
                int lastSlaveID = Convert.ToInt32(dataGridViewSlaveDevices[ColumnSlaveAddress.Name, dataGridViewSlaveDevices.Rows.Count - 1].Value as string);
                slaveSettingsForm = new FormEditSlaveSettings(masterDeviceRefRTU.GetSlaveDeviceReferenceByID(lastSlaveID), masterDeviceRefRTU.SlaveDevicesID, false);
            }

            slaveSettingsForm.ShowDialog();

            if (slaveSettingsForm.DialogResult == DialogResult.Yes && slaveSettingsForm.SlaveDevice != null)
            {
                // AddSlaveDevice returning false means the address is taken. The grid row is added
                // only on success, so grid and slave list keep the same devices.
                if (masterDeviceRefRTU.AddSlaveDevice(slaveSettingsForm.SlaveDevice))
                {
                    EditTableRow(dataGridViewSlaveDevices.Rows.Add(), slaveSettingsForm.SlaveDevice);
                    buttonAccept.Enabled = true;
                }
                else
                {
                    MessageBox.Show(string.Format(Resources.sSlaveDeviceIsOperate, slaveSettingsForm.SlaveDevice.UnitID), Resources.sConflictOperateOfSlaveDevice, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            slaveSettingsForm.Dispose();
            // A count of exactly one means the grid just went from empty to one row, so delete and
            // the edit hint are switched on once.
            if (dataGridViewSlaveDevices.Rows.Count == 1)
            {
                buttonDelete.Enabled = true;
                groupBoxSlaveDevices.Text = Resources.sTableOfSlaveDevices + Resources.sTableOfSlaveDevicesWithEdit;
            }
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            DataGridViewSelectedRowCollection rows = dataGridViewSlaveDevices.SelectedRows;
            // MultiSelect is false, so this loop sees at most one row. The device is removed by
            // the address read from the row before the row itself is removed.
            for (int n = 0; n < rows.Count; n++)
            {
                int Address = Convert.ToInt32(dataGridViewSlaveDevices[ColumnSlaveAddress.Name, rows[n].Index].Value as string);
                masterDeviceRefRTU.RemoveSlaveDeviceByID(Address);
                dataGridViewSlaveDevices.Rows.Remove(rows[n]);
            }

            // Emptying the grid disables Accept as well, so a master with no slaves cannot be
            // accepted.
            if (dataGridViewSlaveDevices.Rows.Count == 0)
            {
                (sender as Button).Enabled = false;
                buttonAccept.Enabled = false;
                groupBoxSlaveDevices.Text = Resources.sTableOfSlaveDevices;
            }
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            // The button's DialogResult.Yes closes the dialog after this handler, so the port
            // settings are stored before the caller sees the result.
            masterDeviceRefRTU.PortSettings = comPortSettingsUserControl.GetSerialPortIOSettings();
        }

        /// <summary>
        /// Closing with Cancel is handled by the button's DialogResult; slave additions and
        /// removals already made stay in the master.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Editing a cell, started by F2 per the grid's EditMode, opens the slave dialog for the
        /// whole row instead of editing the cell text.
        /// </summary>
        private void dataGridViewSlaveDevices_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            int SlaveAddress = Convert.ToInt32(dataGridViewSlaveDevices[ColumnSlaveAddress.Name, e.RowIndex].Value as string);
            ModBusSlaveDevice sd = masterDeviceRefRTU.GetSlaveDeviceReferenceByID(SlaveAddress);
            if (sd != null)
            {
                FormEditSlaveSettings slaveSettingsForm = new FormEditSlaveSettings(sd, masterDeviceRefRTU.SlaveDevicesID, true);
                slaveSettingsForm.ShowDialog();
                if (slaveSettingsForm.DialogResult == DialogResult.Yes)
                {
                    // Removing by the old address before adding means a changed UnitID does not
                    // leave the old entry behind.
                    masterDeviceRefRTU.RemoveSlaveDeviceByID(SlaveAddress);
                    masterDeviceRefRTU.AddSlaveDevice(slaveSettingsForm.SlaveDevice);
                    EditTableRow(e.RowIndex, slaveSettingsForm.SlaveDevice);
                }
                slaveSettingsForm.Dispose();
            }
            else
            {
                // Reached when no device in the master matches the row's address.
                MessageBox.Show(String.Format("Устройство № {0} не поддерживается ({1})", e.RowIndex, !(masterDeviceRefRTU.GetSlaveDeviceReferenceByID(SlaveAddress) == null)));
            }

            // Always cancelled, so the grid cell never enters its own edit mode. The row is
            // refreshed only through EditTableRow.
            e.Cancel = true;
        }
    }
}
