/*
 * Shows a dialog that collects a source folder, a destination folder and font organizing options,
 * then hands them to the main form to start a scan. When the form loads, it copies the values in
 * its FDSettings into the controls, and each CheckedChanged handler writes changes back. Clicking
 * any part of a folder row opens a folder picker, checks that the chosen folder is writable,
 * stores the path and refreshes the Continue button. Continue checks both paths again, gives the
 * output path to mainForm and starts the scan, so mainForm must be assigned before that click.
 * Cancel clears organizeFonts and both paths.
 */
using System;
using System.Windows.Forms;
using System.Security;
using System.Security.Permissions;

using System.Drawing;



namespace FontDoctor
{

	public class OrganizeOptionsForm : Form
    {
		/// <summary>
		/// Holds the options for this dialog: Load reads from it and the control handlers write
		/// into it.
		/// </summary>
		FDSettings settings = new FDSettings();
		/// <summary>
		/// Must be assigned by whoever opens the form, because continueButton_Click dereferences it
		/// without a null check.
		/// </summary>
		public MainForm mainForm;

		/// <summary>
		/// An empty string means no folder has been chosen; Load and updateContinueButtonEnabled
		/// both test against "".
		/// </summary>
		string inputFolderPath = "";
		string outputFolderPath = "";

		private System.ComponentModel.IContainer components = null;
		private Button continueButton;
		private Button button2;
		private Panel panel1;
		private Label label2;
		private Label label1;
		private RadioButton copyFontsButton;
		private RadioButton moveFontsButton;
		private Label label3;
		private Panel panel2;
		private Panel panel3;
		private Label label4;
		private Label label5;
		private Panel panel4;
		private CheckBox showLibraryCheckbox;
		private PictureBox pictureBox1;
		private Label sourceFolderLabel;
		private Label destinationFolderLabel;
		private PictureBox pictureBox2;
		private PictureBox sourcePathRevealPicture;
		private PictureBox destinationPathRevealPicture;
		private RadioButton useFontNameForFontsButton;
		private RadioButton usePostscriptNameForFontsButton;
		private CheckBox createAlphaFoldersButton;
		private CheckBox familyNameCheckbox;
		private CheckBox foundryCheckbox;

		#region Private events

        public OrganizeOptionsForm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

        }

        private void button2_Click(object sender, EventArgs e)
        {
			// Cancel turns organizing off and forgets both paths before closing.
			settings.organizeFonts = false;
			inputFolderPath = "";
			outputFolderPath = "";
            this.Close();
        }

		/// <summary>
		/// The pressed image is set before the blocking folder dialog opens and is restored after
		/// the dialog returns.
		/// </summary>
		private void panel1_MouseDown(object sender, MouseEventArgs e)
		{
            pictureBox1.BackgroundImage = FontDoctor.Properties.Resources.folder_image_pressed;
			scanFolderButtonAction();
            pictureBox1.BackgroundImage = FontDoctor.Properties.Resources.folder_image;
		}

