namespace SuperRobotWar4_UnitEditer
{
    partial class UnitEncoder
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
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.OpenBMPFile = new System.Windows.Forms.Button();
            this.EncodeBtn = new System.Windows.Forms.Button();
            this.SaveBinFile = new System.Windows.Forms.Button();
            this.SavePaletBtn = new System.Windows.Forms.Button();
            this.TileViewBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.TileViewBox)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // OpenBMPFile
            // 
            this.OpenBMPFile.Location = new System.Drawing.Point(13, 12);
            this.OpenBMPFile.Name = "OpenBMPFile";
            this.OpenBMPFile.Size = new System.Drawing.Size(75, 23);
            this.OpenBMPFile.TabIndex = 0;
            this.OpenBMPFile.Text = "Open";
            this.OpenBMPFile.UseVisualStyleBackColor = true;
            this.OpenBMPFile.Click += new System.EventHandler(this.OpenBMPFile_Click);
            // 
            // EncodeBtn
            // 
            this.EncodeBtn.Location = new System.Drawing.Point(13, 41);
            this.EncodeBtn.Name = "EncodeBtn";
            this.EncodeBtn.Size = new System.Drawing.Size(75, 23);
            this.EncodeBtn.TabIndex = 1;
            this.EncodeBtn.Text = "Encode";
            this.EncodeBtn.UseVisualStyleBackColor = true;
            this.EncodeBtn.Click += new System.EventHandler(this.EncodeBtn_Click);
            // 
            // SaveBinFile
            // 
            this.SaveBinFile.Location = new System.Drawing.Point(324, 12);
            this.SaveBinFile.Name = "SaveBinFile";
            this.SaveBinFile.Size = new System.Drawing.Size(75, 23);
            this.SaveBinFile.TabIndex = 2;
            this.SaveBinFile.Text = "WriteBin";
            this.SaveBinFile.UseVisualStyleBackColor = true;
            this.SaveBinFile.Click += new System.EventHandler(this.SaveBinFile_Click);
            // 
            // SavePaletBtn
            // 
            this.SavePaletBtn.Location = new System.Drawing.Point(324, 41);
            this.SavePaletBtn.Name = "SavePaletBtn";
            this.SavePaletBtn.Size = new System.Drawing.Size(75, 23);
            this.SavePaletBtn.TabIndex = 5;
            this.SavePaletBtn.Text = "WritePal";
            this.SavePaletBtn.UseVisualStyleBackColor = true;
            this.SavePaletBtn.Click += new System.EventHandler(this.SavePaletBtn_Click);
            // 
            // TileViewBox
            // 
            this.TileViewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.TileViewBox.Location = new System.Drawing.Point(12, 70);
            this.TileViewBox.Name = "TileViewBox";
            this.TileViewBox.Size = new System.Drawing.Size(389, 195);
            this.TileViewBox.TabIndex = 6;
            this.TileViewBox.TabStop = false;
            // 
            // UnitEncoder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 273);
            this.Controls.Add(this.TileViewBox);
            this.Controls.Add(this.SavePaletBtn);
            this.Controls.Add(this.SaveBinFile);
            this.Controls.Add(this.EncodeBtn);
            this.Controls.Add(this.OpenBMPFile);
            this.Name = "UnitEncoder";
            this.Text = "Unit Encoder";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.RepaintWindow);
            ((System.ComponentModel.ISupportInitialize)(this.TileViewBox)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button OpenBMPFile;
        private System.Windows.Forms.Button EncodeBtn;
        private System.Windows.Forms.Button SaveBinFile;
        private System.Windows.Forms.Button SavePaletBtn;
        private System.Windows.Forms.PictureBox TileViewBox;
    }
}
