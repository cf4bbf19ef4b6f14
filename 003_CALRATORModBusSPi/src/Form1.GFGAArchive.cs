/*
 * Fills the form's grids from device archives and from the event journal, which are read on a
 * background worker. The DoWork handlers run on the worker thread. They position the device with a
 * search or set-number request, then read records one at a time with 100 ms pauses, and pass each
 * record or status text out through ReportProgress. The ProgressChanged handlers run on the UI
 * thread: -1 carries a status text, -2 carries a journal error, and any other value carries a
 * record that is routed to a table builder by its type. The archive grid is transposed: column 0
 * holds parameter names and each record adds one column. While m_ReportId is non-negative, records
 * also feed a report grid and running-total labels kept in m_Rep_V and m_Rep_NSTime, which the
 * archive completion handler closes off.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using CALRATOR.ModBusAPI;
using CALRATOR.ModBusAPI.Forms;

namespace CALRATOR.ModBus.SPISC
{
    public partial class Form1 : Form
    {
#region Чтение архива ГФГ-А-01
        /// <summary>
        /// Добавляет одну запись архива ГФГ-А-01 в таблицу
        /// </summary>
        /// <param name="newRecord">Запись из архива</param>
        private void AddSingleGFGARecordToTable(GFGA_ArchiveSingleRecord newRecord)
        {
            // nowRow starts at -1 because every write below pre-increments it, so the first write
            // lands on row 0.
            int nowRow = -1;
            // The name column and all rows are built only when the grid is empty, so the grid has
            // to be cleared before a new read; a grid already laid out for another record type
            // keeps its row labels.
            if (dataGridView1.RowCount == 0)
            {
                dataGridView1.Columns.Add(C_ColumnNameWithNames, "Параметры");
                dataGridView1.Columns[0].Width = 150;
                dataGridView1.Columns[0].Frozen = true;
                // There are 23 fixed parameter rows, one row per timeNS element and one CRC16 row:
                // with 33 elements that is 24 + 33 = 57 rows, matching the labels written below.
                dataGridView1.Rows.Add(24 + newRecord.timeNS.Length);
                
                // заполнение первой колонки - параметрами
                dataGridView1[0, ++nowRow].Value = "Adr";
                dataGridView1[0, ++nowRow].Value = "TimeWork";
                dataGridView1[0, ++nowRow].Value = "TimeUnwork";
                dataGridView1[0, ++nowRow].Value = "RecordDate";
                dataGridView1[0, ++nowRow].Value = "Vr";
                dataGridView1[0, ++nowRow].Value = "Vn";
                dataGridView1[0, ++nowRow].Value = "Vvost_r";
                dataGridView1[0, ++nowRow].Value = "Vvost_n";
                dataGridView1[0, ++nowRow].Value = "Vsum_r";
                dataGridView1[0, ++nowRow].Value = "Vsum_n";
                dataGridView1[0, ++nowRow].Value = "Qr_sr";
                dataGridView1[0, ++nowRow].Value = "Qn_sr";
                dataGridView1[0, ++nowRow].Value = "Tsr";
                dataGridView1[0, ++nowRow].Value = "Psr";
                dataGridView1[0, ++nowRow].Value = "SumT";
                dataGridView1[0, ++nowRow].Value = "SumP";
                dataGridView1[0, ++nowRow].Value = "Ksg";
                dataGridView1[0, ++nowRow].Value = "Kper";
                dataGridView1[0, ++nowRow].Value = "Код НС";
                dataGridView1[0, ++nowRow].Value = "cnt_has";
                dataGridView1[0, ++nowRow].Value = "cnt_NS";
                dataGridView1[0, ++nowRow].Value = "dTimeArch";
                dataGridView1[0, ++nowRow].Value = "LenRecArch";
                // Only Length - 1 numbered labels are written, because the last timeNS element
                // gets the TimeNS_All label; for 33 elements the numbered labels run from TimeNS_0
                // to TimeNS_31.
                for (int i = 0; i < newRecord.timeNS.Length - 1; i++)
                {
                    dataGridView1[0, ++nowRow].Value = "TimeNS_" + i.ToString();
                }
                dataGridView1[0, ++nowRow].Value = "TimeNS_All";
                dataGridView1[0, ++nowRow].Value = "CRC16";
            }

            // ColumnCount is read before the add, so it is both the index of the new column and
            // the record number in its header: the first record goes to column 1 as "Запись №1".
            int nowColumn = dataGridView1.ColumnCount;
            dataGridView1.Columns.Add("Values" + nowColumn.ToString(), "Запись №" + nowColumn.ToString());
            dataGridView1.Columns[nowColumn].Width = 120;

            // заполнение нового столбца значениями
            nowRow = -1;
            // Values must be written in exactly the order of the labels above, row for row; Adr
            // and Kod_NS are shown in hex.
            dataGridView1[nowColumn, ++nowRow].Value = string.Format("0x{0:X}", newRecord.Adr);
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.TimeWork;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.TimeUnwork;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.RecordDate;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vr;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vn;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vvost_r;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vvost_n;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vsum_r;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vsum_n;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Qr_sr;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Qn_sr;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Tsr;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Psr;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.SumT;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.SumP;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Ksg;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Kper;
            dataGridView1[nowColumn, ++nowRow].Value = string.Format("0x{0:X}", newRecord.Kod_NS);
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.cnt_has;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.cnt_NS;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.dTimeArchive;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.lengthRecArchive;
            // Every timeNS element is written, including the last one, which sits in the
            // TimeNS_All row.
            for (int i = 0; i < newRecord.timeNS.Length; i++)
            {
                dataGridView1[nowColumn, ++nowRow].Value = newRecord.timeNS[i];
            }
            // CRC16 fills the last row.
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.CRC16;
        }

        /// <summary>
        /// Добавляет одну запись архива в таблицу отчета ГФГ-А-01
        /// </summary>
        /// <param name="newRecord">Запись из архива</param>
        private void AddSingleGFGARecordToReportTable(GFGA_ArchiveSingleRecord newRecord)
	    {
		    // Номер столбцов:
		    // 0 - Час/День
		    // 1 - Vr
		    // 2 - Vvost_r
		    // 3 - Vsum_r
		    // 4 - Vn
		    // 5 - Vvost_n
		    // 6 - Vsum_n
		    // 7 - Tsr
		    // 8 - Psr
		    // 9 - Код НС
		    // 10 - Время НС
		    int timeNSPos = newRecord.timeNS.Length;
            // The first report column is the hour of the record date for the hourly report
            // (m_ReportId 0) and the day of the month for any other report kind.
            int index = (m_ReportId == 0) ? newRecord.RecordDate.Hour : newRecord.RecordDate.Day;
            // Rows.Add returns the index of the new row, which decides below whether this is the
            // first record of the report; the last timeNS element is shown in seconds.
            int res = this.dataGridViewReport.Rows.Add(new object[] { index,
							      newRecord.Vr,
							      newRecord.Vvost_r,
							      newRecord.Vsum_r,
							      newRecord.Vn,
							      newRecord.Vvost_n,
							      newRecord.Vsum_n,
							      newRecord.Tsr,
							      newRecord.Psr,
							      newRecord.Kod_NS,
							      string.Format("{0} сек", newRecord.timeNS[timeNSPos - 1]) });
		    // The first row seeds the totals: interval volumes start from this record, while slots
		    // 2 and 5 keep this record's cumulative Vsum values as the baseline for the period.
		    if (res == 0)
		    {
			    m_Rep_V[0] = newRecord.Vr;
			    m_Rep_V[1] = newRecord.Vvost_r;
			    m_Rep_V[2] = newRecord.Vsum_r;
			    m_Rep_V[3] = newRecord.Vn;
			    m_Rep_V[4] = newRecord.Vvost_n;
			    m_Rep_V[5] = newRecord.Vsum_n;
			    m_Rep_NSTime = new TimeSpan(0, 0, (int)newRecord.timeNS[timeNSPos - 1]);
		    }
		    else
		    {
			    // Later rows add their interval volumes; slots 2 and 5 are not touched, so the
			    // baseline stays fixed for the whole report.
			    m_Rep_V[0] += newRecord.Vr;
			    m_Rep_V[1] += newRecord.Vvost_r;
			    m_Rep_V[3] += newRecord.Vn;
			    m_Rep_V[4] += newRecord.Vvost_n;
			    // NS time accumulates as a TimeSpan of whole seconds; the int cast drops any
			    // fraction of the last timeNS element.
			    m_Rep_NSTime = m_Rep_NSTime.Add(
						    new TimeSpan(
						      0, 0, (int)newRecord.timeNS[timeNSPos - 1]));
		    }
		    this.labelRep_Vr.Text = m_Rep_V[0].ToString("N2");
		    this.labelRep_Vvost_r.Text = m_Rep_V[1].ToString("N2");
		    // The cumulative total for the period is the current Vsum minus the first record's
		    // Vsum. For example, a first Vsum_r of 1000 and a current one of 1050 show 50 with two
		    // decimals, and the first row itself shows 0.
		    this.labelRep_Vsum_r.Text = (newRecord.Vsum_r - m_Rep_V[2]).ToString("N2");
		    this.labelRep_Vn.Text = m_Rep_V[3].ToString("N2");
		    this.labelRep_Vvost_n.Text = m_Rep_V[4].ToString("N2");
		    this.labelRep_Vsum_n.Text = (newRecord.Vsum_n - m_Rep_V[5]).ToString("N2");
		    this.labelRep_NSTime.Text = m_Rep_NSTime.ToString();
	    }

	    
        /// <summary>
        /// Функция чтения архива ГФГ-А-01
        /// </summary>
	    private void ReadGFGA_01_Archive_DoWork(object sender, DoWorkEventArgs e)
	    {
		    // Item1 is the search start time and Item2 the number of records to read. Item3 is
		    // passed to the search call, and Item4 is the archive code used both for the read and
		    // for the time step. Item5 and Item6 select the positioning mode shown below.
		    Tuple<DateTime, int, ushort, ushort, bool, bool> args =
				    e.Argument as Tuple<DateTime, int, ushort, ushort, bool, bool>;

		    BackgroundWorker worker = sender as BackgroundWorker;
		    try
		    {
			    // A null or empty resSetTime means positioning succeeded; any text is an error,
			    // which stops the loop and is reported at the end.
			    string resSetTime = null;
			    DateTime startTime = args.Item1;
			    // With Item6 set and Item5 clear, the device is positioned once at startTime and
			    // the records are then read in sequence; with Item6 clear, no positioning request
			    // is sent at all.
			    if (args.Item6 && !(args.Item5))
			    {
					    worker.ReportProgress(-1, "Отправка запроса с данными...");
					    resSetTime = GFG_A_01_VRG.SetTimeOfSearchRecord(this.mdev, startTime, args.Item3);
			    }
			    worker.ReportProgress(-1, "Чтение данных архива..."); 
			    // The loop ends after Item2 records, on the first positioning error, or when
			    // cancellation is requested; an Item2 of 0 reads nothing.
			    for (int i = 0; (string.IsNullOrEmpty(resSetTime) &&
					    (i < args.Item2) &&
					    !(worker.CancellationPending));
					    i++)
			    {
                                Thread.Sleep(100);
				    // With both flags set, the device is repositioned before every read and
				    // startTime then advances one archive step: 0x1000 adds an hour, 0x2000 a day,
				    // 0x3000 a month. Any other code leaves startTime unchanged, so each pass
				    // repositions to the same time.
				    if (args.Item6 && args.Item5)
				    {
					    worker.ReportProgress(-1, "Отправка запроса с данными...");
					    resSetTime = GFG_A_01_VRG.SetTimeOfSearchRecord(this.mdev, startTime, args.Item3);
					    switch (args.Item4)
					    {
						    case 0x1000:
							    startTime = startTime.AddHours(1);
							    break;
						    case 0x2000:
							    startTime = startTime.AddDays(1);
							    break;
						    case 0x3000:
							    startTime = startTime.AddMonths(1);
							    break;
					    }
                                   // Pause between the positioning request and the read that
                                   // follows it.
                                   Thread.Sleep(100);
				    }
				    // A failed reposition skips the read; the loop condition then ends the loop on
				    // the next check.
				    if (string.IsNullOrEmpty(resSetTime))
				    {
					    string resGetRec;
					    GFGA_ArchiveSingleRecord newRecord =
						    GFG_A_01_VRG.ReadSingleRecord(this.mdev, out resGetRec, args.Item4);
					    // The percentage is 100 * i / Item2 in integer math, so with 24 records
					    // the thirteenth (i = 12) reports 50 and the last reports 95; the bars are
					    // hidden on completion rather than set to 100.
					    worker.ReportProgress((100 * i / args.Item2), newRecord);
				    }
			    }
			    // The final status depends only on the last positioning result.
			    if (string.IsNullOrEmpty(resSetTime))
			    {
				    worker.ReportProgress(-1, "Чтение данных архива завершено...");
			    }
			    else
			    {
				    worker.ReportProgress(-1, "Ошибка чтения архива: " + resSetTime);
			    }
		    }
		    catch (Exception ex)
		    {
			    // Exceptions are turned into text in e.Result, which the completion handler shows
			    // in a message box, so RunWorkerCompleted's Error stays empty.
			    e.Result = ex.Message + " : " + ex.StackTrace;
		    }
	    }

        /// <summary>
        /// Follows the same flow and flags as the ГФГ-А-01 reader, but positions through
        /// GFG_A_03_VRG and reads dP4-type records, which the shared progress handler routes to the
        /// dP4 tables.
        /// </summary>
        private void ReadGFGA_03_Archive_DoWork(object sender, DoWorkEventArgs e)
        {
            Tuple<DateTime, int, ushort, ushort, bool, bool> args =
                    e.Argument as Tuple<DateTime, int, ushort, ushort, bool, bool>;

            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                string resSetTime = null;
                DateTime startTime = args.Item1;
                if (args.Item6 && !(args.Item5))
                {
                    worker.ReportProgress(-1, "Отправка запроса с данными...");
                    resSetTime = GFG_A_03_VRG.SetTimeOfSearchRecord(this.mdev, startTime, args.Item3);
                }
                worker.ReportProgress(-1, "Чтение данных архива...");
                for (int i = 0; (string.IsNullOrEmpty(resSetTime) &&
                        (i < args.Item2) &&
                        !(worker.CancellationPending));
                        i++)
                {
                    Thread.Sleep(100);
                    if (args.Item6 && args.Item5)
                    {
                        worker.ReportProgress(-1, "Отправка запроса с данными...");
                        resSetTime = GFG_A_03_VRG.SetTimeOfSearchRecord(this.mdev, startTime, args.Item3);
                        switch (args.Item4)
                        {
                            case 0x1000:
                                startTime = startTime.AddHours(1);
                                break;
                            case 0x2000:
                                startTime = startTime.AddDays(1);
                                break;
                            case 0x3000:
                                startTime = startTime.AddMonths(1);
                                break;
                        }
                        Thread.Sleep(100);
                    }
                    if (string.IsNullOrEmpty(resSetTime))
                    {
                        string resGetRec;
                        // A null record is still reported; the progress handler's type checks are
                        // false for null, so it adds no column, but the bars still move.
                        Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord newRecord =
                            Device_GFG_A_dP4_VRG_01.ReadSingleArcRecord(this.mdev, out resGetRec, args.Item4);
                        worker.ReportProgress((100 * i / args.Item2), newRecord);
                    }
                }
                if (string.IsNullOrEmpty(resSetTime))
                {
                    worker.ReportProgress(-1, "Чтение данных архива завершено...");
                }
                else
                {
                    worker.ReportProgress(-1, "Ошибка чтения архива: " + resSetTime);
                }
            }
            catch (Exception ex)
            {
                e.Result = ex.Message + " : " + ex.StackTrace;
            }
	    }

        /// <summary>
        /// Функция обновления формы при новом пакете данных
        /// </summary>
	    private void ReadGFGA_Archive_ProgressChanged(object sender, ProgressChangedEventArgs e)
	    {
		    // Percentage -1 with a string is a status text for label24, and nothing else in the
		    // event is handled.
		    if ((e.ProgressPercentage == -1) && (e.UserState is string))
		    {
			    this.label24.Visible = true;
			    this.label24.Text = (string)e.UserState;
			    return;
		    }
		    // Serves both archive workers above: the record's runtime type picks the table
		    // builder, and report rows are added only while m_ReportId is non-negative.
		    if (e.UserState is GFGA_ArchiveSingleRecord)
		    {
			    AddSingleGFGARecordToTable((GFGA_ArchiveSingleRecord)e.UserState);
			    if (m_ReportId >= 0)
				    AddSingleGFGARecordToReportTable((GFGA_ArchiveSingleRecord)e.UserState);
		    }
		    if (e.UserState is Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord)
		    {
			    AddSingleGFGA_dP4_RecordToTable((Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord)e.UserState);
			    if (m_ReportId >= 0)
				    AddSingleGFGA_dP4_RecordToReportTable((Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord)e.UserState);
		    }

		    // Status messages use -1, so only record events move the two progress bars.
		    if (e.ProgressPercentage >= 0)
		    {
			    this.progressBar1.Visible = true;
			    this.progressBar1.Value = e.ProgressPercentage;
			    this.progressBar3.Visible = true;
			    this.progressBar3.Value = e.ProgressPercentage;
		    }
	    }

	    /// <summary>
	    /// Вызывается по окончании чтения архива
	    /// </summary>
	    private void ReadGFGA_Archive_RunWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
	    {
		    // Detaches the handler set stored when the read was started, so the next read can
		    // attach its own set to the same backgroundWorker1 without the old handlers firing
		    // too; the fields are cleared after.
		    this.backgroundWorker1.DoWork -= m_workerEventHandler_DoWork;
		    this.backgroundWorker1.ProgressChanged -= m_workerEventHandler_ProgressChanged;
		    this.backgroundWorker1.RunWorkerCompleted -= m_workerEventHandler_RunWorkerCompleted;
		    m_workerEventHandler_DoWork = null;
		    m_workerEventHandler_ProgressChanged = null;
		    m_workerEventHandler_RunWorkerCompleted = null;
		    // Only a string result counts as an error, and DoWork sets one only in its catch
		    // block.
		    string result = e.Result as string;
		    if (result != null)
		    {
			    MessageBox.Show(result, "Ошибка при чтении данных", MessageBoxButtons.OK, MessageBoxIcon.Error);
		    }
		    this.label24.Visible = false;
		    this.progressBar1.Visible = false;
		    this.progressBar2.Visible = false;
		    this.progressBar3.Visible = false;
		    // A report run ends here: m_ReportId goes back to -1 and printing is enabled; after a
		    // plain archive read, printing is disabled.
		    if (m_ReportId >= 0)
		    {
			    m_ReportId = -1;
			    this.buttonPrint.Enabled = true;
		    }
		    else
		    {
			    this.buttonPrint.Enabled = false;
		    }
	    }
        #endregion
        #region GFG-A-dP4
        /// <summary>
        /// Builds the transposed archive table for dP4 records with a fixed 28-row layout; a record
        /// without data still gets a column, filled with "-".
        /// </summary>
        private void AddSingleGFGA_dP4_RecordToTable(Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord newRecord)
        {
            int nowRow = -1;
            if (dataGridView1.RowCount == 0)
            {
                dataGridView1.Columns.Add(C_ColumnNameWithNames, "Параметры");
                dataGridView1.Columns[0].Width = 150;
                dataGridView1.Columns[0].Frozen = true;
                // 14 fixed parameters, 12 numbered TimeNS rows, TimeNS_All and CRC16 give 28 rows.
                dataGridView1.Rows.Add(28);
                // Row headers number the rows from 1 to 28.
                for (int i = 1; i <= dataGridView1.Rows.Count; i++)
                    dataGridView1.Rows[i - 1].HeaderCell.Value = i.ToString();
                // заполнение первой колонки - параметрами
                dataGridView1[0, ++nowRow].Value = "Adr";
                dataGridView1[0, ++nowRow].Value = "RecordDate";
                dataGridView1[0, ++nowRow].Value = "Vr";
                dataGridView1[0, ++nowRow].Value = "Vn";
                dataGridView1[0, ++nowRow].Value = "Vvost_r";
                dataGridView1[0, ++nowRow].Value = "Vvost_n";
                dataGridView1[0, ++nowRow].Value = "Vsum_r";
                dataGridView1[0, ++nowRow].Value = "Vsum_n";
                dataGridView1[0, ++nowRow].Value = "Tsr";
                dataGridView1[0, ++nowRow].Value = "Psr";
                dataGridView1[0, ++nowRow].Value = "Ksg";
                dataGridView1[0, ++nowRow].Value = "Kper";
                dataGridView1[0, ++nowRow].Value = "Код НС";
                dataGridView1[0, ++nowRow].Value = "cnt_has";
                for (int i = 0; i < 12; i++)
                {
	                dataGridView1[0, ++nowRow].Value = "TimeNS_" + i.ToString();
                }
                dataGridView1[0, ++nowRow].Value = "TimeNS_All";
                dataGridView1[0, ++nowRow].Value = "CRC16";
            }

            int nowColumn = dataGridView1.ColumnCount;
            dataGridView1.Columns.Add("Values" + nowColumn.ToString(), "Запись №" + nowColumn.ToString());
            dataGridView1.Columns[nowColumn].Width = 120;

            // A null or NoData record still adds a column filled with "-", so column numbers keep
            // following the order in which records were read.
            if (newRecord == null || newRecord.NoData)
            {
                string data = "-";
                for (int i = 0; i < dataGridView1.RowCount; i++)
                {
                    dataGridView1[nowColumn, i].Value = data;
                }
                return;
            }

            // заполнение нового столбца значениями
            nowRow = -1;
            dataGridView1[nowColumn, ++nowRow].Value = string.Format("0x{0:X}", newRecord.Adr);
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.RecordDate;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vr;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vn;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vvost_r;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vvost_n;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vsum_r;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Vsum_n;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Tsr;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Psr;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Ksg;
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.Kper;
            dataGridView1[nowColumn, ++nowRow].Value = string.Format("0x{0:X}", newRecord.Kod_NS);
            dataGridView1[nowColumn, ++nowRow].Value = newRecord.cnt_has;
            // Writing stops at the grid's row count as well as at the end of timeNS. A 13-element
            // timeNS fills rows 14 to 26 (TimeNS_0 to TimeNS_All) and leaves row 27 for CRC16.
            for (int i = 0; i < newRecord.timeNS.Length && nowRow < dataGridView1.RowCount; i++)
            {
                dataGridView1[nowColumn, ++nowRow].Value = newRecord.timeNS[i];
            }
            // CRC16 goes in the row after the last timeNS value written.
            if (nowRow < dataGridView1.RowCount)
            {
	            dataGridView1[nowColumn, ++nowRow].Value = newRecord.CRC16;
            }
            else
            {
            	dataGridView1[nowColumn, ++nowRow].Value = null;
            }
        }

        /// <summary>
        /// Добавляет одну запись архива в таблицу отчета ГФГ-А-01
        /// </summary>
        /// <param name="newRecord">Запись из архива</param>
        private void AddSingleGFGA_dP4_RecordToReportTable(Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord newRecord)
	    {
		    // Номер столбцов:
		    // 0 - Час/День
		    // 1 - Vr
		    // 2 - Vvost_r
		    // 3 - Vsum_r
		    // 4 - Vn
		    // 5 - Vvost_n
		    // 6 - Vsum_n
		    // 7 - Tsr
		    // 8 - Psr
		    // 9 - Код НС
		    // 10 - Время НС
            if (newRecord == null || newRecord.NoData)
            {
                // A record without data gets a placeholder row whose first column is computed here
                // instead of taken from the record.
                int index = 1;
                // The hourly report derives the hour from the start label; any other report
                // numbers days as the rows already present plus one.
                if (m_ReportId == 0)
                {
                    // часовой
                    int tmp;
                    // The hour is the start hour parsed from labelRep_Nach plus the rows already
                    // present, wrapped into 0..23; for example, start 22 with 3 rows gives 25,
                    // shown as 1. If the label does not parse, the hour stays 1.
                    if (Int32.TryParse(labelRep_Nach.Text, out tmp))
                    {
                        index = tmp + dataGridViewReport.RowCount;
                        if (index >= 24)
                            index = index % 24;
                    }
                }
                else
                {
                    // суточный
                    index = dataGridViewReport.RowCount + 1;                    
                }
                // Every data column gets "-", and the running totals and labels are left as they
                // were.
                string data = "-";
                int res = this.dataGridViewReport.Rows.Add(new object[] { index,
							      data,
							      data,
							      data,
							      data,
							      data,
							      data,
							      data,
							      data,
							      data,
							      data });
                return;
            }
            int timeNSPos = newRecord.timeNS.Length;
            // Uses the same hour or day selection as the ГФГ-А-01 report.
            int indexInReport = (m_ReportId == 0) ? newRecord.RecordDate.Hour : newRecord.RecordDate.Day;
            int result_Row_number = this.dataGridViewReport.Rows.Add(new object[] { indexInReport,
							      newRecord.Vr,
							      newRecord.Vvost_r,
							      newRecord.Vsum_r,
							      newRecord.Vn,
							      newRecord.Vvost_n,
							      newRecord.Vsum_n,
							      newRecord.Tsr,
							      newRecord.Psr,
							      newRecord.Kod_NS,
							      string.Format("{0} сек", newRecord.timeNS[newRecord.timeNS.Length - 1]) });
		    // Same rules as the ГФГ-А-01 report: the first row sets the values and the Vsum
		    // baselines, and later rows add interval volumes and NS seconds.
		    if (result_Row_number == 0)
		    {
			    m_Rep_V[0] = newRecord.Vr;
			    m_Rep_V[1] = newRecord.Vvost_r;
			    m_Rep_V[2] = newRecord.Vsum_r;
			    m_Rep_V[3] = newRecord.Vn;
                m_Rep_V[4] = newRecord.Vvost_n;
			    m_Rep_V[5] = newRecord.Vsum_n;
			    // NS time is taken from the last timeNS element as whole seconds.
			    m_Rep_NSTime = new TimeSpan(0, 0, (int)newRecord.timeNS[newRecord.timeNS.Length - 1]);
		    }
		    else
		    {
			    m_Rep_V[0] += newRecord.Vr;
                m_Rep_V[1] += newRecord.Vvost_r;
                m_Rep_V[3] += newRecord.Vn;
                m_Rep_V[4] += newRecord.Vvost_n; 
			    m_Rep_NSTime = m_Rep_NSTime.Add(new TimeSpan(0, 0, (int)newRecord.timeNS[newRecord.timeNS.Length - 1]));
		    }
		    this.labelRep_Vr.Text = m_Rep_V[0].ToString("N2");
		    this.labelRep_Vvost_r.Text = m_Rep_V[1].ToString("N2");
		    this.labelRep_Vsum_r.Text = (newRecord.Vsum_r - m_Rep_V[2]).ToString("N2");
		    this.labelRep_Vn.Text = m_Rep_V[3].ToString("N2");
		    this.labelRep_Vvost_n.Text = m_Rep_V[4].ToString("N2");
		    this.labelRep_Vsum_n.Text = (newRecord.Vsum_n - m_Rep_V[5]).ToString("N2");
		    this.labelRep_NSTime.Text = m_Rep_NSTime.ToString();
	    }

	    
        /// <summary>
        /// Функция чтения архива ГФГ-А-dP4
        /// </summary>
	    private void ReadGFGA_dP4_Archive_DoWork(object sender, DoWorkEventArgs e)
	    {
		    // Uses the same tuple layout as the other archive readers.
		    Tuple<DateTime, int, ushort, ushort, bool, bool> args =
				    e.Argument as Tuple<DateTime, int, ushort, ushort, bool, bool>;

		    BackgroundWorker worker = sender as BackgroundWorker;
		    try
		    {
			    string resSetTime = null;
			    DateTime startTime = args.Item1;
			    
				    // Unlike the other readers, the device is always positioned once before the
				    // loop, whatever Item5 and Item6 hold; Item3 is sent reduced by one (1 becomes
				    // 0) together with mv_ArcNumber.
				    worker.ReportProgress(-1, "Отправка запроса с данными...");
				    resSetTime = Device_GFG_A_dP4_VRG_01.SetTimeOfSearchArcRecord(
                                        this.mdev, startTime, (ushort)((int)args.Item3 - 1), mv_ArcNumber);
			    
			    worker.ReportProgress(-1, "Чтение данных архива..."); 
			    for (int i = 0; (string.IsNullOrEmpty(resSetTime) &&
					    (i < args.Item2) &&
					    !(worker.CancellationPending));
					    i++)
			    {
				    Thread.Sleep(100);
				    // With both flags set, it also repositions before every read and advances
				    // startTime by one archive step, as in the ГФГ-А-01 reader.
				    if (args.Item6 && args.Item5)
				    {
					    worker.ReportProgress(-1, "Отправка запроса с данными...");
					    resSetTime = Device_GFG_A_dP4_VRG_01.SetTimeOfSearchArcRecord(this.mdev, startTime, (ushort)((int)args.Item3 - 1), mv_ArcNumber);
					    switch (args.Item4)
					    {
						    case 0x1000:
							    startTime = startTime.AddHours(1);
							    break;
						    case 0x2000:
							    startTime = startTime.AddDays(1);
							    break;
						    case 0x3000:
							    startTime = startTime.AddMonths(1);
							    break;
					    }
					    Thread.Sleep(100);
				    }
				    if (string.IsNullOrEmpty(resSetTime))
				    {
					    string resGetRec;
					    Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord newRecord =
						    Device_GFG_A_dP4_VRG_01.ReadSingleArcRecord(this.mdev, out resGetRec, args.Item4);
                        // A null read is replaced by an empty record flagged NoData, so the tables
                        // get a "-" column and a "-" row instead of losing that position.
                        if (newRecord == null)
                        {
                            newRecord = new Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord();
                            newRecord.NoData = true;
                        }
					    // Progress is 100 * i / Item2, as in the other readers, so the last record
					    // reports below 100.
					    worker.ReportProgress((100 * i / args.Item2), newRecord);
				    }
			    }
			    if (string.IsNullOrEmpty(resSetTime))
			    {
				    worker.ReportProgress(-1, "Чтение данных архива завершено...");
			    }
			    else
			    {
				    worker.ReportProgress(-1, "Ошибка чтения архива: " + resSetTime);
			    }
		    }
		    catch (Exception ex)
		    {
			    e.Result = ex.Message + " : " + ex.StackTrace;
		    }
	    }

        /// <summary>
        /// Функция обновления формы при новом пакете данных
        /// </summary>
	    private void ReadGFGA_dP4_Archive_ProgressChanged(object sender, ProgressChangedEventArgs e)
	    {
		    // Works like the shared archive handler but routes only dP4 records.
		    if ((e.ProgressPercentage == -1) && (e.UserState is string))
		    {
			    this.label24.Visible = true;
			    this.label24.Text = (string)e.UserState;
			    return;
		    }

		    if (e.UserState is Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord)
		    {
			    AddSingleGFGA_dP4_RecordToTable((Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord)e.UserState);
			    if (m_ReportId >= 0)
				    AddSingleGFGA_dP4_RecordToReportTable((Device_GFG_A_dP4_VRG_01.ArchiveSingleRecord)e.UserState);
		    }

		    if (e.ProgressPercentage >= 0)
		    {
			    this.progressBar1.Visible = true;
			    this.progressBar1.Value = e.ProgressPercentage;
			    this.progressBar3.Visible = true;
			    this.progressBar3.Value = e.ProgressPercentage;
		    }
	    }
        #endregion
        #region Чтение журнала событий ГФГ-А-dP4
        /// <summary>
        /// Функция отоброжения прочитанного из журнала события в таблице
        /// </summary>
        /// <param name="newRecord"></param>
        private void AddSingleGFG_dP4_00EventRecordToTable(Device_GFG_A_dP4_VRG_01.EventSingleRecord newRecord)
        {
            // Column9 is made visible before the row is added; the values must follow the grid's
            // column order, with the raw data and its type id joined into one cell.
            if (dataGridView4.Columns["Column9"].Visible == false)
                dataGridView4.Columns["Column9"].Visible = true;

            // заполнение нового столбца значениями
            dataGridView4.Rows.Add(
                new object[]{
                    newRecord.EventNumber,
                    newRecord.EventTS,
                    newRecord.EventID,
                    newRecord.ParamID,
                    newRecord.DataRAW + " ID" + newRecord.ParamDataTypeID.ToString(),
                    newRecord.Data,
                    newRecord.Access,
                    newRecord.CRC16
                }
            );
        }	    

        /// <summary>
        /// Функция чтения журнала событий
        /// </summary>
        private void ReadGFG_dP4_JEvents_DoWork(object sender, DoWorkEventArgs e)
        {
            // Item1 is sent as a ushort with each positioning request, Item2 is the first event
            // number, and Item3 is the number of events to read.
            Tuple<int, uint, uint> args = e.Argument as Tuple<int, uint, uint>;

            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                worker.ReportProgress(-1, "Отправка запроса...");
                // The journal is positioned once at Item2; if that fails, nothing is read and the
                // error goes out with code -2.
                string resSetPos = AKO_00.SetNumberOfEventRecord(this.mdev, args.Item2, (ushort)args.Item1);
                Thread.Sleep(100);
                if (string.IsNullOrEmpty(resSetPos))
                {
                    // Event numbers run from Item2 to Item2 + Item3 - 1, and an Item3 of 0 reads
                    // nothing.
                    for (uint i = args.Item2; (i < (args.Item2 + args.Item3)) && !worker.CancellationPending; i++)
                    {
                        Thread.Sleep(100);

                        string resGetJrnl;
                        // Each read takes the next record from the device's current journal
                        // position.
                        Device_GFG_A_dP4_VRG_01.EventSingleRecord newRecord =
                            Device_GFG_A_dP4_VRG_01.ReadSingleJournalRecord(this.mdev, out resGetJrnl, 24576);
                        if (newRecord != null)
                        {
                            // EventNumber comes from the loop counter, not from the device.
                            newRecord.EventNumber = i;
                            // The percentage counts records done. With Item2 = 10 and Item3 = 4,
                            // event 11 gives (11 - 10 + 1) * 100 / 4 = 50, and the last event
                            // gives 100, which hides the bar.
                            worker.ReportProgress((int)((i - args.Item2 + 1) * 100 / args.Item3), newRecord);                            
                            Thread.Sleep(100);
                        }
                        else
                        {
                            // A failed read is retried once after the journal is repositioned at
                            // the same number i.
                            resSetPos = AKO_00.SetNumberOfEventRecord(this.mdev, i, (ushort)args.Item1);
                            if (string.IsNullOrEmpty(resSetPos))
                            {
                                Thread.Sleep(100);
                                newRecord =
                                    Device_GFG_A_dP4_VRG_01.ReadSingleJournalRecord(this.mdev, out resGetJrnl, 24576);
                                if (newRecord != null)
                                { 
                                    newRecord.EventNumber = i;
                                    worker.ReportProgress((int)((i - args.Item2 + 1) * 100 / args.Item3), newRecord);
                                }
                                else
                                {
                                    // If the retry fails too, the error is reported and the
                                    // journal is moved to i + 1, so the next pass continues after
                                    // the bad record; the result of that move is not checked.
                                    Thread.Sleep(100);
                                    worker.ReportProgress(-2, "Ошибка чтения данных: " + resGetJrnl);
                                    AKO_00.SetNumberOfEventRecord(this.mdev, i + 1, (ushort)args.Item1);     
                                }
                            }
                            else
                                worker.ReportProgress(-2, "Ошибка чтения данных: " + resSetPos);
                        }                        
                    }
                }
                else
                    worker.ReportProgress(-2, "Ошибка чтения данных: " + resSetPos);
                // The completion status is sent even after errors.
                worker.ReportProgress(-1, "Чтение данных завершено...");
            }
            catch (Exception ex)
            {
                // As in the archive readers, the exception text is left in e.Result for the
                // completion handler.
                e.Result = ex.Message + " : " + ex.StackTrace;
            }
	    }

        /// <summary>
        /// Функция обновления формы при чтении журнала событий
        /// </summary>
	    private void ReadGFG_dP4_JEvents_ProgressChanged(object sender, ProgressChangedEventArgs e)
	    {
            // A string is either a status (-1, shown in label24) or an error (-2, shown in a
            // message box).
            if (e.UserState is string)
            {
                if (e.ProgressPercentage == -1)
                {
                    this.label24.Visible = true;
                    this.label24.Text = (string)e.UserState;
                }
                if (e.ProgressPercentage == -2)
                {
                    MessageBox.Show((string)e.UserState);
                    return;
                }
            }
            else
            {
                if (e.UserState is Device_GFG_A_dP4_VRG_01.EventSingleRecord)
                {
                    AddSingleGFG_dP4_00EventRecordToTable((Device_GFG_A_dP4_VRG_01.EventSingleRecord)e.UserState);
                }
                if (e.ProgressPercentage >= 0)
                {
                    // The bar is shown below 100 percent and hidden once the last record reports
                    // 100.
                    if (e.ProgressPercentage < 100)
                    {
                        this.progressBar2.Visible = true;
                        this.progressBar2.Value = e.ProgressPercentage;                        
                    }
                    else
                    { 
                        this.progressBar2.Visible = false;                        
                    }
                }
            }
	    }
        #endregion
        #region Чтение архива КО-00
        /// <summary>
        /// Добавляет одну запись архива КО-00 в таблицу
        /// </summary>
        /// <param name="newRecord">Запись из архива</param>
        private void AddSingleKO_00RecordToTable(AKO_00.ArchiveSingleRecord newRecord)
        {
            // Same transposed layout as the ГФГ-А-01 table, but with a fixed 66 rows.
            int nowRow = -1;
            if (dataGridView1.RowCount == 0)
            {
                dataGridView1.Columns.Add(C_ColumnNameWithNames, "Параметры");
                dataGridView1.Columns[0].Width = 150;
                dataGridView1.Columns[0].Frozen = true;
                // 4 header parameters, 12 Ain, 12 SumAin, 4 counters, 32 numbered TimeNS rows,
                // TimeNS_All and CRC16: 4 + 12 + 12 + 4 + 32 + 2 = 66.
                dataGridView1.Rows.Add(66);
                
                // заполнение первой колонки - параметрами
                dataGridView1[0, ++nowRow].Value = "Adr";
                dataGridView1[0, ++nowRow].Value = "TimeWork";
                dataGridView1[0, ++nowRow].Value = "RecordDate";
                dataGridView1[0, ++nowRow].Value = "TimeUnwork";    
                for (int i = 0; i < 12; i++)
                {
                    dataGridView1[0, ++nowRow].Value = "Ain[" + i.ToString() + "]";
                }
                for (int i = 0; i < 12; i++)
                {
                    dataGridView1[0, ++nowRow].Value = "SumAin[" + i.ToString() + "]";
                }
                dataGridView1[0, ++nowRow].Value = "cnt_has";
                dataGridView1[0, ++nowRow].Value = "cnt_NS";
                dataGridView1[0, ++nowRow].Value = "dTimeArch";
                dataGridView1[0, ++nowRow].Value = "LenRecArch";
                for (int i = 0; i < 32; i++)
                {
                    dataGridView1[0, ++nowRow].Value = "TimeNS_" + i.ToString();
                }
                dataGridView1[0, ++nowRow].Value = "TimeNS_All";
                dataGridView1[0, ++nowRow].Value = "CRC16";
            }

            int nowColumn = dataGridView1.ColumnCount;
            dataGridView1.Columns.Add("Values" + nowColumn.ToString(), "Запись №" + nowColumn.ToString());
            dataGridView1.Columns[nowColumn].Width = 120;

            // заполнение нового столбца значениями
            nowRow = 0;
            // Here nowRow starts at 0 with post-increment, which lands on the same rows as the
            // pre-increment style used above.
            dataGridView1[nowColumn, nowRow++].Value = string.Format("0x{0:X}", newRecord.Adr);
            dataGridView1[nowColumn, nowRow++].Value = newRecord.TimeWork;
            dataGridView1[nowColumn, nowRow++].Value = newRecord.RecordDate;
            dataGridView1[nowColumn, nowRow++].Value = newRecord.TimeUnwork;
            // Ain and SumAin must each hold at least 12 values.
            for (int i = 0; i < 12; i++)
            {
                dataGridView1[nowColumn, nowRow++].Value = newRecord.Ain[i];
            }
            for (int i = 0; i < 12; i++)
            {
                dataGridView1[nowColumn, nowRow++].Value = newRecord.SumAin[i];
            }
            dataGridView1[nowColumn, nowRow++].Value = newRecord.cnt_has;
            dataGridView1[nowColumn, nowRow++].Value = newRecord.cnt_NS;
            dataGridView1[nowColumn, nowRow++].Value = newRecord.dTimeArchive;
            dataGridView1[nowColumn, nowRow++].Value = newRecord.lengthRecArchive;
            // 33 timeNS values fill the 32 numbered rows and the TimeNS_All row, so timeNS must
            // hold at least 33 elements.
            for (int i = 0; i < 33; i++)
            {
                dataGridView1[nowColumn, nowRow++].Value = newRecord.timeNS[i];
            }
            // CRC16 lands on row 65, the last of the 66.
            dataGridView1[nowColumn, nowRow++].Value = newRecord.CRC16;
        }        

        #endregion
    }
}
