/*
 * The constructor, OK and the Closed handler share the mediaPlayer field. The constructor fills it
 * with the path read from config.dat, and OK replaces it with the box's text after writing the
 * file. The Closed handler runs after either button and turns that field into the dialog's Text.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MediaRecorder
{
	/// <summary>
	/// Configure > Media Player: picks the program that plays a stream or a recording. OK writes
	/// its path as the first line of config.dat. Once the dialog has closed, its Text holds the
	/// player path: the chosen one after OK, the one configured before after Cancel.
	/// </summary>
	public class FrmConfigure : System.Windows.Forms.Form
	{
		/// <summary>
		/// Static, so every instance shares it: it is set when one is built and cleared when one
		/// closes.
		/// </summary>
		public static bool frmConfigureLoaded = false;

		private string mediaPlayer = "";
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtMediaPlayer;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public FrmConfigure(FrmMain frmMain)
		{
			InitializeComponent();
			this.Owner = frmMain;
			if (File.Exists(Application.StartupPath + "\\config.dat"))
			{
				StreamReader sr = new StreamReader(Application.StartupPath + "\\config.dat");
				mediaPlayer = sr.ReadLine();
				sr.Close();
			}
			// ReadLine returns null for an empty config.dat, so this keeps mediaPlayer a string
			// for the text box and for Text on close.
			if (mediaPlayer == null)
			{
				mediaPlayer = "";
			}
			txtMediaPlayer.Text = mediaPlayer;
			frmConfigureLoaded = true;
		}

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtMediaPlayer = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Size = new System.Drawing.Size(256, 16);
			this.label1.Text = "Default streaming media player";
			this.txtMediaPlayer.Location = new System.Drawing.Point(16, 40);
			this.txtMediaPlayer.Size = new System.Drawing.Size(264, 20);
			this.btnBrowse.Location = new System.Drawing.Point(288, 38);
			this.btnBrowse.Size = new System.Drawing.Size(72, 23);
			this.btnBrowse.Text = "Browse...";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			this.btnOK.Location = new System.Drawing.Point(200, 80);
			this.btnOK.Size = new System.Drawing.Size(72, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(288, 80);
			this.btnCancel.Size = new System.Drawing.Size(72, 23);
			this.btnCancel.Text = "Cancel";
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(376, 120);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtMediaPlayer);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Media Player";
			this.Closed += new System.EventHandler(this.FrmConfigure_Closed);
			this.ResumeLayout(false);
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "Programs (*.exe)|*.exe|All files (*.*)|*.*";
			if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				txtMediaPlayer.Text = ofd.FileName;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			StreamWriter sw = new StreamWriter(Application.StartupPath + "\\config.dat");
			sw.WriteLine(txtMediaPlayer.Text);
			sw.Close();
			mediaPlayer = txtMediaPlayer.Text;
			// Setting DialogResult closes the modal dialog. Cancel closes through its own
			// DialogResult and writes nothing.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		// FrmMain reads the player path from Text once the dialog has closed.
		private void FrmConfigure_Closed(object sender, System.EventArgs e)
		{
			this.Text = mediaPlayer;
			frmConfigureLoaded = false;
		}
	}
}
