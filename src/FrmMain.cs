/*
 * Records a streaming web address into a local file and can launch an external player on either
 * the source or the finished recording. The stream is copied into the file on a worker thread
 * while two form timers drive it. timer1 counts elapsed time and ends a Timer Record when the
 * count reaches the hours, minutes and seconds set in the spinners. clockTimer starts and ends a
 * Date/Time Record at the picker values. Stopping reads the file's bytes into memory, aborts the
 * worker, waits until the worker has deleted the file, then writes the bytes back. Saved addresses
 * and descriptions live in addresses.xml and fill two combo boxes that share indexes; with three
 * command-line arguments the form records unattended as a Windows Task Scheduler job.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Xml;

namespace MediaRecorder
{
	public class FrmMain : System.Windows.Forms.Form
	{
		//Threads
		Thread recording = null;
		/// <summary>
		/// Set by btnPlayFile_Click to the thread that starts the external player on the recording.
		/// </summary>
		Thread play = null;

		//Time variables
		private int hours = 0;
		/// <summary>
		/// Elapsed-time counters advanced by timer1_Tick and zeroed by InitializeTimer and
		/// btnResetTimer_Click; hours run from 0 to 24, minutes and seconds from 0 to 59.
		/// </summary>
		private int minutes = 0;
		private int seconds = 0;

		/// <summary>
		/// Set when the recording thread ends, either because the stream ran out or because
		/// RecordingError ran. The next timer1 tick then reports the source as invalid, and the
		/// next Record click clears the flag, drops the old thread and recreates the file.
		/// </summary>
		private bool badWebClient = false;
		/// <summary>
		/// True while Edit Web Address is checked for an address already in the list; Enter then
		/// replaces the entry at editIndex instead of adding a new one.
		/// </summary>
		private bool editingAddress = false;
		/// <summary>
		/// Position of the typed address in cmbAddress, which is also its description's position in
		/// cmbAddressDesc, or -1 when the text is not in the list.
		/// </summary>
		private int editIndex = -1;

		/// <summary>
		/// Cleared when launched with three arguments, so timer1_Tick ends the run through
		/// StopScheduledRecording, which exits the application, instead of clicking Stop.
		/// </summary>
		private bool windowsRecord = true;

		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.TextBox txtStreamFile;
		/// <summary>
		/// Used only to create or touch files and closed straight after each use; the two stop
		/// routines declare local streams of the same name instead.
		/// </summary>
		private System.IO.FileStream fs;
		private System.Windows.Forms.Button btnSaveFile;
		/// <summary>
		/// Item i here pairs with item i of cmbAddressDesc; the add, delete and edit handlers
		/// change both lists together to keep that pairing.
		/// </summary>
		private System.Windows.Forms.ComboBox cmbAddress;
		/// <summary>
		/// Ticks once a second (interval set in InitializeComponent) while a recording runs,
		/// advancing the elapsed count.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components;
		private CustomStatusBar.CustomStatusBar customStatusBar1;
		/// <summary>
		/// Ticks once a second while a Date/Time Record waits or runs, comparing both pickers with
		/// the clock.
		/// </summary>
		private System.Windows.Forms.Timer clockTimer;
		private System.Windows.Forms.Button btnPlaySrc;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.DateTimePicker endRecordDateTime;
		private System.Windows.Forms.DateTimePicker startRecordDateTime;
		private System.Windows.Forms.Button btnResetDTTime;
		private System.Windows.Forms.Button btnResetStart;
		private System.Windows.Forms.CheckBox chkDateTimeRec;
		private System.Windows.Forms.Button btnResetTimer;
		private System.Windows.Forms.CheckBox chkTimerRec;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// The three spinners hold two-digit strings in descending order, so index 0 is the largest
		/// value and the last index is 00; the record length is read back from their Text.
		/// </summary>
		private System.Windows.Forms.DomainUpDown DUDSecs;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DomainUpDown DUDMins;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DomainUpDown DUDHrs;
		/// <summary>
		/// Shows elapsed time as hh:mm:ss; the parameterless isTimeToStop parses it back by fixed
		/// positions.
		/// </summary>
		private System.Windows.Forms.TextBox txtTimer;
		private System.Windows.Forms.Button btnStop;
		private System.Windows.Forms.Button btnPlayFile;
		private System.Windows.Forms.Button btnPause;
		private System.Windows.Forms.Button btnRec;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkEditAddress;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuFileExit;
		private System.Windows.Forms.MenuItem mnuConfigure;
		private System.Windows.Forms.MenuItem mnuMediaPlayer;
		private System.Windows.Forms.MenuItem mnuHelp;
		private System.Windows.Forms.MenuItem mnuHelpProgram;
		private System.Windows.Forms.MenuItem mnuHelpAbout;
		private FrmConfigure frmConfigure;
		private FrmHelpAbout frmHelpAbout;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ComboBox cmbAddressDesc;
		private System.Windows.Forms.Button btnSchedule;
		private System.Windows.Forms.CheckBox chkScheduledRec;
		/// <summary>
		/// Path of the external player, taken from the first line of config.dat or from the
		/// configure dialog; null or empty blocks Play Source.
		/// </summary>
		private string mediaPlayer;

		public FrmMain(string[] args)
		{
			InitializeComponent();
			LoadAddresses();
			LoadMediaPlayer();
			// Index 24 of the hour list and index 59 of the minute and second lists each hold 00,
			// so the length starts at 00:00:00.
			DUDHrs.SelectedItem = DUDHrs.Items[24];
			DUDMins.SelectedItem = DUDMins.Items[59];
			DUDSecs.SelectedItem = DUDSecs.Items[59];

			// Both pickers start at the current moment and cannot be set earlier than it.
			DateTime initialTime = System.DateTime.Now;
			startRecordDateTime.CustomFormat = "ddd, MMM d, yyyy - hh:mm:ss tt";
			startRecordDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			startRecordDateTime.MinDate = initialTime;
			startRecordDateTime.Value = initialTime;
			endRecordDateTime.CustomFormat = "ddd, MMM d, yyyy - hh:mm:ss tt";
			endRecordDateTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			endRecordDateTime.MinDate = initialTime;
			endRecordDateTime.Value = initialTime;

			toolTip1.SetToolTip(btnPlayFile,"Play recording");
			toolTip1.SetToolTip(btnRec,"Start recording");
			toolTip1.SetToolTip(btnPause,"Pause recording");
			toolTip1.SetToolTip(btnStop,"Stop recording");
					
			// Receives recording parameters from Windows Task Scheduler
			if (args.Length == 3)
			{
				try 
				{
					// Clearing windowsRecord makes timer1_Tick end through StopScheduledRecording.
					// Checking Timer Record makes isTimeToStop apply the spinner length.
					windowsRecord = false;
					chkTimerRec.Checked = true;
					cmbAddress.Text = args[0];
					// The Tag holds the full path used for all file work, while Text shows only
					// the last path segment.
					txtStreamFile.Tag = args[1];
					string[] aFileName;
					char[] aSeparator = {Path.DirectorySeparatorChar};
					string fileName = txtStreamFile.Tag.ToString();
					aFileName = fileName.Split(aSeparator);
					txtStreamFile.Text = aFileName[aFileName.Length-1];
					// The third argument is read as hh:mm:ss at fixed offsets; e.g. 01:30:00 gives
					// hours 01 from offset 0, minutes 30 from offset 3 and seconds 00 from offset
					// 6.
					DUDHrs.Text = args[2].Substring(0,2);
					DUDMins.Text = args[2].Substring(3,2);
					DUDSecs.Text = args[2].Substring(6,2);
					doScheduledRecord();
				}
				catch 
				{
					// An argument too short for those offsets makes Substring throw, and the
					// failure is written to the error file instead of being recorded.
					WriteScheduledRecordingErrorFile("One or more recording parameters are bad");
				}
			}
			else if (args.Length > 0)
			{
				// Any other non-zero argument count prefills the address and file path but records
				// nothing, and the count problem is written to the error file.
				cmbAddress.Text = args[0];
				if (args.Length > 1)
				{
					txtStreamFile.Tag = args[1];
				}
				WriteScheduledRecordingErrorFile("Wrong number of recording parameters");
			}
		}

		/// <summary>
		/// Disposes the designer container, which owns both timers and the tooltip, before the base
		/// form cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout. It creates every control, sets sizes and positions, and wires
		/// each event to its handler; the spinner item lists run from high to low.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmMain));
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.btnSaveFile = new System.Windows.Forms.Button();
			this.txtStreamFile = new System.Windows.Forms.TextBox();
			this.btnPlaySrc = new System.Windows.Forms.Button();
			this.cmbAddress = new System.Windows.Forms.ComboBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.customStatusBar1 = new CustomStatusBar.CustomStatusBar();
			this.clockTimer = new System.Windows.Forms.Timer(this.components);
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.endRecordDateTime = new System.Windows.Forms.DateTimePicker();
			this.startRecordDateTime = new System.Windows.Forms.DateTimePicker();
			this.btnResetDTTime = new System.Windows.Forms.Button();
			this.btnResetStart = new System.Windows.Forms.Button();
			this.chkDateTimeRec = new System.Windows.Forms.CheckBox();
			this.btnResetTimer = new System.Windows.Forms.Button();
			this.chkTimerRec = new System.Windows.Forms.CheckBox();
			this.label3 = new System.Windows.Forms.Label();
			this.DUDSecs = new System.Windows.Forms.DomainUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.DUDMins = new System.Windows.Forms.DomainUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.DUDHrs = new System.Windows.Forms.DomainUpDown();
			this.txtTimer = new System.Windows.Forms.TextBox();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnPlayFile = new System.Windows.Forms.Button();
			this.btnPause = new System.Windows.Forms.Button();
			this.btnRec = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkScheduledRec = new System.Windows.Forms.CheckBox();
			this.btnSchedule = new System.Windows.Forms.Button();
			this.chkEditAddress = new System.Windows.Forms.CheckBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuFileExit = new System.Windows.Forms.MenuItem();
			this.mnuConfigure = new System.Windows.Forms.MenuItem();
			this.mnuMediaPlayer = new System.Windows.Forms.MenuItem();
			this.mnuHelp = new System.Windows.Forms.MenuItem();
			this.mnuHelpProgram = new System.Windows.Forms.MenuItem();
			this.mnuHelpAbout = new System.Windows.Forms.MenuItem();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.cmbAddressDesc = new System.Windows.Forms.ComboBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSaveFile
			// 
			this.btnSaveFile.Location = new System.Drawing.Point(24, 144);
			this.btnSaveFile.Name = "btnSaveFile";
			this.btnSaveFile.Size = new System.Drawing.Size(80, 23);
			this.btnSaveFile.TabIndex = 4;
			this.btnSaveFile.Text = "Rec. File...";
			this.btnSaveFile.Click += new System.EventHandler(this.btnSaveFile_Click);
			// 
			// txtStreamFile
			// 
			this.txtStreamFile.BackColor = System.Drawing.Color.AliceBlue;
			this.txtStreamFile.Location = new System.Drawing.Point(112, 144);
			this.txtStreamFile.Name = "txtStreamFile";
			this.txtStreamFile.ReadOnly = true;
			this.txtStreamFile.Size = new System.Drawing.Size(168, 20);
			this.txtStreamFile.TabIndex = 3;
			this.txtStreamFile.TabStop = false;
			this.txtStreamFile.Text = "";
			this.txtStreamFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnPlaySrc
			// 
			this.btnPlaySrc.Enabled = false;
			this.btnPlaySrc.Location = new System.Drawing.Point(24, 88);
			this.btnPlaySrc.Name = "btnPlaySrc";
			this.btnPlaySrc.Size = new System.Drawing.Size(80, 23);
			this.btnPlaySrc.TabIndex = 2;
			this.btnPlaySrc.Text = "Play Source";
			this.btnPlaySrc.Click += new System.EventHandler(this.btnPlaySrc_Click);
			// 
			// cmbAddress
			// 
			this.cmbAddress.Location = new System.Drawing.Point(24, 40);
			this.cmbAddress.MaxLength = 100;
			this.cmbAddress.Name = "cmbAddress";
			this.cmbAddress.Size = new System.Drawing.Size(256, 21);
			this.cmbAddress.TabIndex = 0;
			this.cmbAddress.SelectedValueChanged += new System.EventHandler(this.cmbAddress_SelectedValueChanged);
			this.cmbAddress.SelectionChangeCommitted += new System.EventHandler(this.cmbAddress_SelectionChangeCommitted);
			this.cmbAddress.TextChanged += new System.EventHandler(this.cmbAddress_TextChanged);
			this.cmbAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbAddress_KeyDown);
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			this.timer1.Interval = 1000;
			// 
			// customStatusBar1
			// 
			this.customStatusBar1.Location = new System.Drawing.Point(0, 411);
			this.customStatusBar1.Name = "customStatusBar1";
			this.customStatusBar1.Size = new System.Drawing.Size(304, 16);
			this.customStatusBar1.TabIndex = 15;
			// 
			// clockTimer
			// 
			this.clockTimer.Interval = 1000;
			this.clockTimer.Tick += new System.EventHandler(this.clockTimer_Tick);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(24, 16);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(224, 23);
			this.label4.TabIndex = 19;
			this.label4.Text = "Enter or Select Streaming Web Address";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(24, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(224, 23);
			this.label5.TabIndex = 20;
			this.label5.Text = "Enter or Select Recording File";
			// 
			// endRecordDateTime
			// 
			this.endRecordDateTime.Enabled = false;
			this.endRecordDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.endRecordDateTime.Location = new System.Drawing.Point(8, 160);
			this.endRecordDateTime.Name = "endRecordDateTime";
			this.endRecordDateTime.Size = new System.Drawing.Size(192, 20);
			this.endRecordDateTime.TabIndex = 13;
			this.endRecordDateTime.Value = new System.DateTime(2004, 2, 21, 17, 48, 48, 678);
			// 
			// startRecordDateTime
			// 
			this.startRecordDateTime.CustomFormat = "";
			this.startRecordDateTime.Enabled = false;
			this.startRecordDateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.startRecordDateTime.Location = new System.Drawing.Point(8, 136);
			this.startRecordDateTime.Name = "startRecordDateTime";
			this.startRecordDateTime.Size = new System.Drawing.Size(192, 20);
			this.startRecordDateTime.TabIndex = 12;
			this.startRecordDateTime.Value = new System.DateTime(2004, 2, 21, 17, 48, 48, 768);
			// 
			// btnResetDTTime
			// 
			this.btnResetDTTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnResetDTTime.Location = new System.Drawing.Point(208, 136);
			this.btnResetDTTime.Name = "btnResetDTTime";
			this.btnResetDTTime.Size = new System.Drawing.Size(16, 23);
			this.btnResetDTTime.TabIndex = 14;
			this.btnResetDTTime.Text = "R";
			this.btnResetDTTime.Click += new System.EventHandler(this.btnResetDTTime_Click);
			// 
			// btnResetStart
			// 
			this.btnResetStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnResetStart.Location = new System.Drawing.Point(136, 112);
			this.btnResetStart.Name = "btnResetStart";
			this.btnResetStart.Size = new System.Drawing.Size(16, 23);
			this.btnResetStart.TabIndex = 11;
			this.btnResetStart.Text = "R";
			this.btnResetStart.Click += new System.EventHandler(this.btnResetStart_Click);
			// 
			// chkDateTimeRec
			// 
			this.chkDateTimeRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkDateTimeRec.Location = new System.Drawing.Point(8, 48);
			this.chkDateTimeRec.Name = "chkDateTimeRec";
			this.chkDateTimeRec.Size = new System.Drawing.Size(120, 16);
			this.chkDateTimeRec.TabIndex = 6;
			this.chkDateTimeRec.Text = "Date/Time Record";
			this.chkDateTimeRec.CheckedChanged += new System.EventHandler(this.chkDateTimeRec_CheckedChanged);
			// 
			// btnResetTimer
			// 
			this.btnResetTimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnResetTimer.Location = new System.Drawing.Point(208, 24);
			this.btnResetTimer.Name = "btnResetTimer";
			this.btnResetTimer.Size = new System.Drawing.Size(16, 23);
			this.btnResetTimer.TabIndex = 7;
			this.btnResetTimer.Text = "R";
			this.btnResetTimer.Click += new System.EventHandler(this.btnResetTimer_Click);
			// 
			// chkTimerRec
			// 
			this.chkTimerRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkTimerRec.Location = new System.Drawing.Point(8, 24);
			this.chkTimerRec.Name = "chkTimerRec";
			this.chkTimerRec.Size = new System.Drawing.Size(104, 16);
			this.chkTimerRec.TabIndex = 5;
			this.chkTimerRec.Text = "Timer Record";
			this.chkTimerRec.CheckedChanged += new System.EventHandler(this.chkTimerRec_CheckedChanged);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(88, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(32, 16);
			this.label3.TabIndex = 14;
			this.label3.Text = "Secs";
			// 
			// DUDSecs
			// 
			this.DUDSecs.Enabled = false;
			this.DUDSecs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DUDSecs.Items.Add("59");
			this.DUDSecs.Items.Add("58");
			this.DUDSecs.Items.Add("57");
			this.DUDSecs.Items.Add("56");
			this.DUDSecs.Items.Add("55");
			this.DUDSecs.Items.Add("54");
			this.DUDSecs.Items.Add("53");
			this.DUDSecs.Items.Add("52");
			this.DUDSecs.Items.Add("51");
			this.DUDSecs.Items.Add("50");
			this.DUDSecs.Items.Add("49");
			this.DUDSecs.Items.Add("48");
			this.DUDSecs.Items.Add("47");
			this.DUDSecs.Items.Add("46");
			this.DUDSecs.Items.Add("45");
			this.DUDSecs.Items.Add("44");
			this.DUDSecs.Items.Add("43");
			this.DUDSecs.Items.Add("42");
			this.DUDSecs.Items.Add("41");
			this.DUDSecs.Items.Add("40");
			this.DUDSecs.Items.Add("39");
			this.DUDSecs.Items.Add("38");
			this.DUDSecs.Items.Add("37");
			this.DUDSecs.Items.Add("36");
			this.DUDSecs.Items.Add("35");
			this.DUDSecs.Items.Add("34");
			this.DUDSecs.Items.Add("33");
			this.DUDSecs.Items.Add("32");
			this.DUDSecs.Items.Add("31");
			this.DUDSecs.Items.Add("30");
			this.DUDSecs.Items.Add("29");
			this.DUDSecs.Items.Add("28");
			this.DUDSecs.Items.Add("27");
			this.DUDSecs.Items.Add("26");
			this.DUDSecs.Items.Add("25");
			this.DUDSecs.Items.Add("24");
			this.DUDSecs.Items.Add("23");
			this.DUDSecs.Items.Add("22");
			this.DUDSecs.Items.Add("21");
			this.DUDSecs.Items.Add("20");
			this.DUDSecs.Items.Add("19");
			this.DUDSecs.Items.Add("18");
			this.DUDSecs.Items.Add("17");
			this.DUDSecs.Items.Add("16");
			this.DUDSecs.Items.Add("15");
			this.DUDSecs.Items.Add("14");
			this.DUDSecs.Items.Add("13");
			this.DUDSecs.Items.Add("12");
			this.DUDSecs.Items.Add("11");
			this.DUDSecs.Items.Add("10");
			this.DUDSecs.Items.Add("09");
			this.DUDSecs.Items.Add("08");
			this.DUDSecs.Items.Add("07");
			this.DUDSecs.Items.Add("06");
			this.DUDSecs.Items.Add("05");
			this.DUDSecs.Items.Add("04");
			this.DUDSecs.Items.Add("03");
			this.DUDSecs.Items.Add("02");
			this.DUDSecs.Items.Add("01");
			this.DUDSecs.Items.Add("00");
			this.DUDSecs.Location = new System.Drawing.Point(88, 112);
			this.DUDSecs.Name = "DUDSecs";
			this.DUDSecs.SelectedIndex = 59;
			this.DUDSecs.Size = new System.Drawing.Size(40, 20);
			this.DUDSecs.TabIndex = 10;
			this.DUDSecs.Text = "00";
			this.DUDSecs.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.DUDSecs.Wrap = true;
			this.DUDSecs.Leave += new System.EventHandler(this.DUDSecs_Leave);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(48, 96);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 12;
			this.label2.Text = "Mins";
			// 
			// DUDMins
			// 
			this.DUDMins.Enabled = false;
			this.DUDMins.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DUDMins.Items.Add("59");
			this.DUDMins.Items.Add("58");
			this.DUDMins.Items.Add("57");
			this.DUDMins.Items.Add("56");
			this.DUDMins.Items.Add("55");
			this.DUDMins.Items.Add("54");
			this.DUDMins.Items.Add("53");
			this.DUDMins.Items.Add("52");
			this.DUDMins.Items.Add("51");
			this.DUDMins.Items.Add("50");
			this.DUDMins.Items.Add("49");
			this.DUDMins.Items.Add("48");
			this.DUDMins.Items.Add("47");
			this.DUDMins.Items.Add("46");
			this.DUDMins.Items.Add("45");
			this.DUDMins.Items.Add("44");
			this.DUDMins.Items.Add("43");
			this.DUDMins.Items.Add("42");
			this.DUDMins.Items.Add("41");
			this.DUDMins.Items.Add("40");
			this.DUDMins.Items.Add("39");
			this.DUDMins.Items.Add("38");
			this.DUDMins.Items.Add("37");
			this.DUDMins.Items.Add("36");
			this.DUDMins.Items.Add("35");
			this.DUDMins.Items.Add("34");
			this.DUDMins.Items.Add("33");
			this.DUDMins.Items.Add("32");
			this.DUDMins.Items.Add("31");
			this.DUDMins.Items.Add("30");
			this.DUDMins.Items.Add("29");
			this.DUDMins.Items.Add("28");
			this.DUDMins.Items.Add("27");
			this.DUDMins.Items.Add("26");
			this.DUDMins.Items.Add("25");
			this.DUDMins.Items.Add("24");
			this.DUDMins.Items.Add("23");
			this.DUDMins.Items.Add("22");
			this.DUDMins.Items.Add("21");
			this.DUDMins.Items.Add("20");
			this.DUDMins.Items.Add("19");
			this.DUDMins.Items.Add("18");
			this.DUDMins.Items.Add("17");
			this.DUDMins.Items.Add("16");
			this.DUDMins.Items.Add("15");
			this.DUDMins.Items.Add("14");
			this.DUDMins.Items.Add("13");
			this.DUDMins.Items.Add("12");
			this.DUDMins.Items.Add("11");
			this.DUDMins.Items.Add("10");
			this.DUDMins.Items.Add("09");
			this.DUDMins.Items.Add("08");
			this.DUDMins.Items.Add("07");
			this.DUDMins.Items.Add("06");
			this.DUDMins.Items.Add("05");
			this.DUDMins.Items.Add("04");
			this.DUDMins.Items.Add("03");
			this.DUDMins.Items.Add("02");
			this.DUDMins.Items.Add("01");
			this.DUDMins.Items.Add("00");
			this.DUDMins.Location = new System.Drawing.Point(48, 112);
			this.DUDMins.Name = "DUDMins";
			this.DUDMins.Size = new System.Drawing.Size(40, 20);
			this.DUDMins.TabIndex = 9;
			this.DUDMins.Text = "00";
			this.DUDMins.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.DUDMins.Wrap = true;
			this.DUDMins.Leave += new System.EventHandler(this.DUDMins_Leave);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(24, 16);
			this.label1.TabIndex = 10;
			this.label1.Text = "Hrs";
			// 
			// DUDHrs
			// 
			this.DUDHrs.Enabled = false;
			this.DUDHrs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.DUDHrs.Items.Add("24");
			this.DUDHrs.Items.Add("23");
			this.DUDHrs.Items.Add("22");
			this.DUDHrs.Items.Add("21");
			this.DUDHrs.Items.Add("20");
			this.DUDHrs.Items.Add("19");
			this.DUDHrs.Items.Add("18");
			this.DUDHrs.Items.Add("17");
			this.DUDHrs.Items.Add("16");
			this.DUDHrs.Items.Add("15");
			this.DUDHrs.Items.Add("14");
			this.DUDHrs.Items.Add("13");
			this.DUDHrs.Items.Add("12");
			this.DUDHrs.Items.Add("11");
			this.DUDHrs.Items.Add("10");
			this.DUDHrs.Items.Add("09");
			this.DUDHrs.Items.Add("08");
			this.DUDHrs.Items.Add("07");
			this.DUDHrs.Items.Add("06");
			this.DUDHrs.Items.Add("05");
			this.DUDHrs.Items.Add("04");
			this.DUDHrs.Items.Add("03");
			this.DUDHrs.Items.Add("02");
			this.DUDHrs.Items.Add("01");
			this.DUDHrs.Items.Add("00");
			this.DUDHrs.Location = new System.Drawing.Point(8, 112);
			this.DUDHrs.Name = "DUDHrs";
			this.DUDHrs.Size = new System.Drawing.Size(40, 20);
			this.DUDHrs.TabIndex = 8;
			this.DUDHrs.Text = "00";
			this.DUDHrs.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.DUDHrs.Wrap = true;
			this.DUDHrs.Leave += new System.EventHandler(this.DUDHrs_Leave);
			// 
			// txtTimer
			// 
			this.txtTimer.BackColor = System.Drawing.Color.AliceBlue;
			this.txtTimer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtTimer.Location = new System.Drawing.Point(144, 24);
			this.txtTimer.Name = "txtTimer";
			this.txtTimer.ReadOnly = true;
			this.txtTimer.Size = new System.Drawing.Size(56, 20);
			this.txtTimer.TabIndex = 8;
			this.txtTimer.TabStop = false;
			this.txtTimer.Text = "00:00:00";
			this.txtTimer.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// btnStop
			// 
			this.btnStop.Enabled = false;
			this.btnStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnStop.Image = ((System.Drawing.Image)(resources.GetObject("btnStop.Image")));
			this.btnStop.Location = new System.Drawing.Point(176, 192);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(48, 23);
			this.btnStop.TabIndex = 18;
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnPlayFile
			// 
			this.btnPlayFile.Enabled = false;
			this.btnPlayFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnPlayFile.Image = ((System.Drawing.Image)(resources.GetObject("btnPlayFile.Image")));
			this.btnPlayFile.Location = new System.Drawing.Point(8, 192);
			this.btnPlayFile.Name = "btnPlayFile";
			this.btnPlayFile.Size = new System.Drawing.Size(48, 23);
			this.btnPlayFile.TabIndex = 15;
			this.btnPlayFile.Click += new System.EventHandler(this.btnPlayFile_Click);
			// 
			// btnPause
			// 
			this.btnPause.Enabled = false;
			this.btnPause.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnPause.Image = ((System.Drawing.Image)(resources.GetObject("btnPause.Image")));
			this.btnPause.Location = new System.Drawing.Point(120, 192);
			this.btnPause.Name = "btnPause";
			this.btnPause.Size = new System.Drawing.Size(48, 23);
			this.btnPause.TabIndex = 17;
			this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
			// 
			// btnRec
			// 
			this.btnRec.Enabled = false;
			this.btnRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnRec.Image = ((System.Drawing.Image)(resources.GetObject("btnRec.Image")));
			this.btnRec.Location = new System.Drawing.Point(64, 192);
			this.btnRec.Name = "btnRec";
			this.btnRec.Size = new System.Drawing.Size(48, 23);
			this.btnRec.TabIndex = 16;
			this.btnRec.Click += new System.EventHandler(this.btnRec_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkScheduledRec);
			this.groupBox1.Controls.Add(this.btnSchedule);
			this.groupBox1.Controls.Add(this.txtTimer);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.chkDateTimeRec);
			this.groupBox1.Controls.Add(this.btnStop);
			this.groupBox1.Controls.Add(this.btnResetTimer);
			this.groupBox1.Controls.Add(this.btnPlayFile);
			this.groupBox1.Controls.Add(this.chkTimerRec);
			this.groupBox1.Controls.Add(this.DUDSecs);
			this.groupBox1.Controls.Add(this.btnResetDTTime);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.endRecordDateTime);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.startRecordDateTime);
			this.groupBox1.Controls.Add(this.btnResetStart);
			this.groupBox1.Controls.Add(this.DUDMins);
			this.groupBox1.Controls.Add(this.btnRec);
			this.groupBox1.Controls.Add(this.DUDHrs);
			this.groupBox1.Controls.Add(this.btnPause);
			this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(16, 176);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(272, 224);
			this.groupBox1.TabIndex = 21;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Record";
			// 
			// chkScheduledRec
			// 
			this.chkScheduledRec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkScheduledRec.Location = new System.Drawing.Point(8, 72);
			this.chkScheduledRec.Name = "chkScheduledRec";
			this.chkScheduledRec.Size = new System.Drawing.Size(120, 16);
			this.chkScheduledRec.TabIndex = 21;
			this.chkScheduledRec.Text = "Scheduled Record";
			this.chkScheduledRec.CheckedChanged += new System.EventHandler(this.chkScheduledRec_CheckedChanged);
			// 
			// btnSchedule
			// 
			this.btnSchedule.Enabled = false;
			this.btnSchedule.Location = new System.Drawing.Point(144, 72);
			this.btnSchedule.Name = "btnSchedule";
			this.btnSchedule.TabIndex = 20;
			this.btnSchedule.Text = "Schedule...";
			this.btnSchedule.Click += new System.EventHandler(this.btnSchedule_Click);
			// 
			// chkEditAddress
			// 
			this.chkEditAddress.Enabled = false;
			this.chkEditAddress.Location = new System.Drawing.Point(112, 88);
			this.chkEditAddress.Name = "chkEditAddress";
			this.chkEditAddress.Size = new System.Drawing.Size(176, 24);
			this.chkEditAddress.TabIndex = 3;
			this.chkEditAddress.Text = "Edit Web Address";
			this.chkEditAddress.Click += new System.EventHandler(this.chkEditAddress_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuFile,
																					  this.mnuConfigure,
																					  this.mnuHelp});
			// 
			// mnuFile
			// 
			this.mnuFile.Index = 0;
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuFileExit});
			this.mnuFile.Text = "File";
			// 
			// mnuFileExit
			// 
			this.mnuFileExit.Index = 0;
			this.mnuFileExit.Text = "Exit";
			this.mnuFileExit.Click += new System.EventHandler(this.mnuFileExit_Click);
			// 
			// mnuConfigure
			// 
			this.mnuConfigure.Index = 1;
			this.mnuConfigure.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuMediaPlayer});
			this.mnuConfigure.Text = "Configure";
			// 
			// mnuMediaPlayer
			// 
			this.mnuMediaPlayer.Index = 0;
			this.mnuMediaPlayer.Text = "Media Player...";
			this.mnuMediaPlayer.Click += new System.EventHandler(this.mnuMediaPlayer_Click);
			// 
			// mnuHelp
			// 
			this.mnuHelp.Index = 2;
			this.mnuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.mnuHelpProgram,
																					this.mnuHelpAbout});
			this.mnuHelp.Text = "Help";
			// 
			// mnuHelpProgram
			// 
			this.mnuHelpProgram.Index = 0;
			this.mnuHelpProgram.Text = "Program";
			this.mnuHelpProgram.Click += new System.EventHandler(this.mnuHelpProgram_Click);
			// 
			// mnuHelpAbout
			// 
			this.mnuHelpAbout.Index = 1;
			this.mnuHelpAbout.Text = "About";
			this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
			// 
			// cmbAddressDesc
			// 
			this.cmbAddressDesc.Location = new System.Drawing.Point(24, 64);
			this.cmbAddressDesc.MaxLength = 100;
			this.cmbAddressDesc.Name = "cmbAddressDesc";
			this.cmbAddressDesc.Size = new System.Drawing.Size(256, 21);
			this.cmbAddressDesc.TabIndex = 1;
			this.cmbAddressDesc.SelectedValueChanged += new System.EventHandler(this.cmbAddressDesc_SelectedValueChanged);
			this.cmbAddressDesc.SelectionChangeCommitted += new System.EventHandler(this.cmbAddressDesc_SelectionChangeCommitted);
			this.cmbAddressDesc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbAddressDesc_KeyDown);
			// 
			// FrmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(304, 427);
			this.Controls.Add(this.cmbAddressDesc);
			this.Controls.Add(this.chkEditAddress);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.customStatusBar1);
			this.Controls.Add(this.cmbAddress);
			this.Controls.Add(this.btnPlaySrc);
			this.Controls.Add(this.txtStreamFile);
			this.Controls.Add(this.btnSaveFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.Name = "FrmMain";
			this.Text = "MediaRecorder";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//Starting point
		[STAThread]
		static void Main(string[] args) 
		{
			// The command-line arguments go to the form, whose constructor decides between
			// interactive use and an unattended scheduled recording.
			Application.Run(new FrmMain(args));

		}

		//Beginning behavior
		private void btnSaveFile_Click(object sender, System.EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Filter = "Audio files (*.mp3, *.wav)|*.mp3; *.wav|Video files (*.asf; *.avi; *.mpg; *.mpeg; *.wma; *.wmv)|*.asf; *.avi; *.mpg; *.mpeg; *.wma; *.wmv|Nullsoft files (*.nsv; *.nsa)|*.nsv; *.nsa|All files (*.*)|*.*";
			// The dialog opens in the Recordings folder under the application folder.
			if (!Directory.Exists(Application.StartupPath + "\\Recordings"))
			{
				// The Recordings folder under the application folder is created on first use so
				// the dialog can open there.
				Directory.CreateDirectory(Application.StartupPath + "\\Recordings");
			}
			sfd.InitialDirectory = Application.StartupPath + "\\Recordings";
			try
			{
				if(sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					// The chosen file is created empty at once, replacing any existing content, so
					// the File.Exists check in btnRec_Click passes before any recording.
					fs = System.IO.File.Create(sfd.FileName);
					fs.Close();
					customStatusBar1.Text = "";
					customStatusBar1.ForeColor = Color.Black;
					string txtFile = sfd.FileName;
					string[] aFileName;
					char[] aSeparator = {Path.DirectorySeparatorChar};
					aFileName = txtFile.Split(aSeparator);
					// Only the last path segment is shown; e.g. ...\Recordings\show.mp3 displays
					// show.mp3.
					txtStreamFile.Text = aFileName[aFileName.Length-1];
					FileInfo fif = new FileInfo(sfd.FileName);
					// Picking a different file drops the reference to any earlier recording
					// thread, so the next Record click starts a new one for the new file.
					if ((txtStreamFile.Tag != null) && (fif.FullName != txtStreamFile.Tag.ToString())) 
					{
						recording = null;
					}
					txtStreamFile.Tag = fif.FullName;
					// Record and Schedule both depend on a non-empty address and file name, so
					// both are re-evaluated.
					this.SetBtnRec();
					this.SetBtnSchedule();
				}
			}
			catch
			{
				// Reached when the file cannot be created, e.g. while another process holds it
				// open.
				customStatusBar1.Text = "Problem writing file. It may be in use by another program.";
				customStatusBar1.ForeColor = Color.Red;
			}
		}

		private void btnPlayFile_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (txtStreamFile.Text.Length == 0)
				{
					customStatusBar1.Text = "Please enter or select a file to play";
					customStatusBar1.ForeColor = Color.Red;
				}
				else
				{
					// The player is given the recording's full path, so the file is recreated if
					// it has been removed.
					RecreateRecFile();
					// StartPlay starts the player process and reports any failure in the status
					// bar.
					play = new Thread(new ThreadStart(StartPlay));
					play.Start();
					// The elapsed-time display is reset to 00:00:00 when playback starts.
					InitializeTimer();
				}
			}
			catch (Exception ex)
			{
				customStatusBar1.Text = ex.Message;
				customStatusBar1.ForeColor = Color.Red;
			}
		}
		
		private void btnRec_Click(object sender, System.EventArgs e)
		{				
			try 
			{
				// A recording that failed, or whose stream ended, leaves badWebClient set.
				// Clearing it and the thread lets this click start fresh, and the file is
				// recreated because the failed worker deleted it.
				if (badWebClient)
				{
					recording = null;
					badWebClient = false;
					RecreateRecFile();
				}
				if (cmbAddress.Text.Length == 0) 
				{
					customStatusBar1.Text = "Please enter or select a streaming media Web address";
					customStatusBar1.ForeColor = Color.Red;
				} 
				else if (cmbAddress.SelectedIndex == -1) 
				{
					// An address typed but not committed with Enter has no selected index;
					// StartRecording reads SelectedItem, so recording needs a saved address.
					customStatusBar1.Text = "Web address not saved. Press enter to save.";
					customStatusBar1.ForeColor = Color.Red;
					cmbAddress.Focus();
				}
				else if ((txtStreamFile.Text.Length == 0) || (File.Exists(txtStreamFile.Tag.ToString())==false))
				{
					// Tag is read only after the name check passes; the file must still exist, as
					// btnSaveFile_Click created it.
					customStatusBar1.Text = "Please enter or select a file to save the streamed data";
					customStatusBar1.ForeColor = Color.Red;
				}
				else if ((recording == null) && (chkTimerRec.Checked == true))
				{
					// canWriteFile sets its own status text on failure, so nothing more is shown
					// here when it returns false.
					if (canWriteFile() == true)
					{
						// isTimeToStop reads the display before it is reset, so a length of
						// 00:00:00, or a display left at 00:05:00 with a 00:03:00 length, is
						// rejected until the timer is reset.
						if (this.isTimeToStop() == false)
						{
							// ConnectionAvailable makes a blocking request with a 10-second
							// timeout, so the form waits here while the source is checked.
							if(ConnectionAvailable())
							{
								// The count is zeroed before the worker and timer1 start, so the
								// first tick shows 00:00:01.
								InitializeTimer();
								recording = new Thread(new ThreadStart(StartRecording));
								recording.Start();
								timer1.Start();
								customStatusBar1.Text = "Recording...";
								customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
								// While recording, only Pause and Stop stay usable and the other
								// two modes cannot be chosen.
								btnRec.Enabled = false;
								btnPlayFile.Enabled = false;
								btnPause.Enabled = true;
								btnStop.Enabled = true;
								btnStop.Focus();
								chkDateTimeRec.Enabled = false;
								chkScheduledRec.Enabled = false;
							}
							else
							{
								customStatusBar1.Text = "Invalid Web address or Internet connection not available";
								customStatusBar1.ForeColor = Color.Red;
							}
						}
						else 
						{
							customStatusBar1.Text = "Increase Timer Record time or reset timer";
							customStatusBar1.ForeColor = Color.Red;
						}
					}
				}
				else if ((recording == null) && (chkDateTimeRec.Checked == true))
				{
					if (canWriteFile() == true)
					{
						// Order is checked before the deadline; e.g. start 10:00 and end 09:00
						// fails the first test even if both lie ahead.
						System.DateTime now = System.DateTime.Now;
						int stopCompare = endRecordDateTime.Value.CompareTo(now);
						int startCompare = startRecordDateTime.Value.CompareTo(endRecordDateTime.Value);
						if (startCompare >= 0) // startRecordDateTime value is greater than or equal to stopRecordDateTime value
						{						
							customStatusBar1.Text = "Start date/time must be less than end date/time";
							customStatusBar1.ForeColor = Color.Red;
						}
						else if (stopCompare <= 0)
						{
							customStatusBar1.Text = "Time period specified is past";
							customStatusBar1.ForeColor = Color.Red;
						}
						else if (stopCompare > 0) 
						{
							if(ConnectionAvailable())
							{
								// Nothing is recorded yet: clockTimer checks every second and
								// starts the worker once the start time arrives.
								InitializeTimer();
								customStatusBar1.Text = "Waiting to record...";
								customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
								clockTimer.Start();
								btnRec.Enabled = false;
								btnPause.Enabled = false;
								btnPlayFile.Enabled = false;
								btnStop.Enabled = true;
								btnStop.Focus();
								// Pause stays disabled here until clockTimer_Tick starts the
								// worker and enables it.
								chkTimerRec.Enabled = false;
								chkScheduledRec.Enabled = false;
							}
							else
							{
								customStatusBar1.Text = "Invalid Web address or Internet connection not available";
								customStatusBar1.ForeColor = Color.Red;
							}
						}
					}
				}
				else if ((recording != null) && ((recording.ThreadState & System.Threading.ThreadState.Suspended)==System.Threading.ThreadState.Suspended))
				{
					//Recording was paused, now resume
					if (ConnectionAvailable())
					{
						// Resume lets the suspended worker go on copying where it stopped. timer1
						// restarts without InitializeTimer, so the count continues from the paused
						// value.
						timer1.Start();
						recording.Resume();
						customStatusBar1.Text = "Recording...";
						customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
						btnPlayFile.Enabled = false;
					}
					else
					{
						customStatusBar1.Text = "Invalid Web address or Internet connection not available";
						customStatusBar1.ForeColor = Color.Red;
					}
				}
				else if (chkTimerRec.Checked == false && chkDateTimeRec.Checked == false)
				{
					// Reached only when no mode is checked. With a mode checked and a thread that
					// is not suspended, no branch applies and the click changes nothing.
					customStatusBar1.Text = "Select Timer Record or Date/Time Record";
					customStatusBar1.ForeColor = Color.Red;
				}
			}
			catch (Exception ex)
			{
				customStatusBar1.Text = ex.Message;
				customStatusBar1.ForeColor = Color.Red;
			}
		}

		private void btnPause_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if ((recording != null) && ((recording.ThreadState & System.Threading.ThreadState.Running)==0)) 
				{
					// Suspending freezes the worker mid-copy, and stopping timer1 freezes the
					// elapsed count, so Record can later resume both together.
					recording.Suspend();
					timer1.Stop();
				}
				// The buttons and status switch to the paused state even when no thread was
				// suspended.
				btnRec.Enabled = true;
				btnRec.Focus();
				btnPlayFile.Enabled = false;
				customStatusBar1.Text = "Recording is paused...";
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
			}
			catch (Exception ex)
			{
				customStatusBar1.Text = ex.Message;
				customStatusBar1.ForeColor = Color.Red;
			}		
		}

		private void btnStop_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Either timer may be running depending on the mode, so both are stopped before
				// the thread is touched.
				if (timer1.Enabled == true)
				{
					timer1.Stop();
				}
				if (clockTimer.Enabled == true)
				{
					clockTimer.Stop();
				}
				if (recording != null) 
				{	
					if (((recording.ThreadState & System.Threading.ThreadState.Running)==0) || ((recording.ThreadState & System.Threading.ThreadState.Suspended)== System.Threading.ThreadState.Suspended))
					{
						// The bytes written so far are copied into memory first, because aborting
						// the worker makes its handler delete the file. FileShare.ReadWrite lets
						// this read while the worker still holds the file open for writing.
						MemoryStream ms = new MemoryStream();
						FileInfo fi = new FileInfo(txtStreamFile.Tag.ToString());
						// SetLength sizes the internal buffer to the file's length so one Read can
						// fill it through GetBuffer.
						ms.SetLength(fi.Length);
						FileStream fs = fi.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
						fs.Read(ms.GetBuffer(), 0, (int)fi.Length);
						fs.Close();
						if ((recording.ThreadState & System.Threading.ThreadState.Suspended)== System.Threading.ThreadState.Suspended)
						{
							//if recording currently suspended then 'wake up' thread so it can abort
							recording.Resume();
						}
						// Abort raises ThreadAbortException in the worker; its inner catch closes
						// and deletes the file and rethrows as a WebException, which the outer
						// handler ignores because an abort is pending.
						recording.Abort();
						// Spins until the worker's delete has happened, so the rewrite below
						// cannot be removed by that delete.
						do {} while (File.Exists(txtStreamFile.Tag.ToString()));
						// The saved bytes go into a fresh file of the same name, leaving the
						// recording as it stood when Stop was pressed.
						FileStream fs2 = File.OpenWrite(txtStreamFile.Tag.ToString());
						ms.WriteTo(fs2);
						fs2.Close();
						ms.Close();
						// Clearing the thread lets the next Record click start a new recording and
						// makes RecordingError ignore late errors.
						recording = null;
					}
				}
				// The controls return to the idle state whether or not a thread existed.
				btnStop.Enabled = false;
				btnPause.Enabled = false;
				btnRec.Enabled = true;
				btnPlayFile.Enabled = true;
				btnPlayFile.Focus();
				chkTimerRec.Enabled = true;
				chkDateTimeRec.Enabled = true;
				chkScheduledRec.Enabled = true;
				customStatusBar1.Text = "";
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
			}
			catch (Exception ex)
			{
				customStatusBar1.Text = ex.Message;
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
			}		 	
		}

		private void StartRecording() 
		{
			// Runs on the worker thread created by btnRec_Click, clockTimer_Tick or
			// doScheduledRecord.
			WebClient wc = new WebClient();
			try 
			{
				// Under Mono, DownloadFile opens the file unshared, so Stop could not read the bytes
				// back. The stream is copied into a file that others may read, as DownloadFile does
				// on Windows, and as there the file is deleted when the download fails or is aborted.
				Stream stream = wc.OpenRead(cmbAddress.SelectedItem.ToString());
				// FileMode.Create truncates bytes from any earlier run, so each recording starts
				// from an empty file.
				FileStream recFile = new FileStream(txtStreamFile.Tag.ToString(), FileMode.Create, FileAccess.Write, FileShare.Read);
				try
				{
					// CopyTo blocks until the server closes the stream, an error occurs or the
					// thread is aborted.
					stream.CopyTo(recFile);
				}
				catch (Exception ex)
				{
					// The handle is closed first so the delete can succeed; the stop routines wait
					// on this delete before writing their saved bytes back.
					recFile.Close();
					File.Delete(txtStreamFile.Tag.ToString());
					// Non-web failures, including the abort, are wrapped in a WebException so the
					// outer handler can tell an abort from a real error.
					throw (ex is WebException) ? ex : new WebException(ex.Message, ex);
				}
				finally
				{
					// Closing an already closed FileStream has no effect, so the catch path's
					// earlier close does no harm here.
					stream.Close();
					recFile.Close();
				}
				// The copy returns only when the stream ends. The flag then tells timer1_Tick
				// to report the source as invalid and reset the controls.
				badWebClient = true;
				wc.Dispose();
			}
			catch (System.NullReferenceException) 
			{
				// A null SelectedItem, when no saved address is selected, ends up here.
				RecordingError("Web streaming source is invalid");
			}
			catch (System.Net.WebException we) 
			{
				// When the thread is aborted from Stop, the resulting WebException is not reported
				// as an error. The thread asks its own state, since Stop may already have cleared
				// the recording field.
				if (Thread.CurrentThread.ThreadState != System.Threading.ThreadState.AbortRequested) 
				{
					string errMsg = "";
					// Only HTTP protocol errors such as a 404 keep their message; any other status
					// passes empty text, which RecordingError turns into a generic message.
					if (we.Status == WebExceptionStatus.ProtocolError) 
					{
						errMsg = we.Message;
					}
					wc.Dispose();
					RecordingError(errMsg);
				}
			}
			catch (System.Exception e) 
			{
				wc.Dispose();
				RecordingError(e.Message);
			}
		}

		private void RecordingError(string errorText) 
		{
			// Does nothing once recording has been cleared, e.g. by btnStop_Click, so a late error
			// leaves the idle controls alone.
			if(recording != null)
			{
				if (errorText.Length == 0) 
				{
					customStatusBar1.Text = "Invalid Web source or recording error, recording aborted";
				} 
				else 
				{
					customStatusBar1.Text = errorText;
				}
				customStatusBar1.ForeColor = System.Drawing.Color.Red;
				if (timer1.Enabled == true)
				{
					timer1.Stop();
				}
				// The count is zeroed after timer1 stops, so the next run starts from 00:00:00.
				InitializeTimer();
				if (clockTimer.Enabled == true)
				{
					clockTimer.Stop();
				}
				btnStop.Enabled = false;
				btnPause.Enabled = false;
				btnRec.Enabled = true;
				btnPlayFile.Enabled = true;
				chkTimerRec.Enabled = true;
				chkDateTimeRec.Enabled = true;
				chkScheduledRec.Enabled = true;
				// Setting badWebClient makes the next Record click drop this thread and recreate
				// the file.
				badWebClient = true;
				recording.Abort();
				// The file is recreated empty because the worker deletes it when its copy fails.
				RecreateRecFile();
			}
		}

		private void RecreateRecFile() 
		{
			// Creates an empty file at the Tag path only when none exists; OpenWrite does not
			// truncate, so an existing recording is kept.
			if (File.Exists(txtStreamFile.Tag.ToString()) == false) 
			{
				fs = File.OpenWrite(txtStreamFile.Tag.ToString());
				fs.Close();
			}
		}

		/// <summary>
		/// Runs on the play thread and launches the configured player with the recording's path as
		/// its one argument.
		/// </summary>
		private void StartPlay() 
		{
			try 
			{
				customStatusBar1.Text = "";
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				Process pr = new Process();
				// A null or empty mediaPlayer makes Start throw, and the message lands in the
				// status bar.
				pr.StartInfo.FileName = mediaPlayer;
				// The full path is quoted so that names containing spaces stay one argument.
				pr.StartInfo.Arguments = "\"" + txtStreamFile.Tag + "\"";
				pr.Start();
			}
			catch (Exception ex) 
			{
				customStatusBar1.Text = ex.Message;
				customStatusBar1.ForeColor = System.Drawing.Color.Red;
			}		
		}

		private void btnPlaySrc_Click(object sender, System.EventArgs e)
		{
			try 
			{
				if (cmbAddress.Text.Length == 0)
				{
					customStatusBar1.Text = "Please enter or select a streaming media Web address";
					customStatusBar1.ForeColor = System.Drawing.Color.Red;
				}
				else
				{
					// Play Source needs a configured player and a reachable source, and each
					// missing piece gets its own status message.
					if (mediaPlayer != null && mediaPlayer.Length > 0)
					{
						if (ConnectionAvailable())
						{
							Process pr = new Process();
							pr.StartInfo.FileName = mediaPlayer;
							// The address text is passed as the player's only argument.
							pr.StartInfo.Arguments = cmbAddress.Text;
							pr.Start();
							customStatusBar1.Text = "";
							customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
						}
						else 
						{
							customStatusBar1.Text = "Invalid Web address or Internet connection not available";
							customStatusBar1.ForeColor = System.Drawing.Color.Red;
						}
					}
					else 
					{
						customStatusBar1.Text = "Please configure a default streaming media player";
						customStatusBar1.ForeColor = System.Drawing.Color.Red;
					}
				}
			}
			catch (Exception ex) 
			{
				customStatusBar1.Text = ex.Message;
				customStatusBar1.ForeColor = System.Drawing.Color.Red;
			}
		}

		private void cmbAddress_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) 
			{
				if ((cmbAddress.Text.ToLower().StartsWith("http://") == false) || (cmbAddress.Text.IndexOf(".") < 0) || (cmbAddress.Text.Length < 12)) 
				{
					customStatusBar1.Text = "Invalid Web address";
					customStatusBar1.ForeColor = System.Drawing.Color.Red;
				} 
				else 
				{
					// Outside edit mode an address already in the list is refused; in edit mode
					// the same text is accepted and replaces the entry at editIndex.
					if ((cmbAddress.Items.Contains(cmbAddress.Text) == true) && (editingAddress == false)) 
					{
						customStatusBar1.Text = "Duplicate Web address";
						customStatusBar1.ForeColor = System.Drawing.Color.Red;
					} 
					else 
					{
						if ((cmbAddress.Text.Length != 0) && (editingAddress == false)) 
						{
							// The address and its description are appended together so both lists
							// give the entry the same index, then the entry is written to
							// addresses.xml.
							cmbAddress.Items.Add(cmbAddress.Text);
							cmbAddress.SelectedItem = cmbAddress.Text;
							cmbAddressDesc.Items.Add(cmbAddressDesc.Text);
							customStatusBar1.Text = "";
							customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
							appendDB();
						}
						else if (editingAddress == true) 
						{
							// updateDBEntry must run before the list item is replaced, because it
							// finds the stored entry by the old text at editIndex.
							updateDBEntry();
							cmbAddress.Items[editIndex] = cmbAddress.Text;
							customStatusBar1.Text = "";
							customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
							// chkEditAddressClick then recomputes editIndex and the edit state
							// from the new text.
							chkEditAddressClick();
						}
					}
				}
			} 
			else if (e.KeyCode == Keys.Escape) 
			{
				// Escape clears both boxes, and chkEditAddressClick then turns editing off because
				// empty text is not in the list.
				cmbAddress.Text = "";
				cmbAddressDesc.Text = "";
				customStatusBar1.Text = "";
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				btnPlaySrc.Enabled = false;
				chkEditAddressClick();
			}	
			else if ((e.KeyCode == Keys.Delete) && (chkEditAddress.Checked == false))
			{
				// The XML entry is deleted by the current text before the list items are removed.
				deleteDBEntry();
				// The description is removed by the address's index, as descriptions may repeat.
				int deleteIndex = cmbAddress.Items.IndexOf(cmbAddress.Text);
				cmbAddress.Items.Remove(cmbAddress.Text);
				if (deleteIndex != -1) 
				{
					cmbAddressDesc.Items.RemoveAt(deleteIndex);
				}
				chkEditAddressClick();
				btnPlaySrc.Enabled = false;
			}	
		}

		/// <summary>
		/// Writes the typed address and description as a new node in addresses.xml under the
		/// application folder; AppendNode reports its result as a string.
		/// </summary>
		private void appendDB() 
		{
			try 
			{
				WebAddress wa = new WebAddress();
				wa.address = cmbAddress.Text;
				wa.description = cmbAddressDesc.Text;
				string strRetVal = WebAddrXMLWriter.AppendNode(Application.StartupPath + "\\addresses.xml",wa);
				// Any result other than the duplicate message clears the status bar; the duplicate
				// case leaves it unchanged.
				if (strRetVal != "File entry already exists") 
				{
					customStatusBar1.Text = "";
					customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				}
			} 
			catch 
			{
				customStatusBar1.Text = "Unable to add address; address.xml may not exist";
				customStatusBar1.ForeColor = System.Drawing.Color.Red;
			}
		}
		
		private void deleteDBEntry() 
		{
			try 
			{
				WebAddress wa = new WebAddress();
				wa.address = cmbAddress.Text;
				// Removes the node whose address matches the typed text; any result other than the
				// success string is shown in red.
				string strRetVal = WebAddrXMLWriter.DeleteNode(Application.StartupPath + "\\addresses.xml",wa);
				if (strRetVal == "File entry delete successful") 
				{
					customStatusBar1.Text = "";
					customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				}
				else 
				{
					customStatusBar1.Text = strRetVal;
					customStatusBar1.ForeColor = System.Drawing.Color.Red;
				}
			} 
			catch 
			{
				customStatusBar1.Text = "Unable to delete address; address.xml may not exist";
				customStatusBar1.ForeColor = System.Drawing.Color.Red;
			}
		}

		private void updateDBEntry() 
		{
			try 
			{
				WebAddress waUpdAddress = new WebAddress();
				waUpdAddress.address = cmbAddress.Text;
				waUpdAddress.description = cmbAddressDesc.Text;
				// The stored node is found by the list's old item at editIndex and rewritten with
				// the current address and description.
				string strRetVal = WebAddrXMLWriter.UpdateNode(Application.StartupPath + "\\addresses.xml",cmbAddress.Items[editIndex].ToString(),waUpdAddress);
				if (strRetVal != "File entry already exists") 
				{
					customStatusBar1.Text = "";
					customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				}
			} 
			catch
			{
				customStatusBar1.Text = "Unable to add address; address.xml may not exist";
				customStatusBar1.ForeColor = System.Drawing.Color.Red;
			}
		}

		/// <summary>
		/// Runs once a second while recording and counts elapsed time. The count reaches 24:00:00,
		/// the longest duration; after 24:59:59, the hours wrap back to 00.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Each carry resets the lower field; e.g. 00:59:59 becomes 01:00:00 as seconds and
			// minutes wrap to 0 and hours go from 0 to 1.
			if (seconds < 59) 
			{
				seconds++;
			} 
			else if (seconds == 59) 
			{
				seconds = 0;
				if (minutes < 59) 
				{
					minutes++;
				} 
				else if (minutes == 59) 
				{
					minutes = 0;
					if (hours < 24) 
					{
						hours++;
					} 
					else if (hours == 24) 
					{
						hours = 0;
					}
				}
			}
			// Each part is padded to two digits so the text keeps the fixed hh:mm:ss positions
			// that isTimeToStop reads.
			string strHours = "";
			if (hours < 10) 
			{
				strHours = "0" + hours;
			} 
			else 
			{
				strHours = hours.ToString();
			}

			string strMinutes = "";
			if (minutes < 10) 
			{
				strMinutes = "0" + minutes;
			} 
			else 
			{
				strMinutes = minutes.ToString();
			}

			string strSeconds = "";
			if (seconds < 10) 
			{
				strSeconds = "0" + seconds;
			} 
			else 
			{
				strSeconds = seconds.ToString();
			}

			txtTimer.Text = strHours + ":" + strMinutes + ":" + strSeconds;

			// The length check runs only while a recording exists and badWebClient is clear;
			// otherwise the tick takes the error branch.
			if ((recording != null) && (badWebClient == false)) 
			{
				// e.g. a length of 00:00:05 stops on the fifth tick, when the count reads 00:00:05
				// and seconds 5 >= 5.
				if ((chkTimerRec.Checked == true)  && (this.isTimeToStop(strHours,strMinutes,strSeconds)))
				{
					// Interactive runs go through the Stop button's handler; scheduled runs save
					// the file and exit the application.
					if (windowsRecord == true)
					{
						btnStop.PerformClick();
					}
					else
					{
						this.StopScheduledRecording();
					}
					// The completion text is set after the stop handler because that handler
					// clears the status bar.
					customStatusBar1.Text = "Timer Record is complete";
					customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				}
			} 
			else 
			{
				string s = "";
				if (badWebClient == true) 
				{
					s = "Web streaming source is invalid";
				} 
				else 
				{
					s = "";
				}
				// RecordingError acts only while the thread reference is set, so it runs before
				// recording is cleared.
				RecordingError(s);
				recording = null;
			}
		}

		private void DUDSecs_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				// Convert.ToUInt16 throws on letters or negative numbers, which lands in the catch
				// with the same message.
				UInt16 unum = System.Convert.ToUInt16(DUDSecs.Text);
				if (DUDSecs.Text.Length == 1) 
				{
					// A single digit is padded, e.g. 7 becomes 07.
					DUDSecs.Text = "0" + DUDSecs.Text;
				}
				// A three-digit entry such as 100 fails the length test before the range is even
				// considered.
				if ((DUDSecs.Text.Length != 2) || (unum > 59)) 
				{
					customStatusBar1.Text = "Seconds must be between 00 and 59";
					customStatusBar1.ForeColor = Color.Red;
					DUDSecs.Focus();
				} 
				else 
				{
					customStatusBar1.Text = "";
				}
			}
			catch 
			{
				customStatusBar1.Text = "Seconds must be between 00 and 59";
				customStatusBar1.ForeColor = Color.Red;
				DUDSecs.Focus();
			}
		}

		private void DUDMins_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				// Same checks as the seconds spinner: unsigned number, padded to two digits, at
				// most 59.
				UInt16 unum = System.Convert.ToUInt16(DUDMins.Text);
				if (DUDMins.Text.Length == 1) 
				{
					DUDMins.Text = "0" + DUDMins.Text;
				}
				if ((DUDMins.Text.Length != 2) || (unum > 59)) 
				{
					customStatusBar1.Text = "Minutes must be between 00 and 59";
					customStatusBar1.ForeColor = Color.Red;
					DUDMins.Focus();
				} 
				else 
				{
					customStatusBar1.Text = "";
				}
			}
			catch 
			{
				customStatusBar1.Text = "Minutes must be between 00 and 59";
				customStatusBar1.ForeColor = Color.Red;
				DUDMins.Focus();
			}		
		}

		private void DUDHrs_Leave(object sender, System.EventArgs e)
		{
			try 
			{
				// Same checks as the other spinners, but up to 24, the highest value the hour list
				// offers.
				UInt16 unum = System.Convert.ToUInt16(DUDHrs.Text);
				if (DUDHrs.Text.Length == 1) 
				{
					DUDHrs.Text = "0" + DUDHrs.Text;
				}
				if ((DUDHrs.Text.Length != 2) || (unum > 24)) 
				{
					customStatusBar1.Text = "Hours must be between 00 and 24";
					customStatusBar1.ForeColor = Color.Red;
					DUDHrs.Focus();
				} 
				else 
				{
					customStatusBar1.Text = "";
				}
			}
			catch 
			{
				customStatusBar1.Text = "Hours must be between 00 and 24";
				customStatusBar1.ForeColor = Color.Red;
				DUDHrs.Focus();
			}
		}

		private void chkTimerRec_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkTimerRec.Checked == true) 
			{
				// Checking one mode unchecks the other two, whose own handlers then disable their
				// controls; the spinners are enabled for the length.
				chkDateTimeRec.Checked = false;
				chkScheduledRec.Checked = false;
				DUDHrs.Enabled = true;
				DUDMins.Enabled = true;
				DUDSecs.Enabled = true;
			} 
			else 
			{
				DUDHrs.Enabled = false;
				DUDMins.Enabled = false;
				DUDSecs.Enabled = false;
			}
			// Record and Schedule are re-evaluated because each depends on which mode is checked.
			SetBtnRec();
			SetBtnSchedule();
		}

		private void InitializeTimer() 
		{
			// Zeros both the display and the counters so they stay in step for the next tick.
			txtTimer.Text = "00:00:00";
			hours = 0;
			minutes = 0;
			seconds = 0;
		}

		// Overloaded method. Signature compares Timer Record time to timer values
		private bool isTimeToStop(string txtHours, string txtMinutes, string txtSeconds) 
		{
			// The following compares the timer against the recording length
			if ((System.Convert.ToUInt16(txtHours) > System.Convert.ToUInt16(DUDHrs.Text)) || ((System.Convert.ToUInt16(txtHours) == System.Convert.ToUInt16(DUDHrs.Text))&&(System.Convert.ToUInt16(txtMinutes) > System.Convert.ToUInt16(DUDMins.Text))) || ((System.Convert.ToUInt16(txtHours) == System.Convert.ToUInt16(DUDHrs.Text))&&(System.Convert.ToUInt16(txtMinutes) == System.Convert.ToUInt16(DUDMins.Text))&&(System.Convert.ToUInt16(txtSeconds) >= System.Convert.ToUInt16(DUDSecs.Text))))
			{
				// Compares hours, then minutes, then seconds; e.g. a count of 00:10:00 against a
				// 00:09:30 length stops on equal hours and minutes 10 > 9.
				return true;
			}
			return false;
		}

		// Overloaded method. Signature compares Timer Record time to  
		// the formatted value in the Timer box
		private bool isTimeToStop() 
		{
			// Offsets 0, 3 and 6 of the hh:mm:ss text hold the three parts; any other form makes
			// Substring or the conversion throw.
			string strHrs = txtTimer.Text.Substring(0,2);
			string strMins = txtTimer.Text.Substring(3,2);
			string strSecs = txtTimer.Text.Substring(6,2);
			// The following compares the timer against the recording length
			if ((System.Convert.ToUInt16(strHrs) > System.Convert.ToUInt16(DUDHrs.Text)) || ((System.Convert.ToUInt16(strHrs) == System.Convert.ToUInt16(DUDHrs.Text))&&(System.Convert.ToUInt16(strMins) > System.Convert.ToUInt16(DUDMins.Text))) || ((System.Convert.ToUInt16(strHrs) == System.Convert.ToUInt16(DUDHrs.Text))&&(System.Convert.ToUInt16(strMins) == System.Convert.ToUInt16(DUDMins.Text))&&(System.Convert.ToUInt16(strSecs) >= System.Convert.ToUInt16(DUDSecs.Text))))
			{
				return true;
			}
			return false;
		}

		private void chkDateTimeRec_CheckedChanged(object sender, System.EventArgs e)
		{
			// Checking enables both pickers and unchecks the other two modes.
			if (chkDateTimeRec.Checked == true) 
			{
				chkTimerRec.Checked = false;
				chkScheduledRec.Checked = false;
				startRecordDateTime.Enabled = true;
				endRecordDateTime.Enabled = true;
			} 
			else 
			{
				startRecordDateTime.Enabled = false;
				endRecordDateTime.Enabled = false;
			}
			SetBtnRec();
			SetBtnSchedule();
		}

		private void btnResetTimer_Click(object sender, System.EventArgs e)
		{
			// The same reset as InitializeTimer, needed before a new Timer Record while the
			// display still shows the last run's time.
			txtTimer.Text = "00:00:00";		
			hours = 0;
			minutes = 0;		
			seconds = 0;	
		}

		private void clockTimer_Tick(object sender, System.EventArgs e)
		{
			// Starts the worker once the start time has arrived and only while no thread exists,
			// so later ticks do not start another.
			int startCompare = startRecordDateTime.Value.CompareTo(System.DateTime.Now);
			if ((startCompare <= 0) && (recording == null)) 
			{
				recording = new Thread(new ThreadStart(StartRecording));
				recording.Start();
				timer1.Start();
				customStatusBar1.Text = "Recording...";
				btnPause.Enabled = true;
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				btnPlayFile.Enabled = false;
			}

			// Once the end time passes, the Stop handler saves the file and stops clockTimer
			// itself, so the ending runs once.
			int stopCompare = endRecordDateTime.Value.CompareTo(System.DateTime.Now);
			if ((stopCompare <= 0) && (recording != null)) 
			{
				btnStop.PerformClick();
				// Set after PerformClick because the Stop handler clears the status bar.
				customStatusBar1.Text = "Date/Time Record is complete";
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
			}
		}

		private void btnResetStart_Click(object sender, System.EventArgs e)
		{
			// Resets the length to 00:00:00 by selecting the last item of each descending list.
			DUDHrs.SelectedItem = DUDHrs.Items[24];
			DUDMins.SelectedItem = DUDMins.Items[59];
			DUDSecs.SelectedItem = DUDSecs.Items[59];
		}

		private bool canWriteFile()
		{
			try 
			{
				// Opening for writing fails when the file is locked or cannot be created, which is
				// the test; a missing file is created empty as a side effect.
				fs = System.IO.File.OpenWrite(txtStreamFile.Tag.ToString());
				fs.Close();
				return true;
			}
			catch  
			{
				customStatusBar1.Text = "Problem writing file. It may be in use by another program.";
				customStatusBar1.ForeColor = Color.Red;
				return false;
			}		
		}

		private void btnResetDTTime_Click(object sender, System.EventArgs e)
		{
			// Sets both pickers to now; an equal start and end is then refused by btnRec_Click
			// until the end is moved later.
			startRecordDateTime.Value = System.DateTime.Now;
			endRecordDateTime.Value = System.DateTime.Now;
		}

		private void LoadAddresses() 
		{
			XmlTextReader reader = null;
			try 
			{
				// A missing addresses.xml is created holding only what WriteXMLStart and
				// WriteXMLEnd write, so the reader below has a file to open.
				if (File.Exists(Application.StartupPath + "\\addresses.xml") == false) 
				{
					fs = File.OpenWrite(Application.StartupPath + "\\addresses.xml");
					WebAddrXMLWriter writer = new WebAddrXMLWriter(Application.StartupPath,fs);
					writer.Formatting = System.Xml.Formatting.Indented;
					writer.WriteXMLStart();
					writer.WriteXMLEnd();
					fs.Close();
				}
				reader = new XmlTextReader(Application.StartupPath + "\\addresses.xml");
				cmbAddress.BeginUpdate();
				while (reader.Read()) 
				{
					// Address and Description elements are read in document order into the two
					// lists, so the entries line up only if each address has a matching
					// description element.
					if (reader.Name == "Address") 
					{
						cmbAddress.Items.Add(reader.ReadInnerXml());
					}
					else if (reader.Name == "Description") 
					{
						// An empty description element still adds an entry so the two lists stay
						// aligned.
						if (!reader.IsEmptyElement) 
						{
							cmbAddressDesc.Items.Add(reader.ReadInnerXml());
						} 
						else 
						{
							cmbAddressDesc.Items.Add("");
						}					
					}
				}
				cmbAddress.EndUpdate();
				reader.Close();
			} 
			catch(Exception ex) 
			{
				// A malformed file must not stay open, nor the address list stay in update.
				if (reader != null) 
				{
					cmbAddress.EndUpdate();
					reader.Close();
				}
				customStatusBar1.Text = ex.Message;
				customStatusBar1.ForeColor = System.Drawing.Color.Red;
			}
		}

		private void chkEditAddress_Click(object sender, System.EventArgs e)
		{
			chkEditAddressClick();
		}

		private void chkEditAddressClick() 
		{
			// Want to be able to show 'Edit Address' changes for both address and 
			// desc combo boxes, so must make changes for both at once
			if (cmbAddress.Items.Contains(cmbAddress.Text)) 
			{
				chkEditAddress.Enabled = true;
				// editIndex tracks the typed address's position in the list, which is also its
				// description's position.
				editIndex = cmbAddress.Items.IndexOf(cmbAddress.Text);
				if (chkEditAddress.Checked == true) 
				{
					// Edit mode needs the address to be in the list and the box to be checked.
					editingAddress = true;
					cmbAddress.Focus();
				}
			} 
			else 
			{
				// Text not found in the list turns editing off and resets editIndex to -1.
				chkEditAddress.Enabled = false;
				chkEditAddress.Checked = false;
				editingAddress = false;
				editIndex = -1;
			}
		}

		private void mnuMediaPlayer_Click(object sender, System.EventArgs e)
		{
			// A new dialog is built when none exists or its static loaded flag is false; otherwise
			// the open one is brought to the front.
			if ((frmConfigure == null) || (FrmConfigure.frmConfigureLoaded == false))
			{
				frmConfigure = new FrmConfigure(this);
				frmConfigure.ShowDialog();
				// The dialog is modal, so its Text is read after it closes and becomes the player
				// path for this session.
				mediaPlayer = frmConfigure.Text;
			}
			else 
			{
				frmConfigure.Activate();
			}
		}

		private void LoadMediaPlayer() 
		{
			try 
			{
				// Only the first line of config.dat is read; an empty or newly created file leaves
				// mediaPlayer null.
				if (File.Exists(Application.StartupPath + "\\config.dat") == false)
				{
					fs = File.OpenWrite(Application.StartupPath + "\\config.dat");
					fs.Close();
				}
				StreamReader sr = new StreamReader(Application.StartupPath + "\\config.dat");
				String line;
				while ((line = sr.ReadLine()) != null) 
				{
					mediaPlayer = line;
					break;
				}
				sr.Close();
			}
			catch (Exception ex) 
			{
				customStatusBar1.Text = ex.Message;
				customStatusBar1.ForeColor = System.Drawing.Color.Red;
			}
		}

		private void mnuFileExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void mnuHelpAbout_Click(object sender, System.EventArgs e)
		{
			// FrmHelpAbout's static flag decides between opening a new modeless window and
			// activating the open one.
			if (FrmHelpAbout.helpAboutLoaded == false)
			{
				frmHelpAbout = new FrmHelpAbout(this);
				frmHelpAbout.Show();
			}
			else 
			{
				frmHelpAbout.Activate();
			}
		}

		private void SetBtnRec() 
		{
			// Record is enabled only when Timer or Date/Time mode is checked and both an address
			// and a file name are present.
			if ((chkTimerRec.Checked == true) && (cmbAddress.Text.Length != 0) && (txtStreamFile.Text.Length != 0)) 
			{
				btnRec.Enabled = true;
			} 
			else if ((chkDateTimeRec.Checked == true) && (cmbAddress.Text.Length != 0) && (txtStreamFile.Text.Length != 0)) 
			{
				btnRec.Enabled = true;
			} 
			else 
			{
				btnRec.Enabled = false;
			}
		}

		private void SetBtnSchedule()
		{
			// Schedule is enabled only when Scheduled Record is checked and both an address and a
			// file name are present.
			if ((chkScheduledRec.Checked == true) && (cmbAddress.Text.Length != 0) && (txtStreamFile.Text.Length != 0)) 
			{
				btnSchedule.Enabled = true;
			} 
			else 
			{
				btnSchedule.Enabled = false;
			}
		}

		private void mnuHelpProgram_Click(object sender, System.EventArgs e)
		{
			Process pr = new Process();
			// Opens the compiled help file from the Help folder under the application folder.
			pr.StartInfo.FileName = Application.StartupPath + "\\Help\\MediaRecorder.chm";
			pr.Start();
		}

		private void cmbAddressDesc_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) 
			{
				// The same address rules as cmbAddress_KeyDown apply before a description is
				// saved.
				if ((cmbAddress.Text.ToLower().StartsWith("http://") == false) || (cmbAddress.Text.IndexOf(".") < 0) || (cmbAddress.Text.Length < 12)) 
				{
					customStatusBar1.Text = "Invalid Web address";
					customStatusBar1.ForeColor = System.Drawing.Color.Red;
				} 
				else 
				{
					// For a saved address, Enter outside edit mode saves a changed description;
					// editIndex was set by chkEditAddressClick when the address was selected or
					// typed.
					if ((cmbAddress.Items.Contains(cmbAddress.Text) == true) && (editingAddress == false)) 
					{
						// Nothing is written when the description equals the one already listed.
						if ((string)cmbAddressDesc.Items[editIndex] != cmbAddressDesc.Text) 
						{
							updateDBEntry();
							cmbAddress.Items[editIndex] = cmbAddress.Text;
							cmbAddressDesc.Items[editIndex] = cmbAddressDesc.Text;
							customStatusBar1.Text = "";
							customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
							chkEditAddressClick();
						}
					} 
					else 
					{
						if ((cmbAddress.Text.Length != 0) && (editingAddress == false)) 
						{
							// A new address and its description are added at the same index in
							// both lists and then appended to the file.
							cmbAddress.Items.Add(cmbAddress.Text);
							cmbAddressDesc.Items.Add(cmbAddressDesc.Text);
							cmbAddress.SelectedItem = cmbAddress.Text;
							cmbAddressDesc.SelectedItem = cmbAddressDesc.Text;
							customStatusBar1.Text = "";
							customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
							appendDB();
						}
						else if (editingAddress == true) 
						{
							updateDBEntry();
							cmbAddress.Items[editIndex] = cmbAddress.Text;
							cmbAddressDesc.Items[editIndex] = cmbAddressDesc.Text;
							customStatusBar1.Text = "";
							customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
							chkEditAddressClick();
						}
					}
				}
			} 
			else if (e.KeyCode == Keys.Escape) 
			{
				cmbAddressDesc.Text = "";
				customStatusBar1.Text = "";
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				chkEditAddressClick();
			}	
			else if ((e.KeyCode == Keys.Delete) && (chkEditAddress.Checked == false) && (cmbAddressDesc.SelectedIndex != -1))
			{
				// Delete blanks the selected description in the list and rewrites the stored
				// entry, leaving the address in place.
				cmbAddressDesc.Items[cmbAddressDesc.SelectedIndex] = "";
				updateDBEntry();
				chkEditAddressClick();
				customStatusBar1.Text = "";
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
			}
		}

		private void cmbAddressDesc_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Selecting a description moves the address list to the same entry.
			cmbAddress.SelectedIndex = cmbAddressDesc.SelectedIndex;
		}

		private void cmbAddress_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			// Selecting an address moves the description list to the same entry.
			cmbAddressDesc.SelectedIndex = cmbAddress.SelectedIndex;
		}

		private void cmbAddress_TextChanged(object sender, System.EventArgs e)
		{
			if ((cmbAddress.Text.Length == 1) && (cmbAddress.Text.ToLower() == "h")) 
			{
				cmbAddress.Text = "http://";
				cmbAddress.SelectionStart = 7;
			}
		}

		private void cmbAddress_SelectedValueChanged(object sender, System.EventArgs e)
		{   
			// Play Source follows whether any address text is present, then the edit state and
			// both action buttons are recomputed.
			if (cmbAddress.Text.Length != 0) 
			{
				btnPlaySrc.Enabled = true;
			} 
			else 
			{
				btnPlaySrc.Enabled = false;
			}
			chkEditAddressClick();
			SetBtnRec();
			SetBtnSchedule();
		}

		private void cmbAddressDesc_SelectedValueChanged(object sender, System.EventArgs e)
		{
			// The address box, not the description box, decides Play Source, since the description
			// only names the entry.
			if (cmbAddress.Text.Length != 0) 
			{
				btnPlaySrc.Enabled = true;
			} 
			else 
			{
				btnPlaySrc.Enabled = false;
			}
			chkEditAddressClick();
			SetBtnRec();
			SetBtnSchedule();
		}

		// This method pings the source Web address, the resulting object throws an exception
		// if it does not exist
		private bool ConnectionAvailable()
		{
			try 
			{
				customStatusBar1.Text = "";
				customStatusBar1.ForeColor = System.Drawing.SystemColors.ControlText;
				string s = "";
				// Highlighted text is tried first, then the whole text; an empty string makes the
				// Uri constructor throw, which returns false.
				if (cmbAddress.SelectedText.Length > 0) 
				{
					s = cmbAddress.SelectedText;
				} 
				else if (cmbAddress.Text.Length > 0) 
				{
					s = cmbAddress.Text;
				}
				Uri uriObj = new Uri(s);
				WebRequest webReqObj = WebRequest.Create(uriObj);
				// Timeout is in milliseconds, so the check waits at most 10 seconds for a
				// response.
				webReqObj.Timeout = 10000;
				// Any failure, including a timeout or an HTTP error status, returns false.
				WebResponse webRespObj = webReqObj.GetResponse();
				webRespObj.Close();
				return true;
			}
			catch 
			{
				return false;
			}
		}

		// This method allows COM access to TaskScheduler object
		private void btnSchedule_Click(object sender, System.EventArgs e)
		{
			string taskName = string.Empty;
			// The description names the task in the prompt when present, otherwise the address
			// does.
			if (cmbAddressDesc.Text.Length > 0) 
			{
				taskName = cmbAddressDesc.Text;
			}
			else 
			{
				taskName = cmbAddress.Text;
			}

			DialogResult dlgRslt = MessageBox.Show("You are about to create a scheduled task in Windows Task Scheduler for \"" + taskName +  "\" on " + startRecordDateTime.Value.ToShortDateString() + " for " + DUDHrs.Text + ":" + DUDMins.Text + ":" + DUDSecs.Text + " (hh:mm:ss). The task name will be the same as the recording file name. Any existing task with the same name will be overwritten.\r\n\r\nSelect OK to continue and review the task or Cancel to discard it.", "MediaRecorder Scheduler", MessageBoxButtons.OKCancel);
			if (dlgRslt == DialogResult.OK)
			{
				try
				{
					// The task is named after the recording file without its extension; e.g.
					// show.mp3 gives show.
					int lastIndex = txtStreamFile.Text.LastIndexOf(".");
					string taskFileName = txtStreamFile.Text.Substring(0,lastIndex);
					TaskScheduler.ScheduledTasks taskScheduler = new TaskScheduler.ScheduledTasks();
					string[] taskNames = taskScheduler.GetTaskNames();
					int dotPos = 0;
					// Listed task names carry an extension, which is cut at the last dot before
					// comparing; the first match is deleted so the new task replaces it.
					foreach(string taskTitle in taskNames)
					{
						dotPos = taskTitle.LastIndexOf(".");
						if (taskTitle.Substring(0,dotPos) == taskFileName) 
						{
							taskScheduler.DeleteTask(taskTitle);
							break;
						}
					}
					TaskScheduler.Task ts = taskScheduler.CreateTask(taskFileName);
					ts.ApplicationName = Application.StartupPath + "\\MediaRecorder.exe";
					// The arguments match what the constructor expects: address, quoted full path,
					// and length as hh:mm:ss.
					ts.Parameters = cmbAddress.Text + " \"" + txtStreamFile.Tag + "\" " + DUDHrs.Text + ":" + DUDMins.Text + ":" + DUDSecs.Text;
					ts.SetAccountInformation("",null);
					// The task runs once, at the start picker's value.
					ts.Triggers.Add(new TaskScheduler.RunOnceTrigger(startRecordDateTime.Value));

					//Task duration should be recording duration plus some time
					uint durHrs = System.Convert.ToUInt16(DUDHrs.Text);
					uint durMins = System.Convert.ToUInt16(DUDMins.Text);
					uint durSecs = System.Convert.ToUInt16(DUDSecs.Text);
					// The maximum run time is the length plus one minute; e.g. 01:59:30 becomes
					// 02:00:30 and 00:10:00 becomes 00:11:00.
					if (durMins == 59) 
					{
						durMins = 0;
						durHrs++;
					} 
					else 
					{
						durMins++;
					}
					ts.MaxRunTime = new TimeSpan((int)durHrs,(int)durMins,(int)durSecs);
					ts.Save();
					// The saved task is opened for the user to review before its handle is closed.
					ts.DisplayForEdit();
					ts.Close();
					taskScheduler.Dispose();
				} 
				catch(Exception ex) 
				{
					customStatusBar1.Text = ex.Message;
					customStatusBar1.ForeColor = System.Drawing.Color.Red;
				}
			}
		}

		// Manages 'Scheduled Record' CheckBox
		private void chkScheduledRec_CheckedChanged(object sender, System.EventArgs e)
		{
			if (chkScheduledRec.Checked == true) 
			{
				// Scheduled mode uses the spinners for the length and the start picker for the run
				// time; the end picker stays disabled because the length sets the end.
				chkDateTimeRec.Checked = false;
				chkTimerRec.Checked = false;
				DUDHrs.Enabled = true;
				DUDMins.Enabled = true;
				DUDSecs.Enabled = true;
				startRecordDateTime.Enabled = true;
				endRecordDateTime.Enabled = false;
			} 
			else 
			{
				DUDHrs.Enabled = false;
				DUDMins.Enabled = false;
				DUDSecs.Enabled = false;
				startRecordDateTime.Enabled = false;
				endRecordDateTime.Enabled = false;
			}
			SetBtnSchedule();
		}

		private void doScheduledRecord() 
		{
			try 
			{
				// Make sure there is a place to write the file
				if (File.Exists(txtStreamFile.Tag.ToString()) == false) 
				{
					fs = File.Create(txtStreamFile.Tag.ToString());
					fs.Close();
				}
				// Need to rename the file so saving occurs under new file name
				int dotPos = txtStreamFile.Tag.ToString().LastIndexOf(".");
				string suffix = System.DateTime.Now.ToString("d-MMM-yyyy HH-mm-ss");
				string newFileName = txtStreamFile.Tag.ToString().Insert(dotPos, " " + suffix);
				// The file is moved to the new name, and the Tag then points every later step at
				// it.
				File.Move(txtStreamFile.Tag.ToString(),newFileName);
				txtStreamFile.Tag = newFileName;
				if (canWriteFile() == true)
				{
					// The display still reads 00:00:00 at startup, so this refuses only a length
					// of 00:00:00.
					if (this.isTimeToStop() == false) // Make sure recording time is set correctly
					{
						if(ConnectionAvailable())
						{
							InitializeTimer();
							recording = new Thread(new ThreadStart(StartRecording));
							recording.Start();
							timer1.Start();
						}
						else
						{
							WriteScheduledRecordingErrorFile("Invalid Web address or Internet connection not available");
						}
					}
					else 
					{
						WriteScheduledRecordingErrorFile("Increase record time");
					}
				}
				else 
				{
					WriteScheduledRecordingErrorFile("Problem writing file. It may have been in use by another program.");
				}
			}
			catch (Exception ex) 
			{
				WriteScheduledRecordingErrorFile(ex.Message);
			}
		}

		// This method is called directly from timer1, it shouldn't call btnStop.
		private void StopScheduledRecording() 
		{
			try 
			{
				if (timer1.Enabled == true)
				{
					timer1.Stop();
				}
				// The same save, abort, wait and rewrite sequence as btnStop_Click, without
				// touching the buttons, ending with Application.Exit.
				MemoryStream ms = new MemoryStream();
				FileInfo fi = new FileInfo(txtStreamFile.Tag.ToString());
				ms.SetLength(fi.Length);
				FileStream fs = fi.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				fs.Read(ms.GetBuffer(), 0, (int)fi.Length);
				fs.Close();
				recording.Abort();
				// Spins until the aborted worker has deleted the file, so the rewrite below is not
				// removed.
				do {} while (File.Exists(txtStreamFile.Tag.ToString()));
				FileStream fs2 = File.OpenWrite(txtStreamFile.Tag.ToString());
				ms.WriteTo(fs2);
				fs2.Close();
				ms.Close();
				Application.Exit();
			}
			catch (Exception ex) 
			{
				WriteScheduledRecordingErrorFile(ex.Message);
			}		 
		}

		// The following occurs when the application is called from Windows Task Scheduler. 
		// Text file in SchedRecError.txt.
		private void WriteScheduledRecordingErrorFile(string errorMessage) 
		{
			try 
			{
				// The error file is overwritten on each call, so it holds only the latest failure
				// together with the parameters in effect.
				string errFileName = Application.StartupPath + "\\Recordings\\" + "SchedRecError.txt";
				StreamWriter sw = new StreamWriter(errFileName);
				sw.WriteLine(errorMessage);
				sw.WriteLine("Web Address is " + cmbAddress.Text);
				sw.WriteLine("Save file is " + txtStreamFile.Tag);
				sw.WriteLine("Start record date/time is " + startRecordDateTime.Value);
				sw.WriteLine("Time to record is " + DUDHrs.Text + ":" + DUDMins.Text + ":" + DUDSecs.Text);
				sw.Close();
				// The application exits after logging; if writing the log fails the exception is
				// swallowed and the exit is skipped.
				Application.Exit();
			} 
			catch  
			{ 
			}
		}
	}
}
