/*
 * A fixed-size dialog of read-only text, closed by its OK button, which Enter also presses.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The Privacy dialog: what the program sends, and to whom.
/// </summary>
public sealed class InfoForm : Form
{
    private TextBox txtInfo;
    private Button btnOk;

    public InfoForm()
    {
        this.InitializeComponent();
    }

    private void InitializeComponent()
    {
        this.txtInfo = new TextBox();
        this.btnOk = new Button();
        base.SuspendLayout();
        this.txtInfo.Location = new System.Drawing.Point(12, 12);
        this.txtInfo.Multiline = true;
        this.txtInfo.Name = "txtInfo";
        this.txtInfo.ReadOnly = true;
        this.txtInfo.Size = new System.Drawing.Size(0x144, 0x78);
        this.txtInfo.TabIndex = 0;
        this.txtInfo.Text = "Your backups are read on this computer only: no file, name or content of a backup leaves it.\r\n\r\nAt start, the program asks its web site whether a newer version exists. That request carries the program's version and a description of the operating system, nothing else.";
        this.btnOk.DialogResult = DialogResult.OK;
        this.btnOk.Location = new System.Drawing.Point(0x105, 0x90);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(0x4b, 0x17);
        this.btnOk.TabIndex = 1;
        this.btnOk.Text = "OK";
        this.btnOk.UseVisualStyleBackColor = true;
        base.AcceptButton = this.btnOk;
        base.AutoScaleDimensions = new SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(0x15c, 0xb3);
        base.Controls.Add(this.txtInfo);
        base.Controls.Add(this.btnOk);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "InfoForm";
        base.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Privacy";
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
