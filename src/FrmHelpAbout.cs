/*
 * The constructor sets the flag and the Closed handler clears it, so the flag stays true for the
 * box's whole life; OK closes the box through Close.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace MediaRecorder
{
	/// <summary>
	/// Help > About: the program's name, its version and what it does. It does not block the
	/// main window, and helpAboutLoaded is true while it is open.
	/// </summary>
	public class FrmHelpAbout : System.Windows.Forms.Form
	{
		public static bool helpAboutLoaded = false;

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.Button btnClose;

		public FrmHelpAbout(FrmMain frmMain)
		{
			InitializeComponent();
			this.Owner = frmMain;
			// The executing assembly's version, in four dot-separated parts.
			lblName.Text = "MediaRecorder " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
			helpAboutLoaded = true;
		}

		private void InitializeComponent()
		{
			this.lblName = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.lblName.Location = new System.Drawing.Point(16, 16);
			this.lblName.Size = new System.Drawing.Size(256, 16);
			this.lblDescription.Location = new System.Drawing.Point(16, 40);
			this.lblDescription.Size = new System.Drawing.Size(256, 32);
			this.lblDescription.Text = "Records an internet audio or video stream to a file.";
			this.btnClose.Location = new System.Drawing.Point(200, 80);
			this.btnClose.Size = new System.Drawing.Size(72, 23);
			this.btnClose.Text = "OK";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.AcceptButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(288, 116);
			this.Controls.Add(this.lblName);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About MediaRecorder";
			this.Closed += new System.EventHandler(this.FrmHelpAbout_Closed);
			this.ResumeLayout(false);
		}

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FrmHelpAbout_Closed(object sender, System.EventArgs e)
		{
			helpAboutLoaded = false;
		}
	}
}
