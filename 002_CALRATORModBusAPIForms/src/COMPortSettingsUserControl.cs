using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace CALRATOR.ModBusAPI.Forms
{
    /// <summary>
    /// Настройки последовательного порта: имя, скорость, чётность, стоповые биты, DTR, RTS
    /// </summary>
    public class COMPortSettingsUserControl : UserControl, ISerialPortSettings
    {
        private ComboBox comboBoxPortName = new ComboBox();
        private ComboBox comboBoxBaudRate = new ComboBox();
        private ComboBox comboBoxParity = new ComboBox();
        private ComboBox comboBoxStopBits = new ComboBox();
        private CheckBox checkBoxDTR = new CheckBox();
        private CheckBox checkBoxRTS = new CheckBox();

        /// <summary>
        /// The port and baud combos keep the default editable style, so any name or rate can be
        /// typed. Parity and stop bits are drop-down lists, so their SelectedItem is always an enum
        /// name.
        /// </summary>
        public COMPortSettingsUserControl()
        {
            comboBoxBaudRate.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            comboBoxParity.DropDownStyle = comboBoxStopBits.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxParity.Items.AddRange(Enum.GetNames(typeof(Parity)));
            // StopBits.None is not offered.
            comboBoxStopBits.Items.AddRange(new object[] { StopBits.One.ToString(), StopBits.OnePointFive.ToString(), StopBits.Two.ToString() });
            checkBoxDTR.Text = "DTR";
            checkBoxRTS.Text = "RTS";

            string[] labels = { "Порт", "Скорость", "Чётность", "Стоп-биты" };
            Control[] controls = { comboBoxPortName, comboBoxBaudRate, comboBoxParity, comboBoxStopBits, checkBoxDTR, checkBoxRTS };
            // The first four controls get a label at x=3 and sit at x=68. The two check boxes get
            // no label: DTR goes to (3, 107) and RTS to (65, 133).
            for (int i = 0; i < controls.Length; i++)
            {
                if (i < labels.Length)
                    Controls.Add(new Label { Text = labels[i], Location = new System.Drawing.Point(3, 6 + i * 26), Width = 62 });
                controls[i].Location = new System.Drawing.Point(i < labels.Length ? 68 : 3 + (i - labels.Length) * 62, 3 + i * 26);
                controls[i].Width = i < labels.Length ? 92 : 60;
                Controls.Add(controls[i]);
            }
            Size = new System.Drawing.Size(163, 161);
            // Preselects parity and stop bits, so GetSerialPortIOSettings never parses a null
            // item.
            LoadSerialPortIOSettings(new SerialPortIOSettings(string.Empty, 9600, Parity.None, StopBits.One), false);
        }

        #region ISerialPortSettings implementation

        /// <summary>
        /// The port list is reread on every load, so newly attached ports appear. A saved name that
        /// is missing is still shown as typed text.
        /// </summary>
        public void LoadSerialPortIOSettings(SerialPortIOSettings srcSettingsRef, bool jumpToNextPort)
        {
            comboBoxPortName.Items.Clear();
            comboBoxPortName.Items.AddRange(SerialPort.GetPortNames());
            int portIndex = comboBoxPortName.Items.IndexOf(srcSettingsRef.SerialPortName);
            // Для нового порта предлагается следующий за занятым
            if (jumpToNextPort && portIndex >= 0 && portIndex + 1 < comboBoxPortName.Items.Count)
                comboBoxPortName.SelectedIndex = portIndex + 1;
            else
                comboBoxPortName.Text = srcSettingsRef.SerialPortName;
            // Set as text so a rate outside the list is kept.
            comboBoxBaudRate.Text = srcSettingsRef.SerialPortBaudRate.ToString();
            comboBoxParity.SelectedItem = srcSettingsRef.SerialPortParity.ToString();
            comboBoxStopBits.SelectedItem = srcSettingsRef.SerialPortStopBits.ToString();
            checkBoxDTR.Checked = srcSettingsRef.DTREnable;
            checkBoxRTS.Checked = srcSettingsRef.RTSEnable;
        }

        public void SetSerialPortName(string newSerialPortName)
        {
            comboBoxPortName.Text = newSerialPortName;
        }

        public SerialPortIOSettings GetSerialPortIOSettings()
        {
            int baudRate;
            // Text that is not a number falls back to 9600.
            if (!int.TryParse(comboBoxBaudRate.Text, out baudRate))
                baudRate = 9600;
            return new SerialPortIOSettings(comboBoxPortName.Text.Trim(), baudRate,
                (Parity)Enum.Parse(typeof(Parity), (string)comboBoxParity.SelectedItem),
                (StopBits)Enum.Parse(typeof(StopBits), (string)comboBoxStopBits.SelectedItem),
                checkBoxDTR.Checked, checkBoxRTS.Checked);
        }

        #endregion
    }
}
