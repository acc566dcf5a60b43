namespace Telbezo.Palplus.Integration.Controls.TrayControls.Forms
{
  partial class TraySetupControl
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.elementHost1 = new Telbezo.Palplus.Integration.Controls.Base.ElementHost2();
      this.control = new Telbezo.Palplus.Integration.Controls.Wpf.TraySetupControl();
      this.SuspendLayout();
      // 
      // elementHost1
      // 
      this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.elementHost1.Location = new System.Drawing.Point(0, 0);
      this.elementHost1.Name = "elementHost1";
      this.elementHost1.Size = new System.Drawing.Size(830, 523);
      this.elementHost1.TabIndex = 0;
      this.elementHost1.Text = "elementHost1";
      this.elementHost1.Child = this.control;
      // 
      // TraySetupControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.elementHost1);
      this.Name = "TraySetupControl";
      this.Size = new System.Drawing.Size(830, 523);
      this.ResumeLayout(false);
    }

    private Telbezo.Palplus.Integration.Controls.Base.ElementHost2 elementHost1;
    private Telbezo.Palplus.Integration.Controls.Wpf.TraySetupControl control;
  }
}
