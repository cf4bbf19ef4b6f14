namespace CALRATOR.ModBusAPI.Forms
{
    partial class FormEditSlaveSettings
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSlaveDeviceName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.numericUpDownSlaveAddress = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDownTimeToTransaction = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownFirstByteTimeOut = new System.Windows.Forms.NumericUpDown();
            this.dataGridViewVariables = new System.Windows.Forms.DataGridView();
            this.ColumnVarName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVarType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnVarAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnvarDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxEditVariables = new System.Windows.Forms.GroupBox();
            this.buttonDeleteAll = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.numericUpDownRetryes = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeToTransaction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFirstByteTimeOut)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVariables)).BeginInit();
            this.groupBoxEditVariables.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRetryes)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Имя устройства";
            // 
            // textBoxSlaveDeviceName
            // 
            this.textBoxSlaveDeviceName.Location = new System.Drawing.Point(107, 6);
            this.textBoxSlaveDeviceName.Name = "textBoxSlaveDeviceName";
            this.textBoxSlaveDeviceName.Size = new System.Drawing.Size(128, 20);
            this.textBoxSlaveDeviceName.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(241, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Адрес устройства";
            // 
            // numericUpDownSlaveAddress
            // 
            this.numericUpDownSlaveAddress.Location = new System.Drawing.Point(382, 6);
            this.numericUpDownSlaveAddress.Maximum = new decimal(new int[] {
            247,
            0,
            0,
            0});
            this.numericUpDownSlaveAddress.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownSlaveAddress.Name = "numericUpDownSlaveAddress";
            this.numericUpDownSlaveAddress.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownSlaveAddress.TabIndex = 17;
            this.numericUpDownSlaveAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownSlaveAddress.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 34);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(154, 13);
            this.label5.TabIndex = 10;
            this.label5.Text = "Длительность транзакции, с";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(241, 34);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(108, 13);
            this.label6.TabIndex = 14;
            this.label6.Text = "Ожидание ответа, с";
            // 
            // numericUpDownTimeToTransaction
            // 
            this.numericUpDownTimeToTransaction.DecimalPlaces = 2;
            this.numericUpDownTimeToTransaction.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownTimeToTransaction.Location = new System.Drawing.Point(183, 32);
            this.numericUpDownTimeToTransaction.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownTimeToTransaction.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownTimeToTransaction.Name = "numericUpDownTimeToTransaction";
            this.numericUpDownTimeToTransaction.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownTimeToTransaction.TabIndex = 12;
            this.numericUpDownTimeToTransaction.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownTimeToTransaction.Value = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            // 
            // numericUpDownFirstByteTimeOut
            // 
            this.numericUpDownFirstByteTimeOut.DecimalPlaces = 2;
            this.numericUpDownFirstByteTimeOut.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownFirstByteTimeOut.Location = new System.Drawing.Point(382, 32);
            this.numericUpDownFirstByteTimeOut.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownFirstByteTimeOut.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.numericUpDownFirstByteTimeOut.Name = "numericUpDownFirstByteTimeOut";
            this.numericUpDownFirstByteTimeOut.Size = new System.Drawing.Size(50, 20);
            this.numericUpDownFirstByteTimeOut.TabIndex = 15;
            this.numericUpDownFirstByteTimeOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownFirstByteTimeOut.Value = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            // 
            // dataGridViewVariables
            // 
            this.dataGridViewVariables.AllowUserToAddRows = false;
            this.dataGridViewVariables.AllowUserToDeleteRows = false;
            this.dataGridViewVariables.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewVariables.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnVarName,
            this.ColumnVarType,
            this.ColumnVarAddress,
            this.ColumnvarDescription});
            this.dataGridViewVariables.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dataGridViewVariables.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnF2;
            this.dataGridViewVariables.Location = new System.Drawing.Point(3, 60);
            this.dataGridViewVariables.Name = "dataGridViewVariables";
            this.dataGridViewVariables.RowHeadersVisible = false;
            this.dataGridViewVariables.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewVariables.Size = new System.Drawing.Size(430, 159);
            this.dataGridViewVariables.TabIndex = 18;
            this.dataGridViewVariables.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewVariables_CellBeginEdit);
            // 
            // ColumnVarName
            // 
            this.ColumnVarName.FillWeight = 120F;
            this.ColumnVarName.Frozen = true;
            this.ColumnVarName.HeaderText = "Имя переменной";
            this.ColumnVarName.Name = "ColumnVarName";
            this.ColumnVarName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnVarName.Width = 120;
            // 
            // ColumnVarType
            // 
            this.ColumnVarType.FillWeight = 90F;
            this.ColumnVarType.Frozen = true;
            this.ColumnVarType.HeaderText = "Тип";
            this.ColumnVarType.Name = "ColumnVarType";
            this.ColumnVarType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnVarType.Width = 90;
            // 
            // ColumnVarAddress
            // 
            this.ColumnVarAddress.FillWeight = 60F;
            this.ColumnVarAddress.Frozen = true;
            this.ColumnVarAddress.HeaderText = "Адрес";
            this.ColumnVarAddress.Name = "ColumnVarAddress";
            this.ColumnVarAddress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnVarAddress.Width = 60;
            // 
            // ColumnvarDescription
            // 
            this.ColumnvarDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnvarDescription.HeaderText = "Описание";
            this.ColumnvarDescription.Name = "ColumnvarDescription";
            this.ColumnvarDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // groupBoxEditVariables
            // 
            this.groupBoxEditVariables.Controls.Add(this.buttonDeleteAll);
            this.groupBoxEditVariables.Controls.Add(this.buttonDelete);
            this.groupBoxEditVariables.Controls.Add(this.dataGridViewVariables);
            this.groupBoxEditVariables.Controls.Add(this.buttonAdd);
            this.groupBoxEditVariables.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupBoxEditVariables.Location = new System.Drawing.Point(0, 87);
            this.groupBoxEditVariables.Name = "groupBoxEditVariables";
            this.groupBoxEditVariables.Size = new System.Drawing.Size(436, 222);
            this.groupBoxEditVariables.TabIndex = 19;
            this.groupBoxEditVariables.TabStop = false;
            // 
            // buttonDeleteAll
            // 
            this.buttonDeleteAll.Location = new System.Drawing.Point(193, 19);
            this.buttonDeleteAll.Name = "buttonDeleteAll";
            this.buttonDeleteAll.Size = new System.Drawing.Size(89, 35);
            this.buttonDeleteAll.TabIndex = 24;
            this.buttonDeleteAll.Text = "Удалить всё";
            this.buttonDeleteAll.UseVisualStyleBackColor = true;
            this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(98, 19);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(89, 35);
            this.buttonDelete.TabIndex = 23;
            this.buttonDelete.Text = "Удалить";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(3, 19);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(89, 35);
            this.buttonAdd.TabIndex = 22;
            this.buttonAdd.Text = "Добавить";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonAccept
            // 
            this.buttonAccept.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonAccept.Location = new System.Drawing.Point(244, 55);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(88, 26);
            this.buttonAccept.TabIndex = 20;
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(345, 55);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(88, 26);
            this.buttonCancel.TabIndex = 21;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(149, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Кол-во повторных запросов";
            // 
            // numericUpDownRetryes
            // 
            this.numericUpDownRetryes.Location = new System.Drawing.Point(183, 58);
            this.numericUpDownRetryes.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDownRetryes.Name = "numericUpDownRetryes";
            this.numericUpDownRetryes.Size = new System.Drawing.Size(52, 20);
            this.numericUpDownRetryes.TabIndex = 23;
            this.numericUpDownRetryes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDownRetryes.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // FormEditSlaveSettings
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(436, 309);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.numericUpDownRetryes);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.groupBoxEditVariables);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericUpDownSlaveAddress);
            this.Controls.Add(this.textBoxSlaveDeviceName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numericUpDownFirstByteTimeOut);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.numericUpDownTimeToTransaction);
            this.Controls.Add(this.label6);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditSlaveSettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormEditSlaveSettings_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormEditSlaveSettings_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSlaveAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeToTransaction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFirstByteTimeOut)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewVariables)).EndInit();
            this.groupBoxEditVariables.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRetryes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSlaveDeviceName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownSlaveAddress;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown numericUpDownTimeToTransaction;
        private System.Windows.Forms.NumericUpDown numericUpDownFirstByteTimeOut;
        private System.Windows.Forms.DataGridView dataGridViewVariables;
        private System.Windows.Forms.GroupBox groupBoxEditVariables;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonDeleteAll;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVarName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVarType;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnVarAddress;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnvarDescription;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown numericUpDownRetryes;
    }
}
