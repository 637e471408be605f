/*
 * Drives the main window through the Wizard helper. Each test creates backup folders and adds
 * entries with Entry or Info. It then moves the window on and checks the controls fetched by name,
 * the messages collected and the files written under Out. Covered are the backup list and folder
 * picker, scanning, the one-file limit while hd is off, name cleaning, overwrite and path checks,
 * and the photo-library filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class BackupTests
{
    [Fact]
    public void ListShowsEachBackupAndTheFolderPicker()
    {
        using (Wizard wizard = new Wizard())
        {
            string first = wizard.Backup("aaa", "Alice's phone");
            Wizard.Entry(first, "01", "HomeDomain", "a.txt", new byte[1]);
            Wizard.Info(first, "02", "HomeDomain", "b.txt", new byte[1]);
            string second = wizard.Backup("bbb", "Bob's phone", encrypted: true);
            // Without Info.plist the second backup has no device name, so FolderInfo names it by
            // its folder alone, bbb; Manifest.mbdb makes it a full backup.
            File.Delete(Path.Combine(second, "Info.plist"));
            File.WriteAllBytes(Path.Combine(second, "Manifest.mbdb"), new byte[1]);
            wizard.ToBackupList();
            ComboBox list = wizard.Get<ComboBox>("cboDevice");
            List<string> names = list.Items.Cast<object>().Select(item => item.ToString()).ToList();
            Assert.Equal(new[] { "...", "Alice's phone (aaa)", "bbb" }, names.OrderBy(name => name));
            Assert.Equal("...", names[2]);
            list.SelectedIndex = names.IndexOf("Alice's phone (aaa)");
            LinkLabel found = wizard.Get<LinkLabel>("lblFoundBackup");
            // The count is the two backup folders. The link must cover exactly this computer., and
            // the word-wrapped text must fit the label, which sits above the list.
            Assert.EndsWith(Environment.NewLine + "Found 2 on this computer.", found.Text);
            Assert.Equal("this computer.", found.Text.Substring(found.LinkArea.Start, found.LinkArea.Length));
            Assert.True(TextRenderer.MeasureText(found.Text, found.Font, new System.Drawing.Size(found.Width, 0), TextFormatFlags.WordBreak).Height <= found.Height);
            Assert.True(found.Bottom <= list.Top);
            string[] details = { "lblHardwareModel", "lblIOSVersion", "lblBackupID", "lblNumberOfFiles", "lblPath", "lblIsEncrypted", "lblStatus" };
            // The file count 2 is the one .mdbackup plus the one .mdinfo; Clear is shown for an
            // unencrypted backup.
            Assert.Equal(new[] { "iPhone1,2", "3.1.3", "aaa", "2", Path.DirectorySeparatorChar + "aaa", "Clear", "iPod / iPhone not found" }, details.Select(label => wizard.Get<Label>(label).Text));
            Assert.True(wizard.Get<Button>("btnNext").Enabled);
            list.SelectedIndex = names.IndexOf("bbb");
            // The second backup is encrypted and has Manifest.mbdb, and for it Next is expected to
            // be disabled.
            Assert.Equal(new[] { "Encrypted", "Full backup" }, details.Skip(5).Select(label => wizard.Get<Label>(label).Text));
            Assert.False(wizard.Get<Button>("btnNext").Enabled);

            FolderBrowserDialog picker = wizard.Get<FolderBrowserDialog>("backupFolderDialog");
            // Every dialog the helper sees is confirmed by clicking its accept button, so the
            // picker closes with the path set below.
            wizard.OnDialog = dialog => ((Button)dialog.AcceptButton).PerformClick();
            picker.SelectedPath = wizard.Out;
            // Out holds no backup folder, so choosing the last item with it gives exactly one
            // message.
            list.SelectedIndex = 2;
            Assert.StartsWith("No iPod or iPhone backup found", wizard.Messages.Single());
            picker = new FolderBrowserDialog();
            wizard.Set("backupFolderDialog", picker);
            picker.SelectedPath = first;
            list.SelectedIndex = 0;
            list.SelectedIndex = 2;
            // The picked folder becomes a fourth item, selected at index 2.
            Assert.Equal(4, list.Items.Count);
            Assert.Equal(2, list.SelectedIndex);
            Assert.Equal(first, ((FolderInfo)list.SelectedItem).DirectoryPath);
        }
    }

    [Fact]
    public void ScanIndexesEntriesAndSkipsBadOnes()
    {
        using (Wizard wizard = new Wizard())
        {
            string folder = wizard.Backup("s", "Phone");
            string notes = Wizard.Entry(folder, "01", "HomeDomain", "Library/Notes/notes.db", new byte[1]);
            string song = Wizard.Info(folder, "02", "MediaDomain", "Media/a.mp3", new byte[1]);
            // Entry 03 is not a property list and 04 has an empty Path; each is expected to give
            // one message and no index entry.
            File.WriteAllText(Path.Combine(folder, "03.mdbackup"), "not a property list");
            Wizard.Entry(folder, "04", "HomeDomain", "", new byte[1]);
            string older = Wizard.Entry(folder, "05", "HomeDomain", "dup.txt", new byte[1]);
            string newer = Wizard.Entry(folder, "06", "HomeDomain", "dup.txt", new byte[1]);
            string oldest = Wizard.Entry(folder, "07", "HomeDomain", "dup.txt", new byte[1]);
            // Entry 06 keeps the current write time while 05 and 07 are one and two days older. As
            // 06 sorts between them, the index must keep it by time, not by file order.
            File.SetLastWriteTime(older, DateTime.Now.AddDays(-1));
            File.SetLastWriteTime(oldest, DateTime.Now.AddDays(-2));
            Wizard.Entry(folder, "08", "MediaDomain", "Album1/AlbumArt.db", Png());
            // Entry 09 loses its .mddata, so its contents cannot be read, yet it adds no scan
            // message.
            string broken = Wizard.Info(folder, "09", "MediaDomain", "Album2/AlbumArt.db", new byte[1]);
            File.Delete(Path.ChangeExtension(broken, ".mddata"));
            wizard.Scan();

            Dictionary<string, string> index = wizard.Get<Dictionary<string, string>>("fileIndex");
            // Five logical names remain: notes.db, a.mp3, dup.txt and the two AlbumArt.db files,
            // each mapped to its entry file path.
            Assert.Equal(5, index.Count);
            Assert.Equal(song, index["MediaDomain/Media/a.mp3"]);
            Assert.Equal(newer, index["HomeDomain/dup.txt"]);
            Assert.Equal(3, wizard.Messages.Count);
            Assert.StartsWith("Could not initialize this backup file: '" + Path.Combine(folder, "03.mdbackup"), wizard.Messages[0]);
            Assert.StartsWith("Backup URL is empty.", wizard.Messages[1]);
            Assert.StartsWith("File: 'HomeDomain/dup.txt'", wizard.Messages[2]);
            TreeView tree = wizard.Get<TreeView>("tvApplicationsFiles");
            // A file node is keyed by the entry path the index stores. It shows the last path
            // part, and its image key is the extension from the last '.' after the last '/'.
            TreeNode file = tree.Nodes["HomeDomain"].Nodes["Library"].Nodes["Notes"].Nodes[notes];
            Assert.Equal(new[] { "notes.db", ".db" }, new[] { file.Text, file.ImageKey });
            // Album1's AlbumArt.db holds a PNG, and its folder gets an icon keyed by folder name
            // plus .alb, 16 pixels wide; Album2's unreadable entry keeps the .db key.
            Assert.Equal("Album1.alb", tree.Nodes["MediaDomain"].Nodes["Album1"].ImageKey);
            Assert.Equal(16, tree.ImageList.Images["Album1.alb"].Width);
            Assert.Equal(".db", tree.Nodes["MediaDomain"].Nodes["Album2"].Nodes[broken].ImageKey);
        }
    }

    private static byte[] Png()
    {
        using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(2, 2))
        using (MemoryStream stream = new MemoryStream())
        {
            image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return stream.ToArray();
        }
    }

    [Fact]
    public void FreeBuildExtractsOneCheckedFile()
    {
        using (Wizard wizard = new Wizard())
        {
            string folder = wizard.Backup("f", "Phone");
            Wizard.Entry(folder, "01", "HomeDomain", "Library/a.txt", new byte[] { 1, 0, 2 });
            Wizard.Info(folder, "02", "HomeDomain", "Library/b.txt", new byte[] { 3 });
            wizard.Scan();
            wizard.Click("btnNext");
            // With two files under the checked HomeDomain node, the build without hd is expected
            // to warn once and write only a.txt.
            wizard.Get<TreeView>("tvApplicationsFiles").Nodes["HomeDomain"].Checked = true;
            wizard.Click("btnNext");
            wizard.Extract();
            Assert.Contains("Only 1 photo / 1 will be extracted", wizard.Messages.Single());
            Assert.Equal(100, wizard.Get<ProgressBar>("pbTree").Value);
            Assert.Equal(new byte[] { 1, 0, 2 }, File.ReadAllBytes(Path.Combine(wizard.Out, "HomeDomain", "Library", "a.txt")));
            Assert.False(File.Exists(Path.Combine(wizard.Out, "HomeDomain", "Library", "b.txt")));
            Assert.StartsWith("1 / 1 file have been saved", wizard.Get<TextBox>("txtReport").Text);
            wizard.Click("btnNext");
            Assert.True(wizard.Form.IsDisposed);
        }
    }

    [Fact]
    public void ExtractionCleansNamesAsksBeforeOverwritingAndStaysInTheFolder()
    {
        using (Wizard wizard = new Wizard(bundled: true))
        {
            string folder = wizard.Backup("x", "Phone");
            // The characters of AppSettings.hj are dropped from names, so x:y?.txt is expected as
            // xy.txt.
            Wizard.Info(folder, "01", "D", "x:y?.txt", new byte[] { 1 });
            Wizard.Entry(folder, "02", "D", "old.txt", new byte[] { 2 });
            // This path climbs two levels above D; nothing may be written there, and a message
            // reports it instead.
            Wizard.Entry(folder, "03", "D", "../../evil.txt", new byte[] { 3 });
            Directory.CreateDirectory(Path.Combine(wizard.Out, "D"));
            File.WriteAllBytes(Path.Combine(wizard.Out, "D", "old.txt"), new byte[] { 9 });
            // Answering No to the overwrite question keeps the existing old.txt with its byte 9.
            wizard.Answer = text => text.StartsWith("The following file already exists") ? DialogResult.No : DialogResult.None;
            wizard.Scan();
            wizard.Click("btnNext");
            wizard.Get<TreeView>("tvApplicationsFiles").Nodes["D"].Checked = true;
            wizard.Click("btnNext");
            wizard.Extract();
            Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(wizard.Out, "D", "xy.txt")));
            Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(Path.Combine(wizard.Out, "D", "old.txt")));
            Assert.False(File.Exists(Path.Combine(wizard.Folder, "evil.txt")));
            // One message for the overwrite prompt and one for the path outside Out.
            Assert.Equal(2, wizard.Messages.Count(text => text.StartsWith("The following file already exists") || text.StartsWith("File path is outside the destination folder")));
        }
    }

    [Fact]
    public void BundledPhotoLibraryExtractsEveryPhoto()
    {
        using (Wizard wizard = new Wizard(bundled: true))
        {
            string folder = wizard.Backup("p", "Phone");
            Wizard.Info(folder, "01", "MediaDomain", "Library/Photos/1.jpg", new byte[] { 1 });
            Wizard.Entry(folder, "02", "MediaDomain", "Library/Photos/2.jpg", new byte[] { 2 });
            Wizard.Entry(folder, "03", "MediaDomain", "Library/notes.txt", new byte[] { 3 });
            wizard.Scan();
            // The filter takes the entries under MediaDomain/Library/Photos of both entry kinds,
            // leaves notes.txt and shows no message.
            wizard.ExtractFiltered("chkPhotoLibrary");
            string photos = Path.Combine(wizard.Out, "MediaDomain", "Library", "Photos");
            Assert.Equal(new byte[] { 1 }, File.ReadAllBytes(Path.Combine(photos, "1.jpg")));
            Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(Path.Combine(photos, "2.jpg")));
            Assert.False(File.Exists(Path.Combine(wizard.Out, "MediaDomain", "Library", "notes.txt")));
            Assert.Empty(wizard.Messages);
        }
    }
}
