/*
 * Dials a device through an AT modem. The constructor restores the last phone number, speed choice
 * and retry count from application settings. The Call button saves them back, prepares the modem
 * with the AT+CBST code for the chosen speed, then dials until a connect or until the retry count
 * runs out. Progress and modem replies go into a status label that is repainted at once, because
 * the whole sequence blocks the UI thread. Success sets DialogResult.OK and closes the form; any
 * failure leaves it open for another try or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CALRATOR.ModBus.SPISC.Properties;
using GALDELIX;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Вызов прибора через AT-модем: номер, скорость канала, число попыток. DialogResult.OK - связь установлена.
    /// </summary>
    internal class FormCallDevice : Form
    {
        private static readonly string[] speeds = { "Авто", "2400", "4800", "9600", "14400" };
        /// <summary>
        /// This array is indexed in parallel with speeds: the combo index chosen selects the code,
        /// so index 3 ("9600") sends 7.
        /// </summary>
        private static readonly int[] cbstSpeeds = { 0, 4, 6, 7, 14 };    // AT+CBST=<скорость>,0,1

        private TextBox textBoxPhone = new TextBox();
        private ComboBox comboBoxSpeed = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private NumericUpDown numericUpDownRetry = new NumericUpDown { Minimum = 1, Maximum = 10 };
        private Label labelState = new Label { AutoSize = false, Location = new Point(6, 92), Size = new Size(300, 36) };
        private Button buttonCall = new Button { Text = "Позвонить" };
        private Button buttonCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };

        private UniATModem modem;

        public FormCallDevice(UniATModem modem)
        {
            this.modem = modem;
            string[] labels = { "Номер телефона", "Скорость", "Число попыток" };
            Control[] controls = { textBoxPhone, comboBoxSpeed, numericUpDownRetry };
            for (int i = 0; i < controls.Length; i++)
            {
                Controls.Add(new Label { Text = labels[i], Location = new Point(6, 8 + i * 28), Width = 130 });
                controls[i].Location = new Point(140, 6 + i * 28);
                controls[i].Width = 160;
                Controls.Add(controls[i]);
            }
            buttonCall.Location = new Point(6, 134);
            buttonCancel.Location = new Point(200, 134);
            buttonCall.Size = buttonCancel.Size = new Size(100, 30);
            buttonCall.Click += new EventHandler(this.buttonCall_Click);
            Controls.AddRange(new Control[] { labelState, buttonCall, buttonCancel });
            AcceptButton = buttonCall;
            CancelButton = buttonCancel;
            ClientSize = new Size(312, 172);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Связь через модем";

            comboBoxSpeed.Items.AddRange(speeds);
            textBoxPhone.Text = Settings.Default.LastPhoneNumber;
            comboBoxSpeed.SelectedIndex = Settings.Default.LastModemSpeedIndex;
            numericUpDownRetry.Value = Settings.Default.LastMaxModemRetry;
        }

        private void buttonCall_Click(object sender, EventArgs e)
        {
            // The settings are changed in memory here; this form never calls Save.
            Settings.Default.LastPhoneNumber = textBoxPhone.Text.Trim();
            Settings.Default.LastModemSpeedIndex = comboBoxSpeed.SelectedIndex;
            Settings.Default.LastMaxModemRetry = numericUpDownRetry.Value;

            ShowState("Проверка модема...");
            // Prepare runs before any dialling. If it fails, no call is attempted and the form
            // stays open with the modem's answer shown.
            if (!modem.Prepare(cbstSpeeds[comboBoxSpeed.SelectedIndex]))
            {
                ShowState("Модем не отвечает: " + (modem.LastAnswer ?? "нет ответа"));
                return;
            }
            CallResult res = CallResult.Cancelled;
            // The retry minimum is 1, so at least one call is always made. The loop stops at the
            // first ConnectOK; with 3 attempts where the first two fail, the third result decides.
            for (int i = 1; i <= numericUpDownRetry.Value && res != CallResult.ConnectOK; i++)
            {
                ShowState(string.Format("Набор номера {0}, попытка {1} из {2}...", textBoxPhone.Text, i, numericUpDownRetry.Value));
                res = modem.Call(textBoxPhone.Text.Trim());
            }
            if (res != CallResult.ConnectOK)
            {
                ShowState("Связь не установлена: " + (modem.LastAnswer ?? "модем не ответил"));
                return;
            }
            // On success, the label shows the modem's last answer before the form closes.
            ShowState(modem.LastAnswer);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void ShowState(string text)
        {
            labelState.Text = text;
            // Refresh repaints immediately. Without it, the label would not change until the
            // blocking modem calls return.
            labelState.Refresh();
        }
    }
}
