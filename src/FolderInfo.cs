/*
 * Gathers what the backup list shows for one device folder: its entry files, sorted ordinally, and
 * fields read from Info.plist and Manifest.plist. Both property lists go through Read, so a
 * missing or unreadable file leaves the fields empty or false instead of throwing. ToString gives
 * the display name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Claunia.PropertyList;

/// <summary>
/// One device's backup folder: its entry files and what its Info.plist and Manifest.plist say.
/// </summary>
public class FolderInfo
{
    public readonly string DirectoryPath;
    public readonly List<string> Files = new List<string>();
    public readonly string HardwareModel;
    public readonly string IOSVersion;
    public readonly string BackupID;
    public readonly bool IsEncrypted;
    public readonly bool IsFullBackup;
    private readonly string name;

    public FolderInfo(string directory)
    {
        this.DirectoryPath = directory;
        if (Directory.Exists(directory))
        {
            this.Files.AddRange(Directory.GetFiles(directory, "*.mdbackup"));
            this.Files.AddRange(Directory.GetFiles(directory, "*.mdinfo"));
            // The ordinal sort merges both kinds into one order: 02.mdinfo and 01.mdbackup end up
            // as 01.mdbackup, then 02.mdinfo.
            this.Files.Sort(StringComparer.Ordinal);
        }
        NSDictionary info = Read(Path.Combine(directory, "Info.plist"));
        this.HardwareModel = TextConvert.la(PackageFile.Value(info, "Product Type"));
        this.IOSVersion = TextConvert.la(PackageFile.Value(info, "Product Version"));
        this.BackupID = TextConvert.la(PackageFile.Value(info, "Target Identifier"));
        string deviceName = TextConvert.la(PackageFile.Value(info, "Device Name"));
        string folderName = Path.GetFileName(directory.TrimEnd(Path.DirectorySeparatorChar));
        // With no Device Name the folder name alone is shown: a folder aaa without Info.plist
        // displays as aaa, and with the name Phone it shows Phone (aaa).
        this.name = (deviceName.Length == 0) ? folderName : (deviceName + " (" + folderName + ")");
        NSNumber encrypted = PackageFile.Value(Read(Path.Combine(directory, "Manifest.plist")), "IsEncrypted") as NSNumber;
        // A missing key, or a value that is not a number, gives false.
        this.IsEncrypted = (encrypted != null) && encrypted.ToBool();
        this.IsFullBackup = File.Exists(Path.Combine(directory, "Manifest.mbdb"));
    }

    /// <summary>The property list's root dictionary; an empty one where the file is missing or unreadable.</summary>
    private static NSDictionary Read(string file)
    {
        try
        {
            return (PropertyListParser.Parse(file) as NSDictionary) ?? new NSDictionary();
        }
        catch (Exception)
        {
            return new NSDictionary();
        }
    }

    public override string ToString()
    {
        return this.name;
    }
}
