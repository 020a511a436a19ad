namespace SuperRobotWar4_UnitEditer
{
	partial class MainWindow
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button OpenBtn;
		private System.Windows.Forms.PictureBox UnitViewBox;
		private System.Windows.Forms.NumericUpDown UnitNumber;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Button TileEditBtn;
		private System.Windows.Forms.Button SaveFileBtn;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.Button UnitEncordeBtn;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.NumericUpDown TileNumber;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown TileBankNum;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown TilePosX;
		private System.Windows.Forms.NumericUpDown TilePosY;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox TileMode;
		private System.Windows.Forms.Button TileChangeBtn;
		private System.Windows.Forms.Button TileDisposeBtn;
		private System.Windows.Forms.Button TileExtendBtn;
		private System.Windows.Forms.GroupBox groupBox2;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.OpenBtn = new System.Windows.Forms.Button();
			this.UnitNumber = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.TileEditBtn = new System.Windows.Forms.Button();
			this.SaveFileBtn = new System.Windows.Forms.Button();
			this.UnitViewBox = new System.Windows.Forms.PictureBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.UnitEncordeBtn = new System.Windows.Forms.Button();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.TileExtendBtn = new System.Windows.Forms.Button();
			this.TileDisposeBtn = new System.Windows.Forms.Button();
			this.TileChangeBtn = new System.Windows.Forms.Button();
			this.TileMode = new System.Windows.Forms.CheckBox();
			this.label5 = new System.Windows.Forms.Label();
			this.TilePosY = new System.Windows.Forms.NumericUpDown();
			this.TilePosX = new System.Windows.Forms.NumericUpDown();
			this.label3 = new System.Windows.Forms.Label();
			this.TileBankNum = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.TileNumber = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.UnitNumber)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.UnitViewBox)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.TilePosY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TilePosX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TileBankNum)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TileNumber)).BeginInit();
			this.SuspendLayout();
			//
			// openFileDialog
			//
			this.openFileDialog.FileName = "OpenRomDialog";
			this.openFileDialog.Filter = "SNES ROMz|*.smc";
			//
			// OpenBtn
			//
			this.OpenBtn.Location = new System.Drawing.Point(338, 12);
			this.OpenBtn.Name = "OpenBtn";
			this.OpenBtn.Size = new System.Drawing.Size(75, 23);
			this.OpenBtn.TabIndex = 0;
			this.OpenBtn.Text = "Open";
			this.OpenBtn.UseVisualStyleBackColor = true;
			this.OpenBtn.Click += new System.EventHandler(this.OpenBtn_Click);
			//
			// UnitNumber
			//
			this.UnitNumber.Hexadecimal = true;
			this.UnitNumber.Location = new System.Drawing.Point(338, 255);
			this.UnitNumber.Maximum = new decimal(new int[] { 303, 0, 0, 0 });
			this.UnitNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.UnitNumber.Name = "UnitNumber";
			this.UnitNumber.Size = new System.Drawing.Size(75, 19);
			this.UnitNumber.TabIndex = 2;
			this.UnitNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.UnitNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
			this.UnitNumber.ValueChanged += new System.EventHandler(this.UnitNumber_ValueChanged);
			//
			// label1
			//
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(336, 240);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "Unit No.";
			//
			// textBox1
			//
			this.textBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.textBox1.Location = new System.Drawing.Point(12, 451);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBox1.Size = new System.Drawing.Size(401, 113);
			this.textBox1.TabIndex = 4;
			this.textBox1.Visible = false;
			//
			// TileEditBtn
			//
			this.TileEditBtn.Location = new System.Drawing.Point(338, 280);
			this.TileEditBtn.Name = "TileEditBtn";
			this.TileEditBtn.Size = new System.Drawing.Size(75, 23);
			this.TileEditBtn.TabIndex = 5;
			this.TileEditBtn.Text = "能力値";
			this.TileEditBtn.UseVisualStyleBackColor = true;
			this.TileEditBtn.Click += new System.EventHandler(this.TileEditBtn_Click);
			//
			// SaveFileBtn
			//
			this.SaveFileBtn.Location = new System.Drawing.Point(338, 41);
			this.SaveFileBtn.Name = "SaveFileBtn";
			this.SaveFileBtn.Size = new System.Drawing.Size(75, 23);
			this.SaveFileBtn.TabIndex = 6;
			this.SaveFileBtn.Text = "Save";
			this.SaveFileBtn.UseVisualStyleBackColor = true;
			this.SaveFileBtn.Click += new System.EventHandler(this.SaveFileBtn_Click);
			//
			// UnitViewBox
			//
			this.UnitViewBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.UnitViewBox.Location = new System.Drawing.Point(12, 12);
			this.UnitViewBox.Name = "UnitViewBox";
			this.UnitViewBox.Size = new System.Drawing.Size(320, 320);
			this.UnitViewBox.TabIndex = 1;
			this.UnitViewBox.TabStop = false;
			//
			// saveFileDialog1
			//
			this.saveFileDialog1.Filter = "SNES ROMz|*.smc";
			//
			// UnitEncordeBtn
			//
			this.UnitEncordeBtn.Location = new System.Drawing.Point(338, 309);
			this.UnitEncordeBtn.Name = "UnitEncordeBtn";
			this.UnitEncordeBtn.Size = new System.Drawing.Size(75, 23);
			this.UnitEncordeBtn.TabIndex = 7;
			this.UnitEncordeBtn.Text = "UnitEnc";
			this.UnitEncordeBtn.UseVisualStyleBackColor = true;
			this.UnitEncordeBtn.Click += new System.EventHandler(this.UnitEncordeBtn_Click);
			//
			// groupBox1
			//
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.TileChangeBtn);
			this.groupBox1.Controls.Add(this.TileMode);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.TilePosY);
			this.groupBox1.Controls.Add(this.TilePosX);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.TileBankNum);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.TileNumber);
			this.groupBox1.Location = new System.Drawing.Point(12, 338);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(401, 100);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "タイル";
			//
			// groupBox2
			//
			this.groupBox2.Controls.Add(this.TileExtendBtn);
			this.groupBox2.Controls.Add(this.TileDisposeBtn);
			this.groupBox2.Location = new System.Drawing.Point(320, 10);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(75, 84);
			this.groupBox2.TabIndex = 14;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "タイル数";
			//
			// TileExtendBtn
			//
			this.TileExtendBtn.Location = new System.Drawing.Point(6, 47);
			this.TileExtendBtn.Name = "TileExtendBtn";
			this.TileExtendBtn.Size = new System.Drawing.Size(63, 23);
			this.TileExtendBtn.TabIndex = 7;
			this.TileExtendBtn.Text = "Extend";
			this.TileExtendBtn.UseVisualStyleBackColor = true;
			this.TileExtendBtn.Click += new System.EventHandler(this.TileExtendBtn_Click);
			//
			// TileDisposeBtn
			//
			this.TileDisposeBtn.Location = new System.Drawing.Point(6, 18);
			this.TileDisposeBtn.Name = "TileDisposeBtn";
			this.TileDisposeBtn.Size = new System.Drawing.Size(63, 23);
			this.TileDisposeBtn.TabIndex = 6;
			this.TileDisposeBtn.Text = "Dispose";
			this.TileDisposeBtn.UseVisualStyleBackColor = true;
			this.TileDisposeBtn.Click += new System.EventHandler(this.TileDisposeBtn_Click);
			//
			// TileChangeBtn
			//
			this.TileChangeBtn.Location = new System.Drawing.Point(242, 68);
			this.TileChangeBtn.Name = "TileChangeBtn";
			this.TileChangeBtn.Size = new System.Drawing.Size(72, 23);
			this.TileChangeBtn.TabIndex = 5;
			this.TileChangeBtn.Text = "OK";
			this.TileChangeBtn.UseVisualStyleBackColor = true;
			this.TileChangeBtn.Click += new System.EventHandler(this.TileChangeBtn_Click);
			//
			// TileMode
			//
			this.TileMode.AutoSize = true;
			this.TileMode.Checked = true;
			this.TileMode.CheckState = System.Windows.Forms.CheckState.Checked;
			this.TileMode.Location = new System.Drawing.Point(8, 72);
			this.TileMode.Name = "TileMode";
			this.TileMode.Size = new System.Drawing.Size(54, 16);
			this.TileMode.TabIndex = 4;
			this.TileMode.Text = "16*16";
			this.TileMode.UseVisualStyleBackColor = true;
			//
			// label5
			//
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(158, 45);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(78, 12);
			this.label5.TabIndex = 13;
			this.label5.Text = "Y (-127～127)";
			//
			// TilePosY
			//
			this.TilePosY.Location = new System.Drawing.Point(242, 43);
			this.TilePosY.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
			this.TilePosY.Minimum = new decimal(new int[] { 127, 0, 0, -2147483648 });
			this.TilePosY.Name = "TilePosY";
			this.TilePosY.Size = new System.Drawing.Size(72, 19);
			this.TilePosY.TabIndex = 3;
			this.TilePosY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// TilePosX
			//
			this.TilePosX.Location = new System.Drawing.Point(242, 18);
			this.TilePosX.Maximum = new decimal(new int[] { 127, 0, 0, 0 });
			this.TilePosX.Minimum = new decimal(new int[] { 127, 0, 0, -2147483648 });
			this.TilePosX.Name = "TilePosX";
			this.TilePosX.Size = new System.Drawing.Size(72, 19);
			this.TilePosX.TabIndex = 2;
			this.TilePosX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// label3
			//
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(158, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(78, 12);
			this.label3.TabIndex = 11;
			this.label3.Text = "X (-127～127)";
			//
			// TileBankNum
			//
			this.TileBankNum.Hexadecimal = true;
			this.TileBankNum.Location = new System.Drawing.Point(91, 43);
			this.TileBankNum.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
			this.TileBankNum.Name = "TileBankNum";
			this.TileBankNum.Size = new System.Drawing.Size(44, 19);
			this.TileBankNum.TabIndex = 1;
			this.TileBankNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			//
			// label2
			//
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(79, 12);
			this.label2.TabIndex = 10;
			this.label2.Text = "Bank No.(Hex)";
			//
			// label4
			//
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 12);
			this.label4.TabIndex = 9;
			this.label4.Text = "Tile No.";
			//
			// TileNumber
			//
			this.TileNumber.Location = new System.Drawing.Point(91, 18);
			this.TileNumber.Maximum = new decimal(new int[] { 128, 0, 0, 0 });
			this.TileNumber.Name = "TileNumber";
			this.TileNumber.Size = new System.Drawing.Size(44, 19);
			this.TileNumber.TabIndex = 0;
			this.TileNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TileNumber.ValueChanged += new System.EventHandler(this.TileNo_ValueChanged);
			//
			// MainWindow
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(425, 460);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.UnitEncordeBtn);
			this.Controls.Add(this.SaveFileBtn);
			this.Controls.Add(this.TileEditBtn);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.UnitNumber);
			this.Controls.Add(this.UnitViewBox);
			this.Controls.Add(this.OpenBtn);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MainWindow";
			this.Text = "SuperRobotWar4 UnitEditor ";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.RePaintWin);
			((System.ComponentModel.ISupportInitialize)(this.UnitNumber)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.UnitViewBox)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.TilePosY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TilePosX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TileBankNum)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TileNumber)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
