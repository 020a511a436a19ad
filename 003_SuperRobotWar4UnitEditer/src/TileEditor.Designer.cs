namespace SuperRobotWar4_UnitEditer
{
    partial class TileEditor
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.TileNumber = new System.Windows.Forms.NumericUpDown();
            this.TilePosX = new System.Windows.Forms.NumericUpDown();
            this.TilePosY = new System.Windows.Forms.NumericUpDown();
            this.TileBankNum = new System.Windows.Forms.NumericUpDown();
            this.TileChangeBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.TileMode = new System.Windows.Forms.CheckBox();
            this.TileDisposeBtn = new System.Windows.Forms.Button();
            this.TileExtendBtn = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.TileNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TilePosX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TilePosY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.TileBankNum)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TileNumber
            // 
            this.TileNumber.Location = new System.Drawing.Point(124, 12);
            this.TileNumber.Name = "TileNumber";
            this.TileNumber.Size = new System.Drawing.Size(77, 19);
            this.TileNumber.TabIndex = 0;
            this.TileNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TileNumber.ValueChanged += new System.EventHandler(this.TileNumber_ValueChanged);
            // 
            // TilePosX
            // 
            this.TilePosX.Location = new System.Drawing.Point(95, 85);
            this.TilePosX.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.TilePosX.Minimum = new decimal(new int[] {
            127,
            0,
            0,
            -2147483648});
            this.TilePosX.Name = "TilePosX";
            this.TilePosX.Size = new System.Drawing.Size(106, 19);
            this.TilePosX.TabIndex = 1;
            this.TilePosX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TilePosY
            // 
            this.TilePosY.Location = new System.Drawing.Point(95, 110);
            this.TilePosY.Maximum = new decimal(new int[] {
            127,
            0,
            0,
            0});
            this.TilePosY.Minimum = new decimal(new int[] {
            127,
            0,
            0,
            -2147483648});
            this.TilePosY.Name = "TilePosY";
            this.TilePosY.Size = new System.Drawing.Size(106, 19);
            this.TilePosY.TabIndex = 2;
            this.TilePosY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TileBankNum
            // 
            this.TileBankNum.Hexadecimal = true;
            this.TileBankNum.Location = new System.Drawing.Point(95, 60);
            this.TileBankNum.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.TileBankNum.Name = "TileBankNum";
            this.TileBankNum.Size = new System.Drawing.Size(77, 19);
            this.TileBankNum.TabIndex = 3;
            this.TileBankNum.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TileChangeBtn
            // 
            this.TileChangeBtn.Location = new System.Drawing.Point(126, 135);
            this.TileChangeBtn.Name = "TileChangeBtn";
            this.TileChangeBtn.Size = new System.Drawing.Size(75, 23);
            this.TileChangeBtn.TabIndex = 4;
            this.TileChangeBtn.Text = "OK";
            this.TileChangeBtn.UseVisualStyleBackColor = true;
            this.TileChangeBtn.Click += new System.EventHandler(this.TileChangeBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 62);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "Bank No.(Hex)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 87);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "X (-127～127)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 112);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "Y (-127～127)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(74, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(44, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "Tile No.";
            // 
            // TileMode
            // 
            this.TileMode.AutoSize = true;
            this.TileMode.Checked = true;
            this.TileMode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.TileMode.Location = new System.Drawing.Point(12, 139);
            this.TileMode.Name = "TileMode";
            this.TileMode.Size = new System.Drawing.Size(54, 16);
            this.TileMode.TabIndex = 9;
            this.TileMode.Text = "16*16";
            this.TileMode.UseVisualStyleBackColor = true;
            // 
            // TileDisposeBtn
            // 
            this.TileDisposeBtn.Location = new System.Drawing.Point(6, 13);
            this.TileDisposeBtn.Name = "TileDisposeBtn";
            this.TileDisposeBtn.Size = new System.Drawing.Size(75, 23);
            this.TileDisposeBtn.TabIndex = 10;
            this.TileDisposeBtn.Text = "Dispose";
            this.TileDisposeBtn.UseVisualStyleBackColor = true;
            this.TileDisposeBtn.Click += new System.EventHandler(this.TileDisposeBtn_Click);
            // 
            // TileExtendBtn
            // 
            this.TileExtendBtn.Location = new System.Drawing.Point(107, 13);
            this.TileExtendBtn.Name = "TileExtendBtn";
            this.TileExtendBtn.Size = new System.Drawing.Size(75, 23);
            this.TileExtendBtn.TabIndex = 11;
            this.TileExtendBtn.Text = "Extend";
            this.TileExtendBtn.UseVisualStyleBackColor = true;
            this.TileExtendBtn.Click += new System.EventHandler(this.TileExtendBtn_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.TileExtendBtn);
            this.groupBox1.Controls.Add(this.TileDisposeBtn);
            this.groupBox1.Location = new System.Drawing.Point(12, 177);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(188, 42);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "タイル数操作";
            // 
            // TileEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(216, 231);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.TileMode);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.TileChangeBtn);
            this.Controls.Add(this.TileBankNum);
            this.Controls.Add(this.TilePosY);
            this.Controls.Add(this.TilePosX);
            this.Controls.Add(this.TileNumber);
            this.Name = "TileEditor";
            this.Text = "TileEditor";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CloseTileEdit);
            this.Load += new System.EventHandler(this.TileEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.TileNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TilePosX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TilePosY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TileBankNum)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown TileNumber;
        private System.Windows.Forms.NumericUpDown TilePosX;
        private System.Windows.Forms.NumericUpDown TilePosY;
        private System.Windows.Forms.NumericUpDown TileBankNum;
        private System.Windows.Forms.Button TileChangeBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox TileMode;
        private System.Windows.Forms.Button TileDisposeBtn;
        private System.Windows.Forms.Button TileExtendBtn;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
