using System;
using System.Windows.Forms;

namespace CustomStatusBar
{
	/// <summary>
	/// Status line at the bottom of the main window. It shows its Text in its ForeColor, so a
	/// message can be shown in red for an error or in the normal text colour otherwise.
	/// </summary>
	public class CustomStatusBar : System.Windows.Forms.Label
	{
		public CustomStatusBar()
		{
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		}
	}
}
