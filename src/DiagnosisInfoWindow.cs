/*
 * A fixed 370 by 160 borderless, topmost panel that its opener places, since StartPosition is
 * Manual. Call updateDropDownWidth after the duplicate paths are added. A click on the form, icon,
 * title or text closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FontDoctor
{
	/// <summary>
	/// A borderless info panel opened at the cursor: a title, an explanation and, for duplicates,
	/// a drop-down of the duplicate files' paths. A click on it closes it.
	/// </summary>
	public class DiagnosisInfoWindow : Form
	{
		public PictureBox pictureBox1;
		public Label titleLabel;
		public Label infoLabel;
		public ComboBox duplicatesComboBox;
		public Label duplicatesLabel;
		/// <summary>
		/// When this is a DiagnosisActionWindow, a click hands the closing to its closeInfoWindow.
		/// Null or any other form makes the panel close itself.
		/// </summary>
		public Form parentForm;

		public DiagnosisInfoWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Widens the open drop-down to its longest path.
		/// </summary>
		public void updateDropDownWidth()
		{
			int width = duplicatesComboBox.Width;
			using (Graphics g = duplicatesComboBox.CreateGraphics())
			{
				foreach (object item in duplicatesComboBox.Items)
				{
					// Adds the scroll-bar width to the text width, so 300 px of text with a 17 px
					// bar needs 317, wider than the 226 px box.
					int itemWidth = (int)g.MeasureString(item.ToString(), duplicatesComboBox.Font).Width + SystemInformation.VerticalScrollBarWidth;
					if (itemWidth > width)
					{
						width = itemWidth;
					}
				}
			}
			duplicatesComboBox.DropDownWidth = width;
			if (duplicatesComboBox.Items.Count > 0)
			{
				duplicatesComboBox.SelectedIndex = 0;
			}
		}

		void DiagnosisInfoWindow_Click(object sender, EventArgs e)
		{
			DiagnosisActionWindow actionWindow = parentForm as DiagnosisActionWindow;
			if (actionWindow != null)
			{
				actionWindow.closeInfoWindow(this);
			}
			else
			{
				Close();
			}
		}

		void InitializeComponent()
		{
			this.pictureBox1 = new PictureBox();
			this.titleLabel = new Label();
			this.infoLabel = new Label();
			this.duplicatesComboBox = new ComboBox();
			this.duplicatesLabel = new Label();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new Point(16, 14);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(32, 32);
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new EventHandler(this.DiagnosisInfoWindow_Click);
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new Font(this.Font, FontStyle.Bold);
			this.titleLabel.Location = new Point(56, 14);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new Size(300, 20);
			this.titleLabel.Click += new EventHandler(this.DiagnosisInfoWindow_Click);
			// 
			// duplicatesLabel
			// 
			this.duplicatesLabel.Location = new Point(56, 14);
			this.duplicatesLabel.Name = "duplicatesLabel";
			this.duplicatesLabel.Size = new Size(70, 20);
			this.duplicatesLabel.Text = "Duplicates:";
			// 
			// duplicatesComboBox
			// 
			this.duplicatesComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.duplicatesComboBox.Location = new Point(130, 11);
			this.duplicatesComboBox.Name = "duplicatesComboBox";
			this.duplicatesComboBox.Size = new Size(226, 21);
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new Point(56, 40);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new Size(300, 110);
			this.infoLabel.Click += new EventHandler(this.DiagnosisInfoWindow_Click);
			// 
			// DiagnosisInfoWindow
			// 
			this.BackColor = Color.FromArgb(255, 255, 225);
			this.ClientSize = new Size(370, 160);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.duplicatesLabel);
			this.Controls.Add(this.duplicatesComboBox);
			this.Controls.Add(this.infoLabel);
			this.FormBorderStyle = FormBorderStyle.None;
			this.Name = "DiagnosisInfoWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.TopMost = true;
			this.Click += new EventHandler(this.DiagnosisInfoWindow_Click);
			this.ResumeLayout(false);
		}
	}
}
