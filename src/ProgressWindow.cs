/*
 * Builds a fixed dialog with no close or resize controls, centered on screen, with a status label
 * above a bar that callers set through the public fields.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FontDoctor
{
	/// <summary>
	/// A small window with a label and a bar, shown while many files are handled at once.
	/// </summary>
	public class ProgressWindow : Form
	{
		public Label progressLabel;
		public ProgressBar progressBar;

		public ProgressWindow()
		{
			InitializeComponent();
		}

		void InitializeComponent()
		{
			this.progressLabel = new Label();
			this.progressBar = new ProgressBar();
			this.SuspendLayout();
			// 
			// progressLabel
			// 
			this.progressLabel.Location = new Point(12, 12);
			this.progressLabel.Name = "progressLabel";
			this.progressLabel.Size = new Size(360, 18);
			// 
			// progressBar
			// 
			this.progressBar.Location = new Point(12, 36);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new Size(360, 20);
			// 
			// ProgressWindow
			// 
			this.ClientSize = new Size(384, 70);
			this.Controls.Add(this.progressLabel);
			this.Controls.Add(this.progressBar);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ControlBox = false;
			this.Name = "ProgressWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "FontDoctor";
			this.ResumeLayout(false);
		}
	}
}
