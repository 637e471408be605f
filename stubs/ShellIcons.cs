// Stand-in for the Windows shell's icon lookup, which these machines lack. It finds no shell
// icon, so MainForm falls back to its own default icon and leaves folder nodes without one.
using System.Drawing;

public static class ShellIcons
{
    public static Icon GetFolderIcon()
    {
        return null;
    }

    public static Icon GetFileIcon(string name)
    {
        return null;
    }
}
