/*
 * Runs a step-by-step wizard that picks an iOS backup folder, scans its files into a checkable
 * tree, and writes the chosen files or converted databases into an output folder. The integer
 * currentStep selects the panel that ShowCurrentStep shows, and btnNext_Click and btnBack_Click
 * move it. At step 1, Next starts scanWorker. On a background thread it fills fileIndex, keyed by
 * package.gu, and builds a detached tree that is handed to the UI thread; its completion advances
 * to step 2. At step 5, BuildExportList fills exportList, then ExportPackages runs the checked
 * conversions and starts extractWorker, which copies each listed file and records successes in
 * exportedList for ShowSummary. updateWorker, started by the constructor, fetches a version string
 * shown in lblVersion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Mono.Data.Sqlite;

public sealed partial class MainForm : Form
{
    /// <summary>
    /// Wizard page index: 0 licence, 1 backup choice, 2 options, 3 tree selection, 4 output folder,
    /// 5 extraction, 6 closes the form. Next from page 2 with optFilters checked jumps to 4, and
    /// Back from 4 returns to 2, so page 3 is skipped both ways.
    /// </summary>
    protected int currentStep = 0;
    /// <summary>
    /// Zero-length array assigned to package.gv for each package read during the scan, one shared
    /// instance for all of them.
    /// </summary>
    protected readonly byte[] emptyBytes = new byte[0];
    protected readonly PackageFile currentPackage = default(PackageFile);
    /// <summary>
    /// Source of the text that updateWorker_DoWork compares with Application.ProductVersion.
    /// </summary>
    protected readonly Uri updateUri = new Uri("http://zenlator.github.com/iPhone-Backup-Extractor-2.2/version.txt");
    /// <summary>
    /// Maps package.gu to the source file path, one path per name. It is cleared by StartTreeScan
    /// and filled by scanWorker_DoWork. UpdateSelectionState looks up fixed names in it to enable
    /// checkboxes, and ExportPackages reads source paths from it by those same names.
    /// </summary>
    protected Dictionary<string, string> fileIndex = new Dictionary<string, string>();
    /// <summary>
    /// Source file paths that extractWorker_DoWork copies; rebuilt from scratch by BuildExportList
    /// on each visit to page 5.
    /// </summary>
    protected List<string> exportList = new List<string>();
    /// <summary>
    /// Paths from exportList whose copy or write finished; its count is the first number in the
    /// ShowSummary report.
    /// </summary>
    protected List<string> exportedList = new List<string>();
    /// <summary>
    /// Files of the backup selected in the combo box, set by LoadFolderList. scanWorker_DoWork
    /// iterates them, and their count is the denominator of the scan progress.
    /// </summary>
    protected string[] selectedPaths;
    /// <summary>
    /// Suffix for lblVersion written by updateWorker_DoWork; it stays empty when the versions match
    /// or the download fails.
    /// </summary>
    protected string updateMessage = "";
    private IContainer components;
    private Button btnNext;
    private Button btnBack;
    private ProgressBar pbTree;
    private Button btnBrowseOutput;
    private FolderBrowserDialog backupFolderDialog;
    private Button btnCancel;
    private Label lblCounter;
    private CheckBox chkApproveLicence;
    private TextBox txtLicence;
    private Button btnPrivacy;
    private FolderBrowserDialog outputFolderDialog;
    private ProgressBar pbBackup;
    /// <summary>
    /// Background thread for the backup scan; it reports progress to pbBackup and advances the
    /// wizard when it completes.
    /// </summary>
    private BackgroundWorker scanWorker;
    /// <summary>
    /// Background thread for the file copies; it reports progress to pbTree and shows the summary
    /// when it completes.
    /// </summary>
    private BackgroundWorker extractWorker;
    private Label lblDivider;
    private Panel pnlLeftPanel;
    private PictureBox pbLeftTop;
    private PictureBox pbLeft;
    private Panel pnlLicence;
    private Label lblAppName;
    private Panel pnlScanBackup;
    private Panel pnlDone;
    private Label lblInfo2;
    private Panel pnlBackupDir;
    private Label lblPath2Backup;
    private Panel pnlExtract;
    private Label lblExtract;
    private Panel pnlSelect;
    private Panel pnlDevice;
    private Label lblChooseBackup;
    private Label lblExtractTo;
    private Label lblSelect;
    private Label lblLicence;
    private Label lblExtractionFinish;
    private Label lblFullBackup;
    /// <summary>
    /// Destination folder text, read by PrepareOutputFolder, ExportPackages and
    /// extractWorker_DoWork; each edit re-validates it through outputPathBox_TextChanged.
    /// </summary>
    public TextBox outputPathBox;
    private Label lblVersion;
    private BackgroundWorker updateWorker;
    private TreeView tvApplicationsFiles;
    /// <summary>
    /// Drives the fake progress on pbTree before ExportPackages when AppSettings.hd is false; see
    /// progressTimer_Tick.
    /// </summary>
    private Timer progressTimer;
    private ComboBox cboDevice;
    private LinkLabel lnkLabelHome;
    private TextBox txtReport;
    private Label lblBackupIdCaption;
    private Label lblPathCaption;
    private Label lblIosVersionCaption;
    private Label lblModelCaption;
    private Label lblDataFilesCaption;
    private Label lblBackupID;
    private Label lblPath;
    private Label lblNumberOfFiles;
    private Label lblIOSVersion;
    private Label lblHardwareModel;
    private LinkLabel lblFoundBackup;
    private Panel pnlOptions;
    private Label lblOptions;
    private CheckBox chkPhotoLibrary;
    private CheckBox chkiPhoneSMS2;
    private CheckBox chkiPhoneSMS1;
    private CheckBox chkContacts;
    private RadioButton optFilters;
    private RadioButton optAll;
    private CheckBox chkiPhoneiTunesPrefs;
    private CheckBox chkiPodiTunesPrefs;
    private Label lblStatus;
    private Label lblStatusCaption;
    private Label lblIsEncrypted;
    private Label lblEncryptedCaption;
    private Label lblActivationInstructions;

    /// <summary>
    /// Builds the controls, then starts the update check at once so it runs while the licence page
    /// is on screen.
    /// </summary>
    public MainForm()
    {
        this.InitializeComponent();
        this.lblVersion.Text = "Version " + Application.ProductVersion + " - by Lanririx";
        // Marks the first 0x19 (25) characters as the link, which is the full length of the label
        // text "iPhoneBackupExtractor.com"; the link data is the string that
        // lnkLabelHome_LinkClicked passes to Process.Start.
        this.lnkLabelHome.Links.Add(0, 0x19, "http://www.iphonebackupextractor.com/licence/");
        // When this worker completes, it replaces the label text set just above with the version
        // plus updateMessage.
        this.updateWorker.RunWorkerAsync();
        if (AppSettings.hd)
        {
            // Inserts at character index 0x15 (21), so the licence text loaded from resources must
            // be at least 21 characters long or Insert throws ArgumentOutOfRangeException. The "
            // for ... users" part is added only when TextConvert.la(AppSettings.hf) has a non-zero
            // length.
            this.txtLicence.Text = this.txtLicence.Text.Insert(0x15, "Bundling version " + AppSettings.he + ((TextConvert.la(AppSettings.hf).Length <= 0) ? string.Empty : (" for " + AppSettings.hf + " users")) + " - ");
            this.btnPrivacy.Text = "&Help";
            this.btnPrivacy.Enabled = false;
        }
    }

    /// <summary>
    /// All three buttons are disabled first, and each page's helper re-enables only those that
    /// apply, so a page without a helper call leaves them off. Panels share one location and size,
    /// so the page shown is decided only by which panels are set visible. A currentStep outside 0
    /// to 6 changes nothing but the buttons.
    /// </summary>
    protected void ShowCurrentStep(bool forward)
    {
        this.btnBack.Enabled = false;
        this.btnNext.Enabled = false;
        this.btnCancel.Enabled = false;
        if (this.currentStep == 0)
        {
            // On the licence page Back stays disabled, because UpdateAcceptState only sets Next
            // and Cancel.
            this.UpdateAcceptState();
            this.pnlLicence.Visible = true;
            this.pnlDevice.Visible = false;
        }
        else if (this.currentStep == 1)
        {
            // Fills the combo box on the first visit only; later visits just refresh the labels
            // and buttons for the current selection.
            this.LoadFolderList();
            this.pnlDevice.Visible = true;
            this.pnlOptions.Visible = false;
            this.pnlScanBackup.Visible = false;
            this.pnlLicence.Visible = false;
            this.pnlSelect.Visible = false;
        }
        else if (this.currentStep == 2)
        {
            // Resets the choice to optAll on every visit to page 2. If that changes the radio
            // state, optAll_CheckedChanged already runs UpdateSelectionState, and the call below
            // runs it again either way.
            this.optAll.Checked = true;
            this.pnlOptions.Visible = true;
            this.pnlBackupDir.Visible = false;
            this.pnlScanBackup.Visible = false;
            this.pnlSelect.Visible = false;
            // The scan bar is cleared so a rescan after Back starts from zero.
            this.pbBackup.Value = 0;
            this.UpdateSelectionState();
        }
        else if (this.currentStep == 3)
        {
            // Page 3 shows the tree that scanWorker filled; the summary sets Next from the checked
            // count.
            this.UpdateTreeSummary();
            this.pnlSelect.Visible = true;
            this.pnlOptions.Visible = false;
            this.pnlBackupDir.Visible = false;
        }
        else if (this.currentStep == 4)
        {
            if (this.optAll.Checked)
            {
                this.lblExtractTo.Text = "Choose a folder where to save your clear decrypted backup";
            }
            else
            {
                this.lblExtractTo.Text = "Choose a folder where to save the extracted files";
            }
            // Fills a default folder and enables Next only for an existing directory; it also
            // relabels Next as "Start extraction".
            this.PrepareOutputFolder();
            this.pnlBackupDir.Visible = true;
            this.pnlSelect.Visible = false;
            this.pnlOptions.Visible = false;
            this.pnlExtract.Visible = false;
            this.pnlDone.Visible = false;
        }
        else if (this.currentStep == 5)
        {
            if (this.optAll.Checked)
            {
                this.lblExtractionFinish.Text = "Creating a clear decrypted backup";
            }
            else
            {
                this.lblExtractionFinish.Text = "Extracting decrypted files from your backup";
            }
            this.pnlExtract.Visible = true;
            this.pnlDone.Visible = false;
            this.pnlBackupDir.Visible = false;
            // Starts the extraction, directly or through progressTimer, depending on
            // AppSettings.hd.
            this.BuildExportList();
        }
        else if (this.currentStep == 6)
        {
            // Page 6 is reached by pressing Next (labelled "OK") on the summary.
            this.Close();
        }
    }

    /// <summary>
    /// Next follows the licence checkbox exactly; unchecking it disables Next again.
    /// </summary>
    protected void UpdateAcceptState()
    {
        this.btnNext.Enabled = this.chkApproveLicence.CheckState == CheckState.Checked;
        this.btnCancel.Enabled = true;
    }

    /// <summary>
    /// Copies the keys to an array so Array.IndexOf can test exact, case-sensitive names; "SMS.db"
    /// and "sms.db" are separate lookups that enable different checkboxes. A disabled checkbox is
    /// also unchecked, so a choice made in filter mode cannot survive a switch to optAll. Each
    /// Checked = false raises that box's CheckedChanged, which calls this method again; the nested
    /// call finds the box already unchecked and ends. Example: with optAll checked, every checkbox
    /// ends disabled and unchecked and Next is enabled.
    /// </summary>
    protected void UpdateSelectionState()
    {
        string[] keys = new string[this.fileIndex.Keys.Count];
        this.fileIndex.Keys.CopyTo(keys, 0);
        this.chkContacts.Enabled = !this.optAll.Checked && (Array.IndexOf<string>(keys, "Addressbook.sqlitedb") > -1);
        this.chkiPhoneSMS2.Enabled = !this.optAll.Checked && (Array.IndexOf<string>(keys, "SMS.db") > -1);
        // The photo option depends only on the mode, not on any key in fileIndex.
        this.chkPhotoLibrary.Enabled = !this.optAll.Checked;
        this.chkiPhoneSMS1.Enabled = !this.optAll.Checked && (Array.IndexOf<string>(keys, "sms.db") > -1);
        this.chkiPhoneiTunesPrefs.Enabled = !this.optAll.Checked && (Array.IndexOf<string>(keys, "iTunesPreferences.plist") > -1);
        this.chkiPodiTunesPrefs.Enabled = !this.optAll.Checked && (Array.IndexOf<string>(keys, "iTunesPrefs.plist") > -1);
        if (!this.chkContacts.Enabled)
        {
            this.chkContacts.Checked = false;
        }
        if (!this.chkiPhoneSMS2.Enabled)
        {
            this.chkiPhoneSMS2.Checked = false;
        }
        if (!this.chkPhotoLibrary.Enabled)
        {
            this.chkPhotoLibrary.Checked = false;
        }
        if (!this.chkiPhoneSMS1.Enabled)
        {
            this.chkiPhoneSMS1.Checked = false;
        }
        if (!this.chkiPhoneiTunesPrefs.Enabled)
        {
            this.chkiPhoneiTunesPrefs.Checked = false;
        }
        if (!this.chkiPodiTunesPrefs.Enabled)
        {
            this.chkiPodiTunesPrefs.Checked = false;
        }
        // Next needs optAll or at least one checked option box.
        this.btnNext.Enabled = (((((this.optAll.Checked || this.chkContacts.Checked) || this.chkiPhoneSMS2.Checked) || this.chkPhotoLibrary.Checked) || this.chkiPhoneSMS1.Checked) || this.chkiPhoneiTunesPrefs.Checked) || this.chkiPodiTunesPrefs.Checked;
        this.btnBack.Enabled = true;
        this.btnCancel.Enabled = true;
    }

    /// <summary>
    /// Fills the list only when it is empty. Each subfolder of AppSettings.hg becomes one
    /// FolderInfo entry, followed by a trailing "..." entry that cboDevice_SelectedIndexChanged
    /// treats as "browse". Example: three subfolders give four items and the label reads "Found"
    /// followed by TextConvert.la(3), because the "..." entry is subtracted.
    /// </summary>
    protected void LoadFolderList()
    {
        if (this.cboDevice.Items.Count == 0)
        {
            DirectoryInfo root = new DirectoryInfo(AppSettings.hg);
            Console.WriteLine("root: " + AppSettings.hg + "...");
            if (root.Exists)
            {
                foreach (DirectoryInfo folder in root.GetDirectories())
                {
                    this.cboDevice.Items.Add(new FolderInfo(folder.FullName));
                }
            }
            // The "..." entry must remain last; folders added later are inserted before it.
            this.cboDevice.Items.Add("...");
            this.lblFoundBackup.Text = "iPhone Backup Extractor did not automatically find every backup from your computer?" + Environment.NewLine + "Found " + TextConvert.la(this.cboDevice.Items.Count - 1) + " on this computer.";
            // The link covers "this computer.", the 14 characters that end the text, whatever
            // the count's digits and the line end.
            this.lblFoundBackup.LinkArea = new LinkArea(this.lblFoundBackup.Text.Length - 14, 14);
        }
        // Auto-selects the first backup when at least one exists. Setting SelectedIndex raises
        // SelectedIndexChanged, whose handler calls this method again; that nested call fills the
        // labels, and this call then fills them again.
        if ((this.cboDevice.SelectedIndex == -1) && (this.cboDevice.Items.Count > 1))
        {
            this.cboDevice.SelectedIndex = 0;
        }
        // No selection remains only when the list holds just "...", because any longer list was
        // auto-selected above.
        if (this.cboDevice.SelectedIndex == -1)
        {
            this.btnCancel.Enabled = true;
            this.btnBack.Enabled = true;
        }
        else
        {
            if (this.cboDevice.Items.Count == 1)
            {
                this.btnNext.Enabled = false;
            }
            else
            {
                // Every entry other than the trailing "..." is a FolderInfo.
                FolderInfo selectedItem = (FolderInfo) this.cboDevice.SelectedItem;
                // If the folder no longer exists, the labels keep their previous values and Next
                // stays as ShowCurrentStep left it, disabled.
                if (Directory.Exists(selectedItem.DirectoryPath))
                {
                    this.selectedPaths = selectedItem.Files.ToArray();
                    this.lblHardwareModel.Text = selectedItem.HardwareModel;
                    this.lblIOSVersion.Text = selectedItem.IOSVersion;
                    this.lblBackupID.Text = selectedItem.BackupID;
                    this.lblNumberOfFiles.Text = TextConvert.la(this.selectedPaths.Length);
                    // Shows the path with every occurrence of the AppSettings.hg text removed,
                    // which normally leaves the part below the backup root.
                    this.lblPath.Text = selectedItem.DirectoryPath.Replace(AppSettings.hg, string.Empty);
                    this.lblIsEncrypted.Text = selectedItem.IsEncrypted ? "Encrypted" : "Clear";
                    this.lblStatus.Text = selectedItem.IsFullBackup ? "Full backup" : "iPod / iPhone not found";
                    this.lblStatus.ForeColor = !selectedItem.IsFullBackup ? SystemColors.ControlText : Color.Red;
                    // Next requires at least one file in the backup and IsFullBackup false.
                    this.btnNext.Enabled = (this.selectedPaths.Length > 0) && !selectedItem.IsFullBackup;
                }
                this.btnCancel.Enabled = true;
                this.btnBack.Enabled = true;
            }
        }
    }

    /// <summary>
    /// Resets the index, the tree and the bar on the UI thread before the worker starts, because
    /// the worker adds to fileIndex and builds on these. A new 16×16 ImageList replaces the old
    /// one, so the per-key icon cache used by AddTreeEntry starts empty on each scan. "Default" is
    /// the image key of every folder node; it is only added when the shell returns a usable icon.
    /// </summary>
    protected void StartTreeScan()
    {
        this.fileIndex.Clear();
        this.tvApplicationsFiles.Nodes.Clear();
        this.pbBackup.Value = 0;
        ImageList imageList = new ImageList();
        imageList.ImageSize = new System.Drawing.Size(0x10, 0x10);
        this.tvApplicationsFiles.ImageList = imageList;
        Icon icon = ShellIcons.GetFolderIcon();
        if ((icon != null) && (icon.Width > 0))
        {
            this.tvApplicationsFiles.ImageList.Images.Add("Default", icon);
        }
        // RunWorkerAsync throws if the worker is busy; btnNext_Click disables Next before calling
        // here, which prevents a second start.
        this.scanWorker.RunWorkerAsync();
    }

    /// <summary>
    /// Counts the entries of the list CollectCheckedNodes returns for the whole tree. Example: 12
    /// of 340 indexed files gives "12 / 340 files selected" and enables Next; 0 disables it.
    /// </summary>
    protected void UpdateTreeSummary()
    {
        int count = CollectCheckedNodes(this.tvApplicationsFiles.Nodes).Count;
        this.lblCounter.Text = TextConvert.la(count) + " / " + this.fileIndex.Count + " files selected";
        this.btnCancel.Enabled = true;
        this.btnBack.Enabled = true;
        this.btnNext.Enabled = count > 0;
    }

    /// <summary>
    /// Runs when page 4 opens, on every text edit and after browsing. An empty box gets the desktop
    /// path; that assignment raises TextChanged, which re-enters this method with the filled text.
    /// Next is enabled only while the text names an existing directory.
    /// </summary>
    protected void PrepareOutputFolder()
    {
        this.btnCancel.Enabled = true;
        this.btnBack.Enabled = true;
        this.btnNext.Text = "Start extraction";
        if (this.outputPathBox.Text.Length == 0)
        {
            this.outputPathBox.Text = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }
        this.btnNext.Enabled = Directory.Exists(this.outputPathBox.Text);
    }

    /// <summary>
    /// A new list is passed on each call, so results from earlier calls never accumulate.
    /// </summary>
    protected static List<string> CollectCheckedNodes(TreeNodeCollection nodes)
    {
        return fi(nodes, new List<string>());
    }

    /// <summary>
    /// In optAll mode the export list is the paths from CollectCheckedNodes. In filter mode only
    /// chkPhotoLibrary adds files: each indexed name containing "Library" (case-sensitive) and
    /// "photo" (any case) adds its source path. The other option boxes add nothing here;
    /// ExportPackages handles them. Example: a name with "Library" and "Photos" matches, while one
    /// with only "library" does not.
    /// </summary>
    protected void BuildExportList()
    {
        this.exportList.Clear();
        this.exportedList.Clear();
        if (this.optAll.Checked)
        {
            foreach (string item in CollectCheckedNodes(this.tvApplicationsFiles.Nodes))
            {
                this.exportList.Add(item);
            }
        }
        else if (this.chkPhotoLibrary.Checked)
        {
            foreach (string name in this.fileIndex.Keys)
            {
                if ((name.IndexOf("Library") > -1) && (name.ToLower().IndexOf("photo") > -1))
                {
                    this.exportList.Add(this.fileIndex[name]);
                }
            }
        }
        this.pbTree.Value = 0;
        // When AppSettings.hd is false, a list of more than one entry is cut to its first entry
        // after a message, and progressTimer then fills pbTree before ExportPackages runs.
        // Example: 40 paths become 1. When AppSettings.hd is true, ExportPackages runs at once.
        if (!AppSettings.hd)
        {
            this.lblExtract.Text = "Retrieving your files";
            int num = 1;
            if (this.exportList.Count > num)
            {
                MessageBox.Show("Extracting iPhone Photos? min_iOS will slow down the other files extraction speed. Only " + num + " photo / " + num + " will be extracted to keep a fluid application usability.", "Photos", MessageBoxButtons.OK);
                // GetRange returns a new list, so exportList now refers to a different instance
                // holding only the first entry.
                this.exportList = this.exportList.GetRange(0, num);
            }
            this.pbTree.Value = 0;
            // The designer sets no Interval, so the WinForms default of 100 ms applies: 100 ticks
            // take at least about ten seconds.
            this.progressTimer.Enabled = true;
        }
        else
        {
            this.ExportPackages();
        }
    }

    /// <summary>
    /// Both paths are made absolute with GetFullPath, which also resolves ".." segments. A trailing
    /// separator is added to the base so that a sibling such as "C:\out2\x" does not pass as inside
    /// "C:\out". The prefix test ignores case. Example: base "C:\out" and "C:\out\..\x" resolve to
    /// "C:\out\" and "C:\x", so the result is false.
    /// </summary>
    private static bool IsInsideFolder(string baseFolder, string fullPath)
    {
        string root = Path.GetFullPath(baseFolder);
        if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            root += Path.DirectorySeparatorChar;
        }
        return Path.GetFullPath(fullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Turns a value into a SQL literal. Text that parses as a 64-bit integer (sign and surrounding
    /// whitespace allowed) is written as its invariant digits; anything else, including numbers too
    /// large for long, is single-quoted with embedded quotes doubled, and null becomes ''.
    /// Examples: " 42 " gives 42, "O'Neil" gives 'O''Neil'.
    /// </summary>
    private static string ToSqlValue(string value)
    {
        long number;
        if (long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
        {
            return number.ToString(CultureInfo.InvariantCulture);
        }
        return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
    }

    /// <summary>
    /// Runs on the UI thread. Each checked option writes its own output, in this fixed order. An
    /// exception caught below ends the try block, so options after the failing one are not run.
    /// Each option reads fileIndex by a fixed name, which UpdateSelectionState guarantees exists
    /// whenever that option's box can be checked.
    /// </summary>
    protected void ExportPackages()
    {
        this.lblExtract.Text = "Extracting " + TextConvert.la(this.exportList.Count) + " Files";
        try
        {
            if (this.chkContacts.Checked)
            {
                // The source database is first written out as a temporary working file, because
                // TableFile.au queries a file path.
                string path = Path.GetTempFileName();
                File.WriteAllBytes(path, PackageFile.hc(this.fileIndex["Addressbook.sqlitedb"]).mc());
                StringBuilder builder = new StringBuilder();
                builder.Append("address,account,flags,");
                builder.Append("service,read,sender,subject,");
                builder.Append("text,total_parts,group,cdma_group_id,datetime,datetime_utc,status\n");
                // One CSV record is built per row of this joined query, ordered by group and part
                // order. row[0], the first column of the row, is the value used to look up the
                // group's members and ordering rows.
                foreach (string[] row in TableFile.au(path, "SELECT part.*, sms.* FROM part, sms WHERE part.group_id = sms.group_id ORDER BY part.group_id, part.part_order").Values)
                {
                    string groupId = row[0];
                    string insertTime = null;
                    string insertId = null;
                    string originalOrder = null;
                    string messageOrder = null;
                    string memberGroupId = null;
                    string messageId = null;
                    string address = null;
                    string participantType = null;
                    string networkIdentifier = null;
                    string people = null;
                    string number = null;
                    // Each member row gives a value in member[0], a label in member[1] and a type
                    // in member[2]. The label is stripped of the "_$!<" and ">!$_" markers and
                    // lowercased, so "_$!<Insert_Time>!$_" becomes "insert_time". Rows with an
                    // unknown label fall back to the type test, and rows matching neither are
                    // ignored. When several rows share a label, the last one wins.
                    foreach (string[] member in TableFile.au(path, "SELECT address.*, group_member.* FROM address, group_member WHERE address.address = group_member.address AND group_member.group_id = " + ToSqlValue(groupId)).Values)
                    {
                        string label = member[1].Replace("_$!<", string.Empty).Replace(">!$_", string.Empty).ToLower();
                        if (label == "insert_time")
                        {
                            insertTime = member[0];
                        }
                        else if (label == "insert_id")
                        {
                            insertId = member[0];
                        }
                        else if (label == "original_order")
                        {
                            originalOrder = member[0];
                        }
                        else if (label == "message_order")
                        {
                            messageOrder = member[0];
                        }
                        else if (label == "group_id")
                        {
                            memberGroupId = member[0];
                        }
                        else if (label == "message_id")
                        {
                            messageId = member[0];
                        }
                        else if (label == "address")
                        {
                            address = member[0];
                        }
                        else if (label == "participant_type")
                        {
                            participantType = member[0];
                        }
                        else if (label == "network_identifier")
                        {
                            networkIdentifier = member[0];
                        }
                        else if (member[2] == "INTEGER")
                        {
                            number = member[0];
                        }
                        else if (member[2] == "TEXT_PEOPLE")
                        {
                            people = member[0];
                        }
                    }
                    string categoryFlags = null;
                    string lastAddressbookSync = null;
                    string flags = null;
                    string unreadCount = null;
                    string deleted = null;
                    string location = null;
                    // Rows come in sort_order, so for a repeated label the row with the highest
                    // sort_order wins.
                    foreach (string[] order in TableFile.au(path, "SELECT table_order_group.* FROM table_order_group WHERE group_id = " + ToSqlValue(groupId) + " ORDER BY sort_order").Values)
                    {
                        string label = order[1].ToLower();
                        if (label == "category_flags")
                        {
                            categoryFlags = order[0];
                        }
                        else if (label == "last_addressbook_sync")
                        {
                            lastAddressbookSync = order[0];
                        }
                        else if (label == "flags")
                        {
                            flags = order[0];
                        }
                        else if (label == "unread_count")
                        {
                            unreadCount = order[0];
                        }
                        else if (label == "deleted")
                        {
                            deleted = order[0];
                        }
                        else if (label == "location")
                        {
                            location = order[0];
                        }
                    }
                    // Copies every column of the row except index 0, which only served as the
                    // lookup key. Column 11 alone is passed through TableFile.au(value, true); an
                    // empty value there is written as an empty field.
                    for (int i = 0; i < row.Length; i++)
                    {
                        if (i != 0)
                        {
                            if (i == 11)
                            {
                                if (TextConvert.la(row[i]).Length == 0)
                                {
                                    TableFile.au(builder, string.Empty);
                                }
                                else
                                {
                                    TableFile.au(builder, TableFile.au(row[i], true).ToString());
                                }
                            }
                            else
                            {
                                TableFile.au(builder, row[i]);
                            }
                        }
                    }
                    // These appends define the trailing columns of each record; reordering them
                    // shifts the layout of every line written.
                    TableFile.au(builder, insertTime);
                    TableFile.au(builder, originalOrder);
                    TableFile.au(builder, insertId);
                    TableFile.au(builder, messageOrder);
                    TableFile.au(builder, memberGroupId);
                    TableFile.au(builder, participantType);
                    TableFile.au(builder, networkIdentifier);
                    TableFile.au(builder, messageId);
                    TableFile.au(builder, address);
                    TableFile.au(builder, number);
                    TableFile.au(builder, people);
                    TableFile.au(builder, categoryFlags);
                    TableFile.au(builder, flags);
                    TableFile.au(builder, lastAddressbookSync);
                    TableFile.au(builder, location);
                    TableFile.au(builder, unreadCount);
                    TableFile.au(builder, deleted);
                    // Each field appended by TableFile.au carries a trailing separator.
                    // That last character is swapped for a newline so every record ends on its own
                    // line.
                    if (builder.Length > 0)
                    {
                        builder.Remove(builder.Length - 1, 1).Append('\n');
                    }
                }
                // Writes SMS.csv directly in the output folder, replacing any existing file, and
                // then deletes the temporary copy.
                File.WriteAllText(this.outputPathBox.Text + Path.DirectorySeparatorChar + "SMS.csv", builder.ToString());
                File.Delete(path);
            }
            if (this.chkiPhoneSMS2.Checked)
            {
                // Maps a column index to a name-to-type table, and the whole map is passed to
                // TableFile.au for this export.
                Dictionary<int, Dictionary<string, string>> columns = new Dictionary<int, Dictionary<string, string>>();
                Dictionary<string, string> column3Types = new Dictionary<string, string>();
                column3Types.Add("flags", "INTEGER");
                column3Types.Add("address", "_MULTI_VALUE");
                columns.Add(3, column3Types);
                Dictionary<string, string> column1Types = new Dictionary<string, string>();
                column1Types.Add("name", "STRING");
                columns.Add(1, column1Types);
                // Reads the database at the path indexed under "SMS.db" and writes output under
                // the name "SMS".
                TableFile.au(this.outputPathBox.Text, this.fileIndex["SMS.db"], "SELECT message.*, handle.* FROM message, handle WHERE message.handle_id = handle.ROWID ORDER BY message.handle_id", "SMS", columns);
            }
            if (this.chkiPhoneSMS1.Checked)
            {
                Dictionary<int, Dictionary<string, string>> columns = new Dictionary<int, Dictionary<string, string>>();
                Dictionary<string, string> column3Types = new Dictionary<string, string>();
                column3Types.Add("recipients", "_MULTI_VALUE");
                column3Types.Add("flags", "INTEGER");
                columns.Add(3, column3Types);
                Dictionary<string, string> column1Types = new Dictionary<string, string>();
                column1Types.Add("name", "STRING");
                columns.Add(1, column1Types);
                // Same query and output name as the block above; only the source key and the
                // column 3 table differ.
                TableFile.au(this.outputPathBox.Text, this.fileIndex["sms.db"], "SELECT message.*, handle.* FROM message, handle WHERE message.handle_id = handle.ROWID ORDER BY message.handle_id", "SMS", columns);
            }
            if (this.chkiPhoneiTunesPrefs.Checked)
            {
                Dictionary<int, Dictionary<string, string>> columns = new Dictionary<int, Dictionary<string, string>>();
                Dictionary<string, string> column0Types = new Dictionary<string, string>();
                column0Types.Add("flags", "INTEGER");
                columns.Add(0, column0Types);
                TableFile.au(this.outputPathBox.Text, this.fileIndex["iTunesPreferences.plist"], "iTunes Preferences", "plist", columns);
            }
            if (this.chkiPodiTunesPrefs.Checked)
            {
                Dictionary<int, Dictionary<string, string>> columns = new Dictionary<int, Dictionary<string, string>>();
                Dictionary<string, string> column3And4Types = new Dictionary<string, string>();
                column3And4Types.Add("flags", "INTEGER");
                columns.Add(3, column3And4Types);
                // Columns 3 and 4 share one dictionary instance, so an edit to it applies to both.
                columns.Add(4, column3And4Types);
                TableFile.au(this.outputPathBox.Text, this.fileIndex["iTunesPrefs.plist"], "iTunes Preferences", "plist", columns);
            }
        }
        catch (FileNotFoundException)
        {
            MessageBox.Show("Cannot import iDevice SMS Database: Unsupported feature");
        }
        catch (BadImageFormatException)
        {
            MessageBox.Show("Cannot import iDevice SMS Database: SQLite authentication required");
        }
        catch (SqliteException exception)
        {
            MessageBox.Show("Cannot import iDevice SMS Database: " + exception.Message);
        }
        // The copy worker starts even when a conversion above failed with one of the caught
        // exceptions, so the plain file copies still run.
        this.extractWorker.RunWorkerAsync();
    }

    /// <summary>
    /// In optAll mode the report shows saved against requested counts, with "file"/"files" and
    /// "this folder"/"these folders" chosen by the requested count. Example: 3 saved of 5 gives "3
    /// / 5 files". Next becomes "OK", and pressing it raises currentStep to 6, which closes the
    /// form.
    /// </summary>
    protected void ShowSummary()
    {
        if (this.optAll.Checked)
        {
            this.txtReport.Text = TextConvert.la(this.exportedList.Count) + " / " + TextConvert.la(this.exportList.Count) + " file" + ((this.exportList.Count <= 1) ? string.Empty : "s") + " have been saved in the clear in the following directory:" + Environment.NewLine + Environment.NewLine + "The clear decrypted backup is usable again as if you plugged back your iDevice. The clear backup is " + ((this.exportList.Count <= 1) ? "this folder" : "these folders") + " : " + this.outputPathBox.Text;
        }
        else
        {
            this.txtReport.Text = "Decrypted files saved in : " + this.outputPathBox.Text;
        }
        this.btnCancel.Enabled = true;
        this.btnBack.Enabled = true;
        this.btnNext.Text = "OK";
        this.btnNext.Enabled = true;
    }

    /// <summary>
    /// Raised on the UI thread, so the bar can be set directly.
    /// </summary>
    private void scanWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        this.pbBackup.Value = e.ProgressPercentage;
    }

    /// <summary>
    /// Runs on the worker thread. The tree is built under a detached root TreeNode, so the live
    /// TreeView is touched only through Invoke. For each expected read error the user may skip the
    /// file (OK) or stop (Cancel). Stopping returns before AddNodesToTree, so the tree stays empty,
    /// yet RunWorkerCompleted still advances to page 2. The IOException clause must follow its
    /// FileNotFound and DirectoryNotFound subclasses. Any other error is shown with details and the
    /// file is skipped without asking.
    /// </summary>
    private void scanWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            int count = 0;
            TreeNode root = new TreeNode();
            bool warningShown = false;
            foreach (string file in this.selectedPaths)
            {
                PackageFile package;
                Console.WriteLine("file : " + file);
                try
                {
                    package = PackageFile.hc(file);
                }
                catch (CacheFileException)
                {
                    if (MessageBox.Show("Backup URL is empty. File: '" + file + "' is skipped.", "File skipped", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                catch (CacheException)
                {
                    if (MessageBox.Show("Could not initialize this backup file: '" + file + "' (skipped). Your Backup.plist file might be corrupted or inaccessible. Check that you have the rights to access it.\n\nDo you wish to continue anyway?", "File skipped", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                catch (FileNotFoundException)
                {
                    if (MessageBox.Show("Cannot initialise this backup file: '" + file + "' Backup.plist not found. It may be in use by another application or your folder permissions might not allow you to access it. File skipped.", "File skipped", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                catch (DirectoryNotFoundException)
                {
                    if (MessageBox.Show("Could not access iPhone file directory in : " + file + " - It may be in use by another application. File skipped.", "File skipped", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                catch (IOException exception)
                {
                    if (MessageBox.Show("Could not initialize this backup file: '" + file + "' (skipped). Additional information: " + exception.Message + "\n\nDo you wish to continue anyway?", "File skipped", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                catch (Exception exception)
                {
                    ShowErrorWithDetails(file, exception);
                    continue;
                }
                package.gv = this.emptyBytes;
                // The index holds one source path per logical name. On a duplicate, the entry with
                // the newer write time wins, in the index and as the tree node's key, and only the
                // first duplicate in a scan shows a dialog.
                if (this.fileIndex.ContainsKey(package.gu))
                {
                    if (File.GetLastWriteTime(file) > File.GetLastWriteTime(this.fileIndex[package.gu]))
                    {
                        if (!warningShown)
                        {
                            MessageBox.Show("File: '" + package.gu + "'\ncontained in: '" + this.fileIndex[package.gu] + "'\nwill not be used; A more recent File: '" + file + "'\nwill be used instead");
                            warningShown = true;
                        }
                        // Find searches the whole subtree by node key, which AddTreeEntry sets to
                        // the source file path; [0] relies on the older file's node having been
                        // added earlier in this scan.
                        root.Nodes.Find(this.fileIndex[package.gu], true)[0].Name = file;
                        this.fileIndex[package.gu] = file;
                    }
                    else if (!warningShown)
                    {
                        MessageBox.Show("File: '" + package.gu + "'\ncontained in: '" + this.fileIndex[package.gu] + "'\nwill be used; An older File: '" + file + "'\nwill not be used instead");
                        warningShown = true;
                    }
                }
                else
                {
                    this.fileIndex.Add(package.gu, file);
                    // The lowercased result of TextConvert.la on the name's characters serves as
                    // the image key that groups files sharing one icon.
                    this.AddTreeEntry(root, file, package.gu, TextConvert.la(package.gu.ToCharArray()).ToLower());
                    // Progress advances only for new names, so skipped files and duplicates leave
                    // the bar short. Example: 200 paths with 150 distinct names end at 75.
                    this.scanWorker.ReportProgress((100 * ++count) / this.selectedPaths.Length);
                }
            }
            // Invoke runs AddNodesToTree on the UI thread and blocks until it returns.
            this.Invoke(new NodeAdder(this.AddNodesToTree), new object[] { root });
        }
        catch (Exception exception)
        {
            // Catches failures outside the per-file handling, including those raised inside the
            // Invoke; the worker then completes normally.
            ShowError(exception);
        }
    }

    /// <summary>
    /// Called through Invoke from AddTreeEntry, so the ImageList is changed on the UI thread.
    /// </summary>
    protected void AddImage(string key, Image image)
    {
        this.tvApplicationsFiles.ImageList.Images.Add(key, image);
    }

    protected void AddIcon(string key, Icon icon)
    {
        this.tvApplicationsFiles.ImageList.Images.Add(key, icon);
    }

    /// <summary>
    /// The child nodes are copied into an array first, so the set handed to AddRange is fixed
    /// before they are attached. Sort then orders the whole tree by node text.
    /// </summary>
    protected void AddNodesToTree(TreeNode root)
    {
        TreeNode[] array = new TreeNode[root.Nodes.Count];
        root.Nodes.CopyTo(array, 0);
        this.tvApplicationsFiles.Nodes.AddRange(array);
        this.tvApplicationsFiles.Sort();
    }

    /// <summary>
    /// Called on the worker thread for each new name. An icon is fetched once per key: the shell
    /// icon for the name, or the embedded default icon, added through Invoke and cached in the
    /// ImageList. Every '/'-separated segment except the last becomes a folder node, keyed and
    /// labelled by its text and created on first use. The leaf is keyed by the source file path and
    /// labelled by the last segment. Example: "A/B/c.txt" gives folders A then B and a leaf
    /// "c.txt"; a name without '/' goes directly under root.
    /// </summary>
    protected void AddTreeEntry(TreeNode root, string file, string name, string key)
    {
        ImageAdder imageAdder = new ImageAdder(this.AddImage);
        IconAdder iconAdder = new IconAdder(this.AddIcon);
        // An empty key is replaced by ".kpf", so files without one still share a cached image.
        if (key.Length == 0)
        {
            key = ".kpf";
        }
        Image image = null;
        if (this.tvApplicationsFiles.ImageList.Images.ContainsKey(key))
        {
            image = this.tvApplicationsFiles.ImageList.Images[key];
        }
        else
        {
            Icon icon = ShellIcons.GetFileIcon(name);
            if (icon == null)
            {
                icon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("iPhoneBackupExtractor.Resources._default.ico"));
            }
            this.Invoke(iconAdder, new object[] { key, icon });
            image = icon.ToBitmap();
        }
        string[] segments = name.Split(new char[] { '/' });
        TreeNodeCollection nodes = root.Nodes;
        if (segments.Length > 1)
        {
            TreeNode node;
            if (!nodes.ContainsKey(segments[0]))
            {
                node = nodes.Add(segments[0], segments[0], "Default");
            }
            else
            {
                node = nodes[segments[0]];
            }
            for (int i = 1; i < (segments.Length - 1); i++)
            {
                // Reduces to "no child with this key yet", in which case a folder node is created.
                if ((node.GetNodeCount(false) == 0) || ((node.GetNodeCount(false) > 0) && !node.Nodes.ContainsKey(segments[i])))
                {
                    node = node.Nodes.Add(segments[i], segments[i], "Default");
                }
                else
                {
                    node = node.Nodes[segments[i]];
                }
            }
            // A three-part name "MediaDomain/<x>/AlbumArt.db" also gets an image decoded from the
            // bytes of package.mc(). Both the folder node <x> and the leaf use the key "<x>.alb".
            // If decoding fails, the file's ordinary icon image is stored under that key instead.
            // An ImageFailureException leaves the key unchanged and the leaf keeps the ordinary
            // icon.
            if (((segments.Length == 3) && (segments[0] == "MediaDomain")) && (segments[2] == "AlbumArt.db"))
            {
                PackageFile package = PackageFile.hc(file);
                try
                {
                    if (package.mc() != null)
                    {
                        Stream albumStream = new MemoryStream(package.mc());
                        try
                        {
                            Image albumImage = Image.FromStream(albumStream);
                            this.Invoke(imageAdder, new object[] { segments[1] + ".alb", albumImage });
                        }
                        catch (ArgumentException)
                        {
                            this.Invoke(imageAdder, new object[] { segments[1] + ".alb", image });
                        }
                        catch (ExternalException)
                        {
                            this.Invoke(imageAdder, new object[] { segments[1] + ".alb", image });
                        }
                        key = segments[1] + ".alb";
                        node.ImageKey = segments[1] + ".alb";
                    }
                }
                catch (ImageFailureException)
                {
                }
            }
            // SelectedImageKey keeps the same icon on the leaf while it is selected; the
            // single-segment branch below does not set it.
            node.Nodes.Add(file, segments[segments.Length - 1], key).SelectedImageKey = key;
        }
        else
        {
            nodes.Add(file, segments[segments.Length - 1], key);
        }
    }

    /// <summary>
    /// Runs after any scan outcome, including a user cancel or an error, and moves to the options
    /// page.
    /// </summary>
    private void scanWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        this.currentStep++;
        this.ShowCurrentStep(true);
    }

    /// <summary>
    /// At page 1 the step is not changed here; the scan's completion handler increments it once the
    /// tree is ready.
    /// </summary>
    private void btnNext_Click(object sender, EventArgs e)
    {
        if (this.currentStep == 1)
        {
            this.btnBack.Enabled = false;
            this.btnNext.Enabled = false;
            this.btnCancel.Enabled = false;
            this.lblActivationInstructions.Visible = AppSettings.hi;
            this.pnlScanBackup.Visible = true;
            this.pnlOptions.Visible = false;
            this.pnlDevice.Visible = false;
            this.StartTreeScan();
        }
        else
        {
            if ((this.currentStep == 2) && this.optFilters.Checked)
            {
                this.currentStep += 2;
            }
            else
            {
                this.currentStep++;
            }
            this.ShowCurrentStep(true);
        }
    }

    /// <summary>
    /// Mirrors the skip in btnNext_Click. Going back to page 1 keeps the old scan until Next starts
    /// a new one, and StartTreeScan clears it.
    /// </summary>
    private void btnBack_Click(object sender, EventArgs e)
    {
        if ((this.currentStep == 4) && this.optFilters.Checked)
        {
            this.currentStep -= 2;
        }
        else
        {
            this.currentStep--;
        }
        this.ShowCurrentStep(false);
    }

    /// <summary>
    /// Opens InfoForm modally.
    /// </summary>
    private void btnPrivacy_Click(object sender, EventArgs e)
    {
        new InfoForm().ShowDialog();
    }

    private void chkApproveLicence_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateAcceptState();
    }

    /// <summary>
    /// Selecting the trailing "..." opens a folder dialog that starts on the desktop. A folder with
    /// files is inserted just before "..." and selected. Example: [A, B, "..."] becomes [A, B, C,
    /// "..."] and index 4 − 2 = 2 selects C, which re-enters this handler before LoadFolderList
    /// runs. A folder without files shows a message and returns, leaving "..." selected. Cancel
    /// selects index 0.
    /// </summary>
    private void cboDevice_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (this.cboDevice.SelectedIndex == (this.cboDevice.Items.Count - 1))
        {
            if (this.backupFolderDialog.SelectedPath.Length == 0)
            {
                this.backupFolderDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
            if (this.backupFolderDialog.ShowDialog() == DialogResult.OK)
            {
                FolderInfo item = new FolderInfo(this.backupFolderDialog.SelectedPath);
                if (item.Files.Count == 0)
                {
                    MessageBox.Show("No iPod or iPhone backup found in the selected directory", "Backup dir", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    this.cboDevice.Items.Insert(this.cboDevice.Items.Count - 1, item);
                    this.cboDevice.SelectedIndex = this.cboDevice.Items.Count - 2;
                }
            }
            else
            {
                this.cboDevice.SelectedIndex = 0;
            }
        }
        this.LoadFolderList();
    }

    /// <summary>
    /// The dialog opens on the desktop the first time. After OK, the text assignment also triggers
    /// validation through TextChanged, then PrepareOutputFolder runs once more.
    /// </summary>
    private void btnBrowseOutput_Click(object sender, EventArgs e)
    {
        if (this.outputFolderDialog.SelectedPath.Length == 0)
        {
            this.outputFolderDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }
        if (this.outputFolderDialog.ShowDialog() == DialogResult.OK)
        {
            this.outputPathBox.Text = this.outputFolderDialog.SelectedPath;
            this.PrepareOutputFolder();
        }
    }

    /// <summary>
    /// Re-validates on every keystroke, so Next follows whether the typed folder exists.
    /// </summary>
    private void outputPathBox_TextChanged(object sender, EventArgs e)
    {
        this.PrepareOutputFolder();
    }

    /// <summary>
    /// Runs on the worker thread. For each exported path it reads the package, builds a destination
    /// under the output folder, checks that it stays inside, creates folders, asks before
    /// overwriting, then writes or copies. Cancel in any dialog ends the loop; the completion
    /// handler still shows the summary with the partial exportedList.
    /// </summary>
    private void extractWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            int count = 0;
            foreach (string file in this.exportList)
            {
                PackageFile package;
                try
                {
                    package = PackageFile.hc(file);
                }
                catch (DirectoryNotFoundException)
                {
                    if (MessageBox.Show("Backup URL is empty. File: '" + file + "' is skipped.", "File skipped", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                StringBuilder builder = new StringBuilder();
                builder.Append(this.outputPathBox.Text).Append(Path.DirectorySeparatorChar);
                // Destination is the output folder plus package.gu. Each character found in
                // AppSettings.hj is dropped, and '/' or '\' becomes the system separator. The drop
                // test runs first, so a slash listed in AppSettings.hj is removed rather than
                // mapped. Example: "A/b.txt" becomes "<out>\A\b.txt" on Windows.
                foreach (char ch in package.gu)
                {
                    bool allowed = true;
                    foreach (char forbidden in AppSettings.hj.ToCharArray())
                    {
                        if (ch == forbidden)
                        {
                            allowed = false;
                            break;
                        }
                    }
                    if ((allowed && ((ch == '\\') || (ch == '/'))))
                    {
                        builder.Append(Path.DirectorySeparatorChar);
                    }
                    else if (allowed)
                    {
                        builder.Append(ch);
                    }
                }
                string path = builder.ToString();
                FileInfo target;
                try
                {
                    target = new FileInfo(path);
                }
                catch (PathTooLongException)
                {
                    MessageBox.Show("File path too long! Application may crash while creating: " + path, "File error", MessageBoxButtons.OK);
                    // A path too long for FileInfo ends the whole loop without a choice.
                    return;
                }
                // Checks the resolved path, so a name whose ".." segments climb out of the output
                // folder is not written.
                if (!IsInsideFolder(this.outputPathBox.Text, target.FullName))
                {
                    if (MessageBox.Show("File path is outside the destination folder: " + path + ". This file will not be extracted.", "File error", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                if (!Directory.Exists(target.DirectoryName))
                {
                    try
                    {
                        Directory.CreateDirectory(target.DirectoryName);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        if (MessageBox.Show("Folders permissions don't allow you to create: " + path + ". This file will not be backed up.", "File error", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        {
                            return;
                        }
                        continue;
                    }
                }
                // Progress is reported before the overwrite prompt and the write, so a file
                // skipped from here on still counts. Files skipped earlier do not. Example: 4
                // files step the bar 25, 50, 75, 100.
                this.extractWorker.ReportProgress((100 * ++count) / this.exportList.Count);
                if (target.Exists)
                {
                    // Yes falls through to the write, No skips this file, Cancel stops the loop.
                    DialogResult overwrite = MessageBox.Show("The following file already exists:\n" + path + "\nConfirm overwrite ?", "File exists", MessageBoxButtons.YesNoCancel);
                    if (overwrite == DialogResult.No)
                    {
                        continue;
                    }
                    if (overwrite == DialogResult.Cancel)
                    {
                        return;
                    }
                }
                try
                {
                    // One branch writes the in-memory payload and retries on IOException while the
                    // user answers Yes; on No the file is skipped. The other branch copies the file
                    // at the path from package.md(), overwriting any file already there.
                    if (package.hc())
                    {
                        bool retry = false;
                        bool skipped = false;
                        // Each attempt recreates the file from the start, so a retry never leaves
                        // partial earlier content.
                        do
                        {
                            try
                            {
                                retry = false;
                                using (FileStream stream = File.Create(path))
                                {
                                    stream.Write(package.gv, 0, package.gv.Length);
                                }
                            }
                            catch (IOException exception)
                            {
                                if (MessageBox.Show("The following file can not be overwritten:\n" + path + "\nbecause: " + exception.Message + ".\nDo you wish to retry creating this file?", "Access denied", MessageBoxButtons.YesNo) == DialogResult.Yes)
                                {
                                    retry = true;
                                }
                                else
                                {
                                    skipped = true;
                                }
                            }
                        }
                        while (retry);
                        // A skipped write is not recorded in exportedList.
                        if (skipped)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        FileInfo source = new FileInfo(package.md());
                        if (source.Exists)
                        {
                            try
                            {
                                source.CopyTo(path, true);
                            }
                            catch (IOException exception)
                            {
                                if (MessageBox.Show("File can not be copied: \n" + path + "\nbecause: " + exception.Message + "!\n\nYour iPhone backup might be corrupted or another application might try to access it at the same time.\n\nDo you wish to continue anyway?", "File error", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                                {
                                    return;
                                }
                                continue;
                            }
                        }
                        else
                        {
                            if (MessageBox.Show("Source file not found: \n" + source.FullName + "\n, tried to write: \n" + path + ".\n\nYour iPhone backup might be corrupted or another application might try to access it at the same time.\n\nDo you wish to continue anyway?", "File error", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                            {
                                return;
                            }
                            continue;
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    if (MessageBox.Show("You do not have permissions to modify this destination folder. Please select another one: " + path, "File error", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                    {
                        return;
                    }
                    continue;
                }
                // Reached only after a successful write or copy.
                this.exportedList.Add(file);
            }
        }
        catch (Exception exception)
        {
            ShowError(exception);
        }
    }

    private void extractWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        this.pbTree.Value = e.ProgressPercentage;
    }

    /// <summary>
    /// Shows the report panel and hides the progress panel, even after a cancelled or failed run.
    /// </summary>
    private void extractWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        this.ShowSummary();
        this.pnlDone.Visible = true;
        this.pnlExtract.Visible = false;
    }

    /// <summary>
    /// Closing requires a Yes; No leaves the wizard where it is.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        if (MessageBox.Show("Do you want to quit iPhone Backup Extractor now?", "Quit?", MessageBoxButtons.YesNo) == DialogResult.Yes)
        {
            this.Close();
        }
    }

    /// <summary>
    /// The link data is the string attached in the constructor.
    /// </summary>
    private void lnkLabelHome_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        Process.Start((string)e.Link.LinkData);
    }

    /// <summary>
    /// Runs on a background thread. The downloaded text is trimmed; if it equals
    /// Application.ProductVersion the suffix is empty, otherwise a differing string s yields " -
    /// Update available: s &gt;". Only WebException is caught. Any other exception ends the work
    /// and leaves updateMessage empty, because the completion handler does not read e.Error.
    /// </summary>
    private void updateWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            WebClient client = new WebClient();
            client.Headers.Add("user-agent", "iPhone Backup Extractor / " + Application.ProductVersion + " / " + SystemInfo.hy().mf());
            this.updateMessage = TextConvert.la(client.DownloadString(this.updateUri)).Trim();
            if (this.updateMessage == Application.ProductVersion)
            {
                this.updateMessage = string.Empty;
            }
            else
            {
                this.updateMessage = " - Update available: " + this.updateMessage + " >";
            }
        }
        catch (WebException)
        {
        }
    }

    /// <summary>
    /// Replaces the text the constructor set, so the label ends as the version plus the suffix.
    /// </summary>
    private void updateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        this.lblVersion.Text = "Version " + Application.ProductVersion + this.updateMessage;
    }

    /// <summary>
    /// Hands the clicked node's children and its new check state to fi, then refreshes the counter
    /// and the Next button.
    /// </summary>
    private void tvApplicationsFiles_AfterCheck(object sender, TreeViewEventArgs e)
    {
        fi(e.Node.Nodes, e.Node.Checked);
        this.UpdateTreeSummary();
    }

    /// <summary>
    /// Adds one percent per tick; at 100 the timer is stopped before ExportPackages runs, so a
    /// later tick cannot start the export twice. BuildExportList resets pbTree to 0 before enabling
    /// the timer, and extractWorker reuses the bar afterwards.
    /// </summary>
    private void progressTimer_Tick(object sender, EventArgs e)
    {
        if (this.pbTree.Value == 100)
        {
            this.progressTimer.Enabled = false;
            this.ExportPackages();
        }
        else
        {
            this.pbTree.Value++;
        }
    }

    /// <summary>
    /// Opens the AppSettings.hg folder in the system shell only if it exists.
    /// </summary>
    private void lblFoundBackup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        if (new DirectoryInfo(AppSettings.hg).Exists)
        {
            Process.Start(AppSettings.hg);
        }
        else
        {
            MessageBox.Show("You do not have an existing iTunes\\MobileSync\\backup folder on this computer.", "Folder not found", MessageBoxButtons.OK);
        }
    }

    /// <summary>
    /// Passes the exception to AppSettings.hk first. The text shown is the exception's string form
    /// cut to 0x7d0 (2000) characters, which keeps the dialog bounded for long stack traces. It is
    /// called from worker threads as well as the UI thread.
    /// </summary>
    public static void ShowError(Exception exception)
    {
        AppSettings.hk(exception);
        string text = exception + string.Empty;
        if (text.Length > 0x7d0)
        {
            text = text.Substring(0, 0x7d0);
        }
        MessageBox.Show("There was an error:\n" + text, "Error", MessageBoxButtons.OK);
    }

    /// <summary>
    /// Same as ShowError, with the file path placed before the exception text.
    /// </summary>
    public static void ShowErrorWithDetails(string file, Exception exception)
    {
        AppSettings.hk(exception);
        string text = exception + string.Empty;
        if (text.Length > 0x7d0)
        {
            text = text.Substring(0, 0x7d0);
        }
        MessageBox.Show("There was an error while working on file :" + file + "\n" + text, "Error", MessageBoxButtons.OK);
    }

    /// <summary>
    /// Radio buttons raise CheckedChanged on both the newly checked and the unchecked button, so
    /// one switch can run UpdateSelectionState twice.
    /// </summary>
    private void optAll_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateSelectionState();
    }

    /// <summary>
    /// When AppSettings.hd is false, checking optFilters is undone: setting optAll unchecks
    /// optFilters, which re-enters this handler with Checked false and runs UpdateSelectionState
    /// there.
    /// </summary>
    private void optFilters_CheckedChanged(object sender, EventArgs e)
    {
        if (this.optFilters.Checked && !AppSettings.hd)
        {
            this.optAll.Checked = true;
            MessageBox.Show("This selection is disabled for the moment and will be available in a future release.", "Feature disabled", MessageBoxButtons.OK);
        }
        else
        {
            this.UpdateSelectionState();
        }
    }

    /// <summary>
    /// Each option box re-runs UpdateSelectionState, so the Next button tracks whether any option
    /// is chosen.
    /// </summary>
    private void chkPhotoLibrary_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateSelectionState();
    }

    /// <summary>
    /// Also fires when UpdateSelectionState itself unchecks this box, causing the nested call
    /// described there.
    /// </summary>
    private void chkContacts_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateSelectionState();
    }

    private void chkiPhoneSMS1_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateSelectionState();
    }

    private void chkiPhoneSMS2_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateSelectionState();
    }

    private void chkiPhoneiTunesPrefs_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateSelectionState();
    }

    private void chkiPodiTunesPrefs_CheckedChanged(object sender, EventArgs e)
    {
        this.UpdateSelectionState();
    }

    /// <summary>
    /// progressTimer is created with this.components, so disposing the container also disposes the
    /// timer.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the controls and wires their events. Every page panel sits at (0xa2, 3) with size
    /// 330×0x11b, so they overlap completely; only pnlLicence is not hidden here, which makes page
    /// 0 the first visible. scanWorker and extractWorker report progress, updateWorker does not.
    /// The tree's PathSeparator "/" matches the separator AddTreeEntry splits on.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager manager = new ComponentResourceManager(typeof(MainForm));
        this.cboDevice = new ComboBox();
        this.btnNext = new Button();
        this.btnBack = new Button();
        this.lblCounter = new Label();
        this.pbTree = new ProgressBar();
        this.btnBrowseOutput = new Button();
        this.outputPathBox = new TextBox();
        this.backupFolderDialog = new FolderBrowserDialog();
        this.btnCancel = new Button();
        this.chkApproveLicence = new CheckBox();
        this.txtLicence = new TextBox();
        this.btnPrivacy = new Button();
        this.lblVersion = new Label();
        this.lnkLabelHome = new LinkLabel();
        this.outputFolderDialog = new FolderBrowserDialog();
        this.pbBackup = new ProgressBar();
        this.scanWorker = new BackgroundWorker();
        this.extractWorker = new BackgroundWorker();
        this.lblDivider = new Label();
        this.pnlLeftPanel = new Panel();
        this.pbLeft = new PictureBox();
        this.pbLeftTop = new PictureBox();
        this.pnlLicence = new Panel();
        this.lblLicence = new Label();
        this.lblAppName = new Label();
        this.pnlScanBackup = new Panel();
        this.lblActivationInstructions = new Label();
        this.lblInfo2 = new Label();
        this.pnlDone = new Panel();
        this.txtReport = new TextBox();
        this.lblExtractionFinish = new Label();
        this.pnlBackupDir = new Panel();
        this.lblExtractTo = new Label();
        this.lblPath2Backup = new Label();
        this.pnlExtract = new Panel();
        this.lblExtract = new Label();
        this.pnlSelect = new Panel();
        this.tvApplicationsFiles = new TreeView();
        this.lblSelect = new Label();
        this.pnlDevice = new Panel();
        this.lblStatus = new Label();
        this.lblStatusCaption = new Label();
        this.lblIsEncrypted = new Label();
        this.lblEncryptedCaption = new Label();
        this.lblFoundBackup = new LinkLabel();
        this.lblBackupID = new Label();
        this.lblPath = new Label();
        this.lblNumberOfFiles = new Label();
        this.lblIOSVersion = new Label();
        this.lblHardwareModel = new Label();
        this.lblDataFilesCaption = new Label();
        this.lblBackupIdCaption = new Label();
        this.lblPathCaption = new Label();
        this.lblIosVersionCaption = new Label();
        this.lblModelCaption = new Label();
        this.lblFullBackup = new Label();
        this.lblChooseBackup = new Label();
        this.pnlOptions = new Panel();
        this.chkiPodiTunesPrefs = new CheckBox();
        this.chkiPhoneiTunesPrefs = new CheckBox();
        this.chkPhotoLibrary = new CheckBox();
        this.chkiPhoneSMS2 = new CheckBox();
        this.chkiPhoneSMS1 = new CheckBox();
        this.chkContacts = new CheckBox();
        this.optFilters = new RadioButton();
        this.optAll = new RadioButton();
        this.lblOptions = new Label();
        this.updateWorker = new BackgroundWorker();
        this.progressTimer = new Timer(this.components);
        this.pnlLeftPanel.SuspendLayout();
        ((ISupportInitialize)this.pbLeft).BeginInit();
        ((ISupportInitialize)this.pbLeftTop).BeginInit();
        this.pnlLicence.SuspendLayout();
        this.pnlScanBackup.SuspendLayout();
        this.pnlDone.SuspendLayout();
        this.pnlBackupDir.SuspendLayout();
        this.pnlExtract.SuspendLayout();
        this.pnlSelect.SuspendLayout();
        this.pnlDevice.SuspendLayout();
        this.pnlOptions.SuspendLayout();
        base.SuspendLayout();
        this.cboDevice.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboDevice.FormattingEnabled = true;
        this.cboDevice.Location = new System.Drawing.Point(4, 60);
        this.cboDevice.Name = "cboDevice";
        this.cboDevice.Size = new System.Drawing.Size(0x143, 0x15);
        this.cboDevice.TabIndex = 5;
        this.cboDevice.SelectedIndexChanged += new EventHandler(this.cboDevice_SelectedIndexChanged);
        this.btnNext.Enabled = false;
        this.btnNext.Location = new System.Drawing.Point(320, 0x12f);
        this.btnNext.Name = "btnNext";
        this.btnNext.Size = new System.Drawing.Size(0x4b, 0x17);
        this.btnNext.TabIndex = 9;
        this.btnNext.Text = "&Start extraction";
        this.btnNext.UseVisualStyleBackColor = true;
        this.btnNext.Click += new EventHandler(this.btnNext_Click);
        this.btnBack.Enabled = false;
        this.btnBack.Location = new System.Drawing.Point(0xf5, 0x12f);
        this.btnBack.Name = "btnBack";
        this.btnBack.Size = new System.Drawing.Size(0x4b, 0x17);
        this.btnBack.TabIndex = 10;
        this.btnBack.Text = "Bac&k";
        this.btnBack.UseVisualStyleBackColor = true;
        this.btnBack.Click += new EventHandler(this.btnBack_Click);
        this.lblCounter.Location = new System.Drawing.Point(7, 0x103);
        this.lblCounter.Name = "lblCounter";
        this.lblCounter.Size = new System.Drawing.Size(0x13f, 15);
        this.lblCounter.TabIndex = 2;
        this.lblCounter.Text = "0 file selected";
        this.lblCounter.TextAlign = ContentAlignment.TopRight;
        this.pbTree.Location = new System.Drawing.Point(4, 0x8a);
        this.pbTree.Name = "pbTree";
        this.pbTree.Size = new System.Drawing.Size(0x143, 0x17);
        this.pbTree.TabIndex = 1;
        this.btnBrowseOutput.Location = new System.Drawing.Point(0xfc, 0x9e);
        this.btnBrowseOutput.Name = "btnBrowseOutput";
        this.btnBrowseOutput.Size = new System.Drawing.Size(0x4b, 0x18);
        this.btnBrowseOutput.TabIndex = 1;
        this.btnBrowseOutput.Text = "&Browse";
        this.btnBrowseOutput.UseVisualStyleBackColor = true;
        this.btnBrowseOutput.Click += new EventHandler(this.btnBrowseOutput_Click);
        this.outputPathBox.Location = new System.Drawing.Point(4, 0x88);
        this.outputPathBox.Name = "txtDirectory";
        this.outputPathBox.Size = new System.Drawing.Size(0x143, 20);
        this.outputPathBox.TabIndex = 0;
        this.outputPathBox.TextChanged += new EventHandler(this.outputPathBox_TextChanged);
        this.btnCancel.Location = new System.Drawing.Point(410, 0x12e);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(0x4b, 0x18);
        this.btnCancel.TabIndex = 0x10;
        this.btnCancel.Text = "Close";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
        this.chkApproveLicence.AutoSize = true;
        this.chkApproveLicence.Location = new System.Drawing.Point(0x65, 0xf8);
        this.chkApproveLicence.Name = "chkApproveLicence";
        this.chkApproveLicence.Size = new System.Drawing.Size(120, 0x11);
        this.chkApproveLicence.TabIndex = 15;
        this.chkApproveLicence.Text = "I approve the license";
        this.chkApproveLicence.UseVisualStyleBackColor = true;
        this.chkApproveLicence.CheckedChanged += new EventHandler(this.chkApproveLicence_CheckedChanged);
        this.txtLicence.BackColor = SystemColors.Window;
        this.txtLicence.Location = new System.Drawing.Point(3, 0x3d);
        this.txtLicence.Multiline = true;
        this.txtLicence.Name = "txtLicence";
        this.txtLicence.ReadOnly = true;
        this.txtLicence.ScrollBars = ScrollBars.Vertical;
        this.txtLicence.Size = new System.Drawing.Size(0x144, 0xb0);
        this.txtLicence.TabIndex = 14;
        this.txtLicence.Text = manager.GetString("txtLicence.Text");
        this.btnPrivacy.Location = new System.Drawing.Point(0xf8, 0xf3);
        this.btnPrivacy.Name = "btnPrivacy";
        this.btnPrivacy.Size = new System.Drawing.Size(0x4b, 0x18);
        this.btnPrivacy.TabIndex = 12;
        this.btnPrivacy.Text = "&Privacy";
        this.btnPrivacy.UseVisualStyleBackColor = true;
        this.btnPrivacy.Click += new EventHandler(this.btnPrivacy_Click);
        this.lblVersion.AutoSize = true;
        this.lblVersion.Location = new System.Drawing.Point(12, 0x134);
        this.lblVersion.Name = "lblVersion";
        this.lblVersion.Size = new System.Drawing.Size(13, 13);
        this.lblVersion.TabIndex = 0x10;
        this.lblVersion.Text = "v";
        this.lnkLabelHome.AutoSize = true;
        this.lnkLabelHome.LinkArea = new LinkArea(0, 0);
        this.lnkLabelHome.Location = new System.Drawing.Point(10, 0x108);
        this.lnkLabelHome.Name = "lnkLabelHome";
        this.lnkLabelHome.Size = new System.Drawing.Size(0x8b, 13);
        this.lnkLabelHome.TabIndex = 13;
        this.lnkLabelHome.Text = "iPhoneBackupExtractor.com";
        this.lnkLabelHome.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkLabelHome_LinkClicked);
        this.pbBackup.Location = new System.Drawing.Point(3, 0x89);
        this.pbBackup.Name = "pbBackup";
        this.pbBackup.Size = new System.Drawing.Size(0x144, 0x17);
        this.pbBackup.TabIndex = 1;
        this.scanWorker.WorkerReportsProgress = true;
        this.scanWorker.DoWork += new DoWorkEventHandler(this.scanWorker_DoWork);
        this.scanWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.scanWorker_RunWorkerCompleted);
        this.scanWorker.ProgressChanged += new ProgressChangedEventHandler(this.scanWorker_ProgressChanged);
        this.extractWorker.WorkerReportsProgress = true;
        this.extractWorker.DoWork += new DoWorkEventHandler(this.extractWorker_DoWork);
        this.extractWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.extractWorker_RunWorkerCompleted);
        this.extractWorker.ProgressChanged += new ProgressChangedEventHandler(this.extractWorker_ProgressChanged);
        this.lblDivider.BorderStyle = BorderStyle.Fixed3D;
        this.lblDivider.Location = new System.Drawing.Point(0, 0x121);
        this.lblDivider.Name = "lblDividerBasDePage";
        this.lblDivider.Size = new System.Drawing.Size(0x1f6, 2);
        this.lblDivider.TabIndex = 20;
        this.pnlLeftPanel.BackColor = Color.White;
        this.pnlLeftPanel.Controls.Add(this.lnkLabelHome);
        this.pnlLeftPanel.Controls.Add(this.pbLeft);
        this.pnlLeftPanel.Controls.Add(this.pbLeftTop);
        this.pnlLeftPanel.Location = new System.Drawing.Point(0, 0);
        this.pnlLeftPanel.Name = "pnlLeftPanel";
        this.pnlLeftPanel.Size = new System.Drawing.Size(160, 0x123);
        this.pnlLeftPanel.TabIndex = 0x15;
        this.pbLeft.Image = (Image)manager.GetObject("pbLeft.Image");
        this.pbLeft.InitialImage = null;
        this.pbLeft.Location = new System.Drawing.Point(0x23, 0x39);
        this.pbLeft.Name = "pbLeft";
        this.pbLeft.Size = new System.Drawing.Size(0x5f, 0xcd);
        this.pbLeft.TabIndex = 0x16;
        this.pbLeft.TabStop = false;
        this.pbLeftTop.Image = (Image)manager.GetObject("pbLeftTop.Image");
        this.pbLeftTop.InitialImage = null;
        this.pbLeftTop.Location = new System.Drawing.Point(8, 3);
        this.pbLeftTop.Name = "pbLeftTop";
        this.pbLeftTop.Size = new System.Drawing.Size(0x94, 0x35);
        this.pbLeftTop.TabIndex = 0x16;
        this.pbLeftTop.TabStop = false;
        this.pnlLicence.Controls.Add(this.lblLicence);
        this.pnlLicence.Controls.Add(this.lblAppName);
        this.pnlLicence.Controls.Add(this.btnPrivacy);
        this.pnlLicence.Controls.Add(this.chkApproveLicence);
        this.pnlLicence.Controls.Add(this.txtLicence);
        this.pnlLicence.Location = new System.Drawing.Point(0xa2, 3);
        this.pnlLicence.Name = "pnlLicence";
        this.pnlLicence.Size = new System.Drawing.Size(330, 0x11b);
        this.pnlLicence.TabIndex = 0x16;
        this.lblLicence.AutoSize = true;
        this.lblLicence.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblLicence.Location = new System.Drawing.Point(6, 6);
        this.lblLicence.Name = "lblLicence";
        this.lblLicence.Size = new System.Drawing.Size(0xa2, 13);
        this.lblLicence.TabIndex = 0x15;
        this.lblLicence.Text = "Please read the license carefully";
        this.lblAppName.AutoSize = true;
        this.lblAppName.Location = new System.Drawing.Point(3, 0x2d);
        this.lblAppName.Name = "lblAppName";
        this.lblAppName.Size = new System.Drawing.Size(259, 13);
        this.lblAppName.TabIndex = 0x10;
        this.lblAppName.Text = "iPhone Backup Extractor runs with Mac, Windows and Linux.";
        this.pnlScanBackup.Controls.Add(this.lblActivationInstructions);
        this.pnlScanBackup.Controls.Add(this.lblInfo2);
        this.pnlScanBackup.Controls.Add(this.pbBackup);
        this.pnlScanBackup.Location = new System.Drawing.Point(0xa2, 3);
        this.pnlScanBackup.Name = "pnlScanBackup";
        this.pnlScanBackup.Size = new System.Drawing.Size(330, 0x11b);
        this.pnlScanBackup.TabIndex = 0x17;
        this.pnlScanBackup.Visible = false;
        this.lblActivationInstructions.Location = new System.Drawing.Point(0x24, 190);
        this.lblActivationInstructions.Name = "lblActivationInstructions";
        this.lblActivationInstructions.Size = new System.Drawing.Size(0x108, 0x48);
        this.lblActivationInstructions.TabIndex = 3;
        this.lblActivationInstructions.Text = "Your iDevice is currently not activated. For this PC to access it, please go to the official Apple software iTunes and follow the instructions as shown on their website (http://support.apple.com/kb/HT3421)\r\n\r\nThen retry and this software will automatically see the updated configuration for your device.";
        this.lblActivationInstructions.TextAlign = ContentAlignment.TopCenter;
        this.lblActivationInstructions.Visible = false;
        this.lblInfo2.AutoSize = true;
        this.lblInfo2.Location = new System.Drawing.Point(3, 120);
        this.lblInfo2.Name = "lblInfo2";
        this.lblInfo2.Size = new System.Drawing.Size(0x98, 13);
        this.lblInfo2.TabIndex = 2;
        this.lblInfo2.Text = "Scanning iPhone backup files...";
        this.pnlDone.Controls.Add(this.txtReport);
        this.pnlDone.Controls.Add(this.lblExtractionFinish);
        this.pnlDone.Location = new System.Drawing.Point(0xa2, 3);
        this.pnlDone.Name = "pnlDone";
        this.pnlDone.Size = new System.Drawing.Size(330, 0x11b);
        this.pnlDone.TabIndex = 0x18;
        this.pnlDone.Visible = false;
        this.txtReport.BorderStyle = BorderStyle.None;
        this.txtReport.Location = new System.Drawing.Point(6, 0x9b);
        this.txtReport.Multiline = true;
        this.txtReport.Name = "txtReport";
        this.txtReport.ReadOnly = true;
        this.txtReport.Size = new System.Drawing.Size(0x13d, 0x47);
        this.txtReport.TabIndex = 0x16;
        this.txtReport.Text = "Backup content saved in clear in:";
        this.txtReport.TextAlign = HorizontalAlignment.Center;
        this.lblExtractionFinish.AutoSize = true;
        this.lblExtractionFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblExtractionFinish.Location = new System.Drawing.Point(6, 6);
        this.lblExtractionFinish.Name = "lblExtractionFinish";
        this.lblExtractionFinish.Size = new System.Drawing.Size(0xa1, 13);
        this.lblExtractionFinish.TabIndex = 0x15;
        this.lblExtractionFinish.Text = "Files extraction Backup";
        this.pnlBackupDir.Controls.Add(this.lblExtractTo);
        this.pnlBackupDir.Controls.Add(this.lblPath2Backup);
        this.pnlBackupDir.Controls.Add(this.outputPathBox);
        this.pnlBackupDir.Controls.Add(this.btnBrowseOutput);
        this.pnlBackupDir.Location = new System.Drawing.Point(0xa2, 3);
        this.pnlBackupDir.Name = "pnlBackupDir";
        this.pnlBackupDir.Size = new System.Drawing.Size(330, 0x11b);
        this.pnlBackupDir.TabIndex = 0x19;
        this.pnlBackupDir.Visible = false;
        this.lblExtractTo.AutoSize = true;
        this.lblExtractTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblExtractTo.Location = new System.Drawing.Point(6, 6);
        this.lblExtractTo.Name = "lblExtractTo";
        this.lblExtractTo.Size = new System.Drawing.Size(0xdf, 13);
        this.lblExtractTo.TabIndex = 0x15;
        this.lblExtractTo.Text = "Choose files extraction folder";
        this.lblPath2Backup.AutoSize = true;
        this.lblPath2Backup.Location = new System.Drawing.Point(4, 120);
        this.lblPath2Backup.Name = "lblPath2Backup";
        this.lblPath2Backup.Size = new System.Drawing.Size(200, 13);
        this.lblPath2Backup.TabIndex = 2;
        this.lblPath2Backup.Text = "Enter the path for backup files extraction:";
        this.pnlExtract.Controls.Add(this.lblExtract);
        this.pnlExtract.Controls.Add(this.pbTree);
        this.pnlExtract.Location = new System.Drawing.Point(0xa2, 3);
        this.pnlExtract.Name = "pnlExtract";
        this.pnlExtract.Size = new System.Drawing.Size(330, 0x11b);
        this.pnlExtract.TabIndex = 0x1a;
        this.pnlExtract.Visible = false;
        this.lblExtract.Location = new System.Drawing.Point(1, 0x4b);
        this.lblExtract.Name = "lblExtract";
        this.lblExtract.Size = new System.Drawing.Size(0x146, 0x3a);
        this.lblExtract.TabIndex = 2;
        this.lblExtract.Text = "Space bar toggles action on highlighted items.\r\nNodes with a larger font are opened.\r\nDouble-click on a node opens it and selects the node if it is a file.";
        this.lblExtract.TextAlign = ContentAlignment.BottomLeft;
        this.pnlSelect.Controls.Add(this.tvApplicationsFiles);
        this.pnlSelect.Controls.Add(this.lblSelect);
        this.pnlSelect.Controls.Add(this.lblCounter);
        this.pnlSelect.Location = new System.Drawing.Point(0xa2, 3);
        this.pnlSelect.Name = "pnlSelect";
        this.pnlSelect.Size = new System.Drawing.Size(330, 0x11b);
        this.pnlSelect.TabIndex = 0x1b;
        this.pnlSelect.Visible = false;
        this.tvApplicationsFiles.CheckBoxes = true;
        this.tvApplicationsFiles.Location = new System.Drawing.Point(3, 0x16);
        this.tvApplicationsFiles.Name = "tvApplicationsFiles";
        this.tvApplicationsFiles.PathSeparator = "/";
        this.tvApplicationsFiles.Size = new System.Drawing.Size(320, 0xea);
        this.tvApplicationsFiles.TabIndex = 21;
        this.tvApplicationsFiles.AfterCheck += new TreeViewEventHandler(this.tvApplicationsFiles_AfterCheck);
        this.lblSelect.AutoSize = true;
        this.lblSelect.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblSelect.Location = new System.Drawing.Point(6, 6);
        this.lblSelect.Name = "lblSelect";
        this.lblSelect.Size = new System.Drawing.Size(0xc7, 13);
        this.lblSelect.TabIndex = 20;
        this.lblSelect.Text = "Select backup files to extract";
        this.pnlDevice.Controls.Add(this.lblStatus);
        this.pnlDevice.Controls.Add(this.lblStatusCaption);
        this.pnlDevice.Controls.Add(this.lblIsEncrypted);
        this.pnlDevice.Controls.Add(this.lblEncryptedCaption);
        this.pnlDevice.Controls.Add(this.lblFoundBackup);
        this.pnlDevice.Controls.Add(this.lblBackupID);
        this.pnlDevice.Controls.Add(this.lblPath);
        this.pnlDevice.Controls.Add(this.lblNumberOfFiles);
        this.pnlDevice.Controls.Add(this.lblIOSVersion);
        this.pnlDevice.Controls.Add(this.lblHardwareModel);
        this.pnlDevice.Controls.Add(this.lblDataFilesCaption);
        this.pnlDevice.Controls.Add(this.lblBackupIdCaption);
        this.pnlDevice.Controls.Add(this.lblPathCaption);
        this.pnlDevice.Controls.Add(this.lblIosVersionCaption);
        this.pnlDevice.Controls.Add(this.lblModelCaption);
        this.pnlDevice.Controls.Add(this.lblFullBackup);
        this.pnlDevice.Controls.Add(this.lblChooseBackup);
        this.pnlDevice.Controls.Add(this.cboDevice);
        this.pnlDevice.Location = new System.Drawing.Point(0xa2, 3);
        this.pnlDevice.Name = "Select";
        this.pnlDevice.Size = new System.Drawing.Size(330, 0x11b);
        this.pnlDevice.TabIndex = 0x1c;
        this.pnlDevice.Visible = false;
        this.lblStatus.AutoSize = true;
        this.lblStatus.Location = new System.Drawing.Point(0x4a, 0xf9);
        this.lblStatus.Name = "lblStatus";
        this.lblStatus.Size = new System.Drawing.Size(16, 13);
        this.lblStatus.TabIndex = 0x1c;
        this.lblStatus.Text = "...";
        this.lblStatusCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblStatusCaption.Location = new System.Drawing.Point(4, 0xf8);
        this.lblStatusCaption.Name = "label8";
        this.lblStatusCaption.Size = new System.Drawing.Size(0x47, 15);
        this.lblStatusCaption.TabIndex = 0x1b;
        this.lblStatusCaption.Text = "Status:";
        this.lblStatusCaption.TextAlign = ContentAlignment.MiddleRight;
        this.lblIsEncrypted.AutoSize = true;
        this.lblIsEncrypted.Location = new System.Drawing.Point(0x4a, 0xea);
        this.lblIsEncrypted.Name = "lblIsEncrypted";
        this.lblIsEncrypted.Size = new System.Drawing.Size(16, 13);
        this.lblIsEncrypted.TabIndex = 0x1a;
        this.lblIsEncrypted.Text = "...";
        this.lblEncryptedCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblEncryptedCaption.Location = new System.Drawing.Point(11, 0xe8);
        this.lblEncryptedCaption.Name = "label7";
        this.lblEncryptedCaption.Size = new System.Drawing.Size(0x40, 15);
        this.lblEncryptedCaption.TabIndex = 0x19;
        this.lblEncryptedCaption.Text = "Encrypted:";
        this.lblEncryptedCaption.TextAlign = ContentAlignment.MiddleRight;
        this.lblFoundBackup.LinkArea = new LinkArea(0, 0);
        this.lblFoundBackup.Location = new System.Drawing.Point(4, 0x14);
        this.lblFoundBackup.Name = "lblFoundBackup";
        this.lblFoundBackup.Size = new System.Drawing.Size(0x143, 0x28);
        this.lblFoundBackup.TabIndex = 0x18;
        this.lblFoundBackup.Text = "iPhone Backup Extractor did not automatically find every backup from your computer? Location of some backups are manually selectable and included in this list.";
        this.lblFoundBackup.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lblFoundBackup_LinkClicked);
        this.lblBackupID.AutoSize = true;
        this.lblBackupID.Location = new System.Drawing.Point(0x4a, 200);
        this.lblBackupID.Name = "lblBackupID";
        this.lblBackupID.Size = new System.Drawing.Size(16, 13);
        this.lblBackupID.TabIndex = 0x17;
        this.lblBackupID.Text = "...";
        this.lblPath.Location = new System.Drawing.Point(0x4a, 0xb7);
        this.lblPath.Name = "lblPath";
        this.lblPath.Size = new System.Drawing.Size(0xf9, 0x11);
        this.lblPath.TabIndex = 0x16;
        this.lblPath.Text = "...";
        this.lblNumberOfFiles.AutoSize = true;
        this.lblNumberOfFiles.Location = new System.Drawing.Point(0x4a, 0xd9);
        this.lblNumberOfFiles.Name = "lblNumberOfFiles";
        this.lblNumberOfFiles.Size = new System.Drawing.Size(16, 13);
        this.lblNumberOfFiles.TabIndex = 0x15;
        this.lblNumberOfFiles.Text = "...";
        this.lblIOSVersion.AutoSize = true;
        this.lblIOSVersion.Location = new System.Drawing.Point(0x4a, 0xa6);
        this.lblIOSVersion.Name = "lblIOSVersion";
        this.lblIOSVersion.Size = new System.Drawing.Size(16, 13);
        this.lblIOSVersion.TabIndex = 20;
        this.lblIOSVersion.Text = "...";
        this.lblHardwareModel.AutoSize = true;
        this.lblHardwareModel.Location = new System.Drawing.Point(0x4a, 0x95);
        this.lblHardwareModel.Name = "lblHardwareModel";
        this.lblHardwareModel.Size = new System.Drawing.Size(16, 13);
        this.lblHardwareModel.TabIndex = 0x13;
        this.lblHardwareModel.Text = "...";
        this.lblDataFilesCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblDataFilesCaption.Location = new System.Drawing.Point(11, 216);
        this.lblDataFilesCaption.Name = "label9";
        this.lblDataFilesCaption.Size = new System.Drawing.Size(0x40, 15);
        this.lblDataFilesCaption.TabIndex = 0x12;
        this.lblDataFilesCaption.Text = "Data files:";
        this.lblDataFilesCaption.TextAlign = ContentAlignment.MiddleRight;
        this.lblBackupIdCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblBackupIdCaption.Location = new System.Drawing.Point(10, 0xc7);
        this.lblBackupIdCaption.Name = "label5";
        this.lblBackupIdCaption.Size = new System.Drawing.Size(0x40, 15);
        this.lblBackupIdCaption.TabIndex = 0x11;
        this.lblBackupIdCaption.Text = "Backup ID:";
        this.lblBackupIdCaption.TextAlign = ContentAlignment.MiddleRight;
        this.lblPathCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblPathCaption.Location = new System.Drawing.Point(10, 182);
        this.lblPathCaption.Name = "label6";
        this.lblPathCaption.Size = new System.Drawing.Size(0x40, 15);
        this.lblPathCaption.TabIndex = 0x10;
        this.lblPathCaption.Text = "Path:";
        this.lblPathCaption.TextAlign = ContentAlignment.MiddleRight;
        this.lblIosVersionCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblIosVersionCaption.Location = new System.Drawing.Point(10, 0xa5);
        this.lblIosVersionCaption.Name = "label4";
        this.lblIosVersionCaption.Size = new System.Drawing.Size(0x40, 15);
        this.lblIosVersionCaption.TabIndex = 15;
        this.lblIosVersionCaption.Text = "iOS version:";
        this.lblIosVersionCaption.TextAlign = ContentAlignment.MiddleRight;
        this.lblModelCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblModelCaption.Location = new System.Drawing.Point(10, 0x94);
        this.lblModelCaption.Name = "dsLabel3";
        this.lblModelCaption.Size = new System.Drawing.Size(0x40, 15);
        this.lblModelCaption.TabIndex = 14;
        this.lblModelCaption.Text = "Model:";
        this.lblModelCaption.TextAlign = ContentAlignment.MiddleRight;
        this.lblFullBackup.Location = new System.Drawing.Point(4, 0x65);
        this.lblFullBackup.Name = "lblFullBackup";
        this.lblFullBackup.Size = new System.Drawing.Size(0x13c, 0x22);
        this.lblFullBackup.TabIndex = 12;
        this.lblFullBackup.Text = "Device is greyed out for a full backup: the backup will not work alone in any application, these are reports directly present in Backups folder, ready for forensic analysis.";
        this.lblChooseBackup.AutoSize = true;
        this.lblChooseBackup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblChooseBackup.Location = new System.Drawing.Point(6, 6);
        this.lblChooseBackup.Name = "dsLabel1";
        this.lblChooseBackup.Size = new System.Drawing.Size(0xa0, 13);
        this.lblChooseBackup.TabIndex = 11;
        this.lblChooseBackup.Text = "Choose Backup to extract";
        this.pnlOptions.Controls.Add(this.chkiPodiTunesPrefs);
        this.pnlOptions.Controls.Add(this.chkiPhoneiTunesPrefs);
        this.pnlOptions.Controls.Add(this.chkPhotoLibrary);
        this.pnlOptions.Controls.Add(this.chkiPhoneSMS2);
        this.pnlOptions.Controls.Add(this.chkiPhoneSMS1);
        this.pnlOptions.Controls.Add(this.chkContacts);
        this.pnlOptions.Controls.Add(this.optFilters);
        this.pnlOptions.Controls.Add(this.optAll);
        this.pnlOptions.Controls.Add(this.lblOptions);
        this.pnlOptions.Location = new System.Drawing.Point(0xa2, 3);
        this.pnlOptions.Name = "pnlOptions";
        this.pnlOptions.Size = new System.Drawing.Size(330, 0x11b);
        this.pnlOptions.TabIndex = 0x1d;
        this.pnlOptions.Visible = false;
        this.chkiPodiTunesPrefs.AutoSize = true;
        this.chkiPodiTunesPrefs.Location = new System.Drawing.Point(0x3e, 0xce);
        this.chkiPodiTunesPrefs.Name = "chkiPodiTunesPrefs";
        this.chkiPodiTunesPrefs.Size = new System.Drawing.Size(0x44, 0x11);
        this.chkiPodiTunesPrefs.TabIndex = 0x13;
        this.chkiPodiTunesPrefs.Text = "iPod iTunes Preferences";
        this.chkiPodiTunesPrefs.UseVisualStyleBackColor = true;
        this.chkiPodiTunesPrefs.CheckedChanged += new EventHandler(this.chkiPodiTunesPrefs_CheckedChanged);
        this.chkiPhoneiTunesPrefs.AutoSize = true;
        this.chkiPhoneiTunesPrefs.Location = new System.Drawing.Point(0x3e, 0xb9);
        this.chkiPhoneiTunesPrefs.Name = "chkiPhoneiTunesPrefs";
        this.chkiPhoneiTunesPrefs.Size = new System.Drawing.Size(0x36, 0x11);
        this.chkiPhoneiTunesPrefs.TabIndex = 0x12;
        this.chkiPhoneiTunesPrefs.Text = "iPhone iTunes Preferences";
        this.chkiPhoneiTunesPrefs.UseVisualStyleBackColor = true;
        this.chkiPhoneiTunesPrefs.CheckedChanged += new EventHandler(this.chkiPhoneiTunesPrefs_CheckedChanged);
        this.chkPhotoLibrary.AutoSize = true;
        this.chkPhotoLibrary.Enabled = false;
        this.chkPhotoLibrary.Location = new System.Drawing.Point(0x3e, 0x5d);
        this.chkPhotoLibrary.Name = "chkPhotoLibrary";
        this.chkPhotoLibrary.Size = new System.Drawing.Size(0xb7, 0x11);
        this.chkPhotoLibrary.TabIndex = 0x11;
        this.chkPhotoLibrary.Text = "iPhone Photo Library ('Camera Roll' Album)";
        this.chkPhotoLibrary.UseVisualStyleBackColor = true;
        this.chkPhotoLibrary.CheckedChanged += new EventHandler(this.chkPhotoLibrary_CheckedChanged);
        this.chkiPhoneSMS2.AutoSize = true;
        this.chkiPhoneSMS2.Enabled = false;
        this.chkiPhoneSMS2.Location = new System.Drawing.Point(0x3e, 0xa2);
        this.chkiPhoneSMS2.Name = "chkiPhoneSMS2";
        this.chkiPhoneSMS2.Size = new System.Drawing.Size(0x4c, 0x11);
        this.chkiPhoneSMS2.TabIndex = 0x10;
        this.chkiPhoneSMS2.Text = "iPhone SMS & MMS (iOS 4+)";
        this.chkiPhoneSMS2.UseVisualStyleBackColor = true;
        this.chkiPhoneSMS2.CheckedChanged += new EventHandler(this.chkiPhoneSMS2_CheckedChanged);
        this.chkiPhoneSMS1.AutoSize = true;
        this.chkiPhoneSMS1.Enabled = false;
        this.chkiPhoneSMS1.Location = new System.Drawing.Point(0x3e, 0x8b);
        this.chkiPhoneSMS1.Name = "chkiPhoneSMS1";
        this.chkiPhoneSMS1.Size = new System.Drawing.Size(0x52, 0x11);
        this.chkiPhoneSMS1.TabIndex = 15;
        this.chkiPhoneSMS1.Text = "iPhone SMS & MMS (pre-iOS 4)";
        this.chkiPhoneSMS1.UseVisualStyleBackColor = true;
        this.chkiPhoneSMS1.CheckedChanged += new EventHandler(this.chkiPhoneSMS1_CheckedChanged);
        this.chkContacts.AutoSize = true;
        this.chkContacts.Enabled = false;
        this.chkContacts.Location = new System.Drawing.Point(0x3e, 0x74);
        this.chkContacts.Name = "chkContacts";
        this.chkContacts.Size = new System.Drawing.Size(0x8d, 0x11);
        this.chkContacts.TabIndex = 14;
        this.chkContacts.Text = "iDevice Contacts Database";
        this.chkContacts.UseVisualStyleBackColor = true;
        this.chkContacts.CheckedChanged += new EventHandler(this.chkContacts_CheckedChanged);
        this.optFilters.Location = new System.Drawing.Point(0x2c, 0x3a);
        this.optFilters.Name = "optFilters";
        this.optFilters.Size = new System.Drawing.Size(0x107, 30);
        this.optFilters.TabIndex = 13;
        this.optFilters.TabStop = true;
        this.optFilters.Text = "Create a clear decrypted backup that can be opened with all iPhone Backup Extractor compatible software (for encrypted backups only).";
        this.optFilters.UseVisualStyleBackColor = true;
        this.optFilters.CheckedChanged += new EventHandler(this.optFilters_CheckedChanged);
        this.optAll.AutoSize = true;
        this.optAll.Location = new System.Drawing.Point(0x2c, 0xe5);
        this.optAll.Name = "optAll";
        this.optAll.Size = new System.Drawing.Size(242, 0x11);
        this.optAll.TabIndex = 12;
        this.optAll.TabStop = true;
        this.optAll.Text = "Extract every file from backup (choose output folder)";
        this.optAll.UseVisualStyleBackColor = true;
        this.optAll.CheckedChanged += new EventHandler(this.optAll_CheckedChanged);
        this.lblOptions.AutoSize = true;
        this.lblOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.lblOptions.Location = new System.Drawing.Point(6, 6);
        this.lblOptions.Name = "lblOptions";
        this.lblOptions.Size = new System.Drawing.Size(0xbf, 13);
        this.lblOptions.TabIndex = 11;
        this.lblOptions.Text = "Choose extraction options";
        this.updateWorker.DoWork += new DoWorkEventHandler(this.updateWorker_DoWork);
        this.updateWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.updateWorker_RunWorkerCompleted);
        this.progressTimer.Tick += new EventHandler(this.progressTimer_Tick);
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(497, 340);
        base.Controls.Add(this.lblVersion);
        base.Controls.Add(this.lblDivider);
        base.Controls.Add(this.pnlLeftPanel);
        base.Controls.Add(this.btnCancel);
        base.Controls.Add(this.btnBack);
        base.Controls.Add(this.btnNext);
        base.Controls.Add(this.pnlScanBackup);
        base.Controls.Add(this.pnlLicence);
        base.Controls.Add(this.pnlSelect);
        base.Controls.Add(this.pnlExtract);
        base.Controls.Add(this.pnlBackupDir);
        base.Controls.Add(this.pnlDone);
        base.Controls.Add(this.pnlOptions);
        base.Controls.Add(this.pnlDevice);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.Icon = (Icon)manager.GetObject("$this.Icon");
        base.MaximizeBox = false;
        base.Name = "MainForm";
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "iPhone / iPod / iPad Backup Extractor";
        this.pnlLeftPanel.ResumeLayout(false);
        this.pnlLeftPanel.PerformLayout();
        ((ISupportInitialize)this.pbLeft).EndInit();
        ((ISupportInitialize)this.pbLeftTop).EndInit();
        this.pnlLicence.ResumeLayout(false);
        this.pnlLicence.PerformLayout();
        this.pnlScanBackup.ResumeLayout(false);
        this.pnlScanBackup.PerformLayout();
        this.pnlDone.ResumeLayout(false);
        this.pnlDone.PerformLayout();
        this.pnlBackupDir.ResumeLayout(false);
        this.pnlBackupDir.PerformLayout();
        this.pnlExtract.ResumeLayout(false);
        this.pnlSelect.ResumeLayout(false);
        this.pnlSelect.PerformLayout();
        this.pnlDevice.ResumeLayout(false);
        this.pnlDevice.PerformLayout();
        this.pnlOptions.ResumeLayout(false);
        this.pnlOptions.PerformLayout();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    /// <summary>
    /// Delegate used with Invoke so AddTreeEntry can run AddImage on the UI thread.
    /// </summary>
    public delegate void ImageAdder(string key, Image image);

    /// <summary>
    /// Delegate used with Invoke so AddTreeEntry can run AddIcon on the UI thread.
    /// </summary>
    public delegate void IconAdder(string key, Icon icon);

    /// <summary>
    /// Delegate used with Invoke so scanWorker_DoWork can attach its finished tree through
    /// AddNodesToTree.
    /// </summary>
    public delegate void NodeAdder(TreeNode root);
}
