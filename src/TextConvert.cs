using System.Globalization;

public static class TextConvert
{
    public static string la(object value)
    {
        return (value == null) ? string.Empty : value.ToString();
    }

    public static string la(long value)
    {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The extension of the name, dot included: from its last '.' after its last '/', or "" where
    /// there is none.
    /// </summary>
    public static string la(char[] name)
    {
        string text = new string(name);
        int dot = text.LastIndexOf('.');
        if (dot <= text.LastIndexOf('/'))
        {
            return string.Empty;
        }
        return text.Substring(dot);
    }
}
