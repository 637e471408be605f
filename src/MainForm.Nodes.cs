using System.Collections.Generic;
using System.Windows.Forms;

public sealed partial class MainForm
{
    /// <summary>
    /// Adds the Name, the full source path, of every checked node without children, at any depth.
    /// </summary>
    private static List<string> fi(TreeNodeCollection nodes, List<string> list)
    {
        foreach (TreeNode node in nodes)
        {
            if (node.Nodes.Count > 0)
            {
                fi(node.Nodes, list);
            }
            else if (node.Checked)
            {
                list.Add(node.Name);
            }
        }
        return list;
    }

    private static void fi(TreeNodeCollection nodes, bool check)
    {
        foreach (TreeNode node in nodes)
        {
            node.Checked = check;
            fi(node.Nodes, check);
        }
    }
}
