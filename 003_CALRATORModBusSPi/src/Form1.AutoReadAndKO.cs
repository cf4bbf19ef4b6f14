/*
 * Reads archive and event-journal records from two kinds of meter over Modbus, and runs a
 * repeating poll of the variables ticked in the work-variable grid, optionally writing each poll
 * to Excel. Each reader is a BackgroundWorker DoWork handler that only talks to the device through
 * mdev and hands results to its ProgressChanged partner, which updates grids, labels and progress
 * bars on the UI thread. Progress codes are shared by convention: -1 with a string is a status
 * line, -2 with a string is an error box, and zero or above carries a record, a variable or a pass
 * number. Autopolling borrows the shared backgroundWorker1, so its handlers are attached on start
 * and detached on completion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;
using System.Runtime.Serialization.Json;
using System.Threading;

using CALRATOR.ModBusAPI;

namespace CALRATOR.ModBus.SPISC
{
  public partial class Form1 : Form
  {
    /// <summary>
    /// Argument items: start time, record count, value passed through to SetTimeOfSearchRecord,
    /// archive type code (0x1000, 0x2000 or 0x3000 pick an hourly, daily or monthly step),
    /// per-record positioning flag, and positioning-enabled flag.
    /// </summary>
    private void ReadKO_Archive_DoWork(object sender, DoWorkEventArgs e) {
      Tuple<DateTime, int, ushort, ushort, bool, bool> arg = e.Argument as Tuple<DateTime, int, ushort, ushort, bool, bool>;
      BackgroundWorker bw = sender as BackgroundWorker;
      
      try {
        DateTime setTS = arg.Item1; 
        string err = null;
        
        // With positioning on but not per record, the device is positioned once and the loop then
        // reads records one after another; if that single request fails, err stays set and no
        // record is read.
        if (arg.Item6 && !arg.Item5) {
          bw.ReportProgress(-1, "Отправка запроса с данными...");
          err = AKO_00.SetTimeOfSearchRecord(mdev, setTS, arg.Item3);
        }
        
        bw.ReportProgress(-1, "Чтение данных архива...");
        // Percentages reported here run from 0 up to below 100: with 4 records they are 0, 25, 50
        // and 75.
        for (int i = 0; i < arg.Item2 && !bw.CancellationPending; ++i) {
          Thread.Sleep(100);
          // In per-record mode each iteration re-sends the search time and advances setTS by one
          // step only when the request succeeded, so a failed step is tried again at the same time
          // on the next iteration.
          if (arg.Item6 && arg.Item5) {
            bw.ReportProgress(-1, "Отправка запроса с данными...");
            err = AKO_00.SetTimeOfSearchRecord(mdev, setTS, arg.Item3);
            if (err == null) {
              switch (arg.Item4) {
                case 0x1000: setTS = setTS.AddHours(1); break;
                case 0x2000: setTS = setTS.AddDays(1); break;
                case 0x3000: setTS = setTS.AddMonths(1); break;
              }
            }
          }
          if (err == null) {
            Thread.Sleep(100);
            var recordInfo = AKO_00.ReadSingleRecord(mdev, out string readErr, arg.Item4);
            bw.ReportProgress(i * 100 / arg.Item2, recordInfo);
          }
      }
      bw.ReportProgress(-1, "Чтение данных архива завершено...");
      }
      catch (Exception exc) {
        // A string Result is how the completion handler learns that the read failed.
        e.Result = exc.Message + " : " + exc.StackTrace;
      }
    }
    
    /// <summary>
    /// A -1 code with text goes to the status label; anything else may carry an archive record and
    /// a percentage for progressBar1.
    /// </summary>
    private void ReadKO_Archive_ProgressChanged(object sender, ProgressChangedEventArgs e) {
      if (e.ProgressPercentage == -1 && (e.UserState is string)) {
        label24.Visible = true;
        label24.Text = (string)e.UserState;
      }
      else {
        if (e.UserState is AKO_00.ArchiveSingleRecord) {
          AddSingleKO_00RecordToTable((AKO_00.ArchiveSingleRecord)e.UserState);
        }
        if (e.ProgressPercentage >= 0) {
          progressBar1.Visible = true;
          progressBar1.Value = e.ProgressPercentage;
        }
      }
    }
    
    /// <summary>
    /// Appends one journal event as a grid row; the sixth cell is left empty and the Column9 column
    /// is hidden whenever it is visible.
    /// </summary>
    private void AddSingleKO_00EventRecordToTable(AKO_00.EventSingleRecord newRecord) {
      dataGridView4.Rows.Add(new object[] { newRecord.EventNumber, newRecord.EventTS, newRecord.EventID, newRecord.ParamID, newRecord.Data, null, newRecord.Access, newRecord.CRC16});
      if (dataGridView4.Columns["Column9"].Visible) {
        dataGridView4.Columns["Column9"].Visible = false;
      }
    }    
    
    /// <summary>
    /// Argument items: value cast to ushort and passed to SetNumberOfEventRecord, number of the
    /// first journal record, and how many records to read.
    /// </summary>
    private void ReadKO_JEvents_DoWork(object sender, DoWorkEventArgs e) {
      Tuple<int, uint, uint> arg = e.Argument as Tuple<int, uint, uint>;
      BackgroundWorker bw = sender as BackgroundWorker;
      
      try {

        bw.ReportProgress(-1, "Отправка запроса...");
        // The journal is positioned once; the loop then reads without repositioning, relying on
        // each read moving on to the following record.
        string err = AKO_00.SetNumberOfEventRecord(mdev, arg.Item2, (ushort)arg.Item1);
        Thread.Sleep(100);

        if (String.IsNullOrEmpty(err)) {
          // Loop index i is the journal record number, so it is written into EventNumber and used
          // for the percentage: reading 10 records from 50 reports 10, 20 … 100.
          for (uint i = arg.Item2; i < arg.Item2 + arg.Item3 && !bw.CancellationPending; ++i) {
            Thread.Sleep(100);

            //для ускорения чтения данных сразу запрашиваем очередную запись журнала
            var recordInfo = AKO_00.ReadSingleJournalRecord(mdev, out err, 0x6000);
            if (recordInfo != null) {
              recordInfo.EventNumber = i;
              bw.ReportProgress((int)((i - arg.Item2 + 1) * 100 / arg.Item3), recordInfo);
              Thread.Sleep(100);
            }
            else {
              //если не получилось, то пробуем перепозиционироваться
              err = AKO_00.SetNumberOfEventRecord(mdev, i, (ushort)arg.Item1);
              if (String.IsNullOrEmpty(err)) {
                Thread.Sleep(100);
                recordInfo = AKO_00.ReadSingleJournalRecord(mdev, out err, 0x6000);                
                if (recordInfo != null) {
                  recordInfo.EventNumber = i;
                  bw.ReportProgress((int)((i - arg.Item2 + 1) * 100 / arg.Item3), recordInfo);
                }
                else {
                  Thread.Sleep(100);
                  bw.ReportProgress(-2, "Ошибка чтения данных: " + err);
                  AKO_00.SetNumberOfEventRecord(mdev, i + 1, (ushort)arg.Item1);
                }
              }
              else {
                bw.ReportProgress(-2, "Ошибка чтения данных: " + err);
              }
            }
          }
        }        
        else {
          // Positioning failed, so nothing is read, but the finished status below is still
          // reported.
          bw.ReportProgress(-2, "Ошибка чтения данных: " + err);
        }
        bw.ReportProgress(-1, "Чтение данных завершено...");
      }
      catch (Exception exc) {
        e.Result = exc.Message + " : " + exc.StackTrace;
      }
    }
    
    /// <summary>
    /// Codes: -1 shows status text, -2 shows a message box and returns, and a record with a
    /// percentage adds a row; reaching 100 hides progressBar2.
    /// </summary>
    private void ReadKO_JEvents_ProgressChanged(object sender, ProgressChangedEventArgs e) {
      if (e.UserState is string) {
        if (e.ProgressPercentage == -1) {
          label24.Visible = true;
          label24.Text = (string)e.UserState;
        }
        else if (e.ProgressPercentage == -2) {
          MessageBox.Show((string)e.UserState);
          return;
        }
      }
      else {
        if (e.UserState is AKO_00.EventSingleRecord) {
          AddSingleKO_00EventRecordToTable((AKO_00.EventSingleRecord)e.UserState);
        }
        if (e.ProgressPercentage >= 0) {
          if (e.ProgressPercentage < 100) {
            progressBar2.Visible = true;
            progressBar2.Value = e.ProgressPercentage;
          }
          else {
            progressBar2.Visible = false;
          } 
        }
      }
    }
     
    /// <summary>
    /// Shows archive records as columns: the first call builds a frozen name column and 23 numbered
    /// rows (9 named fields, 12 TimeNS_n values, TimeNS_All and CRC16), and each call then adds a
    /// column titled with its column number.
    /// </summary>
    private void AddSingleTFG2S_RecordToTable(Device_TFG2S_VRG_01.ArchiveSingleRecord newRecord) {
      int j = -1;
      if (dataGridView1.RowCount == 0) {
        dataGridView1.Columns.Add(C_ColumnNameWithNames, "Параметры");
        dataGridView1.Columns[0].Width = 150;
        dataGridView1.Columns[0].Frozen = true;
        // The 23 rows must match the names written below; every later column is filled against
        // this layout.
        dataGridView1.Rows.Add(23);
        for (int j2 = 1; j2 <= dataGridView1.Rows.Count; j2++) {
          dataGridView1.Rows[j2 - 1].HeaderCell.Value = j2.ToString();
        }
        dataGridView1[0, ++j].Value = "Adr";
        dataGridView1[0, ++j].Value = "RecordDate";
        dataGridView1[0, ++j].Value = "Vn";
        dataGridView1[0, ++j].Value = "Vvost_n";
        dataGridView1[0, ++j].Value = "Vsum_n";
        dataGridView1[0, ++j].Value = "Tsr";
        dataGridView1[0, ++j].Value = "Psr";
        dataGridView1[0, ++j].Value = "Код НС";
        dataGridView1[0, ++j].Value = "cnt_has";
        for (int i = 0; i < 12; i++) {
          dataGridView1[0, ++j].Value = "TimeNS_" + i.ToString();
        }
        dataGridView1[0, ++j].Value = "TimeNS_All";
        dataGridView1[0, ++j].Value = "CRC16";
      }
      
      int columnNumber = dataGridView1.ColumnCount;
      dataGridView1.Columns.Add("Values" + columnNumber.ToString(), "Запись №" + columnNumber.ToString());
      dataGridView1.Columns[columnNumber].Width = 120;
      
      j = -1;
      // A missing record or one marked NoData still takes a column, filled with "-" in every row,
      // so column numbers stay in step with requests.
      if ((newRecord == null) || (newRecord.NoData)) {
        string C_NoData = "-";
        for (int i = 0; i < dataGridView1.RowCount; ++i) {
          dataGridView1[columnNumber, i].Value = C_NoData;
        }      
        return;
      }

      dataGridView1[columnNumber, ++j].Value = String.Format("0x{0:X}", newRecord.Adr);
      dataGridView1[columnNumber, ++j].Value = newRecord.RecordDate;
      
      dataGridView1[columnNumber, ++j].Value = newRecord.Vn;
      dataGridView1[columnNumber, ++j].Value = newRecord.Vvost_n;
      dataGridView1[columnNumber, ++j].Value = newRecord.Vsum_n;
      dataGridView1[columnNumber, ++j].Value = newRecord.Tsr;
      dataGridView1[columnNumber, ++j].Value = newRecord.Psr;
      dataGridView1[columnNumber, ++j].Value = String.Format("0x{0:X}", newRecord.Kod_NS);
      dataGridView1[columnNumber, ++j].Value = newRecord.cnt_has;
      // timeNS is copied in order after the nine fixed fields, stopping at the last grid row; a
      // 13-value array fills TimeNS_0 to TimeNS_11 and TimeNS_All.
      for (int i = 0; i < newRecord.timeNS.Length && j < dataGridView1.RowCount; ++i) {
        dataGridView1[columnNumber, ++j].Value = newRecord.timeNS[i];
      }
      
      if (j < dataGridView1.RowCount) {
        dataGridView1[columnNumber, ++j].Value = newRecord.CRC16;
      }
      else {
        dataGridView1[columnNumber, ++j].Value = null;
      }
    }
    
    /// <summary>
    /// Adds one row to the report table and keeps running totals in m_Rep_V and m_Rep_NSTime for
    /// the summary labels; m_ReportId 0 keys rows by hour, any other value by day.
    /// </summary>
    private void AddSingleTFG2S_RecordToReportTable(Device_TFG2S_VRG_01.ArchiveSingleRecord newRecord) {
      string C_NoData = "-";
      
      if ((newRecord == null) || (newRecord.NoData)) {
        // For a missing record the row position is derived from the rows already present: in
        // hourly mode start hour 22 with 3 rows gives 25, wrapped to 1; otherwise it is the row
        // count plus one.
        int nextPos = 1;
        if (m_ReportId == 0) {
          if (Int32.TryParse(labelRep_Nach.Text, out int startHour)) {
            nextPos = startHour + dataGridViewReport.RowCount;
            if (nextPos >= 24) {                
              nextPos %= 24;
            }
          }
        }
        else {
          nextPos = dataGridViewReport.RowCount + 1;
        }
        
        dataGridViewReport.Rows.Add(new object[] {
          nextPos,
          C_NoData, C_NoData, C_NoData, C_NoData, C_NoData, C_NoData, C_NoData, C_NoData,
          C_NoData, C_NoData});
        return;
      }
      
      // The first cells are filled with "-" and only the values from Vn onward hold record data;
      // the last timeNS value is taken as the event time in seconds.
      int pos = m_ReportId == 0 ? newRecord.RecordDate.Hour : newRecord.RecordDate.Day;
      int newPos = dataGridViewReport.Rows.Add(new object[] {
        pos,
        C_NoData, C_NoData, C_NoData, newRecord.Vn,  newRecord.Vvost_n, newRecord.Vsum_n, newRecord.Tsr, newRecord.Psr, newRecord.Kod_NS,
        String.Format("{0} сек", newRecord.timeNS[newRecord.timeNS.Length - 1])});
      // The first row resets the totals, hides the three Vr columns and keeps its own Vsum_n as
      // the baseline; later rows add Vn, Vvost_n and the event seconds.
      if (newPos == 0) {
        ColumnReport_Vr.Visible = false;
        ColumnReport_Vr_vost.Visible = false;
        ColumnReport_Vr_sum.Visible = false;
        m_Rep_V[3] = newRecord.Vn;
        m_Rep_V[4] = newRecord.Vvost_n;
        m_Rep_V[5] = newRecord.Vsum_n;
        m_Rep_NSTime = new TimeSpan(0, 0, (int)newRecord.timeNS[newRecord.timeNS.Length - 1]);
      }
      else {        
        m_Rep_V[3] += newRecord.Vn;
        m_Rep_V[4] += newRecord.Vvost_n;
        m_Rep_NSTime = m_Rep_NSTime.Add(new TimeSpan(0, 0, (int)newRecord.timeNS[newRecord.timeNS.Length - 1]));
      }
      labelRep_Vr.Text = C_NoData;
      labelRep_Vvost_r.Text = C_NoData;
      labelRep_Vsum_r.Text = C_NoData;
      labelRep_Vn.Text = m_Rep_V[3].ToString("N2");
      labelRep_Vvost_n.Text = m_Rep_V[4].ToString("N2");
      // Vsum_n is treated as a running counter, so the summary shows the latest value minus the
      // first row's: 1250.5 then 1262.0 gives 11.50.
      labelRep_Vsum_n.Text = (newRecord.Vsum_n - m_Rep_V[5]).ToString("N2");
      labelRep_NSTime.Text = m_Rep_NSTime.ToString();
    }
    
    /// <summary>
    /// Same argument layout and positioning modes as the KO_00 archive reader, but the loop stops
    /// at the first error and each missing record is still reported as a NoData record.
    /// </summary>
    private void ReadTFG2S_Archive_DoWork(object sender, DoWorkEventArgs e) {
      var arg = e.Argument as Tuple<DateTime, int, ushort, ushort, bool, bool>;
      var bw = sender as BackgroundWorker;
      // The slave's response timeout is raised to 60000 for the duration of the read; the previous
      // value is saved here so the finally block can restore it on every exit path.
      int prevTimeOut = mdev.GetSlaveDeviceReferenceByNum(0).ResponseTimeOut;
      try {
        string err = null;
        DateTime searchTime = arg.Item1;
        mdev.GetSlaveDeviceReferenceByNum(0).ResponseTimeOut = 60000;
        if (arg.Item6 && !arg.Item5) {
          bw.ReportProgress(-1, "Отправка запроса с данными...");
          err = Device_TFG2S_VRG_01.SetTimeOfSearchArcRecord(mdev, searchTime, arg.Item3);
        }
        bw.ReportProgress(-1, "Чтение данных архива...");
        for (int i = 0; String.IsNullOrEmpty(err) && i < arg.Item2 && !bw.CancellationPending; ++i) {          
          Thread.Sleep(100);
          if (arg.Item6 && arg.Item5) {
            bw.ReportProgress(-1, "Отправка запроса с данными...");
            err = Device_TFG2S_VRG_01.SetTimeOfSearchArcRecord(mdev, searchTime, arg.Item3);
            // Unlike the KO_00 reader, the search time advances even when the positioning request
            // fails; the loop condition then ends the read on that error.
            switch (arg.Item4) {
              case 0x1000: searchTime = searchTime.AddHours(1); break;
              case 0x2000: searchTime = searchTime.AddDays(1); break;
              case 0x3000: searchTime = searchTime.AddMonths(1); break;
            }
            Thread.Sleep(100);          
          }
          
          if (String.IsNullOrEmpty(err)) {
            var recordInfo = Device_TFG2S_VRG_01.ReadSingleArcRecord(mdev, out err, arg.Item4);
            if (recordInfo == null) {
              recordInfo = new Device_TFG2S_VRG_01.ArchiveSingleRecord { NoData = true };
            }
            bw.ReportProgress(i * 100 / arg.Item2, recordInfo);
          }
        }      
        if (String.IsNullOrEmpty(err)) {
          bw.ReportProgress(-1, "Чтение данных архива завершено...");        
        }
        else {
          bw.ReportProgress(-1, "Ошибка чтения архива: " + err);
        }
      }
      catch (Exception exc) {
        e.Result = exc.Message + " : " + exc.StackTrace;
        return;
      }
      finally {
        mdev.GetSlaveDeviceReferenceByNum(0).ResponseTimeOut = prevTimeOut;
      }
    }
    
    private void ReadTFG2S_Archive_ProgressChanged(object sender, ProgressChangedEventArgs e) {
      if (e.ProgressPercentage == -1 && (e.UserState is string)) {
        label24.Visible = true;
        label24.Text = (string)e.UserState;
      }
      else {
        if (e.UserState is Device_TFG2S_VRG_01.ArchiveSingleRecord) {
          AddSingleTFG2S_RecordToTable((Device_TFG2S_VRG_01.ArchiveSingleRecord)e.UserState);
          // Records also go to the report table whenever m_ReportId is zero or positive.
          if (m_ReportId >= 0) {
            AddSingleTFG2S_RecordToReportTable((Device_TFG2S_VRG_01.ArchiveSingleRecord)e.UserState);
          }
        }
        if (e.ProgressPercentage >= 0) {
          progressBar1.Visible = true;
          progressBar1.Value = e.ProgressPercentage;
          progressBar3.Visible = true;
          progressBar3.Value = e.ProgressPercentage;
        }
      }
    }
    
    /// <summary>
    /// Excel export toggle: checking it looks for an installed Excel and opens the result file
    /// named in textBoxResultFile; unchecking closes and drops the exporter.
    /// </summary>
    private void checkBox1_CheckedChanged(object sender, EventArgs e) {
      if (checkBox1.Checked) {
        var ver = DataExporterExcel.GetExcelVersion();
        // With no Excel found the box is disabled and left checked, and no exporter is created.
        checkBox1.Enabled = ver != null;
        if (ver == null) {
          checkBox1.Text = "Excel";
          return;
        }
        
        dataExport = new DataExporterExcel();
        if (!dataExport.Open(textBoxResultFile.Text, false)) {
          // Unchecking here raises this handler again, and its unchecked branch closes and clears
          // dataExport before the lines below run.
          checkBox1.Checked = false;
          dataExport = null;
          MessageBox.Show("Ошибка инициализации MS Excel");
          return;
        }
        checkBox1.Text = "Excel " + dataExport.Version;
      }
      else {
        if (dataExport != null) {
          dataExport.Close();
          dataExport = null;
        }
      }
    }
    
    /// <summary>
    /// Starts or stops autopolling. Starting gathers ticked rows, attaches the Autoread handlers to
    /// the shared worker and runs it; stopping only cancels when the worker is running
    /// Autoread_DoWork.
    /// </summary>
    private void checkBoxAutoUpdate_CheckedChanged(object sender, EventArgs e) {
      var cb = checkBoxAutoUpdate;
      try {
        cb.Text = (cb.Checked) ? "ВЫКЛ" : "Включить";
        buttonFirmwareWriter.Enabled = !cb.Checked;
        if (cb.Checked) {
          //собираем список полей для автообновления только
          SortedSet<int> arg1 = new SortedSet<int>();
          int colIndex = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;
          foreach (var row in dataGridViewWorkVariables.Rows.OfType<DataGridViewRow>()) {
            var cb1 = row.Cells[colIndex] as DataGridViewCheckBoxCell;
            if (cb1.Value != null) {              
              if (((bool)cb1.EditingCellFormattedValue) || cb1.Value.ToString() == "1") {
                arg1.Add(row.Index);
              }
            }
          }

          if (backgroundWorker1.IsBusy) {
            MessageBox.Show("Обработчик команд занят. Завершите выполняющиеся задачи и попробуйте снова");
            // Unchecking re-enters this handler; the unchecked branch finds the worker not running
            // autoread and does nothing, and the finally block unlocks the controls.
            cb.Checked = false;
            return;
          }
          else if (arg1.Count == 0) {
            MessageBox.Show("Выберите хотя бы одно поле для опроса и попробуйте снова");
            cb.Checked = false;
            return;          
          }

          // The delegates are kept in fields so the completion handler can detach exactly these
          // handlers and the stop branch can tell which job the worker is running.
          m_workerEventHandler_DoWork             = Autoread_DoWork;
          m_workerEventHandler_ProgressChanged    = Autoread_ProgressChanged;
          m_workerEventHandler_RunWorkerCompleted = Autoread_RunWorkerComplete;
          backgroundWorker1.DoWork                += m_workerEventHandler_DoWork;
          backgroundWorker1.ProgressChanged       += m_workerEventHandler_ProgressChanged;
          backgroundWorker1.RunWorkerCompleted    += m_workerEventHandler_RunWorkerCompleted;
          
          mdev.DoWork = true;
          // Argument items: the selected row indexes, poll interval in milliseconds (seconds times
          // 1000) and the number of passes.
          backgroundWorker1.RunWorkerAsync(new Tuple<SortedSet<int>, int, int>(
            arg1, 
            (int)(numericUpDownInterval.Value * 1000), 
            (int)numericUpDownAllPasses.Value));
          numericUpDownEstimatedPasses.Value = numericUpDownAllPasses.Value;
          mdev.DebugMode = this.checkBoxDebugMode.Checked;
        }
        else {
          if (backgroundWorker1.IsBusy && m_workerEventHandler_DoWork == Autoread_DoWork) {
            mdev.DoWork = false;
            backgroundWorker1.CancelAsync();
          }          
        }
        pictureBox2.Visible = checkBoxAutoUpdate.Checked;
      }
      catch (Exception exc) {
        MessageBox.Show(exc.StackTrace, "Ошибка запуска/останова автоопроса - " + exc.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        checkBoxAutoUpdate.Checked = false;
      }
      finally {
        // While polling the interval, pass count and grid are locked; once editing is allowed
        // again, the value and name columns are made editable.
        numericUpDownInterval.Enabled = !checkBoxAutoUpdate.Checked;
        numericUpDownAllPasses.Enabled = !checkBoxAutoUpdate.Checked;
        dataGridViewWorkVariables.ReadOnly = checkBoxAutoUpdate.Checked;        
        if (!dataGridViewWorkVariables.ReadOnly) {
          dataGridViewWorkVariables.Columns["ColumnVarValue"].ReadOnly = false;
          dataGridViewWorkVariables.Columns["ColumnVarName"].ReadOnly = false;        
        }
      }
    }
    
    /// <summary>
    /// Splits the selected variables into Modbus groups and standalone variables, then for the
    /// requested number of passes reads each group's registers in bulk and each standalone variable
    /// on its own, reporting each result.
    /// </summary>
    private void Autoread_DoWork(object sender, DoWorkEventArgs e) {
      Tuple<SortedSet<int>, int, int> arg = e.Argument as Tuple<SortedSet<int>, int, int>;
      BackgroundWorker bw = sender as BackgroundWorker;
      
      try {
        var dev = mdev;
        var slaveDev = mdev.GetSlaveDeviceReferenceByNum(0);

        //формируем перечни групп и отдельных переменных для чтения
        var allVarsList = slaveDev.GetVariablesIList();
        var varGroupsList = new List<ModbusVariablesGroup>();
        var singleVarsList = new List<ModBusVariable>();
        ModBusVariable singleVar;
        ModbusVariablesGroup savedGroup;
        // Each selected row index is taken as an index into the slave's variable list; a variable
        // inside a group causes that group to be read once, however many of its variables are
        // ticked.
        foreach (int varInd in arg.Item1) {
          singleVar = slaveDev.GetVariableReference(varInd);
          savedGroup = slaveDev.GetGroupByVariableRef(singleVar);
          if (savedGroup == null) {
            singleVarsList.Add(singleVar);
            continue;
          }
          if (varGroupsList.IndexOf(savedGroup) < 0) {
            varGroupsList.Add(savedGroup);
          }
        }

        // Sized for 125 registers, and 250 bytes to hold those registers as bytes.
        ushort[] pduTempl = new ushort[125];
        byte[] pduDataTempl = new byte[250];
        ModBusError readerr;
        Tuple<ushort, ushort> regInfo;
        // Passes count down, so the pass number reported at the end doubles as the number of
        // passes left including this one.
        for (int passNum = arg.Item3; passNum > 0 && !bw.CancellationPending; --passNum) {

          foreach (var group in varGroupsList) {
            //опрашиваем HRegs-регистры - установки
            regInfo = group.GetHRegistersInfo();
            if (regInfo.Item2 > 0) {
              group.LastError = ModBusError.None;
              if (dev.ReadRegVariables(0, false, regInfo.Item1, regInfo.Item2, out readerr, pduTempl)) {
                if (readerr == ModBusError.None) {
                  for (int i = 0; i < regInfo.Item2; ++i) {
                    // Each 16-bit register is split high byte first: 0x1234 becomes 0x12 then
                    // 0x34, the byte order LoadRegisters and SetValueFromPDUData are given.
                    pduDataTempl[2 * i] = (byte)(pduTempl[i] >> 8);
                    pduDataTempl[2 * i + 1] = (byte)(pduTempl[i] & 0xff);
                  }
                  group.LoadRegisters(pduDataTempl, regInfo.Item1, regInfo.Item2, false);
                }
                else {
                  group.LastError = readerr;
                }
              }
              else {
                // A failed call that left no error code is recorded as noResponse_busy so the grid
                // shows it as no answer.
                group.LastError = readerr != ModBusError.None ? readerr : ModBusError.noResponse_busy;
              }
              // Reported with 0 so the progress handler updates values but does not count a pass
              // or write to Excel.
              bw.ReportProgress(0, group);
            }
            
            if (bw.CancellationPending) break;
            
            //опрашиваем IRegs-регистры - состояния
            regInfo = group.GetIrRegistersInfo();
            if (regInfo.Item2 > 0) {
              group.LastError = ModBusError.None;
              if (dev.ReadRegVariables(0, true, regInfo.Item1, regInfo.Item2, out readerr, pduTempl)) {
                if (readerr == ModBusError.None) {
                  for (int i = 0; i < regInfo.Item2; ++i) {
                    pduDataTempl[2 * i] = (byte)(pduTempl[i] >> 8);
                    pduDataTempl[2 * i + 1] = (byte)(pduTempl[i] & 0xff);
                  }
                  group.LoadRegisters(pduDataTempl, regInfo.Item1, regInfo.Item2, true);
                }
                else {
                  group.LastError = readerr;
                }
              }
              else {
                group.LastError = readerr != ModBusError.None ? readerr : ModBusError.noResponse_busy;
              }
              bw.ReportProgress(0, group);
            }

            if (bw.CancellationPending) break;
          }

          foreach (var sVar in singleVarsList) {
            if (dev.ReadRegVariables(
                  /*devNum*/0,
                  /*istrg*/sVar.Segment == ModBusMemSegment.InputRegisters,
                  /*startRegAdr*/sVar.MemAddress,
                  /*quantity*/sVar.Quantity,
                  /*errorcode*/out readerr,
                  /*SRegs*/pduTempl)) {
              for (int i = 0; i < sVar.Quantity; ++i) {
                pduDataTempl[2 * i] = (byte)(pduTempl[i] >> 8);
                pduDataTempl[2 * i + 1] = (byte)(pduTempl[i] & 0xff);
              }
              sVar.SetValueFromPDUData(pduDataTempl, 0);
              bw.ReportProgress(0, sVar);
            }
            else {
              bw.ReportProgress(0, new Tuple<ModBusVariable, ModBusError>(sVar, readerr));
            }

            if (bw.CancellationPending) break;
          }          
          
          // A positive code marks the end of a pass; with 3 passes the handler receives 3, 2 and 1
          // and shows 2, 1 and 0 remaining.
          bw.ReportProgress(passNum);
          if (passNum > 1 && !bw.CancellationPending) {
            // The wait is sliced into 200 ms sleeps so cancellation is seen quickly: a 1500 ms
            // interval gives 7 slices (1400 ms), and any interval under 400 ms gives one slice.
            int count = arg.Item2 / 200;
            do {
              Thread.Sleep(200);
            }
            while (--count > 0 && !bw.CancellationPending);
          }
        }
      }
      catch (Exception exc) {
        e.Result = exc.Message + " : " + exc.StackTrace;
      }
    }
    
    /// <summary>
    /// The form may be closing while the worker still reports, so updates stop once it is
    /// disposing.
    /// </summary>
    private void Autoread_ProgressChanged(object sender, ProgressChangedEventArgs e) {      
      if (this.Disposing || this.IsDisposed) return;
      
      if (e.ProgressPercentage > 0) {
        numericUpDownEstimatedPasses.Value = e.ProgressPercentage - 1;
        // At the end of each pass with recording on, one Excel row is written for the currently
        // ticked rows: a time stamp, then each row's value from column 1, as a number when it
        // parses and otherwise as it stands.
        if (recordIsOn && (dataExport != null)) {
          var setList = new List<int>();
          int colIndex = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;
          foreach (var row in dataGridViewWorkVariables.Rows.OfType<DataGridViewRow>()) {
            var cb = row.Cells[colIndex] as DataGridViewCheckBoxCell;
            if (cb.Value != null) {              
              if (((bool)cb.EditingCellFormattedValue) || cb.Value.ToString() == "1") {
                setList.Add(row.Index);
              }
            }
          }
          if (setList.Count > 0) {
            // The header row, made of a time stamp title and the names from column 0, is written
            // only while the exporter is still on its first row.
            if (dataExport.CurrentRow == 1) {
              string[] titles = new string[setList.Count + 1];
              titles[0] = "Штамп времени";
              for (int i = 1; i <= setList.Count; ++i) {
                titles[i] = dataGridViewWorkVariables[0, setList[i - 1]].Value as string;
              }
              dataExport.WriteStartHeader(titles);
            }
            object[] vals = new object[setList.Count + 1];
            vals[0] = DateTime.Now.ToLongTimeString();
            double d;
            for (int i = 1; i <= setList.Count; ++i) {
              if (double.TryParse(dataGridViewWorkVariables[1, setList[i - 1]].Value.ToString(), out d)) {
                vals[i] = d;
              }
              else {
                vals[i] = dataGridViewWorkVariables[1, setList[i - 1]].Value;
              }
            }
            dataExport.WriteData(vals);
          }
        }
      }

      if (e.UserState is ModbusVariablesGroup || e.UserState is ModBusVariable) {
        int colIndex = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;
        var slaveDev = mdev.GetSlaveDeviceReferenceByNum(0);
        var allVarsList = slaveDev.GetVariablesIList();

        if (e.UserState is ModbusVariablesGroup) {
          var currGroup = e.UserState as ModbusVariablesGroup;
          foreach (var currVar in currGroup.Variables) {
            // Grid rows follow the slave's variable list, so a variable's list index is its row
            // index.
            int dataGridRowIndex = allVarsList.IndexOf(currVar);
            DataGridViewCheckBoxCell cb = dataGridViewWorkVariables[colIndex, dataGridRowIndex] as DataGridViewCheckBoxCell;
            // While polling runs, only ticked rows of a group are updated; once the worker has
            // stopped, every variable of the group is written.
            if (!backgroundWorker1.IsBusy || (dataGridRowIndex >= 0 && cb != null && cb.Value != null &&
              (((bool)cb.EditingCellFormattedValue) || cb.Value.ToString() == "1"))) {
              if (currGroup.LastError == ModBusError.None) {
                dataGridViewWorkVariables[1, dataGridRowIndex].Value = currVar.StringValue;
              }
              else if (currGroup.LastError == ModBusError.noResponse_busy || currGroup.LastError == ModBusError.packageError_timeout) {
                dataGridViewWorkVariables[1, dataGridRowIndex].Value = "НЕТ ОТВЕТА";
              }
              else {
                dataGridViewWorkVariables[1, dataGridRowIndex].Value = currGroup.LastError.ToString();
              }
            }
          }
        }
        else {
          var currVar = e.UserState as ModBusVariable;
          int dataGridRowIndex = allVarsList.IndexOf(currVar);
          if (dataGridRowIndex >= 0) {
            dataGridViewWorkVariables[1, dataGridRowIndex].Value = currVar.StringValue;
          }
        }
      }
      else if (e.UserState is Tuple<ModBusVariable, ModBusError> failed) {
        int dataGridRowIndex = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList().IndexOf(failed.Item1);
        if (dataGridRowIndex >= 0) {
          dataGridViewWorkVariables[1, dataGridRowIndex].Value = failed.Item2 == ModBusError.None ? "НЕТ ОТВЕТА" : failed.Item2.ToString();
        }
      }
    }
    
    /// <summary>
    /// Detaches the autoread handlers so backgroundWorker1 can be reused by other jobs, shows any
    /// failure text from DoWork, and unchecks the autoupdate box, which runs that box's handler to
    /// unlock the controls.
    /// </summary>
    private void Autoread_RunWorkerComplete(object sender, RunWorkerCompletedEventArgs e) {
      backgroundWorker1.DoWork -= m_workerEventHandler_DoWork;
      backgroundWorker1.ProgressChanged -= m_workerEventHandler_ProgressChanged;
      backgroundWorker1.RunWorkerCompleted -= m_workerEventHandler_RunWorkerCompleted;

      m_workerEventHandler_DoWork = null;
      m_workerEventHandler_ProgressChanged = null;
      m_workerEventHandler_RunWorkerCompleted = null;

      if (e.Result is string) {
        MessageBox.Show((string)e.Result, "Ошибка при чтении данных", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
      mdev.DoWork = true;
      checkBoxAutoUpdate.Checked = false;
    }
    
    /// <summary>
    /// Shared by two menu items: the input-register item ticks every input-register row, the other
    /// item ticks holding-register rows, and existing ticks are kept.
    /// </summary>
    private void SelectOnlyHR_IR_ToolStripMenuItem_Click(object sender, EventArgs e) {
      var allVarsList = mdev.GetSlaveDeviceReferenceByNum(0).GetVariablesIList();
      int colIndex = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;

      var segSet = object.ReferenceEquals(sender, SelectIR_ToolStripMenuItem) ? ModBusMemSegment.InputRegisters : ModBusMemSegment.HoldingRegisters;
      foreach (var row in dataGridViewWorkVariables.Rows.OfType<DataGridViewRow>()) {
        if (allVarsList[row.Index].Segment == segSet) {
          var cb = row.Cells[colIndex] as DataGridViewCheckBoxCell;
          // The tick is stored as "1", the value the start and export code treat as ticked; a
          // selected cell also gets its editing value set so its display matches.
          cb.Value = "1";
          if (cb.Selected) {
            cb.EditingCellFormattedValue = true;
          }
        }
      }
    }
    
    /// <summary>
    /// Clears the autoread tick on every row, including the editing value of a selected cell.
    /// </summary>
    private void снятьВыборToolStripMenuItem_Click(object sender, EventArgs e) {
      int colIndex = dataGridViewWorkVariables.Columns["ColumnAutoRead"].Index;

      foreach (var row in dataGridViewWorkVariables.Rows.OfType<DataGridViewRow>()) {
        var cb = row.Cells[colIndex] as DataGridViewCheckBoxCell;
        cb.Value = null;
        if (cb.Selected) {
          cb.EditingCellFormattedValue = false;
        }
      }
    }
  }
}
