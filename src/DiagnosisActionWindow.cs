/*
 * Shows the fonts a scan flagged as problems, one grid row per entry of problemFontsList, each
 * with a diagnosis, a checkbox and a recommended action of Repair, Quarantine or Leave
 * Undiagnosed. The caller must set problemFontsList, parentForm, helperCommunicator and
 * fileManager before the form loads, because Load copies the list into rowList and builds rows
 * whose Tag is a copy of each font dictionary plus its "row" index into rowList. Resolve Issues
 * runs on a thread-pool worker in two passes, repairing first and then quarantining through the
 * FileManager, and hands every UI change back with BeginInvoke. Every close runs through
 * windowShouldClose, which may ask for confirmation; endDiagnosis then queues report and refresh
 * work on the main form and sends a completion message through the helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FontDoctor.Properties;

namespace FontDoctor
{
	public class DiagnosisActionWindow : Form
	{
		/// <summary>
		/// Each entry holds at least "fontFile" (FDFontFile) and "fontStatus" (FDStatus), and may
		/// hold "duplicatesArray", a list of dictionaries of the same shape. It must be assigned
		/// before Load. rowList shares these dictionary objects. After a successful quarantine, the
		/// matching entry is replaced in place by a fresh copy.
		/// </summary>
		public List<Dictionary<string, dynamic>> problemFontsList;
		public MainForm parentForm;
		public FDHelperCommunications helperCommunicator;
		/// <summary>
		/// Does the quarantine moves and keeps fd_total_quarantined. This form resets that count to
		/// 0 on Ignore and at the start of each resolve run.
		/// </summary>
		public FileManager fileManager;
		
		/// <summary>
		/// When true, the first close attempt asks for confirmation. windowShouldClose clears it
		/// before asking, so once the question has been answered no later close asks again. Ignore
		/// and a resolve run with no failures also clear it.
		/// </summary>
		public bool showCloseWarning;
		
		/// <summary>
		/// Popups opened from the grid's info and diagnosis cells. closeInfoWindows closes them all
		/// when this form is clicked, moved, pressed with the mouse or closed, and before new
		/// popups open.
		/// </summary>
		List<DiagnosisInfoWindow> infoWindowList = new List<DiagnosisInfoWindow>();
		/// <summary>
		/// Set true while a resolve run is in progress. The grid and both buttons take its negation
		/// as their Enabled state.
		/// </summary>
		bool isDisabled;

		/// <summary>
		/// Supplies lastScanType for the icon, automaticallySaveReports and organizeFonts for the
		/// report decision, and lastScanDate for the completion message.
		/// </summary>
		private FDSettings settings = new FDSettings();

		/// <summary>
		/// Indexes here match the "row" in each grid row's Tag and the entries of checkedRowsList.
		/// Rows are added in the same order, but sorting the grid changes their indices.
		/// </summary>
		List<Dictionary<string, dynamic>> rowList; // list of dictionaries representing grid view rows

		/// <summary>
		/// Holds indices into rowList, not grid positions, so sorting the grid doesn't change what
		/// gets resolved. The worker walks this list in order. updateListView fills it with every
		/// index because every row starts checked.
		/// </summary>
		List<int> checkedRowsList = new List<int>();

		/// <summary>
		/// A new source is created on each resolve run, and its token is handed to the queued work
		/// item as that item's state object.
		/// </summary>
		CancellationTokenSource ctsResolveIssues;

		private IContainer components = null;
		private PictureBox iconImageView;
		private Button resolveIssuesButton;
		private Button ignoreIssuesButton;
		private ImageList imageList1;
		private DataGridView dataGridView1;
		private DataGridViewImageColumn dataGridViewImageColumn1;
		private DataGridViewImageColumn iconImageColumn;
		private DataGridViewTextBoxColumn FontColumn;
		private DataGridViewLinkColumn DiagnosisColumn;
		private DataGridViewCheckBoxColumn RecommendationCheckboxColumn;
		private DataGridViewTextBoxColumn RecommendationColumn;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem abountFontDoctorMenuItem;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem checkAllMenuItem;
		private ToolStripMenuItem uncheckAllMenuItem;

		/// <summary>
		/// Only builds the controls. The public data fields are read later, in Load and in the
		/// handlers.
		/// </summary>
		public DiagnosisActionWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Rows alternate between light grey and white. The icon is the manual one only when
		/// lastScanType equals "Manual Scan"; any other value gets the auto-scan image.
		/// </summary>
		void DiagnosisActionWindow_Load(object sender, EventArgs e)
		{
			dataGridView1.RowsDefaultCellStyle.BackColor = Color.FromArgb(240, 240, 240);
			dataGridView1.AlternatingRowsDefaultCellStyle.BackColor = Color.White;

			if (settings.lastScanType == "Manual Scan") {
				iconImageView.Image = Resources.mac_icon_caution;
			} else {
				iconImageView.Image = Resources.autoscan_caution;
			}

			updateListView();
		}

		ProgressWindow progressWindow = null;
		
		void updateListView()
		{
			// This is a shallow copy. Removing entries from rowList later doesn't shorten
			// problemFontsList, yet both lists hold the same dictionary objects.
			rowList = new List<Dictionary<string, dynamic>>(problemFontsList);
			
			string fontNameString = "";
			string diagnosisString = "";
			string actionString = "";
			
			int rowNum = 0;
			
			// Clearing first and then adding each index lines this list up with the checkbox
			// cells, which all start as true.
			checkedRowsList.Clear();
			
			foreach (Dictionary<string, dynamic> fontDict in rowList) {
				
				FDStatus fontStatus = fontDict["fontStatus"];
				
				// A "Plain" style shows the bare font name. Any other style is appended in
				// parentheses, e.g. "Name (Bold)".
				if (fontStatus.fontStyle == "Plain") {
					fontNameString = fontStatus.fontName;
				}
				else {
					fontNameString = fontStatus.fontName + " " + "(" + fontStatus.fontStyle + ")";
				}
								
				object[] dataGridItem;
				
				// fontErrors must hold at least one code, because the else branch reads index 0,
				// which throws on an empty list. With two or more codes, the grid shows a summary
				// and not each one.
				if (fontStatus.fontErrors.Count > 1) {
					diagnosisString = "Multiple Issues Found";
				}
				else {
					
					DiagnosisType errorType = (DiagnosisType)fontStatus.fontErrors[0];
					diagnosisString = getDiagnosisDescription(errorType);
				}
				
				// Only a font whose single error code is kFileAccess gets this text. A font with
				// several codes that include kFileAccess shows "Multiple Issues Found" and takes
				// its action from getActionTitleForErrors.
				if (diagnosisString == "File Is Inaccessible") {
					actionString = "Leave Undiagnosed";
				} else {
					actionString = getActionTitleForErrors(fontStatus);
				}
				
				// The values follow the column order: icon, font name, diagnosis link, checkbox
				// (checked), recommendation.
				dataGridItem = new object[] {Resources.info_blue_small, fontNameString, diagnosisString, true, actionString};
										
				dataGridView1.Rows.Add(dataGridItem);
						
				// The row just added is the last one. It is fetched so its Tag can be set.
				DataGridViewRow listRow = this.dataGridView1.Rows[this.dataGridView1.RowCount - 1];
								
				// The Tag gets a copy so the "row" key is never added to the dictionary in
				// problemFontsList. The copy's type is Dictionary<string, object>, which at run
				// time is the same type as Dictionary<string, dynamic>, so the later casts of Tag
				// succeed. The copy still shares the same FDStatus object, and resolveIssues
				// relies on that to match grid rows to rowList.
				Dictionary<string, object> newDict = new Dictionary<string, object>(fontDict);
				
				newDict.Add("row", rowNum);
				
				listRow.Tag = newDict;
				
				// rowNum equals this entry's index in rowList, because rows are added in list
				// order.
				checkedRowsList.Add(rowNum);

				rowNum++;

			}
			
			// Clears the grid's initial row selection so no row starts selected.
			dataGridView1.ClearSelection();

		}

		/// <summary>
		/// Returns whether the close may go ahead. endDiagnosis runs exactly when the result is
		/// true. Answering No cancels this close, and because the flag is already false, the next
		/// close attempt proceeds without a prompt.
		/// </summary>
		bool windowShouldClose()
		{
			if (showCloseWarning) {
				
				showCloseWarning = false;

				DialogResult result = MessageBox.Show("No action has been taken to resolve the font issues. Do you want to close the window?","There are unresolved issues remaining.", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				if (result == DialogResult.Yes) {
 					
					endDiagnosis();
					
					return true;
				} else {
					return false;
				}
			}
			
			endDiagnosis();
			
			return true;
			
		}

		/// <summary>
		/// Zeroes the quarantined count, since nothing was moved, and turns off the warning. Close
		/// then goes through FormClosing, which calls endDiagnosis.
		/// </summary>
		void ignoreIssuesButton_Click(object sender, EventArgs e)
		{
			fileManager.fd_total_quarantined = 0;
			
			showCloseWarning = false;
			
			this.Close();
		}

		/// <summary>
		/// A report is requested only when auto-save is on and organizeFonts is off. The calls on
		/// parentForm are queued with BeginInvoke, so they run later on the main form's UI thread.
		/// The helper message is sent at once on the calling thread.
		/// </summary>
		void endDiagnosis()
		{
			if (settings.automaticallySaveReports) {

				// Generate a report first.

				if (!settings.organizeFonts) {

					parentForm.BeginInvoke(new Action(()=>	{

 						parentForm.generateReport(false);

					}));
				}

			} 

			parentForm.BeginInvoke(new Action(()=> {
				parentForm.updateScanViewText();
				parentForm.handleDiagnosisActionEnded();
			}));

			// Notify FontDoctor main app that scanning is complete
            helperCommunicator.sendMessage("kResponse_ScanFonts_Complete" + ":" + settings.lastScanDate.Replace(":", ".") + ":#");

		}

		/// <summary>
		/// Info popups close first, even when the close is then cancelled. Setting Cancel keeps the
		/// form open when windowShouldClose returns false.
		/// </summary>
		void DiagnosisActionWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			closeInfoWindows();
			
			e.Cancel = !windowShouldClose();
		}
		
		/// <summary>
		/// The action starts as Quarantine. It becomes Repair when any info string names one of the
		/// two fixable problems, and it falls back to Quarantine when the error codes include
		/// missing bitmaps, missing PostScript or duplicates. For example, info ["Bad File Name"]
		/// with codes that include kDuplicateFonts gives "Quarantine". resolveIssues calls this
		/// again for each row, so the grid text and the action taken come from the same rules.
		/// </summary>
		string getActionTitleForErrors(FDStatus fontStatus)
		{
			string actionString = "Quarantine";

       // do these first since any diagnosis is almost always a quarantine
			foreach (string errorInfo in fontStatus.fontErrorsInfo) {
			
				if (errorInfo == "Bad File Name" ||
					errorInfo == "Incorrect File Flags") {
				
					actionString = "Repair";
				}
			}
			
			
			// some of these can't really be repaired, so just quarantine regardless
			
			if (actionString == "Repair") {
				if (fontStatus.fontErrors.IndexOf((UInt32)DiagnosisType.kMissingBitmaps) != -1) {
					actionString = "Quarantine";
				}
				else if (fontStatus.fontErrors.IndexOf((UInt32)DiagnosisType.kMissingPostscripts) != -1) {
					actionString = "Quarantine";
				}				
				else if (fontStatus.fontErrors.IndexOf((UInt32)DiagnosisType.kDuplicateFonts) != -1) {
					actionString = "Quarantine";
				}
			}
			

			return actionString;
			
		}
		
		/// <summary>
		/// Gives the text for the grid's diagnosis column. Codes not listed here yield "".
		/// updateListView compares the result against "File Is Inaccessible", so that wording must
		/// stay the same in both places.
		/// </summary>
		string getDiagnosisDescription(DiagnosisType diagnosisType)
		{
			string errorText = "";
			
			switch (diagnosisType) {
				
				case DiagnosisType.kFileAccess:
					errorText = "File Is Inaccessible";
					break;
					
				case DiagnosisType.kFileStructure:
					errorText = "File Structure Problems";
					break;
					
				case DiagnosisType.kDuplicateFonts:
					errorText = "Found Duplicate Fonts";
					break;
					
				case DiagnosisType.kMissingBitmaps:
					errorText = "No Matching Bitmap Font";
					break;
					
				case DiagnosisType.kMissingPostscripts:
					errorText = "No Matching Postscript Font";
					break;
			}
					
			return errorText;

		}
		
		/// <summary>
		/// Works like getDiagnosisDescription but phrased as a reason. kFileAccess and unlisted
		/// codes yield "".
		/// </summary>
		string getDiagnosisActionReason(DiagnosisType diagnosisType)
		{
			string errorText = "";
			
			switch (diagnosisType) {
				
				case DiagnosisType.kFileStructure:
					errorText = "File Structure Problems";
					break;
					
				case DiagnosisType.kDuplicateFonts:
					errorText = "Duplicate Font";
					break;
					
				case DiagnosisType.kMissingBitmaps:
					errorText = "Has No Matched Bitmap Font";
					break;
					
				case DiagnosisType.kMissingPostscripts:
					errorText = "Has No Matched Postscript Font";
					break;
			}
					
			return errorText;
		}
		
		/// <summary>
		/// Puts each info string on its own bulleted line, each line ending with
		/// Environment.NewLine. For example, ["Bad File Name", "Bad Table Data"] gives "· Bad File
		/// Name", a newline, "· Bad Table Data" and a newline. An empty list gives "". The result
		/// is the reason text passed to the quarantine moves.
		/// </summary>
		string getDiagnosisReasons(List<string> infoList)
		{
			string reasonsInfo = "";
			
			foreach (string info in infoList) {
				
				reasonsInfo += "· " + info + Environment.NewLine;
			}
			
			return reasonsInfo;
		}
		
		/// <summary>
		/// Types not listed here yield "", which getInfoText then shows as an empty "Font Type:"
		/// value.
		/// </summary>
		string getFontTypeName(FontType fontType)
		{
			string name = "";
			
			switch (fontType) {
				case FontType.Bitmap:
					name = "Bitmap";
					break;
					
				case FontType.PostScript1:
					name = "PostScript Type 1";
					break;
					
				case FontType.TrueType:
					name = "TrueType";
					break;
					
				case FontType.TrueTypeCollection:
					name = "TrueType Collection";
					break;
					
				case FontType.OpenType:
					name = "OpenType";
					break;
			}
			
			return name;
		}
		
		/// <summary>
		/// PostScript Type 1 fonts leave out the Style line. The other fields are separated by
		/// blank lines, and the location is the full file path.
		/// </summary>
		string getInfoText(Dictionary<string, dynamic> fontDict)
		{
			FDFontFile fontFile = fontDict["fontFile"];
			FDStatus fontStatus = fontDict["fontStatus"];
								
			string fontType = getFontTypeName(fontStatus.fontType);
			
			string infoString = "";
			
			if (fontStatus.fontType == FontType.PostScript1)
			{
			infoString = 
				"File Name: " + Path.GetFileName(fontFile.filePath) + Environment.NewLine + Environment.NewLine +
				"Font Type: " + fontType + Environment.NewLine + Environment.NewLine +
				"PostScript Name: " + fontStatus.PSname + Environment.NewLine + Environment.NewLine +
				"Location: " + fontFile.filePath;
			}
			else
			{
				infoString = 
				"File Name: " + Path.GetFileName(fontFile.filePath) + Environment.NewLine + Environment.NewLine +
				"Font Type: " + fontType + Environment.NewLine + Environment.NewLine +
				"Style: " + fontStatus.fontStyle + Environment.NewLine + Environment.NewLine +
				"PostScript Name: " + fontStatus.PSname + Environment.NewLine + Environment.NewLine +				
				"Location: " + fontFile.filePath;
			}
			
			return infoString;
		}
		
		/// <summary>
		/// Matches exact titles, which are fontErrorsInfo values or the fixed "Duplicates:" used by
		/// addFontViewContent. The last check matches any title containing "File Error (" followed
		/// by anything. No title can satisfy two checks, so at most one text is chosen. An unknown
		/// title yields "", which leaves the popup's info label empty.
		/// </summary>
		string getCautionText(string cautionTitle)
		{
			
			string cautionInfo = "";
			
			if (cautionTitle == "Duplicates:" || cautionTitle == "Duplicate Font") {
				cautionInfo = "Diagnosis: A duplicate font matches another font's name, type, and style. This condition can cause confusion in your font menus if both fonts are activated at the same time." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: The duplicate fonts should be Quaratined.";
			}


			if (cautionTitle == "Bad File Name") {
				cautionInfo = "Diagnosis: PostScript font files are required to use a special file name. If a PostScript font file has the wrong file name, then it won't work. Sometimes a file name gets changed when files are copied or moved between folders." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: FontDoctor will repair this.";
			}

			if (cautionTitle == "Incorrect File Flags") {
				cautionInfo = "Diagnosis: This Mac manages a set of indicators (called \"file flags\") for every file on your hard drive. The flags are used as a quick way to get information about a file. Sometimes the flags get inadvertently changed to incorrect values." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: FontDoctor will repair this.";
			}

			
			if (cautionTitle == "Couldn't Find Bitmap Font") {
				cautionInfo = "Diagnosis: PostScript font files are always paired with a separate font file called a \"bitmap\" font file. These two font files work together as a single font. As such, they must always share the same folder, or the font will not work correctly." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: This Postscript font file should be quarantined since it's useless without it's sister bitmap font file.";
			}

			if (cautionTitle == "Couldn't Find PostScript File") {
				cautionInfo = "Diagnosis: Bitmap font files are always paired with a separate font file called a \"PostScript\" font file. These two font files work together as a single font. As such, they must always share the same folder, or the font will not work correctly." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: This bitmap font file should be quarantined since it's useless without it's sister Postscript font file.";
			}

			if (cautionTitle == "Couldn't Open Resource") {
				cautionInfo = "Diagnosis: Some older Mac font files use a special file storage called a \"resource fork\". Sometimes a resource fork cannot be opened and cannot be examined. This is usually a problem related to file permissions (file in use or file locked), or the file may be so damaged that it just cannot be opened." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: This font file should be quarantined since it cannot be opened for examination.";
			}

			if (cautionTitle == "Couldn't Activate Font") {
				cautionInfo = "Diagnosis: One practical method for testing a font file is to test for activation. If the font activates (e.g. appears in your font menus), then it should be usable. Some fonts may appear structurally sound, but are not still able to activate on your PC." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: This font file should be quarantined since it cannot be used on this PC.";
				}

			if (cautionTitle == "Missing PostScript Name") {
				cautionInfo = "Diagnosis: Every font file contains several different font name types. One type of font name is called the \"PostScript\" font name. This name is the most important name type as it is used to render and print fonts. As such, a font PostScript name must be valid or a font will not work properly." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: This font file should be quarantined since it contains a bad font PostScript name.";
				}

			if (cautionTitle == "Bad Table Data") {
				cautionInfo = "Diagnosis: A Font file is structured internally as a collection of data tables. These tables provide important details about the font (e.g. font size, name, family, etc.) Font tables can get damaged or corrupted as files are copied, installed, uninstalled, or as a result of a system crash. Usually the tables cannot be repaired because critical table data is lost or damaged beyond all hope." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: This font file should be quarantined since it contains a bad table data.";
			}
			
			if (cautionTitle.Contains("File Error (")) {
				cautionInfo = "Diagnosis: When diagnosing a font file, FontDoctor must be able to open the file for examination. Sometimes a file cannot be opened due to file errors." + Environment.NewLine + Environment.NewLine + 
					"Recommendation: This font file should be quarantined because it could not be opened for examination.";
			}
			
			
			return cautionInfo;
		}

		/// <summary>
		/// Fonts carrying a kFileAccess code are never touched. Listed duplicates are quarantined
		/// first. The font itself is moved only when at least one of its errors falls outside the
		/// repairable set. Returns true when a font or a duplicate could not be moved.
		/// </summary>
		bool quarantineFile(Dictionary<string, dynamic> fontDict)
		{
			string errorString = "";

			FDFontFile fontFile = fontDict["fontFile"];		
			FDStatus fontStatus = fontDict["fontStatus"];
			
			if (fontStatus.fontErrors.IndexOf((UInt32)DiagnosisType.kFileAccess) != -1) {
				return false;
			}
			
			bool gotError = false;


			// The reason text is built once from this font's info strings. It is reused for the
			// font's own move and for its sister PostScript file.
			string reasonInfo = getDiagnosisReasons(fontStatus.fontErrorsInfo);

            // Duplicates are quarantined whether or not the font itself is moved below.
            if (fontDict.ContainsKey("duplicatesArray")) {
			
				List<Dictionary<string, dynamic>> duplicateList = fontDict["duplicatesArray"];
								
				for (int dupIndex = 0; dupIndex < duplicateList.Count; dupIndex++) {
				
					FDFontFile dupFile = duplicateList[dupIndex]["fontFile"];
					FDStatus dupStatus = duplicateList[dupIndex]["fontStatus"];

					string dupReasonInfo = getDiagnosisReasons(dupStatus.fontErrorsInfo);
					
					// Bitmap and TrueType duplicates take this branch. A bitmap's sister
					// PostScript file follows it only after the bitmap itself moved. Each
					// successful move adds 1, so a bitmap moved with its sister adds 2 to
					// fd_total_quarantined.
					if (dupStatus.fontType == FontType.Bitmap || dupStatus.fontType == FontType.TrueType) {

						errorString = fileManager.moveToQuarantine(dupFile, dupStatus, dupReasonInfo);											

						if (errorString == "") {
							fileManager.fd_total_quarantined++;

							// move sister PostScript font to quarantine as well if it exists.
							// it didn't generate a Problem Fonts List entry, so it wouldn't be in a report
							if (dupStatus.fontType == FontType.Bitmap) {
								if (fileManager.moveSisterPostScriptFontToQuarantine(dupFile, dupStatus, dupReasonInfo)) {
									fileManager.fd_total_quarantined++;
								}
							}
						}

												
					}
					else {
						// Other font types are moved on their own with no sister lookup, adding 1
						// on success.
						errorString = fileManager.moveToQuarantine(dupFile, dupStatus, dupReasonInfo);
						
						if (errorString == "") {
							fileManager.fd_total_quarantined += 1;
						}
						
					}
					
					// return any fonts that could not be moved to quarantine
					if (errorString != "") {

						dupStatus.movedToQuarantineErrorInfo = errorString;
						gotError = true;

					}
					else {
						
						fileManager.updateFileMovedStatus(dupFile);

					}				
				}
			}
				

			// Counts the info strings that are repairable or handled through duplicates. For
			// example, ["Bad File Name", "Bad Table Data"] gives 1 of 2, so the font is moved.
			// ["Bad File Name"] alone gives 1 of 1, so the font stays and only its listed
			// duplicates move.
			int numberOfRepairableErrors = 0;
			
			foreach (string errorInfo in fontStatus.fontErrorsInfo) {
				
				if (errorInfo == "Incorrect File Flags" ||
					errorInfo == "Bad File Name" ||
					errorInfo == "Found Duplicate Fonts") {
				
					numberOfRepairableErrors++;
				}
			}
			
			if (numberOfRepairableErrors < fontStatus.fontErrorsInfo.Count) {
			
				// move this font to quarantine
				if (fontStatus.fontType == FontType.Bitmap || fontStatus.fontType == FontType.TrueType) {
					errorString = fileManager.moveToQuarantine(fontFile, fontStatus, reasonInfo);	
					
					if (errorString == "") {
						fileManager.fd_total_quarantined++;
						
						// move sister PostScript font to quarantine as well if it exists
						if (fontStatus.fontType == FontType.Bitmap) {
							if (fileManager.moveSisterPostScriptFontToQuarantine(fontFile, fontStatus, reasonInfo)) {
								fileManager.fd_total_quarantined++;
							}
						}
					}

				}
				else {
					errorString = fileManager.moveToQuarantine(fontFile, fontStatus, reasonInfo);
					
					if (errorString == "") {
						fileManager.fd_total_quarantined += 1;
					}
					
				}
				
				// return any fonts that could not be moved to quarantine
				if (errorString != "") {
									
					fontStatus.movedToQuarantineErrorInfo = errorString;
					gotError = true;
				}
				else {
					
					fileManager.updateFileMovedStatus(fontFile);
				}	
			}
			
			return gotError;
		}
		
		/// <summary>
		/// Walks the info strings and calls the fixer for each one it recognizes. The returned
		/// value is the result of the last fixer called, so a later call's result replaces an
		/// earlier one. null means the last fixer reported no error, or that no fixer ran.
		/// </summary>
		Exception repairFile(Dictionary<string, dynamic> fontDict)
		{
			FDStatus fontStatus = fontDict["fontStatus"];
			
			Exception fixError = null;
			
			for (int i = 0; i < fontStatus.fontErrorsInfo.Count; i++) {
				
				if (fontStatus.fontErrorsInfo[i] == "Incorrect File Flags") {
					fixError = fixIncorrectFileFlags(fontStatus);
				}
				
				if (fontStatus.fontErrorsInfo[i] == "Bad File Name") {
					fixError = fixBadFileName(fontStatus);
				}	
			}
			
			
			return fixError;
		}
		
		Exception fixIncorrectFileFlags(FDStatus fontStatus)
		{
			return null;
		}
		
		/// <summary>
		/// Renames the file in place: the target stays in the font's own folder and only the file
		/// name becomes the PostScript name.
		/// </summary>
		Exception fixBadFileName(FDStatus fontStatus)
		{
			Exception fixError = null;
			
			// The target joins the font's parent folder and the PostScript name with a backslash.
			// For example, C:\Fonts\abc with PSname "Name-Bold" gives C:\Fonts\Name-Bold.
			string renamedFilePath = Directory.GetParent(fontStatus.fontPath).FullName + "\\" + fontStatus.PSname;
			try {
				// The name must pass isPlainFileName before any move, so it can't carry path
				// separators or point to "." or "..". A rejected name is caught below like any
				// other move failure.
				if (!isPlainFileName(fontStatus.PSname)) {
					throw new ArgumentException("Invalid PostScript file name: " + fontStatus.PSname);
				}
				// File.Move throws when the source is missing or the target already exists. The
				// exception becomes fixError.
				File.Move(fontStatus.fontPath, renamedFilePath);
			} catch (Exception exc) {

				fixError = exc;
			}
			
			// fixedErrors and fixedErrorMessages are indexed like fontErrors. Each slot whose info
			// is "Bad File Name" is marked 1 on success, or given a "Couldn't Fix File: ..."
			// message on failure.
			for (int i = 0; i < fontStatus.fontErrors.Count; i++) {
				
				if (fontStatus.fontErrorsInfo[i] == "Bad File Name") {
					if (fixError == null) {
						fontStatus.fixedErrors[i] = 1;
					}
					else {
						fontStatus.fixedErrorMessages[i] = getErrormessage(fixError);
					}
				}
			}

			return fixError;
		}
		
		/// <summary>
		/// Returns false for null or empty names, names containing any character
		/// Path.GetInvalidFileNameChars lists (path separators among them), and the names "." and
		/// "..".
		/// </summary>
		private static bool isPlainFileName(string name)
		{
			return !string.IsNullOrEmpty(name) &&
				name.IndexOfAny(Path.GetInvalidFileNameChars()) == -1 &&
				name != "." && name != "..";
		}
		
		/// <summary>
		/// Prefixes the exception text. For example, a message "Access denied." becomes "Couldn't
		/// Fix File: Access denied.".
		/// </summary>
		string getErrormessage(Exception error)
		{
			
			string message = "Couldn't Fix File" + ": " + error.Message;
			
			return message;
		}
		
		/// <summary>
		/// The dialog offers OK and Cancel, but which button is pressed is not returned.
		/// </summary>
		void presentErrorDialog(string title, string message)
		{
			MessageBox.Show(message, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// In window cache mode, nothing is resolved here; the main form is asked on its own thread
		/// to show its cache dialog.
		/// </summary>
		void resolveIssuesButton_Click(object sender, EventArgs e)
		{

			if (Program.isWindowCacheMode) {
				parentForm.BeginInvoke(new Action(()=>	{

 					parentForm.presentWinCacheDialog();

				}));

				return;
			} 

			resolveIssues();
		}

		/// <summary>
		/// Disables the grid and both buttons, then runs the repair and quarantine passes on a
		/// thread-pool thread. On success it closes the form. If any move fails, it drops the fonts
		/// that did move from rowList and the grid, rebuilds checkedRowsList and re-enables the
		/// controls so the user can try again.
		/// </summary>
		void resolveIssues() 
		{
			ctsResolveIssues = new CancellationTokenSource();

			isDisabled = true;

			// The count is reset so it reflects only this run's moves.
			fileManager.fd_total_quarantined = 0;
			
			dataGridView1.Enabled = !isDisabled;
			resolveIssuesButton.Enabled = !isDisabled;
			ignoreIssuesButton.Enabled = !isDisabled;
			
			bool gotError = false;

			// A progress window appears only for more than 10 checked rows. Its maximum is two
			// steps per row because each row is visited once in each pass; for example, 12 rows
			// give a maximum of 24.
			if (checkedRowsList.Count > 10) {
				progressWindow = new ProgressWindow();
				progressWindow.progressLabel.Text = "Resolving font issues...";
				progressWindow.progressBar.Minimum = 0;
				progressWindow.progressBar.Maximum = checkedRowsList.Count * 2;
				progressWindow.Show(this);
			}

			// The worker shares gotError, checkedRowsList, rowList and problemFontsList with the
			// UI thread. The grid stays disabled during the run, so these collections aren't
			// changed from the UI while the worker reads them.
			ThreadPool.QueueUserWorkItem(s => {
				
			
				gotError = false;
				bool quarantinedAny = false;
				
				
				// first we repair, then we quarantine
				for (int d = 0; d < 2; d++) {

					for (int rowIndex = 0; rowIndex < checkedRowsList.Count; rowIndex++)
					{
						if (progressWindow != null) {
							// Progress updates are queued on the progress window's thread and not
							// set from the worker.
							progressWindow.BeginInvoke(new Action(()=>	{

					 			progressWindow.progressBar.Increment(1);

							}));
						}

						// checkedRowsList holds rowList indices, so the lookup doesn't depend on
						// how the grid is sorted.
						Dictionary<string, dynamic> fontDict = rowList[checkedRowsList[rowIndex]];

						FDStatus fontStatus = fontDict["fontStatus"];
					
						bool quarantine;
						bool repair;
					
						// A kFileAccess row also maps to Quarantine here, but quarantineFile
						// returns without moving such a font.
						if (getActionTitleForErrors(fontStatus) == "Quarantine") {
							quarantine = true;
							repair = false;
						}
						else {
							quarantine = false;
							repair = true;
						}
					
						if (quarantine && d == 1) {
						
							// A true result means at least one move for this font or its
							// duplicates failed.
							if (quarantineFile(fontDict)) {
								gotError = true;
							} else {

								quarantinedAny = true;
							
								// Dictionary.Equals is reference equality. rowList holds the same
								// dictionary objects as problemFontsList, so this finds the source
								// entry and swaps in a copy.
								for (int k = 0; k < problemFontsList.Count; k++) {
								
									if (problemFontsList[k].Equals(fontDict)) {
										problemFontsList[k] = new Dictionary<string, object>(fontDict);
									}
								}
							}

							// The quarantine is committed after each quarantined row, whether or
							// not its moves succeeded.
							fileManager.commitQuarantine();
						}
						else if (repair && d == 0) {
						
							repairFile(fontDict);
						}
					
					}
				
				}
			
			
				// clear checked items list
				checkedRowsList.Clear();
			
				if (!gotError) {
								
					showCloseWarning = false;

					// The progress window is closed and the field cleared on that window's thread.
					if (progressWindow != null) {
						progressWindow.BeginInvoke(new Action(()=>	{

 							progressWindow.progressBar.Value = checkedRowsList.Count * 2;
 							progressWindow.Close();
 							progressWindow = null;

						}));
					}

					// The controls are re-enabled before the close is queued, so they stay usable
					// if a close prompt were to cancel it.
					this.BeginInvoke(new Action(()=>	{
						dataGridView1.Enabled = true;
						resolveIssuesButton.Enabled = true; 
						ignoreIssuesButton.Enabled = true; 
					}));
				
					// The main form's quarantine rows are rebuilt only when some quarantine call
					// reported success.
					if (quarantinedAny) {
						// rebuild MainForm quarantine rows
						parentForm.BeginInvoke(new Action(()=>	{
	 						parentForm.updateQuarantineRowList();
						}));
					}
							
							
					// showCloseWarning was cleared above, so this close runs endDiagnosis without
					// a prompt.
					this.BeginInvoke(new Action(()=>	{
	 					Close();
					}));
						
					return;
				}
				else {

					// keep quarantined fonts removed from list in case the user wants to Try Again
					
					List<int> rowsToRemove = new List<int>();
				
						// Finds the fonts whose status says they were moved and refreshes their
						// entries in problemFontsList. Their rowList indices are collected in
						// ascending order.
						for (int i = 0; i < rowList.Count; i++) {
							
							Dictionary<string, dynamic> fontDict = rowList[i];
							FDStatus fontStatus = fontDict["fontStatus"];
							
							if (fontStatus.movedToQuarantine) {
							
								for (int k = 0; k < problemFontsList.Count; k++) {
									
									if (problemFontsList[k].Equals(fontDict)) {
										problemFontsList[k] = new Dictionary<string, object>(fontDict);
									}
								}
								
								rowsToRemove.Add(i);

							}
						}
						
						if (progressWindow != null) {
							progressWindow.BeginInvoke(new Action(()=>	{

 								progressWindow.progressBar.Value = checkedRowsList.Count * 2;
 								progressWindow.Close();
 								progressWindow = null;

							}));
						}

						if (rowsToRemove.Count > 0) {
							// From the highest index down, so each removal leaves the lower ones in place.
							rowsToRemove.Reverse();
							foreach (int row in rowsToRemove) {
								rowList.RemoveAt(row);
							}
						}
						
						// This flag is cleared on the worker, while the controls themselves are
						// re-enabled on the UI thread below.
						isDisabled = false;

						this.BeginInvoke(new Action(()=>	{
							// The grid drops the moved fonts as rowList did. Each row left takes its new
							// index in rowList and, when it shows checked, is resolved on the next try.
							foreach (DataGridViewRow gridRow in dataGridView1.Rows.Cast<DataGridViewRow>().ToList()) {
								// ToList takes a snapshot, so removing grid rows inside the loop
								// doesn't disturb the enumeration.
								Dictionary<string, dynamic> rowDict = (Dictionary<string, dynamic>)gridRow.Tag;
								// The Tag dictionary is a copy, but it shares its FDStatus object
								// with the rowList entry, so the comparison is by reference. -1
								// means the font was removed from rowList.
								rowDict["row"] = rowList.FindIndex(d => d["fontStatus"] == rowDict["fontStatus"]);
								if (rowDict["row"] == -1) {
									dataGridView1.Rows.Remove(gridRow);
								}
								else if ((bool)gridRow.Cells["RecommendationCheckboxColumn"].Value) {
									checkedRowsList.Add((int)rowDict["row"]);
								}
							}
							dataGridView1.Enabled = true;
							resolveIssuesButton.Enabled = true; 
							ignoreIssuesButton.Enabled = true; 
						}));
				
						if (quarantinedAny) {
							// rebuild MainForm quarantine rows
							parentForm.BeginInvoke(new Action(()=>	{
 								parentForm.updateQuarantineRowList();
							}));
						}
	
				}

				
			}, ctsResolveIssues.Token);
		}
		
		/// <summary>
		/// Closes every open popup, then starts an empty list for the ones opened next.
		/// </summary>
		void closeInfoWindows()
		{
			if (infoWindowList.Count > 0) {
				foreach(DiagnosisInfoWindow window in infoWindowList) {
					window.Close();
				}

				infoWindowList = new List<DiagnosisInfoWindow>();
			}
		}
		
		/// <summary>
		/// Closes one popup and removes it from the list, leaving the others open.
		/// </summary>
		public void closeInfoWindow(DiagnosisInfoWindow window)
		{
			window.Close();
			
			infoWindowList.Remove(window);
			
		}


		/// <summary>
		/// The header row (index -1) is ignored. Columns are handled by position: 0 opens the info
		/// popup, 2 opens one popup per error, and 3 toggles the checkbox.
		/// </summary>
		void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex != -1) {
				
				Dictionary<string, dynamic> cellDict = (Dictionary<string, dynamic>)dataGridView1.Rows[e.RowIndex].Tag;
				
				FDStatus fontStatus = cellDict["fontStatus"];
				
				if (e.ColumnIndex == 0) {
					// info button
					
					
					closeInfoWindows();
					
					// The info popup hides the duplicates controls. Its icon is shrunk to 23x23
					// and moved 7 pixels left and 4 up.
					DiagnosisInfoWindow infoWindow = new DiagnosisInfoWindow();
					
					infoWindow.duplicatesComboBox.Visible = false;
					infoWindow.duplicatesLabel.Visible = false;
					
					// scale image
					infoWindow.pictureBox1.Size = new Size(23, 23);
					infoWindow.pictureBox1.Location = new Point(infoWindow.pictureBox1.Location.X - 7, infoWindow.pictureBox1.Location.Y - 4);
					
					infoWindow.pictureBox1.Image = Resources.info_blue_small;
					infoWindow.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
					
					infoWindow.titleLabel.Text = fontStatus.fontName;
					
					infoWindow.infoLabel.Text = getInfoText(cellDict);
					
					infoWindow.parentForm = this;
					
					infoWindow.Show();
					
					// The location is set after Show, so the popup ends up at the cursor.
					infoWindow.Location = Cursor.Position;
					
					infoWindowList.Add(infoWindow);
				}
				
				else if (e.ColumnIndex == 2) {
					// links - error descriptions
					
					closeInfoWindows();
					

					// Opens one popup per error code, stacked downward by the heights of the
					// popups before it. With popups 150 pixels tall, the offsets are 0, 150 and
					// 300.
					int cascadeOffset = 0;

					for (int i = 0; i < fontStatus.fontErrors.Count; i++) {
						
						DiagnosisInfoWindow infoWindow2 = new DiagnosisInfoWindow();
						
						addFontViewContent(infoWindow2, cellDict, i);
						
						infoWindow2.Show();
						
						if (i > 0) {
							infoWindow2.Location = new Point(Cursor.Position.X, Cursor.Position.Y + cascadeOffset);
						}
						else {
							infoWindow2.Location = Cursor.Position;
						}
						
						infoWindow2.parentForm = this;
					
						infoWindowList.Add(infoWindow2);
						
						cascadeOffset += infoWindow2.Size.Height; // multiple error info windows appear in a cascade so that they don't overlap
					}
				}
				
				else if (e.ColumnIndex == 3) {
					
					// The checkbox column is read-only, so the click is handled here by flipping
					// the cell's value in code.
					DataGridViewCheckBoxCell rowCheckbox = (DataGridViewCheckBoxCell) dataGridView1.Rows[e.RowIndex].Cells["RecommendationCheckboxColumn"];
					
					DataGridViewTextBoxCell rowRecommendation = (DataGridViewTextBoxCell) dataGridView1.Rows[e.RowIndex].Cells["RecommendationColumn"];
					
					bool isChecked = (bool)rowCheckbox.Value;
					
					// A row that can't be examined keeps its checkbox state; the click only
					// explains why.
					if ((string)rowRecommendation.Value == "Leave Undiagnosed") {
						
						MessageBox.Show(
							"This font file was not accessible and could not be examined. Try running FontDoctor with Administrator priviledges.", 
							"FIle Access Denied", 
							MessageBoxButtons.OK, 
							MessageBoxIcon.Information);
						
						
					} else {
						
						rowCheckbox.Value = !isChecked;
						
						isChecked = !isChecked;
						
						// checkedRowsList holds the row's index in rowList, from its Tag, since sorting
						// the grid changes e.RowIndex.
						if (isChecked) {
							
							if (checkedRowsList.IndexOf((int)cellDict["row"]) == -1)
							{
								checkedRowsList.Add((int)cellDict["row"]);
							}
						}
						else {
							
							if (checkedRowsList.IndexOf((int)cellDict["row"]) != -1)
							{
								checkedRowsList.Remove((int)cellDict["row"]);
							}
							
						}
						
						// Resolve Issues stays enabled only while at least one row is checked.
						resolveIssuesButton.Enabled = checkedRowsList.Count > 0;

					}
				}
			}
		}
		
		/// <summary>
		/// fontErrors and fontErrorsInfo are parallel lists, and index selects the same error in
		/// both. A duplicate error with a duplicatesArray lists each duplicate's path in the combo
		/// box and shows the shared duplicate text. Any other error uses its info string as the
		/// title and as the key for getCautionText.
		/// </summary>
		void addFontViewContent(DiagnosisInfoWindow infoWindow, Dictionary<string, dynamic> cellDict, int index)
		{
			FDStatus fontStatus = cellDict["fontStatus"];
			
			string infoString = "";
			
			DiagnosisType errorType = (DiagnosisType)fontStatus.fontErrors[index];
			
			infoString = fontStatus.fontErrorsInfo[index];
			
			if (errorType == DiagnosisType.kDuplicateFonts && cellDict.ContainsKey("duplicatesArray")) {
				
				List<Dictionary<string, dynamic>> duplicateList = cellDict["duplicatesArray"];
												
				foreach (Dictionary<string, dynamic> fontDict in duplicateList) {
				
					FDFontFile fontFile = fontDict["fontFile"];
								
					infoWindow.duplicatesComboBox.Items.Add(fontFile.filePath);
				}
				
				infoWindow.updateDropDownWidth();
				
				infoWindow.duplicatesComboBox.Visible = true;
				infoWindow.duplicatesLabel.Visible = true;
				infoWindow.titleLabel.Visible = false;
				
				
				infoWindow.infoLabel.Text = getCautionText("Duplicates:") + Environment.NewLine;
			}
			else {

				infoWindow.duplicatesComboBox.Visible = false;
				infoWindow.duplicatesLabel.Visible = false;
				infoWindow.titleLabel.Visible = true;
				
				
				infoWindow.titleLabel.Text = infoString;
				infoWindow.infoLabel.Text = getCautionText(infoString);
			}
		}
		
		/// <summary>
		/// Double-clicking a data row opens the folder that contains the font, using the shell
		/// through Process.Start.
		/// </summary>
		void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			if (e.RowIndex != -1) {
				
				Dictionary<string, dynamic> cellDict = (Dictionary<string, dynamic>)dataGridView1.Rows[e.RowIndex].Tag;
				
				FDStatus fontStatus = cellDict["fontStatus"];
	
				System.Diagnostics.Process.Start(Directory.GetParent(fontStatus.fontPath).FullName);
			}
		}
		
		/// <summary>
		/// Clicking, moving or pressing the mouse on the form closes any open popups.
		/// </summary>
		void DiagnosisActionWindow_Click(object sender, EventArgs e)
		{
			closeInfoWindows();
		}
		
		void DiagnosisActionWindow_Move(object sender, EventArgs e)
		{
			closeInfoWindows();
		}
		
		void DiagnosisActionWindow_MouseDown(object sender, MouseEventArgs e)
		{
			closeInfoWindows();
		}
		
		void checkAllMenuItem_Click(object sender, EventArgs e)
		{
			// Every row gets checked, so counting them gives each index in rowList, in whatever order
			// the grid is sorted.
			int rowIndex = 0; 
			
			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				DataGridViewCheckBoxCell rowCheckbox = (DataGridViewCheckBoxCell) row.Cells["RecommendationCheckboxColumn"];
				
				rowCheckbox.Value = true;
				
				if (checkedRowsList.IndexOf(rowIndex) == -1)
				{
					checkedRowsList.Add(rowIndex);
				}
				
				rowIndex++;
			}
			
			resolveIssuesButton.Enabled = checkedRowsList.Count > 0;


		}
		
		/// <summary>
		/// Unchecks every box and empties checkedRowsList, so Resolve Issues is disabled
		/// afterwards.
		/// </summary>
		void uncheckAllMenuItem_Click(object sender, EventArgs e)
		{
			foreach (DataGridViewRow row in dataGridView1.Rows)
			{
				DataGridViewCheckBoxCell rowCheckbox = (DataGridViewCheckBoxCell) row.Cells["RecommendationCheckboxColumn"];
				
				rowCheckbox.Value = false;
				checkedRowsList.Clear();
			}
			
			resolveIssuesButton.Enabled = checkedRowsList.Count > 0;
		}

        /// <summary>
        /// The About box belongs to the main form and is shown on its thread.
        /// </summary>
        void abountFontDoctorMenuItem_Click(object sender, EventArgs e)
        {
            parentForm.BeginInvoke(new Action(() =>
            {
                parentForm.showAboutBoxForm();
            }));
        }

		/// <summary>
		/// Disposes the designer components container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls. The grid's column order fixes the indices 0 to 4 that
		/// CellContentClick tests. Because the grid is read-only, checkbox toggling is done in
		/// code.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DiagnosisActionWindow));
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			this.resolveIssuesButton = new Button();
			this.ignoreIssuesButton = new Button();
			this.imageList1 = new ImageList(this.components);
			this.dataGridView1 = new DataGridView();
			this.iconImageColumn = new DataGridViewImageColumn();
			this.FontColumn = new DataGridViewTextBoxColumn();
			this.DiagnosisColumn = new DataGridViewLinkColumn();
			this.RecommendationCheckboxColumn = new DataGridViewCheckBoxColumn();
			this.RecommendationColumn = new DataGridViewTextBoxColumn();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.abountFontDoctorMenuItem = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.checkAllMenuItem = new ToolStripMenuItem();
			this.uncheckAllMenuItem = new ToolStripMenuItem();
			this.dataGridViewImageColumn1 = new DataGridViewImageColumn();
			this.iconImageView = new PictureBox();
			((ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			((ISupportInitialize)(this.iconImageView)).BeginInit();
			this.SuspendLayout();
			// 
			// resolveIssuesButton
			// 
			this.resolveIssuesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.resolveIssuesButton.Location = new Point(507, 310);
			this.resolveIssuesButton.Name = "resolveIssuesButton";
			this.resolveIssuesButton.Size = new Size(125, 23);
			this.resolveIssuesButton.TabIndex = 3;
			this.resolveIssuesButton.Text = "Resolve Issues";
			this.resolveIssuesButton.UseVisualStyleBackColor = true;
			this.resolveIssuesButton.Click += new EventHandler(this.resolveIssuesButton_Click);
			// 
			// ignoreIssuesButton
			// 
			this.ignoreIssuesButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.ignoreIssuesButton.Location = new Point(423, 310);
			this.ignoreIssuesButton.Name = "ignoreIssuesButton";
			this.ignoreIssuesButton.Size = new Size(75, 23);
			this.ignoreIssuesButton.TabIndex = 4;
			this.ignoreIssuesButton.Text = "Ignore";
			this.ignoreIssuesButton.UseVisualStyleBackColor = true;
			this.ignoreIssuesButton.Click += new EventHandler(this.ignoreIssuesButton_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = (ImageListStreamer)resources.GetObject("imageList1.ImageStream");
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "info-blue_small.png");
			// 
			// dataGridView1
			// 
			this.dataGridView1.AllowUserToAddRows = false;
			this.dataGridView1.AllowUserToDeleteRows = false;
			this.dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
			this.dataGridView1.BackgroundColor = Color.White;
			this.dataGridView1.BorderStyle = BorderStyle.None;
			this.dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
			this.dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
				this.iconImageColumn,
				this.FontColumn,
				this.DiagnosisColumn,
				this.RecommendationCheckboxColumn,
				this.RecommendationColumn});
			this.dataGridView1.ContextMenuStrip = this.contextMenuStrip1;
			this.dataGridView1.GridColor = SystemColors.ControlLight;
			this.dataGridView1.Location = new Point(101, 12);
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.ReadOnly = true;
			this.dataGridView1.RowHeadersVisible = false;
			this.dataGridView1.RowTemplate.Resizable = DataGridViewTriState.False;
			this.dataGridView1.ScrollBars = ScrollBars.Vertical;
			this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dataGridView1.ShowEditingIcon = false;
			this.dataGridView1.Size = new Size(529, 286);
			this.dataGridView1.TabIndex = 6;
			this.dataGridView1.CellContentClick += new DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
			this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
			// 
			// iconImageColumn
			// 
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.NullValue = resources.GetObject("dataGridViewCellStyle1.NullValue");
			dataGridViewCellStyle1.Padding = new Padding(3);
			this.iconImageColumn.DefaultCellStyle = dataGridViewCellStyle1;
			this.iconImageColumn.FillWeight = 1.106546F;
			this.iconImageColumn.HeaderText = "";
			this.iconImageColumn.Image = (Image)resources.GetObject("iconImageColumn.Image");
			this.iconImageColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
			this.iconImageColumn.MinimumWidth = 26;
			this.iconImageColumn.Name = "iconImageColumn";
			this.iconImageColumn.ReadOnly = true;
			this.iconImageColumn.Resizable = DataGridViewTriState.False;
			// 
			// FontColumn
			// 
			dataGridViewCellStyle2.Padding = new Padding(5, 0, 0, 0);
			this.FontColumn.DefaultCellStyle = dataGridViewCellStyle2;
			this.FontColumn.FillWeight = 50F;
			this.FontColumn.HeaderText = "Font";
			this.FontColumn.Name = "FontColumn";
			this.FontColumn.ReadOnly = true;
			// 
			// DiagnosisColumn
			// 
			dataGridViewCellStyle3.Padding = new Padding(5, 0, 0, 0);
			this.DiagnosisColumn.DefaultCellStyle = dataGridViewCellStyle3;
			this.DiagnosisColumn.HeaderText = "Diagnosis";
			this.DiagnosisColumn.Name = "DiagnosisColumn";
			this.DiagnosisColumn.ReadOnly = true;
			this.DiagnosisColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			// 
			// RecommendationCheckboxColumn
			// 
			this.RecommendationCheckboxColumn.FalseValue = "0";
			this.RecommendationCheckboxColumn.FillWeight = 1.106546F;
			this.RecommendationCheckboxColumn.HeaderText = "";
			this.RecommendationCheckboxColumn.MinimumWidth = 22;
			this.RecommendationCheckboxColumn.Name = "RecommendationCheckboxColumn";
			this.RecommendationCheckboxColumn.ReadOnly = true;
			this.RecommendationCheckboxColumn.Resizable = DataGridViewTriState.False;
			this.RecommendationCheckboxColumn.TrueValue = "1";
			// 
			// RecommendationColumn
			// 
			dataGridViewCellStyle4.Padding = new Padding(5, 0, 0, 0);
			this.RecommendationColumn.DefaultCellStyle = dataGridViewCellStyle4;
			this.RecommendationColumn.FillWeight = 50F;
			this.RecommendationColumn.HeaderText = "Recommendation";
			this.RecommendationColumn.Name = "RecommendationColumn";
			this.RecommendationColumn.ReadOnly = true;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
				this.abountFontDoctorMenuItem,
				this.toolStripSeparator1,
				this.checkAllMenuItem,
				this.uncheckAllMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.ShowImageMargin = false;
			this.contextMenuStrip1.Size = new Size(155, 76);
			// 
			// abountFontDoctorMenuItem
			// 
			this.abountFontDoctorMenuItem.Name = "abountFontDoctorMenuItem";
			this.abountFontDoctorMenuItem.Size = new Size(154, 22);
			this.abountFontDoctorMenuItem.Text = "About FontDoctor...";
			this.abountFontDoctorMenuItem.Click += new EventHandler(this.abountFontDoctorMenuItem_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new Size(151, 6);
			// 
			// checkAllMenuItem
			// 
			this.checkAllMenuItem.Name = "checkAllMenuItem";
			this.checkAllMenuItem.Size = new Size(154, 22);
			this.checkAllMenuItem.Text = "Check All";
			this.checkAllMenuItem.Click += new EventHandler(this.checkAllMenuItem_Click);
			// 
			// uncheckAllMenuItem
			// 
			this.uncheckAllMenuItem.Name = "uncheckAllMenuItem";
			this.uncheckAllMenuItem.Size = new Size(154, 22);
			this.uncheckAllMenuItem.Text = "Uncheck All";
			this.uncheckAllMenuItem.Click += new EventHandler(this.uncheckAllMenuItem_Click);
			// 
			// dataGridViewImageColumn1
			// 
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle5.NullValue = resources.GetObject("dataGridViewCellStyle5.NullValue");
			dataGridViewCellStyle5.Padding = new Padding(3);
			this.dataGridViewImageColumn1.DefaultCellStyle = dataGridViewCellStyle5;
			this.dataGridViewImageColumn1.FillWeight = 66.489F;
			this.dataGridViewImageColumn1.HeaderText = "";
			this.dataGridViewImageColumn1.Image = Resources.info_blue;
			this.dataGridViewImageColumn1.ImageLayout = DataGridViewImageCellLayout.Zoom;
			this.dataGridViewImageColumn1.MinimumWidth = 22;
			this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
			this.dataGridViewImageColumn1.Resizable = DataGridViewTriState.False;
			this.dataGridViewImageColumn1.Width = 62;
			// 
			// iconImageView
			// 
			this.iconImageView.Image = Resources.autoscan_caution;
			this.iconImageView.Location = new Point(12, 12);
			this.iconImageView.Name = "iconImageView";
			this.iconImageView.Size = new Size(74, 68);
			this.iconImageView.SizeMode = PictureBoxSizeMode.Zoom;
			this.iconImageView.TabIndex = 2;
			this.iconImageView.TabStop = false;
			// 
			// DiagnosisActionWindow
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(644, 345);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.ignoreIssuesButton);
			this.Controls.Add(this.resolveIssuesButton);
			this.Controls.Add(this.iconImageView);
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MinimizeBox = false;
			this.Name = "DiagnosisActionWindow";
			this.ShowIcon = false;
			this.SizeGripStyle = SizeGripStyle.Show;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "FontDoctor Diagnosis";
			this.FormClosing += new FormClosingEventHandler(this.DiagnosisActionWindow_FormClosing);
			this.Load += new EventHandler(this.DiagnosisActionWindow_Load);
			this.Click += new EventHandler(this.DiagnosisActionWindow_Click);
			this.MouseDown += new MouseEventHandler(this.DiagnosisActionWindow_MouseDown);
			this.Move += new EventHandler(this.DiagnosisActionWindow_Move);
			((ISupportInitialize)(this.dataGridView1)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			((ISupportInitialize)(this.iconImageView)).EndInit();
			this.ResumeLayout(false);
		}
    }
}
