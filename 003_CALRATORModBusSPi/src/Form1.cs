/*
 * This is the main window of a Modbus RTU service tool. It opens a serial port through one master
 * device object, attaches one slave device model chosen from a fixed list, and shows that model's
 * variables, packet counters and errors. Form1_Load restores the saved port settings, creates the
 * master, subscribes to its state events and calls LoadSlaveDevice. LoadSlaveDevice replaces the
 * slave at position 0, reshapes tabs and controls by the slave's runtime type, refills the
 * variable grid and reconciles the response timeout. Connection events from the master are posted
 * to the UI thread before they touch any control. Opening the port saves parity and stop-bit codes
 * that must match the decoding in Form1_Load, and the master must exist before LoadSlaveDevice
 * runs because that method uses it first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO.Ports;

using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;
using CALRATOR.ModBus.SPI_SC_Logic;

namespace CALRATOR.ModBus.SPISC
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Row index the variable grid should scroll back to after LoadSlaveDevice rebuilds it. A
        /// value of -1 means none, and LoadSlaveDevice resets it to -1 once used, so a set value
        /// applies to the next reload only.
        /// </summary>
        private int m_selRowNumber = -1;
        private int m_ReportId = -1;
        private double[] m_Rep_V = new double[6];
        private TimeSpan m_Rep_NSTime = TimeSpan.Zero;

        public Form1()
        {
            InitializeComponent();
            // Each installed printer name is added to both printer combos in the order the
            // printing API lists them. With no printers installed, both lists stay empty.
            foreach (string prn in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
            {
                comboBoxPrinter.Items.Add(prn);
                comboBoxSPiPRn.Items.Add(prn);
            }
            // The lambda reads the report combo and date picker text when a page is printed, not
            // when the form is built. The page title therefore follows the user's current choice:
            // the report text, a space, then the picker's date text.
            m_GFGA_PrintPageEventHandler = (s, e) => PrintReportPage(e,
                comboBoxReport.Text + " " + dateTimePickerReport.Text, groupBox14, dataGridViewReport);
        }

        /// <summary>
        /// Write-only switch for the controls that need an open port. One chained assignment gives
        /// all five controls the same Enabled state. Form1_Load and buttonClosePort_Click pass
        /// false, and a successful open passes true.
        /// </summary>
        private bool UserControlsEnabled
        {
            set
            {
                checkBoxAutoUpdate.Enabled
                    = buttonSlaveReport.Enabled
                    = buttonFirmwareWriter.Enabled
                    = checkBoxDebugMode.Enabled
                    = groupBoxDataRec.Enabled
                    = value;
            }
        }

        /// <summary>
        /// Write-only sink for a parsed slave report. Each assignment copies the identity fields
        /// into the text boxes and the model flags into the check boxes.
        /// </summary>
        SolveNoModBusDeviceReportParser SlaveReportData
        {
            set
            {
                textBoxManufacturer.Text = value.DeviceManufacturer;
                textBoxDeviceType.Text = value.DeviceType;
                textBoxDeviceVersion.Text = value.DeviceVersion.ToString();
                // The serial number is shown as 12 uppercase hex digits padded with leading zeros,
                // e.g. 0x1A2B becomes 000000001A2B.
                textBoxDeviceSerialNumber.Text = value.DeviceSerialNumber.ToString("X12");
                textBoxDeviceName.Text = value.DeviceName;
                // The run flag is rendered as a Russian on/off word rather than True/False.
                textBoxDeviceState.Text = value.DeviceRunStatus ? "Включён" : "Отключён";

                //Новые данные
                checkBoxIsPivot.Checked = value.PilotModel;
                checkBoxIsSerialModel.Checked = value.SerialModel;
                checkBoxIsModification.Checked = value.Modification;
                checkBoxIsAutonomous.Checked = value.Autonomous;
                checkBoxIsSpecial.Checked = value.SpecialModel;
                checkBoxWithBootLoader.Checked = value.WithBootLoader;
            }
        }

        /// <summary>
        /// The title shows the full assembly version and the selected device item. LoadSlaveDevice
        /// calls this, so it replaces the shorter title that Form1_Load writes first.
        /// </summary>
        void SetFormName()
        {
            this.Text = String.Format("Технологическое ПО v{0}: {1}",
                    Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                    comboBoxDevice.SelectedItem);
        }

        /// <summary>
        /// The order of the startup steps matters. Controls start disabled until a port opens, the
        /// master is created before any LoadSlaveDevice call, and the state event handlers are
        /// wired before the port may be opened automatically below.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            this.Text = "Технологическое ПО: Modbus - v" + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            UserControlsEnabled = false;

            // A saved window position with a negative X or Y is reset to the origin.
            if ((Location.X < 0) || (Location.Y < 0))
            {
                Location = new Point(0, 0);
            }

            // Decodes the stored parity code, mirroring the encoding in buttonOpenPort_Click: 1
            // gives Even, 2 gives Odd, and 0 or any other value gives None.
            Parity tmpPar;
            switch (Properties.Settings.Default.LastCOMPortParity)
            {
                case 1:
                    {
                        tmpPar = Parity.Even;
                        break;
                    }
                case 2:
                    {
                        tmpPar = Parity.Odd;
                        break;
                    }
                default:
                    {
                        tmpPar = Parity.None;
                        break;
                    }
            }

            // Decodes the stored stop-bit code: 1 gives One, 2 gives OnePointFive, 3 gives Two,
            // and 0 or any other value gives StopBits.None. The decoded parity and stop bits are
            // then pushed, with the stored port name and speed, into the port settings control.
            StopBits tmpStB;

            switch (Properties.Settings.Default.LastCOMPortStopBits)
            {
                case 1:
                    {
                        tmpStB = StopBits.One;
                        break;
                    }
                case 2:
                    {
                        tmpStB = StopBits.OnePointFive;
                        break;
                    }
                case 3:
                    {
                        tmpStB = StopBits.Two;
                        break;
                    }
                default:
                    {
                        tmpStB = StopBits.None;
                        break;
                    }
            }

            ((ISerialPortSettings)comPortSettingsUserControl).LoadSerialPortIOSettings(
                new SerialPortIOSettings(
                        Properties.Settings.Default.LastUsedCOMPort,
                        Properties.Settings.Default.LastCOMPortSpeed,
                        tmpPar,
                        tmpStB
                    ), false);

            // The RTU master is created here; the rest of the form reaches the bus through this
            // instance.
            mdev = new ModBusMasterDeviceRTU();

            // The preamble is applied only while checkBox2 is ticked, and null clears it.
            // LoadSlaveDevice later sets checkBox2 by device type and calls
            // checkBox2_CheckedChanged.
            if (checkBox2.Checked)
            {
                mdev.PacketPreambleS = (byte)numericUpDown3.Value;
            }
            else
            {
                mdev.PacketPreambleS = null;
            }

            // The master's event goes to a thin forwarder, and the delegate stored on the next
            // line is what that forwarder posts to the UI thread. Both lines are needed for state
            // changes to reach the controls.
            mdev.ConnectionStateChangedEvent += new ConnectionStateChanged(mdev_ConnectionStateChangedEvent);
            ConnectionStateChangedDelegate = new ConnectionStateChanged(mdev_ConnectionStateChangedEventInvokeImpl);


            // A Device_GFG_A_dP4_VRG_01 is attached first without reading the saved device index.
            // The combo is then pointed at index 8, which is the index case 8 of the saved-index
            // switch in LoadSlaveDevice maps to that same type.
            LoadSlaveDevice(new Device_GFG_A_dP4_VRG_01());


            comboBoxDevice.SelectedIndex = 8;
            // The port is opened automatically only when a port name was saved by an earlier
            // successful open; the click handler is called directly.
            if (string.IsNullOrEmpty(Properties.Settings.Default.LastUsedCOMPort) == false)
            {
                buttonOpenPort_Click(buttonOpenPort, EventArgs.Empty);
            }
            //Загрузка запомненного набора выбранных переменных
            int[] selPoints = ObjToStr.DeserializeFromString(Properties.Settings.Default.LastSelAOIndexes) as int[];
            // Saved auto-read marks are row indexes into the variable grid. A null or empty array
            // leaves every mark off. Indexes at or past the current row count are skipped, e.g.
            // saved {2, 40} with 30 rows marks row 2 only.
            if ((selPoints != null) && (selPoints.Length > 0))
            {
                // Достаём индекс колонки
                int colIdx = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;
                for (int i = 0; i < selPoints.Length; i++)
                {
                    if (selPoints[i] < dataGridViewWorkVariables.RowCount)
                        dataGridViewWorkVariables[colIdx, selPoints[i]].Value = "1";
                }
            }
            // Runs again after the restore, so the preamble follows checkBox2 as LoadSlaveDevice
            // left it.
            checkBox2_CheckedChanged(checkBox2, EventArgs.Empty);

            // When the running version string differs from the stored one, the saved slave
            // settings string is cleared. The device is then reloaded from the saved type index,
            // so settings written under another version are not reused.
            if (P_CurSWVer != Properties.Settings.Default.LastSWVer)// обнуляем прошлый выбор прибора
            {
                Properties.Settings.Default.SlaveSettingsStr = string.Empty;
                LoadSlaveDevice(null);
            }
        }

        string P_CurSWVer
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version.ToString(4);
            }
        }

        /// <summary>
        /// Attaches one slave model to the master and rebuilds the UI for it. A non-null argument
        /// is used as is; with null, the device is rebuilt from the saved type index and the saved
        /// settings string. Tab pages, archive addresses, preamble and timeout are then set from
        /// the object's runtime type, the variable grid is refilled, and finally the slave is added
        /// to the master.
        /// </summary>
        void LoadSlaveDevice(ModBusSlaveDevice slaveDev)
        {
            // Only the slave at position 0 is removed, by its UnitID. Repeated calls therefore
            // swap that slave rather than adding new ones beside it.
            if (mdev.SlaveDevicesCount > 0) // сохраняем настройки установленного
            {
                ModBusSlaveDevice setSlaveDevice = mdev.GetSlaveDeviceReferenceByNum(0);
                if (setSlaveDevice != null)
                {
                    mdev.RemoveSlaveDeviceByID(setSlaveDevice.UnitID);
                }
            }

            // Restore path: the combo is disabled while the device is rebuilt and re-enabled after
            // the switch.
            if (slaveDev == null)
            {
                comboBoxDevice.Enabled = false;
                int selIndex = Properties.Settings.Default.LastDevicce;
                // The stored index selects a combo item only when nothing is selected yet. An
                // index past the end of the list falls back to item 0.
                if (comboBoxDevice.SelectedIndex < 0)
                {
                    if (selIndex >= comboBoxDevice.Items.Count)
                    {
                        comboBoxDevice.SelectedIndex = 0;
                    }
                    else
                    {
                        comboBoxDevice.SelectedIndex = selIndex;
                    }
                }
                // Запрашиваем последний загруженный прибор
                switch (selIndex)
                {
                    // Each case deserializes the saved settings string and keeps the result only
                    // if it has the type for that index; otherwise a fresh default instance is
                    // made. The switch uses the stored index, not the combo selection, e.g. a
                    // stored 3 restores a GFG_A_01.
                    case 1:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                as ModBusSlaveDeviceTFG_S_Conv;

                            if (slaveDev == null)
                            {
                                slaveDev = new ModBusSlaveDeviceTFG_S_Conv();
                            }
                            break;
                        }
                    case 2:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                as Device_Vzlet_ESRV_4177;
                            if (slaveDev == null)
                            {
                                slaveDev = new Device_Vzlet_ESRV_4177();
                            }
                            break;
                        }
                    case 3:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as GFG_A_01;
                            if (slaveDev == null)
                            {
                                slaveDev = new GFG_A_01();
                            }
                            break;
                        }
                    case 4:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as GFG_A_02;
                            if (slaveDev == null)
                            {
                                slaveDev = new GFG_A_02();
                            }

                            break;
                        }
                    case 5:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as GFG_A_03;
                            if (slaveDev == null)
                            {
                                slaveDev = new GFG_A_03();
                            }
                            break;
                        }
                    case 6:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as GFG_A_01_VRG;
                            if (slaveDev == null)
                            {
                                slaveDev = new GFG_A_01_VRG();
                            }
                            break;
                        }
                    case 7:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as GFG_A_03_VRG;
                            if (slaveDev == null)
                            {
                                slaveDev = new GFG_A_03_VRG();
                            }
                            break;
                        }
                    case 8:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as Device_GFG_A_dP4_VRG_01;
                            if (slaveDev == null)
                            {
                                slaveDev = new Device_GFG_A_dP4_VRG_01();
                            }
                            break;
                        }
                    case 9:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as AKO_00;
                            if (slaveDev == null)
                            {
                                slaveDev = new AKO_00();
                            }
                            break;
                        }
                    case 10:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as AKO_00_Tambov;
                            if (slaveDev == null)
                            {
                                slaveDev = new AKO_00_Tambov();
                            }
                            break;
                        }
                    case 11:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as TFG_PP_A02;
                            if (slaveDev == null)
                            {
                                slaveDev = new TFG_PP_A02();
                            }
                            break;
                        }
                    case 12:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as TFG_PP_243;
                            if (slaveDev == null)
                            {
                                slaveDev = new TFG_PP_243();
                            }
                            break;
                        }
                    case 13:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as Device_TFG2S_VRG_01;
                            if (slaveDev == null)
                            {
                                slaveDev = new Device_TFG2S_VRG_01();
                            }
                            break;
                        }
                    case 14:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as EK_270;
                            if (slaveDev == null)
                            {
                                slaveDev = new EK_270();
                            }
                            break;
                        }
                    case 15:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as PressureSensor_v115;
                            if (slaveDev == null)
                            {
                                slaveDev = new PressureSensor_v115();
                            }
                            break;
                        }
                    case 16:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as PressureSensor_v201;
                            if (slaveDev == null)
                            {
                                slaveDev = new PressureSensor_v201();
                            }
                            break;
                        }
                    case 17:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as Device_UltraSound_001;
                            if (slaveDev == null)
                            {
                                slaveDev = new Device_UltraSound_001();
                            }
                            break;
                        }
                    case 18:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as Device_RS2M_001;
                            if (slaveDev == null)
                            {
                                slaveDev = new Device_RS2M_001();
                            }
                            break;
                        }
                    case 19:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as EmptyDevice_PP;
                            if (slaveDev == null)
                            {
                                slaveDev = new EmptyDevice_PP();
                            }
                            break;
                        }
                    case 20:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                     as Device_SPI_Grand_01;
                            if (slaveDev == null)
                            {
                                slaveDev = new Device_SPI_Grand_01();
                            }
                            break;
                        }
                    // Index 0 and every index not listed above, such as 21 or a negative value,
                    // give a Device_SPISC.
                    case 0:
                    default:
                        {
                            slaveDev = ObjToStr.DeserializeFromString(Properties.Settings.Default.SlaveSettingsStr)
                                as Device_SPISC;

                            if (slaveDev == null)
                            {
                                slaveDev = new Device_SPISC();
                            }
                            break;
                        }
                }
                comboBoxDevice.Enabled = true;
                // The saved index is overwritten with whatever the combo now shows.
                Properties.Settings.Default.LastDevicce = comboBoxDevice.SelectedIndex;
            }
            // The combo's Tag keeps a reference to the active slave object.
            comboBoxDevice.Tag = slaveDev;

            #region Тип приборов, которые закручиваются в хаб через шину MODBus
            // Five types count as hub devices. For these, checkBox2 is ticked and its handler
            // runs; for every other type it is cleared and the handler also runs.
            bool isSensorHubDevice = (slaveDev is PressureSensor_v201)
                || (slaveDev is PressureSensor_v115)
                || (slaveDev is GFG_A_01)
                || (slaveDev is GFG_A_02)
                || (slaveDev is GFG_A_03);
            checkBox2.Checked = isSensorHubDevice;
            checkBox2_CheckedChanged(checkBox2, EventArgs.Empty);
            if (isSensorHubDevice)
            {
                if ((slaveDev is PressureSensor_v201) || (slaveDev is PressureSensor_v115))
                {
                    // Pressure sensors get fixed values in numericUpDown3 and numericUpDown9. The
                    // three GFG_A hub types keep whatever those controls already held.
                    numericUpDown3.Value = 85;
                    numericUpDown9.Value = 10;  // для токового выхода прибора минимальнyй интервал опроса сделали 10 мс
                }
            }
            #endregion

            #region Тест функций
            // ValueChanged does not fire when a value is set to what it already was. Both handlers
            // are therefore called directly, so the current values are applied in every case.
            numericUpDown3_ValueChanged(numericUpDown3, EventArgs.Empty);
            numericUpDown9_ValueChanged(numericUpDown9, EventArgs.Empty);
            #endregion

            // The AKO group box is shown and enabled only for an AKO_00 slave.
            groupBox12.Enabled = slaveDev is AKO_00;
            groupBox12.Visible = slaveDev is AKO_00;

            // The archive range number control and its timeout control are shown and enabled only
            // for Device_GFG_A_dP4_VRG_01.
            bool visDP4 = (slaveDev is Device_GFG_A_dP4_VRG_01);
            label45.Enabled = visDP4; // Номер дифференциального диапазона измерения в архивной записи
            label45.Visible = visDP4;
            numericUpDownArcNumber.Enabled = visDP4;
            numericUpDownArcNumber.Visible = visDP4;

            label51.Enabled = visDP4; // Таймаут ожидания перехода к новому дифференциальному диапазону (сек)
            label51.Visible = visDP4;
            numericUpDown10.Enabled = visDP4;
            numericUpDown10.Visible = visDP4;

            #region Те для кого есть перечень внутренних переменных
            // Добавляем вкладку внутренних перемненых для различных приборов
            if ((slaveDev is Device_SPISC))
            {
                // tabPage3 and tabPage4 are added or removed as a pair, keyed on whether tabPage3
                // is present. A later region may add tabPage3 back alone, so
                // ModBusSlaveDeviceTFG_S_Conv ends up with tabPage3 only, while Device_SPISC gets
                // both pages.
                if (tabControl1.TabPages.Contains(tabPage3) == false)
                {
                    tabControl1.TabPages.Add(tabPage3);
                    tabControl1.TabPages.Add(tabPage4);
                }
            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPage3))
                {
                    tabControl1.TabPages.Remove(tabPage3);
                    tabControl1.TabPages.Remove(tabPage4);
                }
            }
            #endregion

            #region Перечень вкладок для функций, специфичных для GFG-A
            // GFG_A_01, GFG_A_02 and GFG_A_03 get tabPage6; for any other type it is removed if
            // present.
            if ((slaveDev is GFG_A_01) || (slaveDev is GFG_A_02) || (slaveDev is GFG_A_03))
            {
                if (tabControl1.TabPages.Contains(tabPage6) == false)
                {
                    tabControl1.TabPages.Add(tabPage6);
                }
            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPage6))
                {
                    tabControl1.TabPages.Remove(tabPage6);
                }
            }
            #endregion

            #region Протокол нового типа
            if (mdev != null)
            {
                // If checkBox2 ended up disabled, it is cleared and the master's preamble is set
                // to null, whatever the hub logic above chose.
                if (!checkBox2.Enabled)
                {
                    checkBox2.Checked = false;
                    mdev.PacketPreambleS = null;
                }
            }

            #endregion

            #region Те для кого есть отдельно считаные группы
            // Devices that are read through variable groups. The slave timeout is set to 3500 ms
            // before the timeout reconciliation below, so the timeout control ends at 3.5 s or
            // more. Group reading is switched on here, but is switched off again further down if
            // the slave has no groups.
            if ((slaveDev is GFG_A_01_VRG) || (slaveDev is GFG_A_03_VRG)
                || (slaveDev is AKO_00) || (slaveDev is Device_GFG_A_dP4_VRG_01)
                || (slaveDev is Device_TFG2S_VRG_01
                ))
            {
                slaveDev.ResponseTimeOut = 3500;
                checkBoxUseGroups.Checked = true;

                if ((slaveDev is GFG_A_01_VRG) || (slaveDev is GFG_A_03_VRG))
                {
                    tabPage5.Text = "Архив GFG-A";
                    tabPage7.Text = "Журнал событий GFG-A";
                    if (slaveDev is GFG_A_01_VRG)
                    {
                        // Each device stores its archive request address and event journal select
                        // address in the settings and mirrors them into numericUpDown2 and
                        // numericUpDown8. In every branch the journal address is 7 above the
                        // archive address, e.g. 0x4035 + 7 = 0x403C and 0x401C + 7 = 0x4023.
                        Properties.Settings.Default.GfgA_ArcRecRequestAddr = 0x4035;
                        Properties.Settings.Default.LastJEventSelectNumberAddress = 0x403C;
                    }
                    else
                    {
                        Properties.Settings.Default.GfgA_ArcRecRequestAddr = 0x401C;
                        Properties.Settings.Default.LastJEventSelectNumberAddress = 0x4023;
                    }
                    numericUpDown2.Value = Properties.Settings.Default.GfgA_ArcRecRequestAddr;
                    numericUpDown8.Value = Properties.Settings.Default.LastJEventSelectNumberAddress;
                }
                else if (slaveDev is AKO_00)
                {
                    tabPage5.Text = "Архив КО";
                    tabPage7.Text = "Журнал событий КО";
                    Properties.Settings.Default.GfgA_ArcRecRequestAddr = 0x4160;
                    numericUpDown2.Value = Properties.Settings.Default.GfgA_ArcRecRequestAddr;
                    Properties.Settings.Default.LastJEventSelectNumberAddress = 0x4167;
                    numericUpDown8.Value = Properties.Settings.Default.LastJEventSelectNumberAddress;
                }
                else
                {
                    if (slaveDev is Device_GFG_A_dP4_VRG_01)
                    {
                        tabPage5.Text = "Архив GFG-A dP4";
                        tabPage7.Text = "Журнал событий GFG-A dP4";
                        Properties.Settings.Default.GfgA_ArcRecRequestAddr = 0x4037;
                        numericUpDown2.Value = Properties.Settings.Default.GfgA_ArcRecRequestAddr;
                        // Here the offset is computed: 0x4037 + 7 = 0x403E.
                        Properties.Settings.Default.LastJEventSelectNumberAddress = Properties.Settings.Default.GfgA_ArcRecRequestAddr + 7;
                        numericUpDown8.Value = Properties.Settings.Default.LastJEventSelectNumberAddress;
                    }
                    if (slaveDev is Device_TFG2S_VRG_01)
                    {
                        tabPage5.Text = "Архив TFG-2S";
                        tabPage7.Text = "Журнал событий TFG-2S";
                        Properties.Settings.Default.GfgA_ArcRecRequestAddr = 0x401B;
                        numericUpDown2.Value = Properties.Settings.Default.GfgA_ArcRecRequestAddr;
                        // Same offset: 0x401B + 7 = 0x4022.
                        Properties.Settings.Default.LastJEventSelectNumberAddress = Properties.Settings.Default.GfgA_ArcRecRequestAddr + 7;
                        numericUpDown8.Value = Properties.Settings.Default.LastJEventSelectNumberAddress;
                    }
                }

                // The archive tab, the journal tab and tabPage8 are added and removed as a trio,
                // keyed on tabPage5, and are appended at the end of the tab strip.
                if (tabControl1.TabPages.Contains(tabPage5) == false)
                {
                    tabControl1.TabPages.Add(tabPage5);
                    tabControl1.TabPages.Add(tabPage7);
                    tabControl1.TabPages.Add(tabPage8);
                }

                // button5 is enabled only on this path; the other path leaves its state as it was.
                button5.Enabled = true;
            }
            else
            {
                #region Delete Tabs 
                if (tabControl1.TabPages.Contains(tabPage5))
                {
                    tabControl1.TabPages.Remove(tabPage5);
                    tabControl1.TabPages.Remove(tabPage7);
                    tabControl1.TabPages.Remove(tabPage8);
                }
                #endregion
            }
            #endregion

            #region Те для кого есть функции закрытия/открытия
            // This region runs after the earlier one and has the last word on tabPage3: it is
            // added for Device_SPISC and ModBusSlaveDeviceTFG_S_Conv and removed for every other
            // type. groupBox16 is shown only for Device_SPISC.
            if (((slaveDev is Device_SPISC) || (slaveDev is ModBusSlaveDeviceTFG_S_Conv)))
            {
                if (!tabControl1.TabPages.Contains(tabPage3))
                {
                    tabControl1.TabPages.Add(tabPage3);
                }
                groupBox16.Visible = slaveDev is Device_SPISC;

            }
            else
            {
                if (tabControl1.TabPages.Contains(tabPage3))
                {
                    tabControl1.TabPages.Remove(tabPage3);
                }
            }
            #endregion

            #region Обновление значений
            // The combo text is set from the saved index whenever that index is non-negative. This
            // also happens on the non-null path, where the saved index was not updated.
            if (Properties.Settings.Default.LastDevicce >= 0)
            {
                comboBoxDevice.Text = comboBoxDevice.Items[Properties.Settings.Default.LastDevicce].ToString();
            }
            SetFormName();

            // Variables are fetched by increasing index until the first null. The grid gets one
            // row per variable in index order, each headed by its address as four hex digits
            // (0x4035 gives 4035) and tinted with its group's color when it belongs to a group.
            int i = 0;
            ModBusVariable tmpVar = null;

            dataGridViewWorkVariables.Rows.Clear();
            do
            {
                tmpVar = slaveDev.GetVariableReference(i++);
                if (tmpVar != null)
                {
                    int idx = dataGridViewWorkVariables.Rows.Add(tmpVar.Name);
                    dataGridViewWorkVariables.Rows[idx].HeaderCell.Value = tmpVar.MemAddress.ToString("X4");
                    ModbusVariablesGroup tmpGr = slaveDev.GetGroupByVariableRef(tmpVar);
                    if (tmpGr != null)
                    {
                        dataGridViewWorkVariables.Rows[idx].DefaultCellStyle.BackColor = tmpGr.BackgroundColor;
                    }
                }
            }
            while (tmpVar != null);
            // Group reading can stay on only when the slave has a non-empty group list; otherwise
            // the box is cleared, overriding the earlier check.
            checkBoxUseGroups.Enabled = (slaveDev.GroupsList != null) && (slaveDev.GroupsList.Count > 0);
            if (checkBoxUseGroups.Enabled == false)
            {
                checkBoxUseGroups.Checked = false;
            }

            // The unit address comes from the address control, cast to a byte, and is set before
            // the slave is added to the master.
            slaveDev.UnitID = (byte)numericUpDownAddress.Value;
            mdev.AddSlaveDevice(slaveDev);

            // The larger of the two timeouts wins. If the slave needs 3500 ms and the control
            // shows 2 s, the control becomes 3.5; if the control shows 5 s, the slave gets 5000
            // ms.
            if (slaveDev.ResponseTimeOut > (int)(numericUpDownTimeout.Value * 1000))
            {
                numericUpDownTimeout.Value = (decimal)slaveDev.ResponseTimeOut / 1000;
            }
            else
            {
                slaveDev.ResponseTimeOut = (int)(numericUpDownTimeout.Value * 1000);
            }

            // возвращаем конкретную строку куда надо прокрутить
            if (m_selRowNumber >= 0)
            {
                // A saved scroll row is applied only if it still fits the rebuilt grid, and it is
                // cleared either way.
                if (m_selRowNumber < dataGridViewWorkVariables.RowCount)
                {
                    dataGridViewWorkVariables.FirstDisplayedScrollingRowIndex = m_selRowNumber;
                }
                m_selRowNumber = -1;
            }
            #endregion
        }

        #region Обработка событий от Modbus-сообщений
        /// <summary>
        /// The master's event may be raised on any thread. BeginInvoke posts the handler
        /// asynchronously to the thread that owns groupBoxState, so the handler below runs where
        /// the controls live and the caller does not wait for it.
        /// </summary>
        private void mdev_ConnectionStateChangedEvent(object sender, CALRATOR.ModBusAPI.StateChangedEventArgs e)
        {
            groupBoxState.BeginInvoke( ConnectionStateChangedDelegate,
                sender, e);
        }

        /// <summary>
        /// Counter events copy the four packet counters and log any message, prefixed with the
        /// local long time. Done colours the state box green-yellow and Ready restores the default
        /// colour. Error logs its message, or a fixed fallback text when the message is empty,
        /// while ErrorRead logs only a non-empty message. Any other state changes nothing.
        /// </summary>
        private void mdev_ConnectionStateChangedEventInvokeImpl(object sender, CALRATOR.ModBusAPI.StateChangedEventArgs e)
        {
            switch (e.TypeOfAction)
            {
                case ModBusMasterState.EventCountersChanged:
                    {
                        numericUpDownPBad.Value = e.EventCounters.BadPackets;
                        numericUpDownPLost.Value = e.EventCounters.LostPackets;
                        numericUpDownPSended.Value = e.EventCounters.SendedPackets;
                        numericUpDownPNSended.Value= e.EventCounters.UnsendedPackets;
                        if (string.IsNullOrEmpty(e.Message) == false)
                        {
                            listBoxErrors.AppendText(DateTime.Now.ToLongTimeString() + " -> " + e.Message);
                            listBoxErrors.AppendText("\r\n");
                            listBoxErrors.ScrollToCaret();
                        }
                            break;
                        }
                case ModBusMasterState.Done:
                    {
                        groupBoxState.BackColor = Color.GreenYellow;
                        break;
                    }
                case ModBusMasterState.Ready:
                    {
                        groupBoxState.BackColor = SystemColors.Control;
                        break;
                    }
                case ModBusMasterState.Error:
                    {
                        listBoxErrors.AppendText(string.IsNullOrEmpty(e.Message) ? "Error Send Error" : e.Message);
                        listBoxErrors.AppendText("\r\n");
                        listBoxErrors.ScrollToCaret();

                        break;
                    }
                case ModBusMasterState.ErrorRead:
                    {
                        if (string.IsNullOrEmpty(e.Message) == false)
                        {
                            listBoxErrors.AppendText(e.Message);
                            listBoxErrors.AppendText("\r\n");
                            listBoxErrors.ScrollToCaret();
                        }
                        break;
                    }
            }

            // The error rate is (bad + lost) / sent × 100, computed after a counter event only and
            // only when sent is non-zero. For example, 3 bad and 2 lost out of 100 sent shows
            // 5.0%.
            if ((e.TypeOfAction == ModBusMasterState.EventCountersChanged) && (numericUpDownPSended.Value != 0))
            {
                labelErrorsIOPercent.Text = string.Format("Ошибок ввода/вывода: {0,3:F1}%",
                    (numericUpDownPBad.Value + numericUpDownPLost.Value) / numericUpDownPSended.Value * 100);
            }
        }
        #endregion

        #region Методы и обработчики, связанные с Open/Close портом
       /// <summary>
       /// Opens the port with whatever the settings control currently holds. On success the master
       /// starts work, the user controls are enabled and the port settings are saved. On failure
       /// the open button is restored and the master's error text is shown.
       /// </summary>
       private void buttonOpenPort_Click(object sender, EventArgs e)
        {
            groupBox8.Text = "Связь через модем"; // Так всегда для этого варианта
            buttonOpenPort.Enabled = false;
            // The rest of the handler runs only when the master is the RTU type created in
            // Form1_Load.
            ModBusMasterDeviceRTU mdevRtu = mdev as ModBusMasterDeviceRTU;

            if (mdevRtu != null)
            {
                // На всякий случай присваиваем значени из контролов
                mdevRtu.PortSettings = ((ISerialPortSettings)comPortSettingsUserControl).GetSerialPortIOSettings();
                if (mdev.Connect())
                {
                    // DoWork is turned on only after Connect reports success.
                    mdev.DoWork = true;
                    buttonOpenPort.Enabled = false;
                    buttonClosePort.Enabled = true;
                    UserControlsEnabled = true;

                    Properties.Settings.Default.LastUsedCOMPort = mdevRtu.PortSettings.SerialPortName;
                    Properties.Settings.Default.LastCOMPortSpeed = mdevRtu.PortSettings.SerialPortBaudRate;
                    // Parity is saved as 1 for Even, 2 for Odd and 0 for anything else. Stop bits
                    // are saved as 1 for One, 2 for OnePointFive, 3 for Two and 0 for anything
                    // else. These are the codes Form1_Load decodes.
                    switch (mdevRtu.PortSettings.SerialPortParity)
                    {
                        case Parity.Even:
                            {
                                Properties.Settings.Default.LastCOMPortParity = 1;
                                break;
                            }
                        case Parity.Odd:
                            {
                                Properties.Settings.Default.LastCOMPortParity = 2;
                                break;
                            }
                        default:
                            {
                                Properties.Settings.Default.LastCOMPortParity = 0;
                                break;
                            }
                    }

                    switch (mdevRtu.PortSettings.SerialPortStopBits)
                    {
                        case StopBits.One:
                            {
                                Properties.Settings.Default.LastCOMPortStopBits = 1;
                                break;
                            }
                        case StopBits.OnePointFive:
                            {
                                Properties.Settings.Default.LastCOMPortStopBits = 2;
                                break;
                            }
                        case StopBits.Two:
                            {
                                Properties.Settings.Default.LastCOMPortStopBits = 3;
                                break;
                            }
                        default:
                            {
                                Properties.Settings.Default.LastCOMPortStopBits = 0;
                                break;
                            }

                    }

                    radioButtonReadRec.Enabled = mdev.IsConnected;
                    // Reading all records is offered only for combo item 0 while connected.
                    radioButtonReadAll.Enabled = (comboBoxDevice.SelectedIndex == 0) && (mdev.IsConnected);

                    radioButtonReadRec_CheckedChanged(radioButtonReadRec, EventArgs.Empty);
                    radioButtonReadAll_CheckedChanged(radioButtonReadRec, EventArgs.Empty);

                    buttonReadJournal.Enabled = true;
                    buttonCall.Enabled = true;
                }
                else
                {
                    buttonReadJournal.Enabled = false;
                    radioButtonReadRec.Enabled = false;
                    radioButtonReadAll.Enabled = false;

                    buttonOpenPort.Enabled = true;
                    buttonClosePort.Enabled = false;
                    MessageBox.Show(mdevRtu.ErrorMessage, "Не могу подключиться к порту " + mdevRtu.PortName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The port settings control is editable exactly when the open button is enabled.
                comPortSettingsUserControl.Enabled = buttonOpenPort.Enabled;
            }
        }

        /// <summary>
        /// Polling stops first, then any modem session is ended through a modal dialog and dropped,
        /// and only then is the port disconnected. Afterwards auto-update is turned off, with its
        /// handler called directly, and the port-dependent controls are disabled.
        /// </summary>
        private void buttonClosePort_Click(object sender, EventArgs e)
        {
            mdev.DoWork = false;

            if (m_ATModem != null)
            {
                TFG_GFG_OldProto.FormDisconnectModem formDm = new TFG_GFG_OldProto.FormDisconnectModem(m_ATModem);
                formDm.ShowDialog();
                formDm.Dispose();
                m_ATModem = null;
                groupBox8.Text = "Связь через модем";
                buttonCall.Text = "Управление модемом";
            }


            mdev.Disconnect();

            buttonOpenPort.Enabled = true;
            buttonClosePort.Enabled = false;
            if (checkBoxAutoUpdate.Checked == true)
            {
                checkBoxAutoUpdate.Checked = false;
                // The handler is called directly with null event args right after the box is
                // cleared.
                checkBoxAutoUpdate_CheckedChanged(checkBoxAutoUpdate, null);
            }
            comPortSettingsUserControl.Enabled = buttonOpenPort.Enabled;
            UserControlsEnabled = false;

            radioButtonReadRec.Enabled = false;
            radioButtonReadAll.Enabled = false;
            buttonReadArc.Enabled = false;
            buttonGetRecord.Enabled = false;

            buttonReadJournal.Enabled = false;
            buttonCall.Enabled = false;
        }
        #endregion

        /// <summary>
        /// Adds a user-defined variable to the slave at position 0. The edit dialog is seeded with
        /// that slave's variable list. Only a Yes result with non-null settings adds the variable
        /// to the slave and appends a grid row with its name and hex address; unlike rows filled by
        /// LoadSlaveDevice, this row gets no group colour. The dialog is disposed afterwards.
        /// </summary>
        private void buttonAddVariable_Click(object sender, EventArgs e)
        {
            ModBusSlaveDevice tmpSlave = mdev.GetSlaveDeviceReferenceByNum(0);

            FormEditVariableProperties tmpVarPropEdit = new FormEditVariableProperties();
            tmpVarPropEdit.LoadVariableProperties(tmpSlave.GetVariablesIList(), 0, false);
            tmpVarPropEdit.ShowDialog();
            if (tmpVarPropEdit.DialogResult == DialogResult.Yes)
            {
                if (tmpVarPropEdit.UserVariableSettings != null)
                {
                    mdev.GetSlaveDeviceReferenceByNum(0).AddVariable(tmpVarPropEdit.UserVariableSettings);

                    int idx = dataGridViewWorkVariables.Rows.Add(tmpVarPropEdit.UserVariableSettings.Name);
                    dataGridViewWorkVariables.Rows[idx].HeaderCell.Value = tmpVarPropEdit.UserVariableSettings.MemAddress.ToString("X4");
                }
            }
            tmpVarPropEdit.Dispose();
        }
    }
}
