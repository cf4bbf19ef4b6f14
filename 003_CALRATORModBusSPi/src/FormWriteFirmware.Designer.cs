namespace CALRATOR.ModBus.SPISC
{
  partial class FormWriteFirmware
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.buttonFlushDevice = new System.Windows.Forms.Button();
      this.buttonSelectFirmwareFile = new System.Windows.Forms.Button();
      this.listBoxFirmwareCode = new System.Windows.Forms.ListBox();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.openFileDialogFirmware = new System.Windows.Forms.OpenFileDialog();
      this.listBoxCurrentState = new System.Windows.Forms.ListBox();
      this.progressBarFlushingProgress = new System.Windows.Forms.ProgressBar();
      this.groupBox1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonFlushDevice
      // 
      this.buttonFlushDevice.Enabled = false;
      this.buttonFlushDevice.Location = new System.Drawing.Point(280, 331);
      this.buttonFlushDevice.Name = "buttonFlushDevice";
      this.buttonFlushDevice.Size = new System.Drawing.Size(101, 52);
      this.buttonFlushDevice.TabIndex = 2;
      this.buttonFlushDevice.Text = "Прошить";
      this.buttonFlushDevice.UseVisualStyleBackColor = true;
      this.buttonFlushDevice.Click += new System.EventHandler(this.buttonFlushDevice_Click);
      // 
      // buttonSelectFirmwareFile
      // 
      this.buttonSelectFirmwareFile.Location = new System.Drawing.Point(173, 331);
      this.buttonSelectFirmwareFile.Name = "buttonSelectFirmwareFile";
      this.buttonSelectFirmwareFile.Size = new System.Drawing.Size(101, 52);
      this.buttonSelectFirmwareFile.TabIndex = 4;
      this.buttonSelectFirmwareFile.Text = "Загрузить файл";
      this.buttonSelectFirmwareFile.UseVisualStyleBackColor = true;
      this.buttonSelectFirmwareFile.Click += new System.EventHandler(this.buttonSelectFirmwareFile_Click);
      // 
      // listBoxFirmwareCode
      // 
      this.listBoxFirmwareCode.Dock = System.Windows.Forms.DockStyle.Top;
      this.listBoxFirmwareCode.FormattingEnabled = true;
      this.listBoxFirmwareCode.Location = new System.Drawing.Point(3, 16);
      this.listBoxFirmwareCode.Name = "listBoxFirmwareCode";
      this.listBoxFirmwareCode.Size = new System.Drawing.Size(366, 199);
      this.listBoxFirmwareCode.TabIndex = 5;
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.listBoxFirmwareCode);
      this.groupBox1.Location = new System.Drawing.Point(12, 0);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(372, 224);
      this.groupBox1.TabIndex = 6;
      this.groupBox1.TabStop = false;
      this.groupBox1.Text = "Код прошивки";
      // 
      // openFileDialogFirmware
      // 
      this.openFileDialogFirmware.DefaultExt = "hex";
      this.openFileDialogFirmware.Filter = "Intel hex-files|*.hex|Все файлы|*.*";
      this.openFileDialogFirmware.InitialDirectory = "MyComputer";
      this.openFileDialogFirmware.SupportMultiDottedExtensions = true;
      // 
      // listBoxCurrentState
      // 
      this.listBoxCurrentState.FormattingEnabled = true;
      this.listBoxCurrentState.Location = new System.Drawing.Point(12, 230);
      this.listBoxCurrentState.Name = "listBoxCurrentState";
      this.listBoxCurrentState.ScrollAlwaysVisible = true;
      this.listBoxCurrentState.Size = new System.Drawing.Size(372, 95);
      this.listBoxCurrentState.TabIndex = 7;
      // 
      // progressBarFlushingProgress
      // 
      this.progressBarFlushingProgress.Enabled = false;
      this.progressBarFlushingProgress.Location = new System.Drawing.Point(12, 331);
      this.progressBarFlushingProgress.MarqueeAnimationSpeed = 50;
      this.progressBarFlushingProgress.Name = "progressBarFlushingProgress";
      this.progressBarFlushingProgress.Size = new System.Drawing.Size(155, 52);
      this.progressBarFlushingProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
      this.progressBarFlushingProgress.TabIndex = 8;
      // 
      // FormWriteFirmware
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(398, 389);
      this.Controls.Add(this.progressBarFlushingProgress);
      this.Controls.Add(this.listBoxCurrentState);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.buttonSelectFirmwareFile);
      this.Controls.Add(this.buttonFlushDevice);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "FormWriteFirmware";
      this.ShowInTaskbar = false;
      this.Text = "Запись прошивки";
      this.Load += new System.EventHandler(this.FormWriteFirmware_Load);
      this.groupBox1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Button buttonFlushDevice;
    private System.Windows.Forms.Button buttonSelectFirmwareFile;
    private System.Windows.Forms.ListBox listBoxFirmwareCode;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.OpenFileDialog openFileDialogFirmware;
    private System.Windows.Forms.ListBox listBoxCurrentState;
    private System.Windows.Forms.ProgressBar progressBarFlushingProgress;
  }
}
