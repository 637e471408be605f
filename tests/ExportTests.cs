/*
 * Checks the CSV exports of the bundled build and TableFile's own helpers. Each test stores an
 * SQLite file or property list as a backup entry, scans it and runs the extraction for one check
 * box. It then compares the written CSV text exactly. A prepared SMS.db in Out must keep its byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Claunia.PropertyList;
using Mono.Data.Sqlite;
using Xunit;

public class ExportTests
{
    [Fact]
    public void ContactsExportJoinsPartsMessagesAndLabels()
    {
        using (Wizard wizard = new Wizard(bundled: true))
        {
            byte[] database = Database(wizard, "CREATE TABLE part (group_id INTEGER, part_order INTEGER, text TEXT);"
                + "CREATE TABLE sms (group_id INTEGER, address TEXT, flags INTEGER, service TEXT, read INTEGER, sender TEXT, subject TEXT, status TEXT, date INTEGER);"
                + "CREATE TABLE address (value TEXT, label TEXT, type TEXT, address TEXT);"
                + "CREATE TABLE group_member (group_id INTEGER, address TEXT);"
                + "CREATE TABLE table_order_group (value TEXT, name TEXT, group_id INTEGER, sort_order INTEGER);"
                + "INSERT INTO part VALUES (7, 1, 'Hi, there');"
                + "INSERT INTO sms VALUES (7, '555', 2, 'SMS', 1, 'me', 'subj', 'ok', 86400);"
                + "INSERT INTO address VALUES ('v1', '_$!<Insert_Time>!$_', 'TEXT', '555'), ('v2', 'participant_type', 'TEXT', '555'), ('v3', 'other', 'INTEGER', '555'), ('v4', 'x', 'TEXT_PEOPLE', '555');"
                + "INSERT INTO group_member VALUES (7, '555');"
                + "INSERT INTO table_order_group VALUES ('u1', 'flags', 7, 1), ('u2', 'Deleted', 7, 2);");
            // With no domain, PackageFile names the entry by its path alone, Addressbook.sqlitedb.
            Wizard.Entry(wizard.Backup("c", "Phone"), "01", null, "Addressbook.sqlitedb", database);
            File.WriteAllBytes(Path.Combine(wizard.Out, "SMS.db"), new byte[] { 9 });
            wizard.Scan();
            wizard.ExtractFiltered("chkContacts");
            // The sms date, 86400 seconds, is exactly one day after the Unix epoch; the expected
            // text is that UTC instant formatted by DateTime.ToString in the current culture.
            string date = new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc).ToString();
            // The text Hi, there contains a comma and so is quoted. Each line ends in a line break
            // instead of a trailing comma, as EndLine replaces it.
            Assert.Equal("address,account,flags,service,read,sender,subject,text,total_parts,group,cdma_group_id,datetime,datetime_utc,status\n"
                + "1,\"Hi, there\",7,555,2,SMS,1,me,subj,ok," + date + ",v1,,,,,v2,,,,v3,v4,,u1,,,,u2\n", File.ReadAllText(Path.Combine(wizard.Out, "SMS.csv")));
            Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(Path.Combine(wizard.Out, "SMS.db")));
        }
    }

    [Theory]
    [InlineData("SMS.db", "chkiPhoneSMS2", "flags", "3.0", "3")]
    [InlineData("sms.db", "chkiPhoneSMS1", "recipients", "+1555 +1666", "+1555;+1666")]
    public void SmsExportWritesEachMessage(string entry, string box, string column, string value, string field)
    {
        using (Wizard wizard = new Wizard(bundled: true))
        {
            object stored = value;
            if (column == "recipients")
            {
                // For recipients the value is stored as a binary property list holding an array of
                // strings. The expected field is what Field makes of a _MULTI_VALUE column, items
                // joined with ';', so +1555 +1666 becomes +1555;+1666.
                stored = BinaryPropertyListWriter.WriteToArray(new NSArray(value.Split(' ').Select(item => (NSObject)new NSString(item)).ToArray()));
            }
            // The varying column is declared without a type, so SQLite keeps the bound value as
            // given: the text 3.0 or the blob.
            byte[] database = Database(wizard, "CREATE TABLE message (ROWID INTEGER PRIMARY KEY, name TEXT, handle_id INTEGER, " + column + ", text TEXT);"
                + "CREATE TABLE handle (ROWID INTEGER PRIMARY KEY, id TEXT);"
                + "INSERT INTO message VALUES (1, 'Bob', 1, @p0, 'hello');"
                + "INSERT INTO handle VALUES (1, '+1555');", stored);
            Wizard.Entry(wizard.Backup("s", "Phone"), "01", null, entry, database);
            File.WriteAllBytes(Path.Combine(wizard.Out, "SMS.db"), new byte[] { 9 });
            wizard.Scan();
            wizard.ExtractFiltered(box);
            // For flags, 3.0 is expected as 3, the way Field truncates INTEGER values through
            // decimal.
            Assert.Equal("ROWID,name,handle_id," + column + ",text,ROWID,id\n1,Bob,1," + field + ",hello,1,+1555\n", File.ReadAllText(Path.Combine(wizard.Out, "SMS.csv")));
            Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(Path.Combine(wizard.Out, "SMS.db")));
        }
    }

    /// <summary>
    /// A root dictionary gives one row and a root array one row per dictionary. Here 5.0 becomes 5
    /// as an INTEGER field, y,z is quoted, and both entries export to iTunes Preferences.csv.
    /// </summary>
    [Theory]
    [InlineData("iTunesPreferences.plist", "chkiPhoneiTunesPrefs", "<plist><dict><key>flags</key><string>5.0</string><key>name</key><string>Pod</string></dict></plist>", "flags,name\n5,Pod\n")]
    [InlineData("iTunesPrefs.plist", "chkiPodiTunesPrefs", "<plist><array><dict><key>a</key><integer>1</integer><key>b</key><string>x</string></dict><dict><key>a</key><integer>2</integer><key>b</key><string>y,z</string></dict></array></plist>", "a,b\n1,x\n2,\"y,z\"\n")]
    public void PreferencesExportWritesThePropertyList(string entry, string box, string plist, string csv)
    {
        using (Wizard wizard = new Wizard(bundled: true))
        {
            Wizard.Entry(wizard.Backup("i", "Phone"), "01", null, entry, Encoding.UTF8.GetBytes(plist));
            wizard.Scan();
            wizard.ExtractFiltered(box);
            Assert.Equal(csv, File.ReadAllText(Path.Combine(wizard.Out, "iTunes Preferences.csv")));
        }
    }

    /// <summary>
    /// The first case stores plain text long enough to be opened as a database; the second stores a
    /// real database with only an ABPerson table.
    /// </summary>
    [Theory]
    [InlineData("SMS.db", "chkiPhoneSMS2", null, "SQLite authentication required")]
    [InlineData("Addressbook.sqlitedb", "chkContacts", "CREATE TABLE ABPerson (First TEXT);", "SQLite error")]
    public void ADatabaseThatCannotBeReadIsReportedAndFilesStillCopy(string entry, string box, string script, string reason)
    {
        using (Wizard wizard = new Wizard(bundled: true))
        {
            string folder = wizard.Backup("n", "Phone");
            byte[] data = (script == null) ? Encoding.ASCII.GetBytes("this is no database, but long enough to be read as one") : Database(wizard, script);
            Wizard.Entry(folder, "01", null, entry, data);
            Wizard.Entry(folder, "02", "MediaDomain", "Library/Photos/1.jpg", new byte[] { 1 });
            wizard.Scan();
            // Both boxes run in one extraction: the failed export gives a single message, while
            // the photo is still copied and no SMS.db appears.
            wizard.ExtractFiltered(box, "chkPhotoLibrary");
            Assert.StartsWith("Cannot import iDevice SMS Database: " + reason, wizard.Messages.Single());
            Assert.True(File.Exists(Path.Combine(wizard.Out, "MediaDomain", "Library", "Photos", "1.jpg")));
            Assert.False(File.Exists(Path.Combine(wizard.Out, "SMS.db")));
        }
    }

    [Fact]
    public void MissingDatabasesAreRefusedAndFieldsQuotedWhereNeeded()
    {
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");
        // Query checks File.Exists before connecting, so a missing file throws
        // FileNotFoundException and is not created by opening SQLite.
        Assert.Throws<FileNotFoundException>(() => TableFile.au(missing, "SELECT 1"));
        Assert.False(File.Exists(missing));
        StringBuilder builder = new StringBuilder();
        foreach (string value in new[] { "plain", null, "say \"hi\"", "two\nlines", "a\rb" })
        {
            TableFile.au(builder, value);
        }
        // Traced: null becomes an empty field, say "hi" has its quotes doubled and is wrapped in
        // quotes, a line feed or carriage return also forces quoting, and every field ends with
        // ','.
        Assert.Equal("plain,,\"say \"\"hi\"\"\",\"two\nlines\",\"a\rb\",", builder.ToString());
    }

    private static byte[] Database(Wizard wizard, string script, params object[] values)
    {
        string file = Path.Combine(wizard.Folder, Guid.NewGuid().ToString("N"));
        using (SqliteConnection connection = new SqliteConnection("Data Source=" + file))
        {
            connection.Open();
            using (SqliteCommand command = new SqliteCommand(script, connection))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                }
                command.ExecuteNonQuery();
            }
        }
        return File.ReadAllBytes(file);
    }
}
