namespace CALRATOR.ModBusAPI.Forms
{
    partial class FormEditVariableProperties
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.numericUpDownVarAddress = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDownBitOffset = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxBytesOrder = new System.Windows.Forms.ComboBox();
            this.checkBoxIsBCD = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxMemSegment = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBoxVarName = new System.Windows.Forms.TextBox();
            this.textBoxVarDescription = new System.Windows.Forms.TextBox();
            this.checkBoxIsReadOnly = new System.Windows.Forms.CheckBox();
            this.textBoxFlagIsFalse = new System.Windows.Forms.TextBox();
            this.textBoxFlagIsTrue = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.groupBoxWarningSettings = new System.Windows.Forms.GroupBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.groupBoxFlagSettings = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBoxUseUpperByteOrFloatMicrochip = new System.Windows.Forms.CheckBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listBoxUsedAddresses = new System.Windows.Forms.ListBox();
            this.checkBoxViewHex = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVarAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBitOffset)).BeginInit();
            this.groupBoxWarningSettings.SuspendLayout();
            this.groupBoxFlagSettings.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(216, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Адрес (HEX)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Тип данных";
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(103, 8);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(100, 21);
            this.comboBoxDataType.TabIndex = 2;
            this.comboBoxDataType.TabStop = false;
            this.comboBoxDataType.Text = "Выберите";
            this.comboBoxDataType.SelectedValueChanged += new System.EventHandler(this.comboBoxDataType_SelectedValueChanged);
            // 
            // numericUpDownVarAddress
            // 
            this.numericUpDownVarAddress.Hexadecimal = true;
            this.numericUpDownVarAddress.Location = new System.Drawing.Point(330, 36);
            this.numericUpDownVarAddress.Maximum = new decimal(new int[] {
            65520,
            0,
            0,
            0});
            this.numericUpDownVarAddress.Name = "numericUpDownVarAddress";
            this.numericUpDownVarAddress.Size = new System.Drawing.Size(60, 20);
            this.numericUpDownVarAddress.TabIndex = 5;
            this.numericUpDownVarAddress.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(119, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Смещение в регистре";
            // 
            // numericUpDownBitOffset
            // 
            this.numericUpDownBitOffset.Enabled = false;
            this.numericUpDownBitOffset.Location = new System.Drawing.Point(164, 17);
            this.numericUpDownBitOffset.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownBitOffset.Name = "numericUpDownBitOffset";
            this.numericUpDownBitOffset.Size = new System.Drawing.Size(40, 20);
            this.numericUpDownBitOffset.TabIndex = 9;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Порядок байт";
            // 
            // comboBoxBytesOrder
            // 
            this.comboBoxBytesOrder.Enabled = false;
            this.comboBoxBytesOrder.FormattingEnabled = true;
            this.comboBoxBytesOrder.Items.AddRange(new object[] {
            "BE 4321",
            "BE 3412",
            "LE 1234",
            "LE 2143"});
            this.comboBoxBytesOrder.Location = new System.Drawing.Point(123, 62);
            this.comboBoxBytesOrder.Name = "comboBoxBytesOrder";
            this.comboBoxBytesOrder.Size = new System.Drawing.Size(80, 21);
            this.comboBoxBytesOrder.TabIndex = 4;
            this.comboBoxBytesOrder.Text = "BE 4321";
            // 
            // checkBoxIsBCD
            // 
            this.checkBoxIsBCD.AutoSize = true;
            this.checkBoxIsBCD.Enabled = false;
            this.checkBoxIsBCD.Location = new System.Drawing.Point(219, 10);
            this.checkBoxIsBCD.Name = "checkBoxIsBCD";
            this.checkBoxIsBCD.Size = new System.Drawing.Size(48, 17);
            this.checkBoxIsBCD.TabIndex = 6;
            this.checkBoxIsBCD.TabStop = false;
            this.checkBoxIsBCD.Text = "BCD";
            this.checkBoxIsBCD.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 13;
            this.label5.Text = "Сегмент";
            // 
            // comboBoxMemSegment
            // 
            this.comboBoxMemSegment.Enabled = false;
            this.comboBoxMemSegment.FormattingEnabled = true;
            this.comboBoxMemSegment.Location = new System.Drawing.Point(72, 35);
            this.comboBoxMemSegment.Name = "comboBoxMemSegment";
            this.comboBoxMemSegment.Size = new System.Drawing.Size(131, 21);
            this.comboBoxMemSegment.TabIndex = 3;
            this.comboBoxMemSegment.Text = "Выберите";
            this.comboBoxMemSegment.SelectedIndexChanged += new System.EventHandler(this.comboBoxMemSegment_SelectedValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 13);
            this.label6.TabIndex = 15;
            this.label6.Text = "Имя переменной";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(3, 34);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(57, 13);
            this.label7.TabIndex = 16;
            this.label7.Text = "Описание";
            // 
            // textBoxVarName
            // 
            this.textBoxVarName.Location = new System.Drawing.Point(120, 5);
            this.textBoxVarName.Name = "textBoxVarName";
            this.textBoxVarName.Size = new System.Drawing.Size(270, 20);
            this.textBoxVarName.TabIndex = 0;
            this.textBoxVarName.TextChanged += new System.EventHandler(this.textBoxVarName_TextChanged);
            // 
            // textBoxVarDescription
            // 
            this.textBoxVarDescription.Location = new System.Drawing.Point(120, 31);
            this.textBoxVarDescription.Name = "textBoxVarDescription";
            this.textBoxVarDescription.Size = new System.Drawing.Size(270, 20);
            this.textBoxVarDescription.TabIndex = 1;
            // 
            // checkBoxIsReadOnly
            // 
            this.checkBoxIsReadOnly.AutoSize = true;
            this.checkBoxIsReadOnly.Enabled = false;
            this.checkBoxIsReadOnly.Location = new System.Drawing.Point(272, 10);
            this.checkBoxIsReadOnly.Name = "checkBoxIsReadOnly";
            this.checkBoxIsReadOnly.Size = new System.Drawing.Size(100, 17);
            this.checkBoxIsReadOnly.TabIndex = 7;
            this.checkBoxIsReadOnly.TabStop = false;
            this.checkBoxIsReadOnly.Text = "Только чтение";
            this.checkBoxIsReadOnly.UseVisualStyleBackColor = true;
            // 
            // textBoxFlagIsFalse
            // 
            this.textBoxFlagIsFalse.Location = new System.Drawing.Point(104, 69);
            this.textBoxFlagIsFalse.Name = "textBoxFlagIsFalse";
            this.textBoxFlagIsFalse.Size = new System.Drawing.Size(100, 20);
            this.textBoxFlagIsFalse.TabIndex = 11;
            // 
            // textBoxFlagIsTrue
            // 
            this.textBoxFlagIsTrue.Location = new System.Drawing.Point(104, 43);
            this.textBoxFlagIsTrue.Name = "textBoxFlagIsTrue";
            this.textBoxFlagIsTrue.Size = new System.Drawing.Size(100, 20);
            this.textBoxFlagIsTrue.TabIndex = 10;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(4, 72);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(61, 13);
            this.label9.TabIndex = 21;
            this.label9.Text = "Флаг снят";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 46);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(80, 13);
            this.label8.TabIndex = 20;
            this.label8.Text = "Флаг взведён";
            // 
            // groupBoxWarningSettings
            // 
            this.groupBoxWarningSettings.BackColor = System.Drawing.SystemColors.Control;
            this.groupBoxWarningSettings.Controls.Add(this.checkBox5);
            this.groupBoxWarningSettings.Controls.Add(this.checkBox2);
            this.groupBoxWarningSettings.Enabled = false;
            this.groupBoxWarningSettings.Location = new System.Drawing.Point(210, 13);
            this.groupBoxWarningSettings.Name = "groupBoxWarningSettings";
            this.groupBoxWarningSettings.Size = new System.Drawing.Size(181, 76);
            this.groupBoxWarningSettings.TabIndex = 24;
            this.groupBoxWarningSettings.TabStop = false;
            this.groupBoxWarningSettings.Text = "Нештатные ситуации";
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(10, 46);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(144, 17);
            this.checkBox5.TabIndex = 13;
            this.checkBox5.Text = "Вкл. оповещение 1 -> 0";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(10, 19);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(144, 17);
            this.checkBox2.TabIndex = 12;
            this.checkBox2.Text = "Вкл. оповещение 0 -> 1";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // groupBoxFlagSettings
            // 
            this.groupBoxFlagSettings.Controls.Add(this.groupBoxWarningSettings);
            this.groupBoxFlagSettings.Controls.Add(this.label8);
            this.groupBoxFlagSettings.Controls.Add(this.textBoxFlagIsFalse);
            this.groupBoxFlagSettings.Controls.Add(this.textBoxFlagIsTrue);
            this.groupBoxFlagSettings.Controls.Add(this.label9);
            this.groupBoxFlagSettings.Controls.Add(this.numericUpDownBitOffset);
            this.groupBoxFlagSettings.Controls.Add(this.label1);
            this.groupBoxFlagSettings.Location = new System.Drawing.Point(5, 169);
            this.groupBoxFlagSettings.Name = "groupBoxFlagSettings";
            this.groupBoxFlagSettings.Size = new System.Drawing.Size(397, 98);
            this.groupBoxFlagSettings.TabIndex = 27;
            this.groupBoxFlagSettings.TabStop = false;
            this.groupBoxFlagSettings.Text = "Настройка флагов";
            // 
            // panel1
            // 
            this.panel1.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.checkBoxViewHex);
            this.panel1.Controls.Add(this.checkBoxUseUpperByteOrFloatMicrochip);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.checkBoxIsReadOnly);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.comboBoxDataType);
            this.panel1.Controls.Add(this.numericUpDownVarAddress);
            this.panel1.Controls.Add(this.comboBoxBytesOrder);
            this.panel1.Controls.Add(this.checkBoxIsBCD);
            this.panel1.Controls.Add(this.comboBoxMemSegment);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(5, 71);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(397, 92);
            this.panel1.TabIndex = 5;
            // 
            // checkBoxUseUpperByteOrFloatMicrochip
            // 
            this.checkBoxUseUpperByteOrFloatMicrochip.AutoSize = true;
            this.checkBoxUseUpperByteOrFloatMicrochip.Enabled = false;
            this.checkBoxUseUpperByteOrFloatMicrochip.Location = new System.Drawing.Point(219, 64);
            this.checkBoxUseUpperByteOrFloatMicrochip.Name = "checkBoxUseUpperByteOrFloatMicrochip";
            this.checkBoxUseUpperByteOrFloatMicrochip.Size = new System.Drawing.Size(15, 14);
            this.checkBoxUseUpperByteOrFloatMicrochip.TabIndex = 8;
            this.checkBoxUseUpperByteOrFloatMicrochip.TabStop = false;
            this.checkBoxUseUpperByteOrFloatMicrochip.UseVisualStyleBackColor = true;
            this.checkBoxUseUpperByteOrFloatMicrochip.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.textBoxVarName);
            this.panel2.Controls.Add(this.textBoxVarDescription);
            this.panel2.Location = new System.Drawing.Point(5, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(397, 60);
            this.panel2.TabIndex = 29;
            this.panel2.TabStop = true;
            // 
            // buttonAccept
            // 
            this.buttonAccept.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonAccept.Enabled = false;
            this.buttonAccept.Location = new System.Drawing.Point(409, 215);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(104, 23);
            this.buttonAccept.TabIndex = 30;
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.buttonAccept_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(409, 244);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(104, 23);
            this.buttonCancel.TabIndex = 31;
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.listBoxUsedAddresses);
            this.groupBox2.Location = new System.Drawing.Point(409, -1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(104, 210);
            this.groupBox2.TabIndex = 32;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Занятые адреса";
            // 
            // listBoxUsedAddresses
            // 
            this.listBoxUsedAddresses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxUsedAddresses.Location = new System.Drawing.Point(3, 16);
            this.listBoxUsedAddresses.Name = "listBoxUsedAddresses";
            this.listBoxUsedAddresses.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxUsedAddresses.Size = new System.Drawing.Size(98, 191);
            this.listBoxUsedAddresses.Sorted = true;
            this.listBoxUsedAddresses.TabIndex = 0;
            this.listBoxUsedAddresses.TabStop = false;
            // 
            // checkBoxViewHex
            // 
            this.checkBoxViewHex.AutoSize = true;
            this.checkBoxViewHex.Location = new System.Drawing.Point(330, 63);
            this.checkBoxViewHex.Name = "checkBoxViewHex";
            this.checkBoxViewHex.Size = new System.Drawing.Size(45, 17);
            this.checkBoxViewHex.TabIndex = 14;
            this.checkBoxViewHex.Text = "Hex";
            this.checkBoxViewHex.UseVisualStyleBackColor = true;
            // 
            // FormEditVariableProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(520, 273);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.groupBoxFlagSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditVariableProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Новая переменная ModBus";
            this.Load += new System.EventHandler(this.FormEditVariableProperties_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVarAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBitOffset)).EndInit();
            this.groupBoxWarningSettings.ResumeLayout(false);
            this.groupBoxWarningSettings.PerformLayout();
            this.groupBoxFlagSettings.ResumeLayout(false);
            this.groupBoxFlagSettings.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comboBoxDataType;
        private System.Windows.Forms.NumericUpDown numericUpDownVarAddress;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDownBitOffset;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxBytesOrder;
        private System.Windows.Forms.CheckBox checkBoxIsBCD;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxMemSegment;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBoxVarName;
        private System.Windows.Forms.TextBox textBoxVarDescription;
        private System.Windows.Forms.CheckBox checkBoxIsReadOnly;
        private System.Windows.Forms.TextBox textBoxFlagIsFalse;
        private System.Windows.Forms.TextBox textBoxFlagIsTrue;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.GroupBox groupBoxWarningSettings;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.GroupBox groupBoxFlagSettings;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBoxUseUpperByteOrFloatMicrochip;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.Button buttonAccept;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox listBoxUsedAddresses;
        private System.Windows.Forms.CheckBox checkBoxViewHex;
    }
}
