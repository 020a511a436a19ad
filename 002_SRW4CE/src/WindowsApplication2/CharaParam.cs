/*
 * Dialog over one byte of Form1's buffer: the byte at PalNoAddr plus a parameter number 0x00–0x3F,
 * both shown in hex, with a value of 0x00–0xFF. Loading and each change of the number read that
 * byte into the value box; OK writes the value back and has Form1 decode and redraw, leaving the
 * dialog open for further edits.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace WindowsApplication2
{
	/// <summary>
	/// キャラクターの能力値を変更するフォームです。
	/// </summary>
	public class CharaParam : System.Windows.Forms.Form
	{
		private System.Windows.Forms.NumericUpDown numericParamNo;
		private System.Windows.Forms.NumericUpDown numericValue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Must be assigned before the dialog is shown, since Load reads the byte through it.
		/// </summary>
		public Form1 form1;

		public CharaParam()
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
			this.numericParamNo = new System.Windows.Forms.NumericUpDown();
			this.numericValue = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericParamNo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericValue)).BeginInit();
			this.SuspendLayout();
			// 
			// numericParamNo
			// 
			this.numericParamNo.Hexadecimal = true;
			this.numericParamNo.Location = new System.Drawing.Point(110, 12);
			this.numericParamNo.Maximum = new decimal(new int[] {
																	63,
																	0,
																	0,
																	0});
			this.numericParamNo.Name = "numericParamNo";
			this.numericParamNo.Size = new System.Drawing.Size(68, 19);
			this.numericParamNo.TabIndex = 0;
			this.numericParamNo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericParamNo.ValueChanged += new System.EventHandler(this.numericParamNo_ValueChanged);
			// 
			// numericValue
			// 
			this.numericValue.Hexadecimal = true;
			this.numericValue.Location = new System.Drawing.Point(110, 37);
			this.numericValue.Maximum = new decimal(new int[] {
																  255,
																  0,
																  0,
																  0});
			this.numericValue.Name = "numericValue";
			this.numericValue.Size = new System.Drawing.Size(68, 19);
			this.numericValue.TabIndex = 1;
			this.numericValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(85, 12);
			this.label1.TabIndex = 3;
			this.label1.Text = "Param No.(Hex)";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(63, 12);
			this.label2.TabIndex = 4;
			this.label2.Text = "Value(Hex)";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(110, 62);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(68, 21);
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// CharaParam
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(190, 95);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.numericValue);
			this.Controls.Add(this.numericParamNo);
			this.Name = "CharaParam";
			this.Text = "能力値";
			this.Load += new System.EventHandler(this.CharaParam_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericParamNo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericValue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void CharaParam_Load(object sender, System.EventArgs e)
		{
			DataInput();
		}

		private void numericParamNo_ValueChanged(object sender, System.EventArgs e)
		{
			DataInput();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			form1.byt[form1.PalNoAddr + (int)numericParamNo.Value] = (byte)numericValue.Value;

			// Decoding follows the write so that the redraw works from the changed byte.
			form1.DeCodeMaping();
			form1.DrawChara();
		}

		private void DataInput()
		{
			numericValue.Value = form1.byt[form1.PalNoAddr + (int)numericParamNo.Value];
		}
	}
}
