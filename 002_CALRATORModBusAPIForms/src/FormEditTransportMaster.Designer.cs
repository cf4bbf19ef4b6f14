namespace CALRATOR.ModBusAPI.Forms
{
    partial class FormEditTransportMaster
    {
        /// <summary>Required designer variable.</summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>Required method for Designer support - do not modify
        /// the contents of this method with the code editor.</summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownPauseTime = new System.Windows.Forms.NumericUpDown();
            this.groupBoxSlaveDevices = new System.Windows.Forms.GroupBox();
            this.dataGridViewSlaves = new System.Windows.Forms.DataGridView();
            this.ColumnUnitID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSlaveAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTimeToTransaction = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTimeToResponse = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comPortSettingsUserControl = new CALRATOR.ModBusAPI.Forms.COMPortSettingsUserControl();
            this.buttonRemoveSlave = new System.Windows.Forms.Button();
            this.buttonAddSlave = new System.Windows.Forms.Button();
            this.numericUpDownTransactionRepeats = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPauseTime)).BeginInit();
            this.groupBoxSlaveDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSlaves)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTransactionRepeats)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(165, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(139, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Пауза между опросами, с";
            // 
            // numericUpDownPauseTime
            // 
            this.numericUpDownPauseTime.DecimalPlaces = 1;
            this.numericUpDownPauseTime.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.numericUpDownPauseTime.Location = new System.Drawing.Point(342, 5);
            this.numericUpDownPauseTime.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownPauseTime.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.numericUpDownPauseTime.Name = "numericUpDownPauseTime";
            this.numericUpDownPauseTime.Size = new System.Drawing.Size(49, 20);
            this.numericUpDownPauseTime.TabIndex = 3;
            this.numericUpDownPauseTime.Value = new decimal(new int[] {
            15,
            0,
            0,
            65536});
            // 
            // groupBoxSlaveDevices
            // 
            this.groupBoxSlaveDevices.Controls.Add(this.dataGridViewSlaves);
            this.groupBoxSlaveDevices.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxSlaveDevices.Location = new System.Drawing.Point(0, 167);
            this.groupBoxSlaveDevices.Name = "groupBoxSlaveDevices";
            this.groupBoxSlaveDevices.Size = new System.Drawing.Size(394, 149);
            this.groupBoxSlaveDevices.TabIndex = 4;
            this.groupBoxSlaveDevices.TabStop = false;
            // 
            // dataGridViewSlaves
            // 
            this.dataGridViewSlaves.AllowUserToAddRows = false;
            this.dataGridViewSlaves.AllowUserToDeleteRows = false;
            this.dataGridViewSlaves.AllowUserToResizeRows = false;
            this.dataGridViewSlaves.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSlaves.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnUnitID,
            this.ColumnSlaveAddress,
            this.ColumnTimeToTransaction,
            this.ColumnTimeToResponse});
            this.dataGridViewSlaves.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewSlaves.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dataGridViewSlaves.Location = new System.Drawing.Point(3, 16);
            this.dataGridViewSlaves.Name = "dataGridViewSlaves";
            this.dataGridViewSlaves.RowHeadersVisible = false;
            this.dataGridViewSlaves.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewSlaves.Size = new System.Drawing.Size(388, 130);
            this.dataGridViewSlaves.TabIndex = 0;
            this.dataGridViewSlaves.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewSlaves_CellBeginEdit);
            // 
            // ColumnUnitID
            // 
            this.ColumnUnitID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnUnitID.FillWeight = 60F;
            this.ColumnUnitID.Frozen = true;
            this.ColumnUnitID.HeaderText = "Unit ID";
            this.ColumnUnitID.Name = "ColumnUnitID";
            this.ColumnUnitID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnUnitID.Width = 60;
            // 
            // ColumnSlaveAddress
            // 
            this.ColumnSlaveAddress.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnSlaveAddress.FillWeight = 60F;
            this.ColumnSlaveAddress.HeaderText = "Адрес";
            this.ColumnSlaveAddress.Name = "ColumnSlaveAddress";
            this.ColumnSlaveAddress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnSlaveAddress.Width = 60;
            // 
            // ColumnTimeToTransaction
            // 
            this.ColumnTimeToTransaction.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnTimeToTransaction.HeaderText = "Длительность транзакции";
            this.ColumnTimeToTransaction.Name = "ColumnTimeToTransaction";
            this.ColumnTimeToTransaction.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnTimeToResponse
            // 
            this.ColumnTimeToResponse.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnTimeToResponse.HeaderText = "Время ожидания ответа";
            this.ColumnTimeToResponse.Name = "ColumnTimeToResponse";
            this.ColumnTimeToResponse.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // buttonAccept
            // 
            this.buttonAccept.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonAccept.Enabled = false;
            this.buttonAccept.Location = new System.Drawing.Point(168, 57);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(104, 40);
            this.buttonAccept.TabIndex = 5;
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(287, 57);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(104, 40);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // comPortSettingsUserControl
            // 
            this.comPortSettingsUserControl.AutoSize = true;
            this.comPortSettingsUserControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.comPortSettingsUserControl.CausesValidation = false;
            this.comPortSettingsUserControl.Location = new System.Drawing.Point(0, 0);
            this.comPortSettingsUserControl.Name = "comPortSettingsUserControl";
            this.comPortSettingsUserControl.Size = new System.Drawing.Size(163, 161);
            this.comPortSettingsUserControl.TabIndex = 9;
            // 
            // buttonRemoveSlave
            // 
            this.buttonRemoveSlave.Enabled = false;
            this.buttonRemoveSlave.Location = new System.Drawing.Point(287, 121);
            this.buttonRemoveSlave.Name = "buttonRemoveSlave";
            this.buttonRemoveSlave.Size = new System.Drawing.Size(104, 40);
            this.buttonRemoveSlave.TabIndex = 8;
            this.buttonRemoveSlave.UseVisualStyleBackColor = true;
            this.buttonRemoveSlave.Click += new System.EventHandler(this.buttonRemoveSlave_Click);
            // 
            // buttonAddSlave
            // 
            this.buttonAddSlave.Location = new System.Drawing.Point(169, 121);
            this.buttonAddSlave.Name = "buttonAddSlave";
            this.buttonAddSlave.Size = new System.Drawing.Size(104, 40);
            this.buttonAddSlave.TabIndex = 7;
            this.buttonAddSlave.UseVisualStyleBackColor = true;
            this.buttonAddSlave.Click += new System.EventHandler(this.buttonAddSlave_Click);
            // 
            // numericUpDownTransactionRepeats
            // 
            this.numericUpDownTransactionRepeats.Location = new System.Drawing.Point(342, 29);
            this.numericUpDownTransactionRepeats.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numericUpDownTransactionRepeats.Name = "numericUpDownTransactionRepeats";
            this.numericUpDownTransactionRepeats.Size = new System.Drawing.Size(49, 20);
            this.numericUpDownTransactionRepeats.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(166, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(125, 13);
            this.label2.TabIndex = 10;
            this.label2.Text = "Повторных транзакций";
            // 
            // FormEditTransportMaster
            // 
            this.AcceptButton = this.buttonAccept;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(394, 316);
            this.Controls.Add(this.numericUpDownTransactionRepeats);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonRemoveSlave);
            this.Controls.Add(this.buttonAddSlave);
            this.Controls.Add(this.comPortSettingsUserControl);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.groupBoxSlaveDevices);
            this.Controls.Add(this.numericUpDownPauseTime);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditTransportMaster";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormEditTransportMaster";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FormEditTransportMaster_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEditTransportMaster_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPauseTime)).EndInit();
            this.groupBoxSlaveDevices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSlaves)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTransactionRepeats)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownPauseTime;
        private System.Windows.Forms.GroupBox groupBoxSlaveDevices;
        private System.Windows.Forms.DataGridView dataGridViewSlaves;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUnitID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSlaveAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTimeToTransaction;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTimeToResponse;
        private COMPortSettingsUserControl comPortSettingsUserControl;
        private System.Windows.Forms.Button buttonRemoveSlave;
        private System.Windows.Forms.Button buttonAddSlave;
        private System.Windows.Forms.NumericUpDown numericUpDownTransactionRepeats;
        private System.Windows.Forms.Label label2;
    }
}
