/*
 * Writes holding-register variables of slave 0 one at a time from a modal dialog that starts work
 * as soon as it is shown. The constructor only lays out the label and progress bar. The Shown
 * handler walks the slave's variable list, skips entries that are not writable holding registers
 * or not in the address list, and stops at the first failed write. The outcome is returned through
 * DialogResult and FailWriteIndex.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
    /// <summary>
    /// Запись переменных HR ведомого устройства 0 (всех или с адресами из списка) по одной,
    /// с индикацией хода записи; останавливается на первой ошибке.
    /// </summary>
    public class FormWriteVariables : Form
    {
        private readonly ModBusMasterDevice mdev;
        /// <summary>
        /// Null means every writable holding register is written. Otherwise only variables whose
        /// MemAddress is in this list are written.
        /// </summary>
        private readonly List<ushort> addresses;
        private readonly ProgressBar progressBar = new ProgressBar();
        private readonly Label labelState = new Label();

        /// <summary>
        /// Адрес переменной, запись которой не удалась; -1 - записаны все
        /// </summary>
        public int FailWriteIndex = -1;

        public FormWriteVariables(ModBusMasterDevice masterDevice, List<ushort> addrs)
        {
            mdev = masterDevice;
            addresses = addrs;
            Text = "Запись переменных";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 70);
            labelState.SetBounds(12, 9, 376, 20);
            progressBar.SetBounds(12, 35, 376, 23);
            Controls.Add(labelState);
            Controls.Add(progressBar);
            Shown += new EventHandler(FormWriteVariables_Shown);
        }

        void FormWriteVariables_Shown(object sender, EventArgs e)
        {
            IList<ModBusVariable> vars = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();
            progressBar.Maximum = vars.Count;
            // The FailWriteIndex test in the condition ends the pass right after a failure. The
            // bar advances for every variable, skipped ones too, so a full pass ends at Maximum.
            for (int i = 0; i < vars.Count && FailWriteIndex < 0; i++)
            {
                ModBusVariable v = vars[i];
                progressBar.Value = i + 1;
                if (v.Segment != ModBusMemSegment.HoldingRegisters || v.ReadOnly
                    || (addresses != null && !addresses.Contains(v.MemAddress)))
                    continue;
                labelState.Text = "Запись: " + v.Name;
                // The handler runs on the UI thread, so DoEvents lets the new label text and bar
                // position repaint before the blocking write.
                Application.DoEvents();
                ModBusError err = ModBusError.None;
                // The write is addressed by the variable's index i in the list, but a failure
                // records its register address.
                if (!mdev.WriteVariableValue(0, i, ref err))
                    FailWriteIndex = v.MemAddress;
            }
            // Setting DialogResult closes the modal form. An empty variable list gives OK.
            DialogResult = FailWriteIndex < 0 ? DialogResult.OK : DialogResult.Abort;
        }
    }
}
