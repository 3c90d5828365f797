namespace USBHandleKeyBoard
{
    partial class MainForm
    {
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.TextBox txtKey;
        private System.Windows.Forms.PropertyGrid pgKeyModel;

        /// <summary>
        /// Lays out the Read button, the key text and the KeyModel's values
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRead = new System.Windows.Forms.Button();
            this.txtKey = new System.Windows.Forms.TextBox();
            this.pgKeyModel = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(12, 12);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(75, 23);
            this.btnRead.Text = "Read";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // txtKey
            // 
            this.txtKey.Location = new System.Drawing.Point(93, 14);
            this.txtKey.Name = "txtKey";
            this.txtKey.ReadOnly = true;
            this.txtKey.Size = new System.Drawing.Size(279, 20);
            // 
            // pgKeyModel
            // 
            this.pgKeyModel.Location = new System.Drawing.Point(12, 41);
            this.pgKeyModel.Name = "pgKeyModel";
            this.pgKeyModel.Size = new System.Drawing.Size(360, 308);
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(384, 361);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.txtKey);
            this.Controls.Add(this.pgKeyModel);
            this.Name = "MainForm";
            this.Text = "USBHandleKeyBoard";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
