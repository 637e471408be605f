/*
 * Describes the operating system by Environment.OSVersion's text, through an instance.
 */
using System;

public class SystemInfo
{
    public static SystemInfo hy()
    {
        return new SystemInfo();
    }

    public string mf()
    {
        return Environment.OSVersion.ToString();
    }
}
