using System;
using System.IO;
using Claunia.PropertyList;

/// <summary>
/// One entry of a backup: a .mdbackup property list that holds Domain, Path and Data, or a
/// .mdinfo property list whose Metadata holds Domain and Path, its contents lying in the .mddata
/// file beside it.
/// </summary>
public class PackageFile
{
    /// <summary>The logical name: Domain/Path, or Path alone.</summary>
    public string gu;

    /// <summary>The contents held in the entry; null where they lie in the .mddata file.</summary>
    public byte[] gv;

    private readonly string file;

    private PackageFile(string file)
    {
        this.file = file;
    }

    public static PackageFile hc(string file)
    {
        PackageFile package = new PackageFile(file);
        NSDictionary entry = Parse(File.ReadAllBytes(file), file);
        NSData metadata = Value(entry, "Metadata") as NSData;
        if (metadata != null)
        {
            entry = Parse(metadata.Bytes, file);
        }
        string path = TextConvert.la(Value(entry, "Path"));
        if (path.Length == 0)
        {
            throw new CacheFileException("The backup entry " + file + " names no path.");
        }
        string domain = TextConvert.la(Value(entry, "Domain"));
        package.gu = (domain.Length == 0) ? path : (domain + "/" + path);
        NSData data = Value(entry, "Data") as NSData;
        package.gv = (data == null) ? null : data.Bytes;
        return package;
    }

    internal static NSObject Value(NSDictionary dictionary, string key)
    {
        NSObject value;
        return dictionary.TryGetValue(key, out value) ? value : null;
    }

    private static NSDictionary Parse(byte[] bytes, string file)
    {
        NSDictionary dictionary;
        try
        {
            dictionary = PropertyListParser.Parse(bytes) as NSDictionary;
        }
        catch (Exception exception)
        {
            throw new CacheException("The backup entry " + file + " is not a property list.", exception);
        }
        if (dictionary == null)
        {
            throw new CacheException("The backup entry " + file + " is not a dictionary.", null);
        }
        return dictionary;
    }

    /// <summary>True where the contents are held in the entry itself.</summary>
    public bool hc()
    {
        return this.gv != null;
    }

    public string md()
    {
        return Path.ChangeExtension(this.file, ".mddata");
    }

    public byte[] mc()
    {
        if (this.gv != null)
        {
            return this.gv;
        }
        try
        {
            return File.ReadAllBytes(this.md());
        }
        catch (Exception exception)
        {
            throw new ImageFailureException("Cannot read " + this.md(), exception);
        }
    }
}
