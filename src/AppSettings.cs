using System;
using System.IO;

/// <summary>
/// The program's fixed settings. hd marks the bundled build: it unlocks the filter exports and
/// lifts the one-file limit, so no setting, argument, file or environment variable turns it on.
/// </summary>
public static class AppSettings
{
    public static bool hd = false;
    public static readonly string he = string.Empty;
    public static readonly string hf = string.Empty;
    public static readonly bool hi = false;
    public static readonly string hj = ":*?\"<>|";

    /// <summary>
    /// The folder that holds one backup folder per device. Under Mono, ApplicationData follows
    /// XDG_CONFIG_HOME.
    /// </summary>
    public static string hg
    {
        get
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Apple Computer", "MobileSync", "Backup");
        }
    }

    public static void hk(Exception exception)
    {
        Console.Error.WriteLine(exception);
    }
}
