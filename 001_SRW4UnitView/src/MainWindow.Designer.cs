namespace SRW4UnitView
{
    partial class MainWindow
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.OpenBtn = new System.Windows.Forms.Button();
            this.UnitNumber = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.UnitViewBox = new System.Windows.Forms.PictureBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.UnitNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitViewBox)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "OpenRomDialog";
            this.openFileDialog.Filter = "SNES ROMz|*.smc";
            // 
            // OpenBtn
            // 
            this.OpenBtn.Location = new System.Drawing.Point(338, 309);
            this.OpenBtn.Name = "OpenBtn";
            this.OpenBtn.Size = new System.Drawing.Size(75, 23);
            this.OpenBtn.TabIndex = 0;
            this.OpenBtn.Text = "Open";
            this.OpenBtn.UseVisualStyleBackColor = true;
            this.OpenBtn.Click += new System.EventHandler(this.OpenBtn_Click);
            // 
            // UnitNumber
            // 
            this.UnitNumber.Location = new System.Drawing.Point(338, 284);
            this.UnitNumber.Maximum = new decimal(new int[] {
            240,
            0,
            0,
            0});
            this.UnitNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UnitNumber.Name = "UnitNumber";
            this.UnitNumber.Size = new System.Drawing.Size(75, 19);
            this.UnitNumber.TabIndex = 2;
            this.UnitNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.UnitNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.UnitNumber.ValueChanged += new System.EventHandler(this.UnitNumber_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(339, 266);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Unit No.";
            // 
            // UnitViewBox
            // 
            this.UnitViewBox.BackgroundImage = global::SRW4UnitView.Properties.Resources.bg0;
            this.UnitViewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.UnitViewBox.Location = new System.Drawing.Point(12, 12);
            this.UnitViewBox.Name = "UnitViewBox";
            this.UnitViewBox.Size = new System.Drawing.Size(320, 320);
            this.UnitViewBox.TabIndex = 1;
            this.UnitViewBox.TabStop = false;
            // 
            // textBox1
            // 
            this.textBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBox1.Location = new System.Drawing.Point(12, 338);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(400, 109);
            this.textBox1.TabIndex = 4;
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(425, 459);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.UnitNumber);
            this.Controls.Add(this.UnitViewBox);
            this.Controls.Add(this.OpenBtn);
            this.Name = "MainWindow";
            this.Text = "SRW4 UnitViewer";
            ((System.ComponentModel.ISupportInitialize)(this.UnitNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.UnitViewBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button OpenBtn;
        private System.Windows.Forms.PictureBox UnitViewBox;
        private System.Windows.Forms.NumericUpDown UnitNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox1;

    }
}