		/// <summary>
		/// The label and the icon both forward to the panel handler, so the whole row acts as one
		/// button.
		/// </summary>
		private void sourceFolderLabel_MouseDown(object sender, MouseEventArgs e)
		{
			panel1_MouseDown(sender, e);
		}

		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			panel1_MouseDown(sender, e);
		}

		private void panel2_MouseDown(object sender, MouseEventArgs e)
		{
            pictureBox2.BackgroundImage = FontDoctor.Properties.Resources.folder_image_pressed;
			libraryFolderButtonAction();
            pictureBox2.BackgroundImage = FontDoctor.Properties.Resources.folder_image;
		}

		private void pictureBox2_MouseDown(object sender, MouseEventArgs e)
		{
			panel2_MouseDown(sender, e);
		}

		private void destinationFolderLabel_MouseDown(object sender, MouseEventArgs e)
		{
			panel2_MouseDown(sender, e);
		}

		private void sourcePathRevealPicture_Click(object sender, EventArgs e)
        {
			// Opens the folder through the shell; this is only reachable once a source path is
			// stored, because the picture is disabled until then.
			System.Diagnostics.Process.Start(inputFolderPath);
        }

		void OrganizeOptionsForm_Load(object sender, EventArgs e)
		{
            // The source row shows a stored path in black with reveal enabled; otherwise it shows
            // the gray prompt with reveal disabled.
            if (inputFolderPath != "")
			{
				sourceFolderLabel.Text = inputFolderPath;
				sourceFolderLabel.ForeColor = Color.Black;
                this.sourcePathRevealPicture.BackgroundImage = FontDoctor.Properties.Resources.reveal_enabled;
				sourcePathRevealPicture.Enabled = true;
			}
			else
			{
				sourceFolderLabel.Text = "Click here to select a fonts folder to scan and organize";
				sourceFolderLabel.ForeColor = Color.FromArgb(100, 100, 100);
                this.sourcePathRevealPicture.BackgroundImage = FontDoctor.Properties.Resources.reveal_disabled;
				sourcePathRevealPicture.Enabled = false;
			}
            // The destination row is always reset to its prompt, but outputFolderPath itself is
            // left unchanged.
            destinationFolderLabel.Text = "Click here to select a location for the new organized fonts folder";
            destinationFolderLabel.ForeColor = Color.FromArgb(100, 100, 100);
            this.destinationPathRevealPicture.BackgroundImage = FontDoctor.Properties.Resources.reveal_disabled;
            destinationPathRevealPicture.Enabled = false;

			// Both radio buttons are set explicitly from one flag, so the designer defaults are
			// overridden by the settings.
			copyFontsButton.Checked = settings.copyFontFiles;
			moveFontsButton.Checked = !settings.copyFontFiles;

			usePostscriptNameForFontsButton.Checked = settings.usePostscriptNameForFonts;
			useFontNameForFontsButton.Checked = !settings.usePostscriptNameForFonts;

			createAlphaFoldersButton.Checked = settings.createAlphabetFolders;

			foundryCheckbox.Checked = settings.createFoundryFolders;
			familyNameCheckbox.Checked = settings.createFamilyFolders;
			showLibraryCheckbox.Checked = settings.showLibraryFolder;
		}

		/// <summary>
		/// Switching to move mode warns straight away if the current source folder exists but fails
		/// directoryIsWritable.
		/// </summary>
		void copyFontsButton_CheckedChanged(object sender, EventArgs e)
		{
			settings.copyFontFiles = copyFontsButton.Checked;
			
			// If we're changing to move mode and we have a locked input folder, warn immediately
			if (!copyFontsButton.Checked && System.IO.Directory.Exists(inputFolderPath) && !directoryIsWritable(inputFolderPath))
			{
				showLockedVolumeWarningForSource(inputFolderPath);
			}
		}

		void moveFontsButton_CheckedChanged(object sender, EventArgs e)
		{
			// Reads the Copy button rather than its own, so whichever button of the grouped pair
			// fires, copyFontFiles ends up with the same value.
			settings.copyFontFiles = copyFontsButton.Checked;
		}

		void showLockedVolumeWarningForSource(string volumePath)
		{
			MessageBox.Show("The source folder \"" + volumePath + "\" is locked and the files cannot be moved. Use the Copy option instead.", "Source Files Locked", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
		
		void showLockedVolumeWarningForDestination(string volumePath)
		{
			MessageBox.Show("The destination folder \"" + volumePath + "\" is locked and the files cannot be saved there. Please choose a different folder.", "Destination Folder Locked", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Only this button has a handler; because the two naming buttons share panel3, toggling
		/// either one fires this event, and both flags are kept opposite.
		/// </summary>
		void usePostscriptNameForFontsButton_CheckedChanged(object sender, EventArgs e)
		{
			settings.usePostscriptNameForFonts = usePostscriptNameForFontsButton.Checked;
			settings.useFamilyNameForFonts = !(usePostscriptNameForFontsButton.Checked);
		}

		void foundryCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			settings.createFoundryFolders = foundryCheckbox.Checked;
		}

		void familyNameCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			settings.createFamilyFolders = familyNameCheckbox.Checked;
		}

		void createAlphaFoldersButton_CheckedChanged(object sender, EventArgs e)
		{
			settings.createAlphabetFolders = createAlphaFoldersButton.Checked;
		}

		void showLibraryCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			settings.showLibraryFolder = showLibraryCheckbox.Checked;
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Returns "" when the dialog is cancelled, and callers treat that as no choice.
		/// </summary>
		string selectFolderForLibrary(string prompt, bool showNewFolderOption = true)
		{
			FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
			folderBrowser.Description = prompt;
			folderBrowser.RootFolder = Environment.SpecialFolder.MyComputer;
            folderBrowser.ShowNewFolderButton = showNewFolderOption;
			
			if (folderBrowser.ShowDialog() == DialogResult.OK)
			{
				return folderBrowser.SelectedPath;
			}
			return "";
		}

		void scanFolderButtonAction()
		{
			// The New Folder button is hidden here because the source must already exist.
			string chosenPath = selectFolderForLibrary("Select a folder to scan for fonts:", false );

            if (chosenPath != "")
			{
				// An unwritable source is rejected even in copy mode, and the previous path is
				// kept.
				if (!directoryIsWritable(chosenPath))
				{
					showLockedVolumeWarningForSource(chosenPath);
				}
				else
				{
					inputFolderPath = chosenPath;
					sourceFolderLabel.Text = chosenPath;
					sourceFolderLabel.ForeColor = Color.Black;
					sourcePathRevealPicture.BackgroundImage = FontDoctor.Properties.Resources.reveal_enabled;
					sourcePathRevealPicture.Enabled = true;
				}
				// Runs whether or not the path was accepted, so the button state always reflects
				// the stored paths.
				updateContinueButtonEnabled();
			}
		}
		
		void libraryFolderButtonAction()
		{
			string chosenPath = selectFolderForLibrary("Select or create a folder for the organized fonts:", true );

            if (chosenPath != "")
			{
				if (!directoryIsWritable(chosenPath))
				{
					showLockedVolumeWarningForDestination(chosenPath);
				}
				else
				{
					outputFolderPath = chosenPath;
					destinationFolderLabel.Text = chosenPath;
					destinationFolderLabel.ForeColor = Color.Black;
					destinationPathRevealPicture.BackgroundImage = FontDoctor.Properties.Resources.reveal_enabled;
					destinationPathRevealPicture.Enabled = true;
				}
				updateContinueButtonEnabled();
			}
		}
		
		void updateContinueButtonEnabled()
		{
			// Continue is enabled only when both paths are non-empty.
			continueButton.Enabled = (outputFolderPath != "" && inputFolderPath != "");
		}
		
		bool directoryIsWritable(string path)
		{
			bool isWritable = false;
            // A path that does not exist yields false, which also covers "".
            if (System.IO.Directory.Exists(path))
			{
				// The result comes from checking whether a code-access write permission for the
				// path is a subset of the current AppDomain's permission set; no file is opened or
				// written.
				FileIOPermission filePermission = new FileIOPermission(FileIOPermissionAccess.Write, path );
				var permisions = new PermissionSet(PermissionState.None);
				permisions.AddPermission(filePermission);
				
				if (permisions.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet))
				{
					isWritable = true;
				}
			}
			
			return isWritable;
		}
		
		void destinationPathRevealPicture_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start(outputFolderPath);
		}
		
		void continueButton_Click(object sender, EventArgs e)
		{
			// Both folders are checked again at click time, source first, so only one warning is
			// shown per click.
			if ( !directoryIsWritable(inputFolderPath) )
			{
				showLockedVolumeWarningForSource(inputFolderPath);
			}
			else if ( !directoryIsWritable(outputFolderPath) )
			{
				showLockedVolumeWarningForDestination(outputFolderPath);
			}
			else
			{
				// The output path is stored on mainForm before startManualScan is called.
				this.mainForm.organizeOutputFolderPath = outputFolderPath;
				// Hiding first removes this TopMost dialog from view while startManualScan runs;
				// Close follows once that call returns.
				this.Hide();
				mainForm.startManualScan(inputFolderPath);
				this.Close();
			}
		}	


        #endregion        

		#region Windows Form Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				// The components container owns any designer-created components and is disposed
				// only on an explicit dispose.
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: Continue starts disabled, and Copy and PostScript naming start checked
		/// until Load overrides them. The minimum and maximum sizes fix the height at 500 while
		/// leaving the width free.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OrganizeOptionsForm));
			this.continueButton = new Button();
			this.button2 = new Button();
			this.panel1 = new Panel();
			this.sourcePathRevealPicture = new PictureBox();
			this.sourceFolderLabel = new Label();
			this.pictureBox1 = new PictureBox();
			this.label2 = new Label();
			this.label1 = new Label();
			this.copyFontsButton = new RadioButton();
			this.moveFontsButton = new RadioButton();
			this.label3 = new Label();
			this.panel2 = new Panel();
			this.destinationPathRevealPicture = new PictureBox();
			this.destinationFolderLabel = new Label();
			this.pictureBox2 = new PictureBox();
			this.panel3 = new Panel();
			this.useFontNameForFontsButton = new RadioButton();
			this.usePostscriptNameForFontsButton = new RadioButton();
			this.label4 = new Label();
			this.label5 = new Label();
			this.panel4 = new Panel();
			this.createAlphaFoldersButton = new CheckBox();
			this.familyNameCheckbox = new CheckBox();
			this.foundryCheckbox = new CheckBox();
			this.showLibraryCheckbox = new CheckBox();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.sourcePathRevealPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.destinationPathRevealPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// continueButton
			// 
			this.continueButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.continueButton.Enabled = false;
			this.continueButton.Location = new Point(397, 427);
			this.continueButton.Name = "continueButton";
			this.continueButton.Size = new Size(75, 23);
			this.continueButton.TabIndex = 0;
			this.continueButton.Text = "Start Scan";
			this.continueButton.UseVisualStyleBackColor = true;
			this.continueButton.Click += new EventHandler(this.continueButton_Click);
			// 
			// button2
			// 
			this.button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.button2.Location = new Point(316, 427);
			this.button2.Name = "button2";
			this.button2.Size = new Size(75, 23);
			this.button2.TabIndex = 1;
			this.button2.Text = "Cancel";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new EventHandler(this.button2_Click);
			// 
			// panel1
			// 
			this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel1.BackColor = Color.LightGray;
			this.panel1.Controls.Add(this.sourcePathRevealPicture);
			this.panel1.Controls.Add(this.sourceFolderLabel);
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Location = new Point(18, 43);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(448, 60);
			this.panel1.TabIndex = 3;
			this.panel1.MouseDown += new MouseEventHandler(this.panel1_MouseDown);
			// 
			// sourcePathRevealPicture
			// 
			this.sourcePathRevealPicture.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.sourcePathRevealPicture.BackgroundImage = FontDoctor.Properties.Resources.reveal_disabled;
			this.sourcePathRevealPicture.BackgroundImageLayout = ImageLayout.Zoom;
			this.sourcePathRevealPicture.Location = new Point(415, 23);
			this.sourcePathRevealPicture.Name = "sourcePathRevealPicture";
			this.sourcePathRevealPicture.Size = new Size(16, 16);
			this.sourcePathRevealPicture.TabIndex = 2;
			this.sourcePathRevealPicture.TabStop = false;
			this.sourcePathRevealPicture.Click += new EventHandler(this.sourcePathRevealPicture_Click);
			// 
			// sourceFolderLabel
			// 
			this.sourceFolderLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.sourceFolderLabel.AutoEllipsis = true;
			this.sourceFolderLabel.BackColor = Color.Transparent;
			this.sourceFolderLabel.ForeColor = Color.DarkGray;
			this.sourceFolderLabel.Location = new Point(55, 24);
			this.sourceFolderLabel.Name = "sourceFolderLabel";
			this.sourceFolderLabel.Size = new Size(354, 15);
			this.sourceFolderLabel.TabIndex = 1;
			this.sourceFolderLabel.Text = "Click here to select a fonts folder to scan and organize";
			this.sourceFolderLabel.MouseDown += new MouseEventHandler(this.sourceFolderLabel_MouseDown);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackgroundImage = FontDoctor.Properties.Resources.folder_image;
			this.pictureBox1.BackgroundImageLayout = ImageLayout.Center;
			this.pictureBox1.Location = new Point(6, 6);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new Size(44, 48);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseDown += new MouseEventHandler(this.pictureBox1_MouseDown);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new Point(15, 21);
			this.label2.Name = "label2";
			this.label2.Size = new Size(113, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "1. Select source folder";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new Point(15, 120);
			this.label1.Name = "label1";
			this.label1.Size = new Size(161, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "2. Copy or Move scanned fonts?";
			// 
			// copyFontsButton
			// 
			this.copyFontsButton.AutoSize = true;
			this.copyFontsButton.Checked = true;
			this.copyFontsButton.Location = new Point(33, 143);
			this.copyFontsButton.Name = "copyFontsButton";
			this.copyFontsButton.Size = new Size(251, 17);
			this.copyFontsButton.TabIndex = 6;
			this.copyFontsButton.TabStop = true;
			this.copyFontsButton.Text = "Copy diagnosed fonts into organized fonts folder";
			this.copyFontsButton.UseVisualStyleBackColor = true;
			this.copyFontsButton.CheckedChanged += new EventHandler(this.copyFontsButton_CheckedChanged);
			// 
			// moveFontsButton
			// 
			this.moveFontsButton.AutoSize = true;
			this.moveFontsButton.Location = new Point(33, 166);
			this.moveFontsButton.Name = "moveFontsButton";
			this.moveFontsButton.Size = new Size(254, 17);
			this.moveFontsButton.TabIndex = 7;
			this.moveFontsButton.Text = "Move diagnosed fonts into organized fonts folder";
			this.moveFontsButton.UseVisualStyleBackColor = true;
			this.moveFontsButton.CheckedChanged += new EventHandler(this.moveFontsButton_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new Point(15, 203);
			this.label3.Name = "label3";
			this.label3.Size = new Size(187, 13);
			this.label3.TabIndex = 8;
			this.label3.Text = "3. Select destination (organized) folder";
			// 
			// panel2
			// 
			this.panel2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel2.BackColor = Color.LightGray;
			this.panel2.Controls.Add(this.destinationPathRevealPicture);
			this.panel2.Controls.Add(this.destinationFolderLabel);
			this.panel2.Controls.Add(this.pictureBox2);
			this.panel2.Location = new Point(18, 223);
			this.panel2.Name = "panel2";
			this.panel2.Size = new Size(448, 60);
			this.panel2.TabIndex = 9;
			this.panel2.MouseDown += new MouseEventHandler(this.panel2_MouseDown);
			// 
			// destinationPathRevealPicture
			// 
			this.destinationPathRevealPicture.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.destinationPathRevealPicture.BackgroundImage = FontDoctor.Properties.Resources.reveal_disabled;
			this.destinationPathRevealPicture.BackgroundImageLayout = ImageLayout.Zoom;
			this.destinationPathRevealPicture.Location = new Point(415, 24);
			this.destinationPathRevealPicture.Name = "destinationPathRevealPicture";
			this.destinationPathRevealPicture.Size = new Size(16, 16);
			this.destinationPathRevealPicture.TabIndex = 4;
			this.destinationPathRevealPicture.TabStop = false;
			this.destinationPathRevealPicture.Click += new EventHandler(this.destinationPathRevealPicture_Click);
			// 
			// destinationFolderLabel
			// 
			this.destinationFolderLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.destinationFolderLabel.AutoEllipsis = true;
			this.destinationFolderLabel.ForeColor = SystemColors.ControlDarkDark;
			this.destinationFolderLabel.Location = new Point(55, 24);
			this.destinationFolderLabel.Name = "destinationFolderLabel";
			this.destinationFolderLabel.Size = new Size(354, 16);
			this.destinationFolderLabel.TabIndex = 3;
			this.destinationFolderLabel.Text = "Click here to select a location for the new organized fonts folder";
			this.destinationFolderLabel.MouseDown += new MouseEventHandler(this.destinationFolderLabel_MouseDown);
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackgroundImage = FontDoctor.Properties.Resources.folder_image;
			this.pictureBox2.BackgroundImageLayout = ImageLayout.Center;
			this.pictureBox2.Location = new Point(6, 6);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new Size(44, 48);
			this.pictureBox2.TabIndex = 2;
			this.pictureBox2.TabStop = false;
			this.pictureBox2.MouseDown += new MouseEventHandler(this.pictureBox2_MouseDown);
			// 
			// panel3
			// 
			this.panel3.BackColor = Color.LightGray;
			this.panel3.Controls.Add(this.useFontNameForFontsButton);
			this.panel3.Controls.Add(this.usePostscriptNameForFontsButton);
			this.panel3.Location = new Point(18, 314);
			this.panel3.Name = "panel3";
			this.panel3.Size = new Size(208, 73);
			this.panel3.TabIndex = 10;
			// 
			// useFontNameForFontsButton
			// 
			this.useFontNameForFontsButton.AutoSize = true;
			this.useFontNameForFontsButton.Location = new Point(14, 39);
			this.useFontNameForFontsButton.Name = "useFontNameForFontsButton";
			this.useFontNameForFontsButton.Size = new Size(99, 17);
			this.useFontNameForFontsButton.TabIndex = 1;
			this.useFontNameForFontsButton.TabStop = true;
			this.useFontNameForFontsButton.Text = "Use Font Name";
			this.useFontNameForFontsButton.UseVisualStyleBackColor = true;
			// 
			// usePostscriptNameForFontsButton
			// 
			this.usePostscriptNameForFontsButton.AutoSize = true;
			this.usePostscriptNameForFontsButton.Checked = true;
			this.usePostscriptNameForFontsButton.Location = new Point(14, 17);
			this.usePostscriptNameForFontsButton.Name = "usePostscriptNameForFontsButton";
			this.usePostscriptNameForFontsButton.Size = new Size(126, 17);
			this.usePostscriptNameForFontsButton.TabIndex = 0;
			this.usePostscriptNameForFontsButton.TabStop = true;
			this.usePostscriptNameForFontsButton.Text = "Use PostScript Name";
			this.usePostscriptNameForFontsButton.UseVisualStyleBackColor = true;
			this.usePostscriptNameForFontsButton.CheckedChanged += new EventHandler(this.usePostscriptNameForFontsButton_CheckedChanged);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new Point(21, 300);
			this.label4.Name = "label4";
			this.label4.Size = new Size(101, 13);
			this.label4.TabIndex = 11;
			this.label4.Text = "File Naming Options";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new Point(261, 300);
			this.label5.Name = "label5";
			this.label5.Size = new Size(105, 13);
			this.label5.TabIndex = 13;
			this.label5.Text = "Organization Options";
			// 
			// panel4
			// 
			this.panel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.panel4.BackColor = Color.LightGray;
			this.panel4.Controls.Add(this.createAlphaFoldersButton);
			this.panel4.Controls.Add(this.familyNameCheckbox);
			this.panel4.Controls.Add(this.foundryCheckbox);
			this.panel4.Location = new Point(257, 314);
			this.panel4.Name = "panel4";
			this.panel4.Size = new Size(208, 96);
			this.panel4.TabIndex = 12;
			// 
			// createAlphaFoldersButton
			// 
			this.createAlphaFoldersButton.AutoSize = true;
			this.createAlphaFoldersButton.Location = new Point(19, 69);
			this.createAlphaFoldersButton.Name = "createAlphaFoldersButton";
			this.createAlphaFoldersButton.Size = new Size(155, 17);
			this.createAlphaFoldersButton.TabIndex = 2;
			this.createAlphaFoldersButton.Text = "Create Alphabetical Folders";
			this.createAlphaFoldersButton.UseVisualStyleBackColor = true;
			this.createAlphaFoldersButton.CheckedChanged += new EventHandler(this.createAlphaFoldersButton_CheckedChanged);
			// 
			// familyNameCheckbox
			// 
			this.familyNameCheckbox.AutoSize = true;
			this.familyNameCheckbox.Location = new Point(19, 42);
			this.familyNameCheckbox.Name = "familyNameCheckbox";
			this.familyNameCheckbox.Size = new Size(157, 17);
			this.familyNameCheckbox.TabIndex = 1;
			this.familyNameCheckbox.Text = "Create Family Name Folders";
			this.familyNameCheckbox.UseVisualStyleBackColor = true;
			this.familyNameCheckbox.CheckedChanged += new EventHandler(this.familyNameCheckbox_CheckedChanged);
			// 
			// foundryCheckbox
			// 
			this.foundryCheckbox.AutoSize = true;
			this.foundryCheckbox.Location = new Point(19, 15);
			this.foundryCheckbox.Name = "foundryCheckbox";
			this.foundryCheckbox.Size = new Size(159, 17);
			this.foundryCheckbox.TabIndex = 0;
			this.foundryCheckbox.Text = "Create Font Foundry Folders";
			this.foundryCheckbox.UseVisualStyleBackColor = true;
			this.foundryCheckbox.CheckedChanged += new EventHandler(this.foundryCheckbox_CheckedChanged);
			// 
			// showLibraryCheckbox
			// 
			this.showLibraryCheckbox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.showLibraryCheckbox.AutoSize = true;
			this.showLibraryCheckbox.Location = new Point(32, 397);
			this.showLibraryCheckbox.Name = "showLibraryCheckbox";
			this.showLibraryCheckbox.Size = new Size(164, 17);
			this.showLibraryCheckbox.TabIndex = 14;
			this.showLibraryCheckbox.Text = "Reveal organized fonts folder";
			this.showLibraryCheckbox.UseVisualStyleBackColor = true;
			this.showLibraryCheckbox.CheckedChanged += new EventHandler(this.showLibraryCheckbox_CheckedChanged);
			// 
			// OrganizeOptionsForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(484, 461);
			this.Controls.Add(this.showLibraryCheckbox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.panel4);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.moveFontsButton);
			this.Controls.Add(this.copyFontsButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.continueButton);
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MaximumSize = new Size(31000, 500);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(500, 500);
			this.Name = "OrganizeOptionsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Scan & Organize";
			this.TopMost = true;
			this.Load += new EventHandler(this.OrganizeOptionsForm_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.sourcePathRevealPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.destinationPathRevealPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

	}
}
