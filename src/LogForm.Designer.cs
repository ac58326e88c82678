namespace VELRALIX
{
    partial class LogForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.logEdit = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // logEdit
            // 
            this.logEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logEdit.Location = new System.Drawing.Point(0, 0);
            this.logEdit.Name = "logEdit";
            this.logEdit.Size = new System.Drawing.Size(522, 283);
            this.logEdit.TabIndex = 0;
            this.logEdit.Text = "";
            // 
            // LogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 283);
            this.Controls.Add(this.logEdit);
            this.Name = "LogForm";
            this.Text = "LogForm";
            this.ResumeLayout(false);
        }

        public System.Windows.Forms.RichTextBox logEdit;
    }
}
