using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CALRATOR.ModBusAPI.Forms
{
    /// <summary>
    /// Редактирование настроек ведомого устройства транспорта шлюза
    /// </summary>
    public class FormEditTransportSlaveDevice : Form
    {
        /// <summary>
        /// Ranges: unit ID 0..255, RTU address 1..247, both times 0..60000 ms. The byte casts on
        /// accept rely on these limits.
        /// </summary>
        private NumericUpDown numericUpDownUnitID = new NumericUpDown { Maximum = 255 };
        private NumericUpDown numericUpDownRTUAddress = new NumericUpDown { Minimum = 1, Maximum = 247 };
        private NumericUpDown numericUpDownTimeToTransaction = new NumericUpDown { Maximum = 60000 };
        private NumericUpDown numericUpDownFirstByteTimeOut = new NumericUpDown { Maximum = 60000 };
        private Button buttonAccept = new Button();
        private Button buttonCancel = new Button { DialogResult = DialogResult.Cancel };

        private List<Int32> usedUnitIDs;

        public ModBusTransportSlaveSettings UserSlaveSettings { get; private set; }

        public FormEditTransportSlaveDevice(ModBusTransportSlaveSettings slaveSettings, IList<Int32> usedUnitIDNumbers,
            Boolean isEditMode)
        {
            // Labels and controls are paired by index; each row is 28 px below the previous one.
            string[] labels = { "Адрес для шлюза (Unit ID)", "Адрес RTU устройства", "Длительность транзакции, мс", "Ожидание ответа, мс" };
            Control[] controls = { numericUpDownUnitID, numericUpDownRTUAddress, numericUpDownTimeToTransaction, numericUpDownFirstByteTimeOut };
            for (int i = 0; i < controls.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(6, 8 + i * 28), Width = 170 });
                controls[i].Location = new System.Drawing.Point(180, 6 + i * 28);
                controls[i].Width = 70;
                Controls.Add(controls[i]);
            }
            buttonAccept.Location = new System.Drawing.Point(6, 122);
            buttonCancel.Location = new System.Drawing.Point(150, 122);
            buttonAccept.Size = buttonCancel.Size = new System.Drawing.Size(100, 30);
            buttonAccept.Click += new EventHandler(this.buttonAccept_Click);
            Controls.Add(buttonAccept);
            Controls.Add(buttonCancel);
            AcceptButton = buttonAccept;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(262, 160);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            buttonCancel.Text = Properties.Resources.sCancel;

            // Copied so removing this device's own ID leaves the caller's list untouched. A null
            // list counts as empty.
            usedUnitIDs = new List<Int32>(usedUnitIDNumbers ?? new Int32[0]);
            Text = isEditMode ? "Изменение ведомого устройства" : "Новое ведомое устройство";
            buttonAccept.Text = isEditMode ? Properties.Resources.sAccept : Properties.Resources.sAdd;
            if (slaveSettings == null)
                slaveSettings = new ModBusTransportSlaveSettings(200, 200, 1, 1);

            // Assigned without clamping, so the unit ID must already lie in 0..255.
            numericUpDownUnitID.Value = slaveSettings.UnitIDForGateway;
            numericUpDownRTUAddress.Value = ValueChecker.CheckDecimalValue(slaveSettings.RTUDeviceAddress, 1, 247);
            numericUpDownTimeToTransaction.Value = ValueChecker.CheckDecimalValue(slaveSettings.TimeToTransactionMS, 0, 60000);
            numericUpDownFirstByteTimeOut.Value = ValueChecker.CheckDecimalValue(slaveSettings.FirstByteTimeOutMS, 0, 60000);
            // Editing may keep the current unit ID.
            if (isEditMode)
                usedUnitIDs.Remove(slaveSettings.UnitIDForGateway);
            else
            {
                // Новому устройству предлагается следующий адрес
                while (usedUnitIDs.Contains((Int32)numericUpDownUnitID.Value) && numericUpDownUnitID.Value < 255)
                    numericUpDownUnitID.Value++;
            }
        }

        private void buttonAccept_Click(object sender, EventArgs e)
        {
            // DialogResult.None keeps the dialog open on a duplicate unit ID.
            if (usedUnitIDs.Contains((Int32)numericUpDownUnitID.Value))
            {
                DialogResult = DialogResult.None;
                MessageBox.Show(string.Format(Properties.Resources.sSlaveDeviceIsOperate, numericUpDownUnitID.Value),
                    Properties.Resources.sConflictOperateOfSlaveDevice, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            UserSlaveSettings = new ModBusTransportSlaveSettings((Int32)numericUpDownFirstByteTimeOut.Value,
                (Int32)numericUpDownTimeToTransaction.Value, (byte)numericUpDownUnitID.Value, (byte)numericUpDownRTUAddress.Value);
            DialogResult = DialogResult.Yes;
            Close();
        }
    }
}
