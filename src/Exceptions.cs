using System;

/// <summary>A backup entry whose contents are not a property list.</summary>
public class CacheException : Exception
{
    public CacheException(string message, Exception inner) : base(message, inner)
    {
    }
}

/// <summary>A backup entry that names no path.</summary>
public class CacheFileException : CacheException
{
    public CacheFileException(string message) : base(message, null)
    {
    }
}

/// <summary>A backup entry whose data file can't be read.</summary>
public class ImageFailureException : Exception
{
    public ImageFailureException(string message, Exception inner) : base(message, inner)
    {
    }
}
