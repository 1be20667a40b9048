using System;
using System.Drawing;
using System.Windows.Forms;

namespace FontDoctor
{
	/// <summary>
	/// Shows one HTML report. filePath is the report's file:/// address, which FDReportManager
	/// uses to find an open window again.
	/// </summary>
	public class FDReportWindow : Form
	{
		public WebBrowser webBrowser1;
		public string filePath;

		FDReportManager reportManager;

		public FDReportWindow(FDReportManager manager)
		{
			reportManager = manager;
			InitializeComponent();
		}

		void FDReportWindow_FormClosed(object sender, FormClosedEventArgs e)
		{
			reportManager.reportWindowDidClose(this);
		}

		void InitializeComponent()
		{
			this.webBrowser1 = new WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = DockStyle.Fill;
			this.webBrowser1.Name = "webBrowser1";
			// 
			// FDReportWindow
			// 
			this.ClientSize = new Size(800, 600);
			this.Controls.Add(this.webBrowser1);
			this.Name = "FDReportWindow";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormClosed += new FormClosedEventHandler(this.FDReportWindow_FormClosed);
			this.ResumeLayout(false);
		}
	}
}
