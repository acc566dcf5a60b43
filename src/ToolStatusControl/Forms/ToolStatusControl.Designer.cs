namespace Telbezo.Palplus.Integration.Controls.ToolStatusControl.Forms
{
    using Telbezo.Palplus.Integration.Controls.Base;
    using Telbezo.Palplus.Integration.Controls.ToolStatusControl.WPF;

    partial class ToolStatusControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ElementHost2 elementHost2;
        private ToolStatusView _wpfControl;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.elementHost2 = new ElementHost2();
            this._wpfControl = new ToolStatusView();
            this.SuspendLayout();
            // 
            // elementHost2
            // 
            this.elementHost2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.elementHost2.Location = new System.Drawing.Point(0, 0);
            this.elementHost2.Name = "elementHost2";
            this.elementHost2.Size = new System.Drawing.Size(779, 762);
            this.elementHost2.TabIndex = 0;
            this.elementHost2.Text = "elementHost1";
            this.elementHost2.Child = this._wpfControl;
            // 
            // ToolStatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.elementHost2);
            this.Name = "ToolStatusControl";
            this.Size = new System.Drawing.Size(779, 762);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
