/*
 * Dialog that edits one ModBus variable in place. On Load it passes the variable given to the
 * constructor to LoadVariableSettings. That method casts the variable to one concrete type, keeps
 * the typed reference in a cache field, shows the matching editor (numeric spinner, date picker or
 * text box) and sets its range and starting value. Both the Write button and the second button run
 * buttonWrite_Click. It copies the edited value back through whichever cache field is non-null,
 * sets DialogResult and closes. The cache fields are the only link between loading and writing, so
 * a write reaches the variable only after a successful load.
 */
#region Using
using System;
using System.Windows.Forms;
using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms.Properties;
#endregion

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    ///  Форма для редактирования данных.
    /// </summary>
    public class FormEditVariableValue : Form
    {
        //Кэшированные данные
        ModBusVariable srcVariable;

        /// <summary>
        /// Typed views of the loaded variable. Each load resets them, and the casts are chained so
        /// that at most one of these eleven fields (modBusIDate included) is non-null afterwards;
        /// that one field decides both the editor shown and how buttonWrite_Click writes back.
        /// </summary>
        ModBusVariableFloat32 modBusFloat32;
        ModBusVariableInt32 modBusInt32;
        ModBusVariableUInt32 modBusUInt32;
        ModBusVariableInt16 modBusInt16;
        ModBusVariableUInt16 modBusUInt16;
        IModBusVariableDate modBusIDate;
        ModBusVariableIPAddressAKO_00 modBusIPAddressAKO_00;
        ModBusVariableTelefonAKO_00 modBusTelefonAKO_00;
        ModBusVariableFloat64 modBusVariableFloat64;
        ModBusVariableUInt64 modBusVariableUInt64;
        ModBusVariableInt64 modBusVariableInt64;
        
        private System.ComponentModel.IContainer components;
        private Button buttonWrite;
        private Button buttonCancel;
        internal CheckBox checkBoxIsHex;
        public NumericUpDown numericUpDown;
        public DateTimePicker dateTimePicker;
        public TextBox textBoxVarText;
        /// <summary>
        /// Shares buttonWrite_Click with buttonWrite; the handler tells the two apart by sender and
        /// returns OK here instead of Yes.
        /// </summary>
        private Button button1;
        
        /// <summary>
        /// Конструктор формы без параметров.
        /// </summary>
        public FormEditVariableValue()
        {
            // With this constructor srcVariable stays null, so the Load handler's call to
            // LoadVariableSettings returns at once and Write keeps the designer's Enabled = false.
            InitializeComponent();
        }

        /// <summary>
        /// Конструктор формы с параметрами
        /// </summary>
        /// <param name="srcVariable">Редактируемая переменная.</param>
        public FormEditVariableValue(ModBusVariable srcVariable)
            : this()
        {
            // Only stored here; the controls are filled later, from the Load handler, once they
            // exist.
            this.srcVariable = srcVariable;
        }

        /// <summary>
        /// Public so a caller can point the open dialog at another variable. A null argument
        /// returns before anything is reset, leaving the previous state and title. Example:
        /// Quantity 2 with a ModBusVariableFloat32 fails the Int32 cast, matches Float32, hides the
        /// hex box and shows a spinner with 6 decimal places.
        /// </summary>
        public void LoadVariableSettings(ModBusVariable loadVariable)
        {
            if (loadVariable == null)
                return;
            // Re-enabled on every load because the signed, float and BCD branches below turn it
            // off.
            checkBoxIsHex.Enabled = true;

            // The date check runs first, so a date variable never goes through the Quantity
            // switch.
            modBusIDate = loadVariable as IModBusVariableDate;

            // Clearing matters for a reload: a field left from an earlier variable would make
            // buttonWrite_Click write into that old variable too.
            modBusFloat32 = null;
            modBusInt32 = null;
            modBusUInt32 = null;
            modBusInt16 = null;
            modBusUInt16 = null;
            modBusIPAddressAKO_00 = null;
            modBusTelefonAKO_00 = null;
            modBusVariableFloat64 = null;
            modBusVariableUInt64 = null;
            modBusVariableInt64 = null;

            if (modBusIDate == null)
            {
                Text = Resources.sEditNumericVariable;
                // Quantity picks which casts are tried: 1 tries the 16-bit types, 2 the 32-bit
                // ones and the IP address, 4 the 64-bit ones, any other value only the telephone
                // type. If no cast matches, every field stays null and Write ends up disabled.
                switch (loadVariable.Quantity)
                {
                    case 1:
                        modBusInt16 = loadVariable as ModBusVariableInt16;
                        if (modBusInt16 == null)
                        {
                            modBusUInt16 = loadVariable as ModBusVariableUInt16;

                        }
                        break;
                    case 2:
                        modBusInt32 = loadVariable as ModBusVariableInt32;
                        if (modBusInt32 == null)
                        {
                            modBusFloat32 = loadVariable as ModBusVariableFloat32;
                            if (modBusFloat32 == null)
                            {
                                modBusIPAddressAKO_00 = loadVariable as ModBusVariableIPAddressAKO_00;
                                if (modBusIPAddressAKO_00 == null)
                                {
                                    modBusUInt32 = loadVariable as ModBusVariableUInt32;
                                }
                                else
                                {
                                    Text = "Изменение IP-адреса";
                                }
                            }
                        }
                        break;
                    case 4:
                        modBusVariableFloat64 = loadVariable as ModBusVariableFloat64;
                        if (modBusVariableFloat64 == null)
                        {
                            modBusVariableInt64 = loadVariable as ModBusVariableInt64;
                            if (modBusVariableInt64 == null)
                            {
                                modBusVariableUInt64 = loadVariable as ModBusVariableUInt64;
                            }
                        }
                        break;
                    default:
                        modBusTelefonAKO_00 = loadVariable as ModBusVariableTelefonAKO_00;
                        break;
                }
                // Text types get the text box. The hex box is hidden for text and floating-point
                // types. The spinner stays visible for every non-text case, even when no cast
                // matched.
                textBoxVarText.Visible = (modBusTelefonAKO_00 != null) || (modBusIPAddressAKO_00 != null);
                checkBoxIsHex.Visible = (modBusTelefonAKO_00 == null) && (modBusFloat32 == null) && (modBusIPAddressAKO_00 == null) && (modBusVariableFloat64 == null);
                numericUpDown.Visible = (modBusTelefonAKO_00 == null) && (modBusIPAddressAKO_00 == null);
                dateTimePicker.Visible = false;
            }
            else
            {
                //Редактирем переменную - время.
                //Отображается другой контрол.
                Text = Resources.sEditDateTimeVariable;
                // Hex state is copied even though both controls are hidden for dates, so it is in
                // place if the dialog is reloaded with a numeric variable.
                checkBoxIsHex.Checked = loadVariable.ShowHex;
                numericUpDown.Hexadecimal = loadVariable.ShowHex;
                checkBoxIsHex.Visible = false;
                numericUpDown.Visible = false;
                dateTimePicker.Visible = true;
                textBoxVarText.Visible = false;
                // A ViewMode outside these three cases leaves the picker's previous Format.
                switch (modBusIDate.ViewMode)
                {
                    case ModBusDateTimeViewMode.OnlyDate:
                        dateTimePicker.Format = DateTimePickerFormat.Long;
                        
                        break;
                    case ModBusDateTimeViewMode.DateAndTime:
                        dateTimePicker.Format = DateTimePickerFormat.Custom;
                        dateTimePicker.CustomFormat = "HH:mm:ss - dd MMMM yyyy";
                        break;
                    case ModBusDateTimeViewMode.OnlyTime:
                        dateTimePicker.Format = DateTimePickerFormat.Time;
                        break;
                }
                // DateTimePicker throws when Value lies outside MinDate..MaxDate, so an
                // out-of-range stored date is replaced by the current time.
                if ((modBusIDate.DateTimeValue >= dateTimePicker.MinDate) && (modBusIDate.DateTimeValue <= dateTimePicker.MaxDate))
                    dateTimePicker.Value = modBusIDate.DateTimeValue;
                else
                    dateTimePicker.Value = DateTime.Now;

                
            }
            

            if (modBusIDate == null)
            {
                // Integer values are widened to decimal here so one clamp expression serves every
                // integer type.
                decimal val = 0;

                if (modBusFloat32 != null)
                {
                    checkBoxIsHex.Enabled = false;
                    numericUpDown.DecimalPlaces = 6;
                    // Decimal range is used because a float can exceed any narrower limit. Casting
                    // NaN, infinity or a magnitude beyond decimal throws, and the catch then shows
                    // decimal.MinValue.
                    numericUpDown.Maximum = decimal.MaxValue;
                    numericUpDown.Minimum = decimal.MinValue;
                    try
                    {
                        numericUpDown.Value = (decimal)modBusFloat32.Value;
                    }
                    catch (Exception)
                    {
                        numericUpDown.Value = decimal.MinValue;
                    }
                }
                
                if (modBusVariableFloat64 != null)
                {
                    checkBoxIsHex.Enabled = false;
                    // Twelve places for 64-bit floats against six for 32-bit ones.
                    numericUpDown.DecimalPlaces = 12;
                    numericUpDown.Maximum = decimal.MaxValue;
                    numericUpDown.Minimum = decimal.MinValue;
                    try
                    {
                        numericUpDown.Value = (decimal)modBusVariableFloat64.Value;
                    }
                    catch (Exception)
                    {
                        numericUpDown.Value = decimal.MinValue;
                    }
                }

                if (modBusInt32 != null)
                {
                    checkBoxIsHex.Enabled = false;
                    numericUpDown.Maximum = int.MaxValue;
                    numericUpDown.Minimum = int.MinValue;
                    val = modBusInt32.Value;
                    // Clamps into the spinner range, because setting Value outside
                    // Minimum..Maximum throws. Here the range equals the type's own, so the clamp
                    // only guards the pattern.
                    numericUpDown.Value = (val > numericUpDown.Maximum) ? numericUpDown.Maximum : ((val < numericUpDown.Minimum) ? numericUpDown.Minimum : val);
                }

                if (modBusUInt32 != null)
                {
                    // BCD values are limited to decimal digits, so hex display is turned off for
                    // them.
                    checkBoxIsHex.Enabled = !modBusUInt32.IsBCD;
                    if (checkBoxIsHex.Enabled)
                        checkBoxIsHex.Checked = loadVariable.ShowHex;
                    // Eight decimal digits for BCD: a value of 123456789 would be clamped on the
                    // next line to 99999999.
                    numericUpDown.Maximum = modBusUInt32.IsBCD ? 99999999 : uint.MaxValue;
                    numericUpDown.Minimum = 0;
                    val = modBusUInt32.Value; 
                    numericUpDown.Value = (val > numericUpDown.Maximum) ? numericUpDown.Maximum : ((val < numericUpDown.Minimum) ? numericUpDown.Minimum : val);
                }

                if (modBusVariableInt64 != null)
                {
                    checkBoxIsHex.Enabled = false;
                    numericUpDown.Maximum = long.MaxValue;
                    numericUpDown.Minimum = long.MinValue;
                    val = modBusVariableInt64.Value;
                    numericUpDown.Value = (val > numericUpDown.Maximum) ? numericUpDown.Maximum : ((val < numericUpDown.Minimum) ? numericUpDown.Minimum : val);
                }

                if (modBusVariableUInt64 != null)
                {
                    checkBoxIsHex.Enabled = !modBusVariableUInt64.IsBCD;
                    if (checkBoxIsHex.Enabled)
                        checkBoxIsHex.Checked = loadVariable.ShowHex;
                    // Sixteen decimal digits as the BCD limit for the 64-bit type.
                    numericUpDown.Maximum = modBusVariableUInt64.IsBCD ? 9999999999999999 : ulong.MaxValue;
                    numericUpDown.Minimum = 0;
                    val = modBusVariableUInt64.Value;
                    numericUpDown.Value = (val > numericUpDown.Maximum) ? numericUpDown.Maximum : ((val < numericUpDown.Minimum) ? numericUpDown.Minimum : val);
                }

                if (modBusInt16 != null)
                {
                    checkBoxIsHex.Enabled = false;
                    numericUpDown.Maximum = short.MaxValue;
                    numericUpDown.Minimum = short.MinValue;
                    val = modBusInt16.Value;
                    numericUpDown.Value = (val > numericUpDown.Maximum) ? numericUpDown.Maximum : ((val < numericUpDown.Minimum) ? numericUpDown.Minimum : val);
                }

                if (modBusUInt16 != null)
                {
                    checkBoxIsHex.Enabled = !modBusUInt16.IsBCD;
                    if (checkBoxIsHex.Enabled)
                        checkBoxIsHex.Checked = loadVariable.ShowHex;
                    // Four decimal digits as the BCD limit for the 16-bit type.
                    numericUpDown.Maximum = modBusUInt16.IsBCD ? 9999 : ushort.MaxValue;
                    numericUpDown.Minimum = 0;
                    val = modBusUInt16.Value;
                    numericUpDown.Value = (val > numericUpDown.Maximum) ? numericUpDown.Maximum : ((val < numericUpDown.Minimum) ? numericUpDown.Minimum : val);
                }

                if (modBusTelefonAKO_00 != null)
                {
                    // Text types are edited as strings, with no range or format check in this
                    // form.
                    textBoxVarText.Text = modBusTelefonAKO_00.StringValue;
                }
                if (modBusIPAddressAKO_00 != null)
                {
                    textBoxVarText.Text = modBusIPAddressAKO_00.StringValue;
                }
            }
            // Write is enabled only when some cast matched, so a click always has a target.
            buttonWrite.Enabled = (modBusFloat32 != null) || (modBusInt32 != null) || (modBusUInt32 != null) ||
                modBusInt16 != null || modBusUInt16 != null || modBusIDate != null || modBusIPAddressAKO_00 != null || modBusTelefonAKO_00 != null || modBusVariableFloat64!=null ||
                modBusVariableUInt64 != null || modBusVariableInt64 != null;
        }

        private void checkBoxIsHex_CheckedChanged(object sender, EventArgs e)
        {
            // Changes only how the spinner displays and parses its number; the stored Value is
            // unchanged.
            numericUpDown.Hexadecimal = checkBoxIsHex.Checked;
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            // A date variable is written only from the picker; the other fields are null in that
            // case anyway.
            if (modBusIDate != null)
                modBusIDate.DateTimeValue = dateTimePicker.Value;
            else
            {
                if (modBusFloat32 != null)
                {
                    // Decimal-to-integer casts drop any fractional part. The spinner's Minimum and
                    // Maximum, set when loading, keep the value inside each target type's range.
                    modBusFloat32.Value = (float)numericUpDown.Value;
                }
                if (modBusInt32 != null)
                {
                    modBusInt32.Value = (int)numericUpDown.Value;
                }
                if (modBusUInt32 != null)
                {
                    modBusUInt32.Value = (uint)numericUpDown.Value;
                }
                if (modBusInt16 != null)
                {
                    modBusInt16.Value = (short)numericUpDown.Value;
                }
                if (modBusUInt16 != null)
                {
                    modBusUInt16.Value = (ushort)numericUpDown.Value;
                }
                if (modBusIPAddressAKO_00 != null)
                {
                    // The text box content is handed to StringValue unchanged.
                    modBusIPAddressAKO_00.StringValue = textBoxVarText.Text;
                }
                if (modBusTelefonAKO_00 != null)
                {
                    modBusTelefonAKO_00.StringValue = textBoxVarText.Text;
                }
                if (modBusVariableFloat64 != null)
                {
                    modBusVariableFloat64.Value = (double)numericUpDown.Value;

                }
                if (modBusVariableUInt64 != null)
                {
                    modBusVariableUInt64.Value = (ulong)numericUpDown.Value;
                }
                if (modBusVariableInt64 != null)
                {
                    modBusVariableInt64.Value = (long)numericUpDown.Value;
                }
            }
    
            // Yes marks the Write button and OK the second button, so the caller can tell them
            // apart. The Cancel button returns Cancel through its designer setting and never
            // reaches this handler.
            DialogResult = ReferenceEquals(sender, buttonWrite) ? DialogResult.Yes : DialogResult.OK;            
            Close();
        }

        private void FormEditVariableValue_Load(object sender, EventArgs e)
        {
            // LoadVariableSettings overwrites this title for any non-null variable, so it remains
            // only when no variable was supplied.
            Text = Resources.FormEditVariableValue_compareSettings;
            LoadVariableSettings(srcVariable);
        }

        /// <summary>
        /// Disposes the designer container when it was created, then the form itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonWrite = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxIsHex = new System.Windows.Forms.CheckBox();
            this.numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.textBoxVarText = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonWrite
            // 
            this.buttonWrite.Enabled = false;
            this.buttonWrite.Location = new System.Drawing.Point(12, 45);
            this.buttonWrite.Name = "buttonWrite";
            this.buttonWrite.Size = new System.Drawing.Size(80, 30);
            this.buttonWrite.TabIndex = 0;
            this.buttonWrite.Text = "Запись";
            this.buttonWrite.UseVisualStyleBackColor = true;
            this.buttonWrite.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(112, 45);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(80, 30);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Отмена";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxIsHex
            // 
            this.checkBoxIsHex.AutoSize = true;
            this.checkBoxIsHex.Location = new System.Drawing.Point(12, 13);
            this.checkBoxIsHex.Name = "checkBoxIsHex";
            this.checkBoxIsHex.Size = new System.Drawing.Size(51, 17);
            this.checkBoxIsHex.TabIndex = 2;
            this.checkBoxIsHex.Text = "Hex?";
            this.checkBoxIsHex.UseVisualStyleBackColor = true;
            this.checkBoxIsHex.CheckedChanged += new System.EventHandler(this.checkBoxIsHex_CheckedChanged);
            // 
            // numericUpDown
            // 
            this.numericUpDown.Location = new System.Drawing.Point(69, 12);
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Size = new System.Drawing.Size(123, 20);
            this.numericUpDown.TabIndex = 0;
            this.numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.CustomFormat = "";
            this.dateTimePicker.Location = new System.Drawing.Point(12, 12);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(179, 20);
            this.dateTimePicker.TabIndex = 3;
            this.dateTimePicker.Visible = false;
            // 
            // textBoxVarText
            // 
            this.textBoxVarText.Location = new System.Drawing.Point(11, 13);
            this.textBoxVarText.Name = "textBoxVarText";
            this.textBoxVarText.Size = new System.Drawing.Size(180, 20);
            this.textBoxVarText.TabIndex = 4;
            this.textBoxVarText.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(12, 81);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(179, 30);
            this.button1.TabIndex = 0;
            this.button1.Text = "Отложенная запись";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.buttonWrite_Click);
            // 
            // FormEditVariableValue
            // 
            this.AcceptButton = this.buttonWrite;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(204, 123);
            this.Controls.Add(this.numericUpDown);
            this.Controls.Add(this.checkBoxIsHex);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.buttonWrite);
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.textBoxVarText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "FormEditVariableValue";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormEditVariableValue_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
