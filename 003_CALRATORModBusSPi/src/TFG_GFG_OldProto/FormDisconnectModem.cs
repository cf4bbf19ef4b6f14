/*
 * Hangs up a modem connection as soon as the dialog appears. The Shown handler calls HangUp, then
 * writes either success or the modem's last answer into the status label. Only after that does it
 * enable Close, so the window cannot be dismissed while hanging up.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIX;

namespace TFG_GFG_OldProto
{
    /// <summary>
    /// Разрыв связи через AT-модем: при показе окна модем переводится в командный режим и кладёт трубку (ATH).
    /// </summary>
    internal class FormDisconnectModem : Form
    {
        private Label labelState = new Label { AutoSize = false, Location = new Point(6, 8), Size = new Size(260, 36), Text = "Разрыв связи..." };
        private Button buttonClose = new Button { Text = "Закрыть", DialogResult = DialogResult.OK, Enabled = false };

        private UniATModem modem;

        public FormDisconnectModem(UniATModem modem)
        {
            this.modem = modem;
            buttonClose.Location = new Point(86, 50);
            buttonClose.Size = new Size(100, 30);
            Controls.AddRange(new Control[] { labelState, buttonClose });
            AcceptButton = CancelButton = buttonClose;
            ClientSize = new Size(272, 88);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Связь через модем";
            Shown += new EventHandler(this.FormDisconnectModem_Shown);
        }

        private void FormDisconnectModem_Shown(object sender, EventArgs e)
        {
            // Refresh runs before the blocking HangUp call so the initial "Разрыв связи..." text
            // is painted; otherwise the label would stay blank while the call runs on the UI
            // thread.
            labelState.Refresh();
            labelState.Text = modem.HangUp() ? "Связь разорвана" : "Модем не ответил: " + (modem.LastAnswer ?? "нет ответа");
            buttonClose.Enabled = true;
        }
    }
}
