using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Claunia.PropertyList;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives MainForm as the program starts it, in a folder of its own: XDG_CONFIG_HOME points the
/// backup root there, and the update check goes through a proxy setting on this machine. Message
/// boxes and dialogs are answered from a timer, as a person would answer them.
/// </summary>
sealed class Wizard : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Messages = new List<string>();
    public Func<string, DialogResult> Answer = text => DialogResult.None;
    public Action<Form> OnDialog = dialog => { };
    public MainForm Form;
    private readonly Dictionary<Form, int> shown = new Dictionary<Form, int>();
    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

    /// <summary>
    /// Mono's X11 driver creates an input context for each window. Message boxes that MainForm
    /// shows from its workers make one on another thread, which can crash libX11; the tests turn
    /// input methods off before the first window.
    /// </summary>
    static Wizard()
    {
        Environment.SetEnvironmentVariable("MONO_WINFORMS_XIM_STYLE", "disabled");
    }

    public Wizard(bool bundled = false, int proxyPort = 9)
    {
        Directory.CreateDirectory(this.Out);
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", this.Folder);
        WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + proxyPort);
        AppSettings.hd = bundled;
        this.timer.Interval = 30;
        this.timer.Tick += (s, e) => this.AnswerDialogs();
        this.timer.Start();
        this.Form = new MainForm();
        this.Form.Show();
    }

    /// <summary>The program's own version, as MainForm reads it.</summary>
    public static string Version
    {
        get { return typeof(MainForm).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion; }
    }

    public string Out
    {
        get { return Path.Combine(this.Folder, "out"); }
    }

    public T Get<T>(string name)
    {
        return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(this.Form);
    }

    public void Set(string name, object value)
    {
        typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(this.Form, value);
    }

    public void Click(string button)
    {
        Button control = this.Get<Button>(button);
        if (!control.Enabled)
        {
            throw new InvalidOperationException(button + " is off");
        }
        control.PerformClick();
    }

    public void Until(Func<bool> condition)
    {
        DateTime deadline = DateTime.Now.AddSeconds(60);
        while (!condition())
        {
            if (DateTime.Now > deadline)
            {
                throw new TimeoutException();
            }
            Application.DoEvents();
            Thread.Sleep(5);
        }
    }

    /// <summary>Approves the licence and opens the backup list.</summary>
    public void ToBackupList()
    {
        this.Get<CheckBox>("chkApproveLicence").Checked = true;
        this.Click("btnNext");
    }

    /// <summary>Scans the chosen backup, up to the options step.</summary>
    public void Scan()
    {
        this.ToBackupList();
        this.Click("btnNext");
        this.Until(() => this.Get<int>("currentStep") == 2);
    }

    /// <summary>From the options step, in filter mode, through the extraction to its summary.</summary>
    public void ExtractFiltered(params string[] boxes)
    {
        this.Get<RadioButton>("optFilters").Checked = true;
        foreach (string box in boxes)
        {
            this.Get<CheckBox>(box).Checked = true;
        }
        this.Click("btnNext");
        this.Extract();
    }

    /// <summary>From the output folder step through the extraction to its summary.</summary>
    public void Extract()
    {
        this.Get<TextBox>("outputPathBox").Text = this.Out;
        this.Get<System.Windows.Forms.Timer>("progressTimer").Interval = 1;
        this.Click("btnNext");
        this.Until(() => this.Get<Panel>("pnlDone").Visible);
    }

    /// <summary>
    /// Answers each showing of a dialog once it has stood modal and visible for three ticks, so
    /// that its modal loop, on whichever thread it runs, is the one that takes the answer.
    /// </summary>
    private void AnswerDialogs()
    {
        foreach (Form dialog in ToArray())
        {
            int ticks;
            this.shown.TryGetValue(dialog, out ticks);
            this.shown[dialog] = ticks = (dialog.IsHandleCreated && dialog.Visible && dialog.Modal) ? ((ticks < 0) ? ticks : (ticks + 1)) : 0;
            if ((dialog == this.Form) || (ticks != 3))
            {
                continue;
            }
            this.shown[dialog] = -1;
            FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (text == null)
            {
                this.OnDialog(dialog);
                continue;
            }
            string message = (string)text.GetValue(dialog);
            this.Messages.Add(message);
            DialogResult result = this.Answer(message);
            if (result == DialogResult.None)
            {
                int buttons = (int)dialog.GetType().GetField("msgbox_buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                result = ((buttons == (int)MessageBoxButtons.YesNo) || (buttons == (int)MessageBoxButtons.YesNoCancel)) ? DialogResult.Yes : DialogResult.OK;
            }
            dialog.BeginInvoke(new MethodInvoker(() => dialog.DialogResult = result));
        }
    }

    /// <summary>The open forms; none while another thread changes the list, until the next tick.</summary>
    private static Form[] ToArray()
    {
        try
        {
            Form[] forms = new Form[Application.OpenForms.Count];
            ((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
            return forms;
        }
        catch (ArgumentException)
        {
            return new Form[0];
        }
    }

    public void Dispose()
    {
        this.timer.Stop();
        this.Form.Dispose();
        AppSettings.hd = false;
        Directory.Delete(this.Folder, true);
    }

    /// <summary>Writes a backup folder under the backup root: Info.plist, Manifest.plist, and its entries.</summary>
    public string Backup(string name, string device, bool encrypted = false)
    {
        string folder = Path.Combine(AppSettings.hg, name);
        Directory.CreateDirectory(folder);
        NSDictionary info = new NSDictionary();
        info.Add("Device Name", device);
        info.Add("Product Type", "iPhone1,2");
        info.Add("Product Version", "3.1.3");
        info.Add("Target Identifier", name);
        PropertyListParser.SaveAsXml(info, new FileInfo(Path.Combine(folder, "Info.plist")));
        NSDictionary manifest = new NSDictionary();
        manifest.Add("IsEncrypted", encrypted);
        PropertyListParser.SaveAsBinary(manifest, new FileInfo(Path.Combine(folder, "Manifest.plist")));
        return folder;
    }

    /// <summary>A .mdbackup entry that holds its domain, path and data.</summary>
    public static string Entry(string folder, string file, string domain, string path, byte[] data)
    {
        NSDictionary entry = Metadata(domain, path);
        entry.Add("Data", new NSData(data));
        string name = Path.Combine(folder, file + ".mdbackup");
        PropertyListParser.SaveAsBinary(entry, new FileInfo(name));
        return name;
    }

    /// <summary>A .mdinfo entry whose data lies in the .mddata file beside it.</summary>
    public static string Info(string folder, string file, string domain, string path, byte[] data)
    {
        NSDictionary entry = new NSDictionary();
        entry.Add("Metadata", new NSData(BinaryPropertyListWriter.WriteToArray(Metadata(domain, path))));
        string name = Path.Combine(folder, file + ".mdinfo");
        PropertyListParser.SaveAsBinary(entry, new FileInfo(name));
        File.WriteAllBytes(Path.Combine(folder, file + ".mddata"), data);
        return name;
    }

    private static NSDictionary Metadata(string domain, string path)
    {
        NSDictionary entry = new NSDictionary();
        if (domain != null)
        {
            entry.Add("Domain", domain);
        }
        entry.Add("Path", path);
        return entry;
    }
}
