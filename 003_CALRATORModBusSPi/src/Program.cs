/*
 * Starts the Windows Forms interface with visual styles and GDI+ text rendering turned off, runs
 * Form1 as the main window, and shows any exception that escapes the message loop in an error box
 * before Main returns.
 */
using System;
using System.Windows.Forms;

namespace CALRATOR.ModBus.SPISC
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new Form1());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Критическая ошибка в работе программы", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
