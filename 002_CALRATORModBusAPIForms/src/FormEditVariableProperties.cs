/*
 * Dialog that lets the user define a new ModBus variable or edit one from a caller-supplied list,
 * then builds a typed ModBusVariable object from the controls. The caller passes the list, index
 * and mode through the constructor or LoadVariableProperties before showing the form. The Load
 * handler fills the data-type list from the ModBusDataType enum, then
 * LoadVariablePropertiesInternal picks a template variable, pushes it into the controls through
 * the UserVariableSettings setter and lists addresses already in use.
 * comboBoxDataType_SelectedValueChanged rebuilds the segment list and enables only the options
 * valid for the chosen type, then chains into the segment handler for the read-only rule. On
 * Accept the chosen type decides which ModBusVariable subclass is constructed, and the caller
 * reads it back through UserVariableSettings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALRATOR.ModBusAPI.Forms.Properties;

namespace CALRATOR.ModBusAPI.Forms
{
    public partial class FormEditVariableProperties : Form
    {
        /// <summary>
        /// For result object
        /// </summary>
        private ModBusVariable objectForResult;
        /// <summary>
        /// The caller's variable list, held by reference. This form only reads it, to pick a
        /// template variable and to list occupied addresses. Null is allowed and leads to a default
        /// UInt16 template.
        /// </summary>
        private IList<ModBusVariable> srcObjectListRef;
        /// <summary>
        /// Index into srcObjectListRef of the variable being edited. It is used only when
        /// isEditMode is true, both to choose the template and to leave that variable's own
        /// addresses out of the occupied list.
        /// </summary>
        private int editVariableNumber;
        /// <summary>
        /// When false the form adds a variable: the last list entry serves as the template and the
        /// default address is moved past it.
        /// </summary>
        private bool isEditMode = false;

        /// <summary>
        /// Get result object from form
        /// </summary>
        public ModBusVariable UserVariableSettings
        {
            // objectForResult is set only by buttonAccept_Click, so this stays null until Accept
            // succeeds. The setter below fills controls and leaves it untouched.
            get { return objectForResult; }
            set
            {
                ModBusVariable item = value;

                textBoxVarName.Text         = item.Name;
                textBoxVarDescription.Text  = item.Description;
                // NumericUpDown throws ArgumentOutOfRangeException for values above its Maximum,
                // which the designer sets to 65520.
                numericUpDownVarAddress.Value = item.MemAddress;

                // Start with the flag group off; it is switched back on further down only for
                // single-bit variables.
                SingleBitSettingsOnFormEnabled = false;

                // The segment index is chosen before the data type on purpose.
                // comboBoxDataType_SelectedValueChanged saves the current segment index, rebuilds
                // the list and restores it. Both rebuilt lists hold two items, with the read-only
                // kind at 0 and the writable kind at 1. So index 1 chosen here for Coils becomes
                // sCoils, and for HoldingRegisters it becomes sHoldingRegisters.
                switch (item.Segment)
                {
                    case ModBusMemSegment.Coils:
                        {
                            // With more than three items index 3 is used, otherwise index 1, which
                            // is the Coils slot in the two-item bit list.
                            comboBoxMemSegment.SelectedIndex =
                                (comboBoxMemSegment.Items.Count > 3) ? 3 : 1; break;
                        }
                    case ModBusMemSegment.Inputs:
                        {
                            // Likewise index 2, or in the two-item list index 0, the discrete
                            // inputs slot.
                            comboBoxMemSegment.SelectedIndex =
                                (comboBoxMemSegment.Items.Count > 2) ? 2 : 0; break;
                        }
                    case ModBusMemSegment.HoldingRegisters:
                        {
                            comboBoxMemSegment.SelectedIndex = 1; break;
                        }
                    case ModBusMemSegment.InputRegisters:
                        {
                            comboBoxMemSegment.SelectedIndex = 0; break;
                        }
                }

                // Assumes ShortType numbers its values in the same order as the combo items, which
                // come from Enum.GetNames in the Load handler.
                comboBoxDataType.SelectedIndex = (int)item.ShortType;
                // Called directly as well, so the segment list and option states are rebuilt even
                // when the index did not change and no event fires. The handler clears every
                // option checkbox, so the stored values must be written after it.
                comboBoxDataType_SelectedValueChanged(this.comboBoxDataType, null);
                checkBoxIsReadOnly.Checked  = item.ReadOnly;
                checkBoxIsBCD.Checked       = item.IsBCD;

                // For BCD values the Hex box stays unchecked, the state the handler just left it
                // in.
                if(false == item.IsBCD)
                    checkBoxViewHex.Checked = item.ShowHex;

                switch (item.Quantity)
                {
                    case 1:
                        {
                            // Single DIG variable
                            if (item is ModBusVariableByte)
                            {
                                // Byte variables use the shared checkbox for the upper-byte choice
                                // and are forced read-only with the box locked. This matches the
                                // segment handler, which never enables read-only for Byte or
                                // SByte.
                                checkBoxUseUpperByteOrFloatMicrochip.Checked    = (item as ModBusVariableByte).UseUpperByte;
                                checkBoxIsReadOnly.Enabled  =   false;
                                checkBoxIsReadOnly.Checked  =   true;
                            }

                            // Only single-bit items turn the flag group back on.
                            if (item is ModBusVariableSingleBit)
                                SingleBitSettingsOnFormEnabled = true;
                            break;
                        }
                    // Quantity is the register count, so 2 covers 32-bit values.
                    case 2:
                        {
                            // 32-bit variable (Int32, UInt32, Float32)
                            if (item is ModBusVariableUInt32)
                            {
                                // Restores the byte order into the combo. The Float32 test sits
                                // inside the UInt32 test, so its Microchip flag is read only for
                                // items that pass both.
                                SelectedBytesOrder = item.BytesOrder;

                                if (item is ModBusVariableFloat32)
                                    checkBoxUseUpperByteOrFloatMicrochip.Checked
                                        = (item as ModBusVariableFloat32).IsMicrochip;
                                else if (item.IsBCD == false)
                                    checkBoxViewHex.Checked = item.ShowHex;
                            }
                            break;
                        }
                    case 4:
                        {
                            // 64-bit variable (Int64, UInt64, Float64)
                            if ((item is ModBusVariableInt64) || (item is ModBusVariableUInt64) 
                                || (item is ModBusVariableFloat64))
                            {
                                SelectedBytesOrder = item.BytesOrder;

                                // Among the 64-bit types only UInt64 restores the Hex option, and
                                // only when it is not BCD.
                                if ((item is ModBusVariableUInt64) && (false == item.IsBCD))
                                    checkBoxViewHex.Checked = item.ShowHex;
                            }
                            break;
                        } 
                }

            }
        }

        #region Constructors

        /// <summary>
        /// Parameterless constructor. Without a later LoadVariableProperties call the form falls
        /// back to a default UInt16 template.
        /// </summary>
        public FormEditVariableProperties()
        {
            InitializeComponent();
        }

        public FormEditVariableProperties(IList<ModBusVariable> srcObjectList, Int32 editVariableNumber,
            bool isEditMode)
            : this()
        {
            // Values are only stored here; the controls are filled when the Load event runs.
            this.srcObjectListRef = srcObjectList;
            this.editVariableNumber = editVariableNumber;
            this.isEditMode = isEditMode;
        }

        /// <summary>
        /// Same as the three-argument constructor, for a form built with the parameterless one. It
        /// must be called before the form is shown, because loading happens in the Load handler.
        /// </summary>
        public void LoadVariableProperties(IList<ModBusVariable> srcObjectList, Int32 editVariableNumber,
            bool isEditMode)
        {
            this.srcObjectListRef = srcObjectList;
            this.editVariableNumber = editVariableNumber;
            this.isEditMode = isEditMode;
        }

        /// <summary>
        /// Fills the form from the stored list in steps: choose a template, push it through
        /// UserVariableSettings, then adjust the title, button text, default address and
        /// occupied-address list.
        /// </summary>
        private void LoadVariablePropertiesInternal()
        {
            // Title and button start in add mode and are switched below only for a non-empty list
            // in edit mode.
            this.Text = "Новая переменная ModBus";

            buttonAccept.Text = Resources.sAdd;
            listBoxUsedAddresses.Items.Clear();

            ModBusVariable item = null;

            // Builds the segment list before any template is applied. The data-type index is -1 at
            // this point, so the register segments are listed and index 0 is selected.
            comboBoxDataType_SelectedValueChanged(this, null);

            if (null == srcObjectListRef)
            {
                // Default template: a UInt16 at address 0 in the input registers, named after the
                // form title. BCD is off and read-only is set, following the UInt16 constructor
                // argument order used in buttonAccept_Click.
                item = new ModBusVariableUInt16(Text, 0, ModBusMemSegment.InputRegisters, false, true);
            }
            else
            {
                // An empty list is handled the same way as a null one.
                if (0 == srcObjectListRef.Count)
                {
                    item = new ModBusVariableUInt16(Text, 0, ModBusMemSegment.InputRegisters, false, true);
                }
                else
                {
                    // Edit mode shows the selected variable; add mode copies the last variable's
                    // settings as a starting point. The index must lie within the list.
                    item = srcObjectListRef[isEditMode ? editVariableNumber : srcObjectListRef.Count - 1];
                }
            }

           UserVariableSettings = item;

           if ((srcObjectListRef != null) && (srcObjectListRef.Count > 0))
           {
               // edit mode
               if (isEditMode == true)
               {
                   buttonAccept.Text = Resources.sAccept;
                   Text = "Изменение параметров переменной ModBus";
               }

               // automaticaly calculate default variable address
               if (false == isEditMode)
               {
                   // Places the new variable right after the template. For example, a template at
                   // 0010h with Quantity 2 gives a default of 0012h.
                   numericUpDownVarAddress.Value += item.Quantity;
                   // The copied name usually makes this true, so a template-based add can be
                   // accepted at once.
                   buttonAccept.Enabled = (textBoxVarName.Text.Length > 0 ? true : false);
               }

               // fill out occupied address list
               for (int i = 0; i < srcObjectListRef.Count; i++)
               {
                   // In edit mode the edited variable is skipped so its own registers don't appear
                   // as taken. In add mode every variable is listed.
                   if ((i != editVariableNumber) || (isEditMode == false))
                   {
                       // Adds one entry per occupied register, formatted as four uppercase hex
                       // digits with a segment prefix. For example, an HR variable at 0100h with
                       // Quantity 2 adds HR:0100h and HR:0101h. The list box is sorted, so entries
                       // are ordered by text.
                       for (int j = 0; j < srcObjectListRef[i].Quantity; j++)
                       {
                           switch (srcObjectListRef[i].Segment)
                           {
                               case ModBusMemSegment.HoldingRegisters:
                                   {
                                       listBoxUsedAddresses.Items
                                           .Add(String.Format("HR:{0:X4}h",
                                                              (srcObjectListRef[i].MemAddress + j)));
                                       break;
                                   }
                               case ModBusMemSegment.InputRegisters:
                                   {
                                       listBoxUsedAddresses.Items
                                           .Add(String.Format("IR:{0:X4}h",
                                                              (srcObjectListRef[i].MemAddress + j)));
                                       break;
                                   }
                               case ModBusMemSegment.Coils:
                                   {
                                       listBoxUsedAddresses.Items
                                           .Add(String.Format("C:{0:X4}h",
                                                              (srcObjectListRef[i].MemAddress + j)));
                                       break;
                                   }
                               case ModBusMemSegment.Inputs:
                                   {
                                       listBoxUsedAddresses.Items
                                           .Add(String.Format("I:{0:X4}h",
                                                              (srcObjectListRef[i].MemAddress + j)));
                                       break;
                                   }
                           }
                       }
                   }
               }
           }
        }

        #endregion

        #region Helpers

        #region Helper: convert to enum

        /// <summary>
        /// Maps the segment combo text back to the enum by comparing it with the resource strings.
        /// Null or unknown text gives Undefined.
        /// </summary>
        private ModBusMemSegment GetSegmentFromText(string text)
        {
            if (text == Resources.sCoils) return ModBusMemSegment.Coils;
            else if (text == Resources.sDiscreteInputs) return ModBusMemSegment.Inputs;
            else if (text == Resources.sHoldingRegisters) return ModBusMemSegment.HoldingRegisters;
            else if (text == Resources.sInputRegisters) return ModBusMemSegment.InputRegisters;

            return ModBusMemSegment.Undefined;
        }

        private ModBusBytesOrder GetBytesOrderFromText(string text)
        {
            // The order of the case labels does not matter; null or unmatched text falls to
            // BE_4321.
            switch (text)
            {
                default: return ModBusBytesOrder.BE_4321;
                case "BE 4321": return ModBusBytesOrder.BE_4321;
                case "BE 3412": return ModBusBytesOrder.BE_3412;
                case "LE 1234": return ModBusBytesOrder.LE_1234;
                case "LE 2143": return ModBusBytesOrder.LE_2143;
            }
        }

        private ModBusBytesOrder SelectedBytesOrder
        {
            get
            {
                // SelectedItem is null when nothing is chosen, which also yields BE_4321.
                return GetBytesOrderFromText(comboBoxBytesOrder.SelectedItem as string);
            }
            set
            {
                Int32 index = 0;

                // Index values follow the designer's item order. BE_4321 and any unlisted value
                // keep index 0.
                switch (value)
                {
                    case ModBusBytesOrder.BE_3412: { index = 1; break; }
                    case ModBusBytesOrder.LE_1234: { index = 2; break; }
                    case ModBusBytesOrder.LE_2143: { index = 3; break; }
                }

                // An index beyond the item list is ignored rather than assigned.
                if (index < comboBoxBytesOrder.Items.Count)
                    comboBoxBytesOrder.SelectedIndex = index;
            }
        }

        #endregion

        /// <summary>
        /// Write-only switch for the flag settings. The warning group is disabled whatever value is
        /// passed.
        /// </summary>
        private bool SingleBitSettingsOnFormEnabled
        {
            set
            {
                groupBoxFlagSettings.Enabled = value;
                groupBoxWarningSettings.Enabled = false;
                textBoxFlagIsTrue.Enabled  = value;
                textBoxFlagIsFalse.Enabled = value;
            }
        }

        #endregion
        
        #region Eventhandlers

        private void FormEditVariableProperties_Load(object sender, EventArgs e)
        {
            // In the designer only a marker name is shown, and no data or resources are loaded.
            if (DesignMode)
            {
                textBoxVarName.Text = "Design Mode";
                return;
            }

            comboBoxDataType.Items.Clear();
            // Enum.GetNames returns names ordered by value, so SelectedIndex equals the
            // ModBusDataType value when the values run 0, 1, 2 without gaps. Every cast between
            // index and enum in this class relies on that.
            comboBoxDataType.Items.AddRange(Enum.GetNames(typeof(ModBusDataType)));

            buttonCancel.Text = Resources.sCancel;

            // Runs after the type list exists, so the template's type index can be selected.
            LoadVariablePropertiesInternal();
        }

        /// <summary>
        /// Re-derives the segment list and option states for the chosen type. It runs on the event
        /// and is also called directly from the setter and from LoadVariablePropertiesInternal.
        /// </summary>
        private void comboBoxDataType_SelectedValueChanged(object sender, EventArgs e)
        {
            // Accept needs both a type and a non-empty name; textBoxVarName_TextChanged applies
            // the same rule.
            if (comboBoxDataType.SelectedItem != null)
                buttonAccept.Enabled = (textBoxVarName.Text.Length > 0);

            comboBoxMemSegment.Enabled = true;

            int dataTypeIndex = comboBoxDataType.SelectedIndex;
            // Saved before Clear, which resets the selection to -1.
            int memSegmentIndex = comboBoxMemSegment.SelectedIndex;

            comboBoxMemSegment.Items.Clear();

            // Index 0 gets the bit segments and every other type gets the register segments. Both
            // lists put the read-only segment first.
            if (dataTypeIndex == 0) // 1-bit variable
            {
                comboBoxMemSegment.Items.Add(Resources.sDiscreteInputs);
                comboBoxMemSegment.Items.Add(Resources.sCoils);
            }
            else
            {
                comboBoxMemSegment.Items.Add(Resources.sInputRegisters);
                comboBoxMemSegment.Items.Add(Resources.sHoldingRegisters);
            }

            // Restoring the index keeps the read or write side when switching between bit and
            // register types. An index of -1 falls back to the first item.
            if (memSegmentIndex < 0)
                comboBoxMemSegment.SelectedIndex = 0;
            else
                comboBoxMemSegment.SelectedIndex = memSegmentIndex;

            // Every type-specific option is reset first, so the switch below only needs to enable
            // what the new type allows.
            checkBoxViewHex.Enabled             = false;
            checkBoxViewHex.Checked             = false;
            checkBoxIsBCD.Enabled               = false;
            checkBoxIsBCD.Checked               = false;
            checkBoxUseUpperByteOrFloatMicrochip.Enabled = false;
            checkBoxUseUpperByteOrFloatMicrochip.Checked = false;
            comboBoxBytesOrder.Enabled          = false;
            checkBoxIsBCD.Enabled               = false;

            SingleBitSettingsOnFormEnabled      = false;

            if ((dataTypeIndex == (int)ModBusDataType.SByte)
                || (dataTypeIndex == (int)ModBusDataType.Byte)
                || (dataTypeIndex == (int)ModBusDataType.Float32))
            {
                // One checkbox serves two roles: upper-byte choice for SByte and Byte, and
                // Microchip format for Float32. Other types hide it.
                checkBoxUseUpperByteOrFloatMicrochip.Enabled 
                    = checkBoxUseUpperByteOrFloatMicrochip.Visible = true;
                checkBoxUseUpperByteOrFloatMicrochip.Text = dataTypeIndex == (int)ModBusDataType.Float32
                                                            ? "Формат Microchip"
                                                            : "Использовать старший байт";  
            }
            else
            {
                checkBoxUseUpperByteOrFloatMicrochip.Visible = false;
            }

            // Unlisted indices, including -1, leave all options disabled.
            switch ((ModBusDataType)dataTypeIndex)
            {
                case ModBusDataType.SingleBit:
                    {
                        SingleBitSettingsOnFormEnabled 
                            = true;
                        break;
                    }
                case ModBusDataType.Byte:
                case ModBusDataType.Word:
                    {
                        checkBoxIsBCD.Enabled
                            = checkBoxViewHex.Enabled = true;
                        break; 
                    }
                case ModBusDataType.UInt32:
                    {
                        comboBoxBytesOrder.Enabled  = true;
                        checkBoxIsBCD.Enabled 
                            = checkBoxViewHex.Enabled = true;
                        break;
                    }
                case ModBusDataType.Int32:
                case ModBusDataType.Float32:
                case ModBusDataType.UInt64:
                case ModBusDataType.Int64:
                case ModBusDataType.Float64:
                case ModBusDataType.DateUnix:
                case ModBusDataType.IPAddressAKO_00:
                    {
                        comboBoxBytesOrder.Enabled  = true;
                        break;
                    }
                case ModBusDataType.SByte:
                case ModBusDataType.SWord:
                case ModBusDataType.TelefonAKO_00:
                case ModBusDataType.DateSPI_Grand:
                case ModBusDataType.DateAKO_00:
                case ModBusDataType.DateOLE:
                    { break; }
            }

            // buttonAccept_Click parses this Text. A blank text for types without a byte order
            // therefore resolves to BE_4321 through GetBytesOrderFromText.
            comboBoxBytesOrder.Text = (comboBoxBytesOrder.Enabled) ? comboBoxBytesOrder.SelectedItem as string : string.Empty;

            // The new segment list and type can change whether read-only is allowed.
            comboBoxMemSegment_SelectedValueChanged(sender, e);
        }

        /// <summary>
        /// Unchecks read-only, then allows it only for writable segments and for types other than
        /// Byte and SByte. The setter writes the stored read-only value after this runs, so the
        /// order of steps there matters.
        /// </summary>
        private void comboBoxMemSegment_SelectedValueChanged(object sender, EventArgs e)
        {
            string strSelected = comboBoxMemSegment.SelectedItem as String;

            checkBoxIsReadOnly.Checked = false;
            checkBoxIsReadOnly.Enabled = !((strSelected == Resources.sInputRegisters)
                                            || (strSelected == Resources.sDiscreteInputs) 
                                            || (comboBoxDataType.SelectedIndex == (int)ModBusDataType.Byte)
                                            || (comboBoxDataType.SelectedIndex == (int)ModBusDataType.SByte));
        }

        /// <summary>
        /// Builds a fresh ModBusVariable from the controls, choosing the subclass from the type
        /// index. On success it closes with DialogResult.Yes; otherwise it leaves the form open and
        /// shows an error box.
        /// </summary>
        private void buttonAccept_Click(object sender, EventArgs e)
        {
            string name                     = textBoxVarName.Text;
            // The value fits in UInt16 because the control's Maximum is 65520.
            UInt16 address                  = (UInt16)numericUpDownVarAddress.Value;
            ModBusMemSegment segment        = GetSegmentFromText(comboBoxMemSegment.SelectedItem as string);
            bool readOnly                   = checkBoxIsReadOnly.Checked;


            switch ((ModBusDataType)comboBoxDataType.SelectedIndex)
            {
                case ModBusDataType.SingleBit:
                    {
                        // The flag texts are passed in false-then-true order.
                        objectForResult = new ModBusVariableSingleBit(name, address, segment, readOnly,
                                                                      textBoxFlagIsFalse.Text,
                                                                      textBoxFlagIsTrue.Text);
                        break;
                    }
                case ModBusDataType.Byte:
                    {
                        // Byte and SByte take no read-only argument.
                        objectForResult = new ModBusVariableByte(name, address, segment, 
                                                                 checkBoxUseUpperByteOrFloatMicrochip.Checked,
                                                                 checkBoxIsBCD.Checked);
                        break;
                    }
                case ModBusDataType.SByte:
                    {
                        objectForResult = new ModBusVariableSByte(name, address, segment, 
                                                                  checkBoxUseUpperByteOrFloatMicrochip.Checked);
                        break;
                    }
                case ModBusDataType.Word:
                    {
                        objectForResult = new ModBusVariableUInt16(name, address, segment,
                                                                   checkBoxIsBCD.Checked, readOnly);
                        break;
                    }
                case ModBusDataType.SWord:
                    {
                        objectForResult = new ModBusVariableInt16(name, address, segment,
                                                                  readOnly);
                        break;
                    }
                case ModBusDataType.UInt32:
                    {
                        // The byte order comes from the combo Text, which is blank when the combo
                        // is disabled, not from SelectedBytesOrder.
                        objectForResult = new ModBusVariableUInt32(name, address, segment,
                                                                   GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                   checkBoxIsBCD.Checked, readOnly);
                        break;
                    }
                case ModBusDataType.Int32:
                    {
                        objectForResult = new ModBusVariableInt32(name, address, segment,
                                                                  GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                  checkBoxIsReadOnly.Checked);
                        break;
                    }
                case ModBusDataType.Float32:
                    {
                        objectForResult = new ModBusVariableFloat32(name, address, segment,
                                                                    GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                    checkBoxUseUpperByteOrFloatMicrochip.Checked, 
                                                                    readOnly);
                        break;
                    }
                case ModBusDataType.UInt64:
                    {
                        objectForResult = new ModBusVariableUInt64(name, address, segment,
                                                                   GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                    readOnly);
                        break;
                    }
                case ModBusDataType.Int64:
                    {
                        objectForResult = new ModBusVariableInt64(name, address, segment,
                                                                  GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                    readOnly);
                        break;
                    }
                case ModBusDataType.Float64:
                    {
                        objectForResult = new ModBusVariableFloat64(name, address, segment,
                                                                    GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                    readOnly);
                        break;
                    }
                case ModBusDataType.DateUnix:
                    {
                        objectForResult = new ModBusVariableDateUNIX(name, address, segment,
                                                                     GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                        ModBusDateTimeViewMode.DateAndTime, readOnly);
                        break;
                    }
                case ModBusDataType.DateOLE:
                    {
                        objectForResult = new ModBusVariableDateOLE(name, address, segment,
                                                                    GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                        ModBusDateTimeViewMode.DateAndTime, readOnly);
                        break;
                    }
                case ModBusDataType.DateAKO_00:
                    {
                        objectForResult = new ModBusVariableDateAKO_00(name, address, segment,
                                                                       ModBusDateTimeViewMode.DateAndTime, readOnly);
                        break;
                    }
                case ModBusDataType.DateSPI_Grand:
                    {
                        objectForResult = new ModBusVariableDateSPIGrand(name, address, segment,
                                                                         ModBusDateTimeViewMode.DateAndTime, readOnly);
                        break;
                    }
                case ModBusDataType.IPAddressAKO_00:
                    {
                        objectForResult = new ModBusVariableIPAddressAKO_00(name, address, segment,
                                                                            GetBytesOrderFromText(comboBoxBytesOrder.Text),
                                                                            checkBoxIsReadOnly.Checked);
                        break;
                    }
                case ModBusDataType.TelefonAKO_00:
                    {
                        objectForResult = new ModBusVariableTelefonAKO_00(name, address, segment, 
                                                                          checkBoxIsReadOnly.Checked);
                        break;
                    }
                default:
                    {    
                        // Null routes to the message box below and leaves the form open.
                        objectForResult = null;
                        break;
                    }
            }

            if (objectForResult != null)
            {
                // Hex view and description are set after construction for every type, including
                // types whose Hex box is disabled.
                objectForResult.ShowHex     = checkBoxViewHex.Checked;
                objectForResult.Description = textBoxVarDescription.Text;

                // Matches the Accept button's designer DialogResult; Close then ends a modal
                // ShowDialog.
                DialogResult = DialogResult.Yes;
                Close();
                return;
            }

            MessageBox.Show("Тип данных " + ((ModBusDataType) comboBoxDataType.SelectedIndex).ToString()
                            + " не реализован", "Инициализация переменной", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }

        /// <summary>
        /// Keeps Accept in step with the name once a type is chosen.
        /// </summary>
        private void textBoxVarName_TextChanged(object sender, EventArgs e)
        {
            if (comboBoxDataType.SelectedItem != null)
                buttonAccept.Enabled = (textBoxVarName.Text.Length > 0);
        }
        #endregion
    }
}
