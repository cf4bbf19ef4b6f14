/*
 * Dialog for creating or editing one serial-port master transport: its port settings, pause
 * between polls, repeat count and a table of slave devices. Settings arrive through the
 * constructor or ITransportMasterSettings.LoadTransportMasterSettings. Before the form has loaded
 * they are only stored, and the Load handler replays them once the controls exist. Slave rows are
 * added and changed only through FormEditTransportSlaveDevice dialogs. Accept builds a
 * ModBusTransportMasterSettings, which GetTransportMasterSettings returns, and refuses a port that
 * another master already uses.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;


namespace CALRATOR.ModBusAPI.Forms
{
    public partial class FormEditTransportMaster : Form, ITransportMasterSettings
    {
        /// <summary>
        /// Slave settings kept in the same order as the grid rows, so row N and list entry N are
        /// the same device; editing and removing rely on this.
        /// </summary>
        List<ModBusTransportSlaveSettings> UserSlaveDevicesList = new List<ModBusTransportSlaveSettings>();
        /// <summary>
        /// Port names of the masters in the source list; in edit mode the edited master's own port
        /// is taken out so it can keep that port.
        /// </summary>
        List<string> usedSerialPortsNames = new List<string>();
        /// <summary>
        /// Unit IDs of every slave of every master in the source list, handed to the slave dialog.
        /// </summary>
        List<Int32> usedUnitIDNumbers = new List<Int32>();

        private ModBusTransportMasterSettings UserModBusTransportMasterSettings;
        private List<ModBusTransportMasterSettings> masterSettingsSrcList;
        /// <summary>
        /// Position of the edited master in masterSettingsSrcList; -1 until the settings are
        /// supplied.
        /// </summary>
        private Int32 index = -1;

        private Boolean isEditMode;

        public FormEditTransportMaster()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set in Load and cleared in FormClosing; while it is false and the form is hidden,
        /// LoadTransportMasterSettings only stores its arguments.
        /// </summary>
        private Boolean formIsReadyToLoad;

        #region ITransportMasterSettings implementation

        void ITransportMasterSettings.LoadTransportMasterSettings(List<ModBusTransportMasterSettings> srcMasterSettingsSrcList,
            Int32 srcIndex, Boolean srcIsEditMode)
        {
            // Controls are filled only once the form has loaded or is shown; otherwise the
            // arguments are kept for the Load handler to replay.
            if (formIsReadyToLoad || Visible)
            {
                Text = "Новый мастер порта";
                // A null list means there is no source to copy, so the controls keep their
                // designer defaults.
                if (srcMasterSettingsSrcList == null)
                {
                    return;
                }

                var masterSettings = srcMasterSettingsSrcList[srcIndex];
                comPortSettingsUserControl.LoadSerialPortIOSettings(masterSettings.PortSettings, !srcIsEditMode);
                // Milliseconds are shown as seconds with one decimal, so 1500 ms becomes 1.5; the
                // control allows only 0.5 to 10, and the Value setter throws for a stored pause
                // outside 500–10000 ms.
                this.numericUpDownPauseTime.Value = masterSettings.PauseBetweenRequestsMS / 1000.0m;
                this.numericUpDownTransactionRepeats.Value = masterSettings.RepeatRequests;

                foreach (var slaveSettings in masterSettings.SlaveDevices)
                {
                    this.EditSlaveDevicesTableRow(dataGridViewSlaves.Rows.Add(), slaveSettings);
                    this.UserSlaveDevicesList.Add(slaveSettings);
                }

                // Accept needs at least one slave.
                buttonAccept.Enabled = buttonRemoveSlave.Enabled = (UserSlaveDevicesList.Count > 0);

                foreach (var source in srcMasterSettingsSrcList)
                {
                    usedSerialPortsNames.Add(source.PortSettings.SerialPortName);
                    foreach (var slaveSetting in source.SlaveDevices)
                    {
                        this.usedUnitIDNumbers.Add(slaveSetting.UnitIDForGateway);
                    }
                }

                if (srcIsEditMode)
                {
                    Text = "Редактирование мастера порта";
                    buttonAccept.Text = Properties.Resources.sAccept;
                    // Only one occurrence of the name is removed, so the edited master keeps its
                    // own port while other masters' ports stay blocked.
                    usedSerialPortsNames.Remove(srcMasterSettingsSrcList[srcIndex].PortSettings.SerialPortName);
                }
            }
            else
            {
                this.masterSettingsSrcList = srcMasterSettingsSrcList;
                this.index = srcIndex;
                this.isEditMode = srcIsEditMode;
            }
        }

        ModBusTransportMasterSettings ITransportMasterSettings.GetTransportMasterSettings()
        {
            return UserModBusTransportMasterSettings;
        }

        public FormEditTransportMaster(
            List<ModBusTransportMasterSettings> srcMasterSettingsSrcList,
            Int32 srcIndex,
            Boolean srcIsEditMode)
            : this()
        {
            this.masterSettingsSrcList = srcMasterSettingsSrcList;
            this.index = srcIndex;
            this.isEditMode = srcIsEditMode;
        }

        #endregion
        private void EditSlaveDevicesTableRow(int rowIndex, ModBusTransportSlaveSettings slaveSettings)
        {
            dataGridViewSlaves.Rows[rowIndex].Cells[ColumnUnitID.Index].Value = slaveSettings.UnitIDForGateway;
            dataGridViewSlaves.Rows[rowIndex].Cells[ColumnSlaveAddress.Index].Value = slaveSettings.RTUDeviceAddress;
            dataGridViewSlaves.Rows[rowIndex].Cells[ColumnTimeToTransaction.Index].Value = slaveSettings.TimeToTransactionMS;
            dataGridViewSlaves.Rows[rowIndex].Cells[ColumnTimeToResponse.Index].Value = slaveSettings.FirstByteTimeOutMS;
        }

        private void buttonAddSlave_Click(object sender, EventArgs e)
        {
            // The most recent slave, or null when the table is empty, is passed together with the
            // taken unit IDs; false selects add mode.
            FormEditTransportSlaveDevice editSlaveForm = new FormEditTransportSlaveDevice(
                UserSlaveDevicesList.Count == 0 ? null : UserSlaveDevicesList[UserSlaveDevicesList.Count - 1],
                usedUnitIDNumbers, false);

            Boolean slaveAdded = editSlaveForm.ShowDialog() == DialogResult.Yes;
            if (slaveAdded)
            {
                EditSlaveDevicesTableRow(dataGridViewSlaves.Rows.Add(), editSlaveForm.UserSlaveSettings);
                UserSlaveDevicesList.Add(editSlaveForm.UserSlaveSettings);
            }

            editSlaveForm.Dispose();

            // When the first slave is added, Accept and Remove become usable and the caption gets
            // the same edit hint that Load adds for a table that is not empty.
            if (slaveAdded && UserSlaveDevicesList.Count == 1)
            {
                buttonAccept.Enabled = buttonRemoveSlave.Enabled = true;
                groupBoxSlaveDevices.Text += Properties.Resources.sTableOfSlaveDevicesWithEdit;
            }
        }

        private void dataGridViewSlaves_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Any attempt to edit a cell opens the dialog for the whole row; e.RowIndex can index
            // the list because rows and list stay aligned.
            var slaveSettings = UserSlaveDevicesList[e.RowIndex];
            FormEditTransportSlaveDevice editSlaveForm = new FormEditTransportSlaveDevice(slaveSettings, this.usedUnitIDNumbers, true);
            if (editSlaveForm.ShowDialog() == DialogResult.Yes)
            {
                EditSlaveDevicesTableRow(e.RowIndex, editSlaveForm.UserSlaveSettings);
                UserSlaveDevicesList[e.RowIndex] = editSlaveForm.UserSlaveSettings;
            }

            editSlaveForm.Dispose();
            // Cancelling every time keeps in-cell editing from happening, so values change only
            // through the dialog.
            e.Cancel = true;
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            // Seconds are converted back to milliseconds, so 1.5 becomes 1500.
            UserModBusTransportMasterSettings = new ModBusTransportMasterSettings(
                (Int32)(this.numericUpDownPauseTime.Value * 1000.0m),
                (Int32)this.numericUpDownTransactionRepeats.Value,
                comPortSettingsUserControl.GetSerialPortIOSettings(),
                UserSlaveDevicesList);

            String currentPortName = UserModBusTransportMasterSettings.PortSettings.SerialPortName;

            // The settings field is already assigned at this point, so a rejected port still
            // leaves it set; callers must check the dialog result.
            if (usedSerialPortsNames.Contains(currentPortName))
            {
                MessageBox.Show(String.Format("Порт {0} уже зарезервирован для другого транспорта", currentPortName),
                    "Конфликт транспортов", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // buttonAccept carries DialogResult.Yes, so resetting the result to None is what
                // keeps the form open after the error.
                DialogResult = DialogResult.None;
                return;
            }

            DialogResult = DialogResult.Yes;
        }

        private void buttonRemoveSlave_Click(object sender, EventArgs e)
        {
            var selectedRows = dataGridViewSlaves.SelectedRows;

            for (Int32 index = 0; index < selectedRows.Count; index++)
            {
                // The list entry is removed first, while the row still reports its position, so
                // the list stays aligned with the rows.
                UserSlaveDevicesList.RemoveAt(selectedRows[index].Index);
                dataGridViewSlaves.Rows.Remove(selectedRows[index]);
            }

            if (dataGridViewSlaves.Rows.Count == 0)
            {
                // With no slaves left, Accept is disabled and the caption loses its edit hint.
                buttonAccept.Enabled = buttonRemoveSlave.Enabled = false;
                groupBoxSlaveDevices.Text = Properties.Resources.sTableOfSlaveDevices;
            }
        }
        /// <summary>
        /// Runs after the controls exist: it sets the button captions, then marks the form ready
        /// and replays the stored arguments; Accept's caption is set first so edit mode can replace
        /// it with sAccept.
        /// </summary>
        private void FormEditTransportMaster_Load(object sender, EventArgs e)
        {
            // Initialize local resources.
            buttonAccept.Text = Properties.Resources.sAdd;
            buttonCancel.Text = Properties.Resources.sCancel;
            buttonAddSlave.Text = Properties.Resources.sAdd + " устройство";
            buttonRemoveSlave.Text = Properties.Resources.sRemove + " устройство";

            this.formIsReadyToLoad = true;
            ((ITransportMasterSettings)this).LoadTransportMasterSettings(this.masterSettingsSrcList, this.index, isEditMode);

            // The caption is rebuilt from the loaded rows, because LoadTransportMasterSettings
            // does not touch it.
            groupBoxSlaveDevices.Text = Properties.Resources.sTableOfSlaveDevices;
            if (this.dataGridViewSlaves.Rows.Count != 0)
            {
                groupBoxSlaveDevices.Text += Properties.Resources.sTableOfSlaveDevicesWithEdit;
                this.buttonRemoveSlave.Enabled = true;
            }
            else
            {
                this.buttonRemoveSlave.Enabled = false;
            }
        }

        private void FormEditTransportMaster_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Clearing the flag means that a later LoadTransportMasterSettings call on a hidden
            // form stores its arguments again instead of filling the controls.
            this.formIsReadyToLoad = false;
        }
    }
}
