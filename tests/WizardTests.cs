/*
 * Drives MainForm's wizard through a fresh Wizard in each test, reading and clicking its private
 * controls by field name and checking which panels, boxes and buttons are on. Message boxes are
 * answered through Answer and other dialogs through OnDialog, from the Wizard's timer while they
 * stand modal, and Messages keeps each message box text in order. Backups are written under the
 * backup root before a scan, and ToTree builds a three-file backup and walks to the file tree step
 * that two tests start from.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class WizardTests
{
    [Fact]
    public void StartShowsTheLicenceAndCloseAsksFirst()
    {
        using (Wizard wizard = new Wizard())
        {
            Assert.True(wizard.Get<Panel>("pnlLicence").Visible);
            Assert.StartsWith("LICENCE AGREEMENT", wizard.Get<TextBox>("txtLicence").Text);
            // The update check goes to the default proxy port, and the label must settle on the
            // bare version with no notice.
            wizard.Until(() => wizard.Get<Label>("lblVersion").Text == "Version " + Wizard.Version);
            Assert.False(wizard.Get<Button>("btnNext").Enabled);
            wizard.Get<CheckBox>("chkApproveLicence").Checked = true;
            Assert.True(wizard.Get<Button>("btnNext").Enabled);
            // No keeps the form open; on the second click Yes closes it, and that question is the
            // second message recorded.
            wizard.Answer = text => DialogResult.No;
            wizard.Click("btnCancel");
            Assert.False(wizard.Form.IsDisposed);
            wizard.Answer = text => DialogResult.Yes;
            wizard.Click("btnCancel");
            Assert.StartsWith("Do you want to quit", wizard.Messages[1]);
            Assert.True(wizard.Form.IsDisposed);
        }
    }

    [Fact]
    public void PrivacyTellsWhatIsSentAndOkClosesIt()
    {
        using (Wizard wizard = new Wizard())
        {
            Form shown = null;
            // The Privacy window has no message box text, so the timer hands it here; pressing its
            // accept button closes it and lets the click return.
            wizard.OnDialog = dialog =>
            {
                shown = dialog;
                ((Button)dialog.AcceptButton).PerformClick();
            };
            wizard.Click("btnPrivacy");
            Assert.Equal("Privacy", shown.Text);
            Assert.Contains("version and a description of the operating system", shown.Controls.OfType<TextBox>().Single().Text);
            Assert.False(shown.Visible);
        }
    }

    [Fact]
    public void OptionsFollowTheIndexAndTheBuild()
    {
        using (Wizard wizard = new Wizard(bundled: true))
        {
            string folder = wizard.Backup("a", "Phone");
            // One entry with no domain and the path SMS.db; with the bundled build on, filter mode
            // offers only the second SMS box.
            Wizard.Entry(folder, "01", null, "SMS.db", new byte[1]);
            wizard.Scan();
            CheckBox sms2 = wizard.Get<CheckBox>("chkiPhoneSMS2");
            Assert.False(sms2.Enabled);
            Assert.True(wizard.Get<Button>("btnNext").Enabled);
            wizard.Get<RadioButton>("optFilters").Checked = true;
            Assert.True(sms2.Enabled);
            Assert.False(wizard.Get<CheckBox>("chkiPhoneSMS1").Enabled);
            Assert.False(wizard.Get<CheckBox>("chkContacts").Enabled);
            // In filter mode Next stays off until at least one box is checked.
            Assert.False(wizard.Get<Button>("btnNext").Enabled);
            sms2.Checked = true;
            Assert.True(wizard.Get<Button>("btnNext").Enabled);
            wizard.Get<RadioButton>("optAll").Checked = true;
            Assert.False(sms2.Checked);
            // With the bundled flag off, filter mode is refused with exactly one message box, and
            // the choice falls back to all files.
            AppSettings.hd = false;
            wizard.Get<RadioButton>("optFilters").Checked = true;
            Assert.StartsWith("This selection is disabled", wizard.Messages.Single());
            Assert.True(wizard.Get<RadioButton>("optAll").Checked);
        }
    }

    [Fact]
    public void CheckingAFolderChecksEveryNodeBelowIt()
    {
        using (Wizard wizard = new Wizard())
        {
            ToTree(wizard);
            Assert.Equal("0 / 3 files selected", wizard.Get<Label>("lblCounter").Text);
            Assert.False(wizard.Get<Button>("btnNext").Enabled);
            // Nodes are keyed by domain name; checking HomeDomain reaches both Library files, two
            // of the three.
            TreeNode home = wizard.Get<TreeView>("tvApplicationsFiles").Nodes["HomeDomain"];
            home.Checked = true;
            Assert.True(home.Nodes["Library"].Nodes[0].Checked);
            Assert.Equal("2 / 3 files selected", wizard.Get<Label>("lblCounter").Text);
            Assert.True(wizard.Get<Button>("btnNext").Enabled);
        }
    }

    [Fact]
    public void OutputFolderStartsOnTheDesktopAndMustExist()
    {
        using (Wizard wizard = new Wizard())
        {
            ToTree(wizard);
            wizard.Get<TreeView>("tvApplicationsFiles").Nodes["HomeDomain"].Checked = true;
            wizard.Click("btnNext");
            TextBox box = wizard.Get<TextBox>("outputPathBox");
            string desktop = System.Environment.GetFolderPath(System.Environment.SpecialFolder.DesktopDirectory);
            Assert.Equal(desktop, box.Text);
            // Next follows whether the desktop folder exists on this machine, so the test holds
            // either way.
            Assert.Equal(Directory.Exists(desktop), wizard.Get<Button>("btnNext").Enabled);
            box.Text = wizard.Out;
            Assert.True(wizard.Get<Button>("btnNext").Enabled);
            // A folder under Out that was never created turns Next off.
            box.Text = Path.Combine(wizard.Out, "missing");
            Assert.False(wizard.Get<Button>("btnNext").Enabled);
        }
    }

    /// <summary>
    /// Writes backup a with two HomeDomain files under Library and one MediaDomain file, scans it,
    /// and moves on from the options step to the file tree.
    /// </summary>
    private static void ToTree(Wizard wizard)
    {
        string folder = wizard.Backup("a", "Phone");
        Wizard.Entry(folder, "01", "HomeDomain", "Library/a.txt", new byte[1]);
        Wizard.Entry(folder, "02", "HomeDomain", "Library/b.txt", new byte[1]);
        Wizard.Entry(folder, "03", "MediaDomain", "c.txt", new byte[1]);
        wizard.Scan();
        wizard.Click("btnNext");
    }
}
