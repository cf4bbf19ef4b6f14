/*
 * Exports rows of values to an Excel workbook through late-bound COM automation. Open starts or
 * reuses an Excel instance, adds a workbook, names its active sheet after the file and keeps the
 * path. WriteStartHeader and WriteData then fill rows downward from CurrentRow, and Close adds a
 * finish header, saves to the kept path and releases Excel. The state_good flag gates every write,
 * failures in WriteData and WriteStartHeader clear it, and error messages go to LastErrorString.
 */
namespace CALRATOR.ModBus.SPISC
{
    using CALRATOR.ModBusAPI;
    using CALRATOR.ModBusAPI.Forms.IO.Export;
    using Microsoft.VisualBasic;
    using System;
    using System.Runtime.InteropServices;

    internal class DataExporterExcel : DataExporter
    {
        /// <summary>
        /// Excel application object: null until Open, and set back to null by Close.
        /// </summary>
        private dynamic excelObj;
        private dynamic excelWorkSheet;
        /// <summary>
        /// One-based row where the next write lands; each written row advances it by one.
        /// </summary>
        public int CurrentRow = 1;
        /// <summary>
        /// Path passed to Open, which Close later uses as the save target.
        /// </summary>
        private string saveDlgFileName; // JUST FOR EXCEL

        /// <summary>
        /// The finish header and save happen only while state_good holds, but Excel is quit and
        /// released either way, and state_good ends false even after an exception.
        /// </summary>
        public override void Close()
        {
            try
            {
                if (excelObj != null)
                {
                    if (state_good)
                    {
                        WriteDoneHeader();
                        excelObj.Save(saveDlgFileName);
                    }
                    excelObj.Quit();
                    // Releasing the COM wrapper and then forcing a collection lets the Excel
                    // process let go of its references.
                    Marshal.FinalReleaseComObject(excelObj);
                    excelObj = null;
                    GC.Collect();
                }
            }
            catch (Exception e)
            {
                LastErrorString = e.Message;
            }
            state_good = false;
        }

        /// <summary>
        /// Starts a separate Excel instance only to read its version, and returns null if Excel
        /// cannot be created.
        /// </summary>
        public static string GetExcelVersion()
        {
            string version = null;
            try
            {
                dynamic excel = Interaction.CreateObject("Excel.Application", string.Empty);
                version = excel.Version.ToString();
                Marshal.FinalReleaseComObject(excel);
            }
            catch
            {
            }
            return version;
        }

        /// <summary>
        /// When state_good is already true, nothing happens and true is returned.
        /// </summary>
        public override bool Open(string fileName, bool append)
        {
            if (!state_good)
            {
                try
                {
                    if (excelObj == null)
                    {
                        excelObj = Interaction.CreateObject("Excel.Application", string.Empty);
                    }
                    excelObj.DisplayAlerts = false;
                    excelObj.Caption = "ТПО SPi-SC";
                    excelObj.Workbooks.Add();
                    excelWorkSheet = excelObj.ActiveSheet;
                    // имя листа: имя файла без пути и расширения, не длиннее 31 символа
                    string sheetName = System.IO.Path.GetFileNameWithoutExtension(fileName);
                    excelWorkSheet.Name = sheetName.Length > 31 ? sheetName.Substring(0, 31) : sheetName;
                    saveDlgFileName = fileName;
                    excelObj.Visible = true;
                    state_good = true;
                }
                catch (Exception e)
                {
                    LastErrorString = e.Message;
                }
            }
            return state_good;
        }

        public override void WriteData(object[] data)
        {
            if (state_good)
            {
                try
                {
                    // The range spans columns 1 to data.Length of the current row, so the array
                    // fills one cell per value; three values at row 5 fill A5:C5.
                    dynamic range = excelWorkSheet.Range[excelWorkSheet.Cells[CurrentRow, 1], excelWorkSheet.Cells[CurrentRow, data.Length]];
                    range.Value = data;
                    CurrentRow++;
                }
                catch (Exception e)
                {
                    LastErrorString = e.Message;
                    state_good = false;
                }
            }
        }

        /// <summary>
        /// Written once per start header, because the done flag blocks repeats.
        /// </summary>
        public override void WriteDoneHeader()
        {
            try
            {
                if (excelObj != null && state_good && !doneHeaderHasBeenWrited)
                {
                    // Leaves two blank rows: with CurrentRow at 10 the header goes to row 12 and
                    // the next write goes to row 13.
                    CurrentRow += 2;
                    dynamic range = excelWorkSheet.Cells[CurrentRow++, 1];
                    range.Font.Size = 20;
                    range.Font.Italic = true;
                    range.Font.Bold = true;
                    range.Value2 = string.Format("Завершение чтения: {0}", DateTime.Now.ToString());
                    doneHeaderHasBeenWrited = true;
                }
            }
            catch (Exception e)
            {
                LastErrorString = e.Message;
            }
        }

        public override void WriteStartHeader(string[] header)
        {
            if (state_good)
            {
                try
                {
                    // Sets every column's width to 15 before writing the start header cell.
                    dynamic range = excelWorkSheet.Columns;
                    range.ColumnWidth = 15;
                    range = excelWorkSheet.Cells[CurrentRow++, 1];
                    range.ColumnWidth = 15;
                    range.Font.Size = 20;
                    range.Font.Italic = true;
                    range.Font.Bold = true;
                    range.Value2 = string.Format("Начало чтения: {0}", DateTime.Now.ToString());
                    // Column names become the row after the start header, and clearing the done
                    // flag lets Close write a finish header again.
                    WriteData(header);
                    doneHeaderHasBeenWrited = false;
                }
                catch (Exception e)
                {
                    LastErrorString = e.Message;
                    state_good = false;
                }
            }
        }

        public string Version
        {
            get
            {
                // Null when no Excel instance is open.
                return excelObj == null ? null : excelObj.Version;
            }
        }
    }
}
