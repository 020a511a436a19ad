namespace SuperRobotWar4_UnitEditer
{
    partial class UnitParam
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
            this.ParamNumber = new System.Windows.Forms.NumericUpDown();
            this.ParamValue = new System.Windows.Forms.NumericUpDown();
            this.ParamChangeBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ParamNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ParamValue)).BeginInit();
            this.SuspendLayout();
            // 
            // ParamNumber
            // 
            this.ParamNumber.Hexadecimal = true;
            this.ParamNumber.Location = new System.Drawing.Point(124, 12);
            this.ParamNumber.Maximum = new decimal(new int[] {
            63,
            0,
            0,
            0});
            this.ParamNumber.Name = "ParamNumber";
            this.ParamNumber.Size = new System.Drawing.Size(77, 19);
            this.ParamNumber.TabIndex = 0;
            this.ParamNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ParamNumber.ValueChanged += new System.EventHandler(this.ParamNumber_ValueChanged);
            // 
            // ParamValue
            // 
            this.ParamValue.Hexadecimal = true;
            this.ParamValue.Location = new System.Drawing.Point(124, 37);
            this.ParamValue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.ParamValue.Name = "ParamValue";
            this.ParamValue.Size = new System.Drawing.Size(77, 19);
            this.ParamValue.TabIndex = 1;
            this.ParamValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ParamChangeBtn
            // 
            this.ParamChangeBtn.Location = new System.Drawing.Point(126, 62);
            this.ParamChangeBtn.Name = "ParamChangeBtn";
            this.ParamChangeBtn.Size = new System.Drawing.Size(75, 23);
            this.ParamChangeBtn.TabIndex = 2;
            this.ParamChangeBtn.Text = "OK";
            this.ParamChangeBtn.UseVisualStyleBackColor = true;
            this.ParamChangeBtn.Click += new System.EventHandler(this.ParamChangeBtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Param No.(Hex)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "Value(Hex)";
            // 
            // UnitParam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(216, 97);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ParamChangeBtn);
            this.Controls.Add(this.ParamValue);
            this.Controls.Add(this.ParamNumber);
            this.Name = "UnitParam";
            this.Text = "能力値";
            this.Load += new System.EventHandler(this.UnitParam_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ParamNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ParamValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NumericUpDown ParamNumber;
        private System.Windows.Forms.NumericUpDown ParamValue;
        private System.Windows.Forms.Button ParamChangeBtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
