/*
 * Dialog that edits the colour of Form1's selected palette entry, paletSet[NowPalet]. Load copies
 * its R, G and B, each 0–255, into the boxes; OK stores the new opaque colour, marks Form1 as
 * changed, redraws the portrait and closes. form1 must be assigned before the dialog is shown,
 * because Load reads through it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsApplication2
{
	/// <summary>
	/// 選択中のパレット色を変更するフォームです。
	/// </summary>
	public class Form2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NumericUpDown numericR;
		private System.Windows.Forms.NumericUpDown numericG;
		private System.Windows.Forms.NumericUpDown numericB;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Form1 form1;

		public Form2()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.numericR = new System.Windows.Forms.NumericUpDown();
			this.numericG = new System.Windows.Forms.NumericUpDown();
			this.numericB = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericR)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericG)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericB)).BeginInit();
			this.SuspendLayout();
			// 
			// numericR
			// 
			this.numericR.Location = new System.Drawing.Point(40, 12);
			this.numericR.Maximum = new decimal(new int[] {
																	255,
																	0,
																	0,
																	0});
			this.numericR.Name = "numericR";
			this.numericR.Size = new System.Drawing.Size(68, 19);
			this.numericR.TabIndex = 0;
			this.numericR.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// numericG
			// 
			this.numericG.Location = new System.Drawing.Point(40, 37);
			this.numericG.Maximum = new decimal(new int[] {
																	255,
																	0,
																	0,
																	0});
			this.numericG.Name = "numericG";
			this.numericG.Size = new System.Drawing.Size(68, 19);
			this.numericG.TabIndex = 1;
			this.numericG.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// numericB
			// 
			this.numericB.Location = new System.Drawing.Point(40, 62);
			this.numericB.Maximum = new decimal(new int[] {
																	255,
																	0,
																	0,
																	0});
			this.numericB.Name = "numericB";
			this.numericB.Size = new System.Drawing.Size(68, 19);
			this.numericB.TabIndex = 2;
			this.numericB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(11, 12);
			this.label1.TabIndex = 4;
			this.label1.Text = "R";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(11, 12);
			this.label2.TabIndex = 5;
			this.label2.Text = "G";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 64);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(11, 12);
			this.label3.TabIndex = 6;
			this.label3.Text = "B";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(40, 87);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(68, 21);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// Form2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(120, 120);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericB);
			this.Controls.Add(this.numericG);
			this.Controls.Add(this.numericR);
			this.Name = "Form2";
			this.Text = "色の変更";
			this.Load += new System.EventHandler(this.Form2_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericR)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericG)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericB)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void Form2_Load(object sender, System.EventArgs e)
		{
			Color c = form1.paletSet[form1.NowPalet];

			numericR.Value = c.R;
			numericG.Value = c.G;
			numericB.Value = c.B;
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Components stay at full 0–255 precision in paletSet; nothing here reduces them to
			// fewer bits.
			form1.paletSet[form1.NowPalet] = Color.FromArgb((int)numericR.Value, (int)numericG.Value, (int)numericB.Value);

			// 適用・保存・キャラ変更のときに EnCode で ROM へ書き込まれる
			form1.FlagOfChange = 1;
			// Redrawing before Close lets Form1 show the new colour at once.
			form1.DrawChara();

			this.Close();
		}
	}
}
