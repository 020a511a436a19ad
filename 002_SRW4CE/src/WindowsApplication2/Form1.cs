/*
 * Loads a ROM file into memory, decodes one character's 32x32 icon at 4 bits per pixel and its
 * 15-colour palette into CharaIconMap and paletSet, lets the user paint pixels or import a bitmap,
 * and packs the edits back. button1_Click fills byt and FlagOfCheckHeader, then DeCodeMaping and
 * DrawChara run; mouseDown and OpenBMPbtn_Click change the map and set FlagOfChange. EnCode writes
 * map and palette into byt at addresses derived exactly as DeCodeMaping derives them, and
 * button2_Click calls it before saving byt. Both derivations read NowCharactor, so it must not
 * change between decoding and encoding one character. CharaParam and Form2 are handed this form
 * through their form1 field.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace WindowsApplication2
{
	/// <summary>
	/// Form1 の概要の説明です。
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.PictureBox CharaIcon1;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.Windows.Forms.PictureBox PaletBox;
		private System.Windows.Forms.NumericUpDown numericUpDown1;
		private System.Windows.Forms.PictureBox CharaIconSmall;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnEncode;
		private System.Windows.Forms.Button ParamChange;
		private System.Windows.Forms.OpenFileDialog openFileDialog2;
		private System.Windows.Forms.Button OpenBMPbtn;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Holds the whole file once one is opened, since button1_Click replaces it with the array
		/// it read; the initial buffer is used only before any load.
		/// </summary>
		public byte[] byt = new byte[0x300200];
			
		/// <summary>
		/// Indexed [tile, row, column]: 16 tiles of 8x8 laid out 4x4. Value v is drawn with
		/// paletSet[v - 1], so 0 has no colour.
		/// </summary>
		public int[,,] CharaIconMap = new int[16, 8, 8];

		/// <summary>
		/// Starts at 1 to match numericUpDown1's minimum and initial value.
		/// </summary>
		public int NowCharactor = 1;

		public int iDownX, iDownY;
		/// <summary>
		/// Selected swatch; painting stores NowPalet + 1 so swatch k maps to paletSet[k].
		/// </summary>
		public int NowPalet;

		/// <summary>
		/// Set only by a completed DeCodeMaping; until then paint events draw nothing.
		/// </summary>
		public int FlagOfDecode;
		/// <summary>
		/// 1 while the map or palette holds edits not yet packed into byt.
		/// </summary>
		public int FlagOfChange;
		/// <summary>
		/// 1 when the data sits 512 bytes further into the file; every ROM address below then adds
		/// 512.
		/// </summary>
		public int FlagOfCheckHeader;
		public int RomFileLength;
		/// <summary>
		/// Set by DrawChara when any pixel is 0; only OpenBMPbtn_Click clears it.
		/// </summary>
		public int FlagOf0Palet;

		// 表示中のキャラクターのデータ (先頭2バイトが顔グラフィック番号)
		public long PalNoAddr;

		/// <summary>
		/// Decode, encode and drawing use indices 0 to 14 only.
		/// </summary>
		public System.Drawing.Color[] paletSet = new Color[16];

		public Form1()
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.CharaIcon1 = new System.Windows.Forms.PictureBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.PaletBox = new System.Windows.Forms.PictureBox();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.CharaIconSmall = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnEncode = new System.Windows.Forms.Button();
			this.ParamChange = new System.Windows.Forms.Button();
			this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
			this.OpenBMPbtn = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.CharaIcon1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PaletBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.CharaIconSmall)).BeginInit();
			this.SuspendLayout();
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(402, 86);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(68, 21);
			this.button1.TabIndex = 0;
			this.button1.Text = "Open";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(402, 113);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(68, 20);
			this.button2.TabIndex = 1;
			this.button2.Text = "Save";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// CharaIcon1
			// 
			this.CharaIcon1.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.CharaIcon1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.CharaIcon1.Location = new System.Drawing.Point(12, 12);
			this.CharaIcon1.Name = "CharaIcon1";
			this.CharaIcon1.Size = new System.Drawing.Size(384, 384);
			this.CharaIcon1.TabIndex = 2;
			this.CharaIcon1.TabStop = false;
			this.CharaIcon1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown);
			this.CharaIcon1.Paint += new System.Windows.Forms.PaintEventHandler(this.rePaintCB1);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			this.openFileDialog1.Filter = "SNES ROM|*.smc|すべてのファイル|*.*";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Filter = "SNES ROM|*.smc|すべてのファイル|*.*";
			// 
			// PaletBox
			// 
			this.PaletBox.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.PaletBox.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.PaletBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.PaletBox.Location = new System.Drawing.Point(57, 402);
			this.PaletBox.Name = "PaletBox";
			this.PaletBox.Size = new System.Drawing.Size(304, 28);
			this.PaletBox.TabIndex = 4;
			this.PaletBox.TabStop = false;
			this.PaletBox.DoubleClick += new System.EventHandler(this.ChangeSelColor);
			this.PaletBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SelctPalet);
			this.PaletBox.Paint += new System.Windows.Forms.PaintEventHandler(this.rePaintCB1);
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Location = new System.Drawing.Point(402, 350);
			this.numericUpDown1.Maximum = new decimal(new int[] {
																	251,
																	0,
																	0,
																	0});
			this.numericUpDown1.Minimum = new decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			this.numericUpDown1.Name = "numericUpDown1";
			this.numericUpDown1.Size = new System.Drawing.Size(68, 19);
			this.numericUpDown1.TabIndex = 5;
			this.numericUpDown1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.numericUpDown1.Value = new decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
			// 
			// CharaIconSmall
			// 
			this.CharaIconSmall.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.CharaIconSmall.Location = new System.Drawing.Point(402, 12);
			this.CharaIconSmall.Name = "CharaIconSmall";
			this.CharaIconSmall.Size = new System.Drawing.Size(68, 68);
			this.CharaIconSmall.TabIndex = 7;
			this.CharaIconSmall.TabStop = false;
			this.CharaIconSmall.Paint += new System.Windows.Forms.PaintEventHandler(this.rePaintCB1);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(400, 335);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 12);
			this.label1.TabIndex = 9;
			this.label1.Text = "キャラ番号";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 409);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(39, 12);
			this.label2.TabIndex = 10;
			this.label2.Text = "パレット";
			// 
			// btnEncode
			// 
			this.btnEncode.Location = new System.Drawing.Point(402, 436);
			this.btnEncode.Name = "btnEncode";
			this.btnEncode.Size = new System.Drawing.Size(68, 21);
			this.btnEncode.TabIndex = 11;
			this.btnEncode.Text = "適用";
			this.btnEncode.UseVisualStyleBackColor = true;
			this.btnEncode.Click += new System.EventHandler(this.btnEncode_Click);
			// 
			// ParamChange
			// 
			this.ParamChange.Location = new System.Drawing.Point(402, 375);
			this.ParamChange.Name = "ParamChange";
			this.ParamChange.Size = new System.Drawing.Size(68, 21);
			this.ParamChange.TabIndex = 12;
			this.ParamChange.Text = "能力値";
			this.ParamChange.UseVisualStyleBackColor = true;
			this.ParamChange.Click += new System.EventHandler(this.ParamChange_Click);
			// 
			// openFileDialog2
			// 
			this.openFileDialog2.FileName = "openFileDialog2";
			this.openFileDialog2.Filter = "16color bitmap|*.bmp|すべてのファイル|*.*";
			// 
			// OpenBMPbtn
			// 
			this.OpenBMPbtn.Location = new System.Drawing.Point(331, 436);
			this.OpenBMPbtn.Name = "OpenBMPbtn";
			this.OpenBMPbtn.Size = new System.Drawing.Size(65, 21);
			this.OpenBMPbtn.TabIndex = 13;
			this.OpenBMPbtn.Text = "OpenBMP";
			this.OpenBMPbtn.UseVisualStyleBackColor = true;
			this.OpenBMPbtn.Click += new System.EventHandler(this.OpenBMPbtn_Click);
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(482, 466);
			this.Controls.Add(this.OpenBMPbtn);
			this.Controls.Add(this.ParamChange);
			this.Controls.Add(this.btnEncode);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.CharaIconSmall);
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.PaletBox);
			this.Controls.Add(this.CharaIcon1);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Form1";
			this.Text = "SuperRobotWar4 Chara Editor";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.rePaintCB1);
			((System.ComponentModel.ISupportInitialize)(this.CharaIcon1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PaletBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.CharaIconSmall)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			string strFileName;
			long romHEADER = 0x0FFC0;
			int i;
			byte[] SUPERROBOTWARS4 = new byte[]{0x53, 0x55, 0x50, 0x45, 0x52, 0x20, 
				0x52, 0x4F, 0x42, 0x4F, 0x54, 0x20, 0x57, 0x41, 0x52, 0x53, 0x34};

			if(openFileDialog1.ShowDialog() != DialogResult.OK) return;
											   
			strFileName = openFileDialog1.FileName;
								
			FileStream Fs = File.OpenRead( strFileName );
			BinaryReader br = new BinaryReader( Fs );

			byte[] dt2 = br.ReadBytes( (int)(Fs.Length) );

			br.Close();
			Fs.Close();

			int headerFlag = -1;

			// Which branch matches sets headerFlag to 0 or 1. Every address in decode and encode
			// adds 512 when FlagOfCheckHeader is 1, so it must be set before DeCodeMaping runs.
			if(dt2.Length >= romHEADER + 16 && dt2[romHEADER] == SUPERROBOTWARS4[0])
			{
				// Only the first 16 of the table's 17 bytes are compared. A mismatch here rejects
				// the file without trying the layout at offset 512.
				for(i=0;i<16;i++)
				{
					if(dt2[romHEADER + i] != SUPERROBOTWARS4[i])
					{
						MessageBox.Show("第四次スパロボのロムじゃねーです。",
							"えらー？",
							MessageBoxButtons.OK, 
							MessageBoxIcon.Exclamation,
							MessageBoxDefaultButton.Button1);
						return;
					}
				}
				headerFlag = 0;
			}
			else if(dt2.Length >= romHEADER + 512 + 16 && dt2[romHEADER + 512] == SUPERROBOTWARS4[0])
			{
				for(i=0;i<16;i++)
				{
					if(dt2[romHEADER + 512 + i] != SUPERROBOTWARS4[i])
					{
						MessageBox.Show("第四次スパロボのロムじゃねーです。",
							"えらー？",
							MessageBoxButtons.OK, 
							MessageBoxIcon.Exclamation,
							MessageBoxDefaultButton.Button1);
						return;
					}
				}
				headerFlag = 1;
			}
			if(headerFlag == -1)
			{
				MessageBox.Show("なんか、ファイルがおかしいかもです。",
					"えらー？",
					MessageBoxButtons.OK, 
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1);
				return;
			}

			// The loaded bytes, their header flag and length replace the current ones only after
			// the header check passes. A rejected file leaves the previous image in place.
			byt = dt2;
			FlagOfCheckHeader = headerFlag;
			RomFileLength = dt2.Length;

			// Must precede DrawChara so the new map, palette and FlagOfDecode are in place.
			DeCodeMaping();

			DrawChara();

		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			if(saveFileDialog1.ShowDialog() != DialogResult.OK) return;
									
			String strFileName = saveFileDialog1.FileName;
	
			// Packs pending edits into byt first, so the written file contains them.
			EnCode();

			FileStream Fs = new FileStream( strFileName, FileMode.Create, FileAccess.Write );

			// Writes RomFileLength bytes, the length of the file that was opened.
			Fs.Write(byt,0,RomFileLength);
			Fs.Close();
		}

		public void DeCodeMaping()
		{
			int NowChara, j, i, k, l;

			long IconAddr, PalAddr;
	
			long StartAddrCheck1 = 0xB7012;
			long StartAddrCheck2 = 0x019966;
			long StartAddrCheck3 = 0xC0000;
			NowChara = NowCharactor;

			if(FlagOfCheckHeader == 1)
			{
				StartAddrCheck1 += 512;
				StartAddrCheck2 += 512;
				StartAddrCheck3 += 512;
			}

			// Reads a little-endian 16-bit entry indexed by character and adds 0xB0000. With
			// NowChara 1 and bytes 0x34, 0x12 at StartAddrCheck1 + 2 and + 3, PalNoAddr is
			// 0xB1234.
			PalNoAddr = byt[StartAddrCheck1 + NowChara * 2] + byt[StartAddrCheck1 + NowChara * 2 + 1] * 256 + 0xB0000;
	
			if(FlagOfCheckHeader == 1) PalNoAddr += 512;

			// Low byte plus the lowest bit of the next byte, giving l in 0 to 511.
			l = byt[PalNoAddr] + 256 * (byt[PalNoAddr + 1] % 2);
			// Each table entry covers 64 icons: its two bytes become bits 8 to 23, less 0xC00000.
			// Each icon is 512 bytes. For l = 130 and entry bytes 0x80, 0xC5: 0xC58000 - 0xC00000
			// = 0x58000, plus 512 * 2 gives 0x58400.
			IconAddr = byt[StartAddrCheck2 + l / 64 * 2] * 256 + byt[StartAddrCheck2 + l / 64 * 2 + 1] * 65536 - 0xC00000;
			IconAddr = IconAddr + 512 * (l % 64);
			// One 16-bit entry per icon, offset by 0xC0000.
			PalAddr = byt[StartAddrCheck3 + l * 2] + byt[StartAddrCheck3 + l * 2 + 1] * 256 + 0xC0000;

			if(FlagOfCheckHeader == 1)
			{
				IconAddr = IconAddr + 512;
				PalAddr = PalAddr + 512;
			}

			//check
			if(IconAddr < 0 || IconAddr > 0x300000) return;
			// An out-of-range address returns here before any state changes, so the previous map,
			// palette and flags stay.
			if(PalAddr < 0 || PalAddr > 0x300000) return;
			
			for(k=0;k<15;k++)
			{
				int PalColor;
				PalColor  = byt[PalAddr + k * 2] + byt[PalAddr + k * 2 + 1] * 256;
				// Each colour is 15-bit little-endian: bits 0-4 red, 5-9 green, 10-14 blue, each
				// scaled by 8. 0x7FFF gives (248, 248, 248).
				paletSet[k] = Color.FromArgb((PalColor & 0x001F) << 3, (PalColor & 0x03E0) >> 2, (PalColor & 0x7C00) >> 7);

			}
			
			int l2,k2;

			for(l2=0;l2<16;l2++)
			{
				for(k2=0;k2<8;k2++)
				{
										
					// Each tile is 32 bytes. Row k2 takes bit planes 0 to 3 from bytes 2*k2,
					// 2*k2+1, 2*k2+16 and 2*k2+17, and column c reads bit 7-c. Bytes 0x80, 0x00,
					// 0x80, 0x80 give column 0 the value 1+0+4+8 = 13.
					CharaIconMap[l2, k2, 0] = ((byt[IconAddr + l2 * 32 + k2 * 2 + 0] & 0x80) >> 7)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 1] & 0x80) >> 6)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 16] & 0x80) >> 5)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 17] & 0x80) >> 4);

					CharaIconMap[l2, k2, 1] = ((byt[IconAddr + l2 * 32 + k2 * 2 + 0] & 0x40) >> 6)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 1] & 0x40) >> 5)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 16] & 0x40) >> 4)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 17] & 0x40) >> 3);

					CharaIconMap[l2, k2, 2] = ((byt[IconAddr + l2 * 32 + k2 * 2 + 0] & 0x20) >> 5)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 1] & 0x20) >> 4)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 16] & 0x20) >> 3)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 17] & 0x20) >> 2);

					CharaIconMap[l2, k2, 3] = ((byt[IconAddr + l2 * 32 + k2 * 2 + 0] & 0x10) >> 4)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 1] & 0x10) >> 3)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 16] & 0x10) >> 2)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 17] & 0x10) >> 1);

					CharaIconMap[l2, k2, 4] = ((byt[IconAddr + l2 * 32 + k2 * 2 + 0] & 0x08) >> 3)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 1] & 0x08) >> 2)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 16] & 0x08) >> 1)
						+ (byt[IconAddr + l2 * 32 + k2 * 2 + 17] & 0x08);
					
					CharaIconMap[l2, k2, 5] = ((byt[IconAddr + l2 * 32 + k2 * 2 + 0] & 0x04) >> 2)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 1] & 0x04) >> 1)
						+ (byt[IconAddr + l2 * 32 + k2 * 2 + 16] & 0x04)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 17] & 0x04) << 1);

					CharaIconMap[l2, k2, 6] = ((byt[IconAddr + l2 * 32 + k2 * 2 + 0] & 0x02) >> 1)
						+ (byt[IconAddr + l2 * 32 + k2 * 2 + 1] & 0x02)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 16] & 0x02) << 1)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 17] & 0x02) << 2);

					CharaIconMap[l2, k2, 7] = (byt[IconAddr + l2 * 32 + k2 * 2 + 0] & 0x01)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 1] & 0x01) << 1)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 16] & 0x01) << 2)
						+ ((byt[IconAddr + l2 * 32 + k2 * 2 + 17] & 0x01) << 3);


				}
			}
					
			// Only a full decode reaches here; it marks the view as drawable and discards unpacked
			// edits.
			FlagOfDecode = 1;
			FlagOfChange = 0;
			return;
		}

		public void DrawChara()
		{
			Graphics g = PaletBox.CreateGraphics();
			Graphics g2,g3;

			// Draws 15 swatches 20 pixels wide, then a black frame with a red inner frame around
			// NowPalet.
			for(int k = 0; k < 15; k++)
			{
				Brush b = new SolidBrush(paletSet[k]);
				g.FillRectangle(b, k * 20, 0, 20, 24);
			}

			Pen p = new Pen(Color.Black);
			g.DrawRectangle(p, NowPalet * 20, 0, 20, 24);
			p = new Pen(Color.Red);
			g.DrawRectangle(p, NowPalet * 20 + 1, 1, 18, 22);
			g.Dispose();
					
			
			g2 = CharaIcon1.CreateGraphics();
			g3 = CharaIconSmall.CreateGraphics();

			int l2,k2,k3;
			// Tile l2 sits at column l2 % 4 and row l2 / 4. Each pixel is 12x12 in CharaIcon1 (4 *
			// 8 * 12 = 384) and 2x2 in CharaIconSmall.
			for(l2=0;l2<16;l2++)
			{
				for(k2=0;k2<8;k2++)
				{
					for(k3=0;k3<8;k3++)
					{
						// Value 0 has no palette entry, so it is drawn green with a red cross and
						// flagged in FlagOf0Palet.
						if((CharaIconMap[l2, k2, k3] & 0x0F) - 1 < 0)
						{
							FlagOf0Palet = 1;
							Brush b = new SolidBrush(Color.FromArgb(0, 255, 0));
							g2.FillRectangle(b, 96 * (l2 % 4) + k3 * 12, 96 * (l2 / 4) + k2 * 12, 12,12);
							g3.FillRectangle(b, 16 * (l2 % 4) + k3 * 2, 16 * (l2 / 4) + k2 * 2, 2,2);
							p = new Pen(Color.Red);
							g2.DrawLine(p, 96 * (l2 % 4) + k3 * 12, 96 * (l2 / 4) + k2 * 12, 96 * (l2 % 4) + k3 * 12 + 12, 96 * (l2 / 4) + k2 * 12 + 12);
							g2.DrawLine(p, 96 * (l2 % 4) + k3 * 12 + 12, 96 * (l2 / 4) + k2 * 12, 96 * (l2 % 4) + k3 * 12, 96 * (l2 / 4) + k2 * 12 + 12);
						}
						else
						{
							Brush b = new SolidBrush(paletSet[(CharaIconMap[l2, k2, k3] & 0x0F) - 1]);
							g2.FillRectangle(b, 96 * (l2 % 4) + k3 * 12, 96 * (l2 / 4) + k2 * 12, 12,12);
							g3.FillRectangle(b, 16 * (l2 % 4) + k3 * 2, 16 * (l2 / 4) + k2 * 2, 2,2);
						}
					}
				}
			}
			g2.Dispose();
			g3.Dispose();
		}
		

		private void numericUpDown1_ValueChanged(object sender, System.EventArgs e)
		{
			string strMes = "内容が変更されています。変更を適応しますか？\r\n\r\n適応しない場合は、キャラクターを選びなおすと編集内容は破棄されます。\r\n（ファイルを保存するまでROMには影響ありません）\r\n";

			// EnCode runs before NowCharactor changes because it derives addresses from the
			// character being left.
			if(FlagOfChange == 1)
			{
				if(MessageBox.Show(strMes,
					"確認",
					MessageBoxButtons.YesNo, 
					MessageBoxIcon.Exclamation,
					MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					EnCode();
					NowCharactor = (int)(numericUpDown1.Value);
					DeCodeMaping();
					DrawChara();
				}
				else
				{
					NowCharactor = (int)(numericUpDown1.Value);
					DeCodeMaping();
					DrawChara();
				}
						
			}

			// Runs in every case, including when no edit was pending.
			NowCharactor = (int)(numericUpDown1.Value);
			DeCodeMaping();
			DrawChara();
		}

		private void mouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			iDownX = e.X;
			iDownY = e.Y;

			for(int k=0;k<16;k++)
			{
				for(int j=0;j<8;j++)
				{
					for(int i=0;i<8;i++)
					{					
						// Bounds are strict, so a click exactly on a cell edge paints nothing. A
						// click at (100, 20) falls in tile 1 (x 96 to 108, column 0) at row 1 (y
						// 12 to 24).
						if(iDownX > 96 * (k % 4) + i * 12 && iDownX < 96 * (k % 4) + i * 12 + 12
							&& iDownY > 96 * (k / 4) + j * 12 && iDownY < 96 * (k / 4) + j * 12 + 12)
						{
							CharaIconMap[k, j, i] = NowPalet + 1;
						}
					}
				}
			}

			// Set even when the click hit no cell.
			FlagOfChange = 1;
			DrawChara();
		}

		private void SelctPalet(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			iDownX = e.X;
			iDownY = e.Y;

			// Swatches are 20 pixels wide, so x = 45 selects index 2.
			NowPalet = iDownX / 20;

			DrawChara();
		}

		private void rePaintCB1(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Before any decode the map and palette hold nothing to show.
			if(FlagOfDecode == 1)
			{
				DrawChara();
			}
		}

		private void btnEncode_Click(object sender, System.EventArgs e)
		{
			EnCode();
		}

		private void EnCode()
		{
			int NowChara,i;

			long IconAddr, PalNoAddr, PalAddr;
	
			long StartAddrCheck1 = 0xB7012;
			long StartAddrCheck2 = 0x019966;
			long StartAddrCheck3 = 0xC0000;

			NowChara = NowCharactor;

			// Repeats DeCodeMaping's address derivation so the data returns to where it was read.
			if(FlagOfCheckHeader == 1)
			{
				StartAddrCheck1 += 512;
				StartAddrCheck2 += 512;
				StartAddrCheck3 += 512;
			}

			PalNoAddr = byt[StartAddrCheck1 + NowChara * 2] + byt[StartAddrCheck1 + NowChara * 2 + 1] * 256 + 0xB0000;

			if(FlagOfCheckHeader == 1) PalNoAddr += 512;

			i = byt[PalNoAddr] + 256 * (byt[PalNoAddr + 1] % 2);

			IconAddr = byt[StartAddrCheck2 + i / 64 * 2] * 256 + byt[StartAddrCheck2 + i / 64 * 2 + 1] * 65536 - 0xC00000;
			IconAddr = IconAddr + 512 * (i % 64);
			PalAddr = byt[StartAddrCheck3 + i * 2] + byt[StartAddrCheck3 + i * 2 + 1] * 256 + 0xC0000;

			if(FlagOfCheckHeader == 1)
			{
				IconAddr = IconAddr + 512;
				PalAddr = PalAddr + 512;			
			}

			//check
			if(IconAddr < 0 || IconAddr > 0x300000) return;
			// Returns with FlagOfChange still set, so the edits stay pending.
			if(PalAddr < 0 || PalAddr > 0x300000) return;

			for(i=0;i<15;i++)
			{
				int PalColor;
				// Keeps the top 5 bits of each channel. Color (248, 128, 0) packs to 31 + (16 <<
				// 5) = 0x021F, stored as 0x1F then 0x02.
				PalColor  = (paletSet[i].R >> 3) + ((paletSet[i].G >> 3) << 5) + ((paletSet[i].B >> 3) << 10);
				byt[PalAddr + i * 2] = (byte)(PalColor & 0xFF);
				byt[PalAddr + i * 2 + 1] = (byte)((PalColor & 0xFF00) >> 8);
			}


			int l,k;
			for(l=0;l<16;l++)
			{
				for(k=0;k<8;k++)
				{
					// Reverses the decode: byte n of the row's four holds bit n of every pixel,
					// column 0 in bit 7. Pixel values above 15 lose their high bits.
					byt[IconAddr + l * 32 + k * 2 + 0] = (byte)(((CharaIconMap[l, k, 0] & 0x01) << 7)
						+ ((CharaIconMap[l, k, 1] & 0x01) << 6)
						+ ((CharaIconMap[l, k, 2] & 0x01) << 5)
						+ ((CharaIconMap[l, k, 3] & 0x01) << 4) 
						+ ((CharaIconMap[l, k, 4] & 0x01) << 3)
						+ ((CharaIconMap[l, k, 5] & 0x01) << 2) 
						+ ((CharaIconMap[l, k, 6] & 0x01) << 1)
						+ (CharaIconMap[l, k, 7] & 0x01)
						);

					byt[IconAddr + l * 32 + k * 2 + 1] = (byte)(((CharaIconMap[l, k, 0] & 0x02) << 6) 
						+ ((CharaIconMap[l, k, 1] & 0x02) << 5) 
						+ ((CharaIconMap[l, k, 2] & 0x02) << 4) 
						+ ((CharaIconMap[l, k, 3] & 0x02) << 3) 
						+ ((CharaIconMap[l, k, 4] & 0x02) << 2) 
						+ ((CharaIconMap[l, k, 5] & 0x02) << 1) 
						+ (CharaIconMap[l, k, 6] & 0x02) 
						+ ((CharaIconMap[l, k, 7] & 0x02) >> 1)
						);
	
					byt[IconAddr + l * 32 + k * 2 + 16] = (byte)(((CharaIconMap[l, k, 0] & 0x04) << 5) 
						+ ((CharaIconMap[l, k, 1] & 0x04) << 4) 
						+ ((CharaIconMap[l, k, 2] & 0x04) << 3) 
						+ ((CharaIconMap[l, k, 3] & 0x04) << 2) 
						+ ((CharaIconMap[l, k, 4] & 0x04) << 1) 
						+ (CharaIconMap[l, k, 5] & 0x04) 
						+ ((CharaIconMap[l, k, 6] & 0x04) >> 1)
						+ ((CharaIconMap[l, k, 7] & 0x04) >> 2)
						);

					byt[IconAddr + l * 32 + k * 2 + 17] = (byte)(((CharaIconMap[l, k, 0] & 0x08) << 4) 
						+ ((CharaIconMap[l, k, 1] & 0x08) << 3) 
						+ ((CharaIconMap[l, k, 2] & 0x08) << 2) 
						+ ((CharaIconMap[l, k, 3] & 0x08) << 1)
						+ (CharaIconMap[l, k, 4] & 0x08)
						+ ((CharaIconMap[l, k, 5] & 0x08) >> 1) 
						+ ((CharaIconMap[l, k, 6] & 0x08) >> 2)
						+ ((CharaIconMap[l, k, 7] & 0x08) >> 3)
						);				
	
					

				}
			}

			// Cleared only after a complete write.
			FlagOfChange = 0;

		}

		private void ParamChange_Click(object sender, System.EventArgs e)
		{
			CharaParam frm = new CharaParam();

			frm.form1 = this;

			// Shown modelessly, so this form stays usable while it is open.
			frm.Show();
		}

		private void OpenBMPbtn_Click(object sender, System.EventArgs e)
		{
			int[] CharaBMPtmp = new int[1024];
			if(openFileDialog2.ShowDialog() == DialogResult.OK)
			{
				string strFileName;
				strFileName = openFileDialog2.FileName;

				FileStream Fs2 = File.OpenRead( strFileName );
				BinaryReader br2 = new BinaryReader( Fs2 );
				
				byte[] dt3 = br2.ReadBytes(((int)Fs2.Length));

				br2.Close();
				Fs2.Close();

				// 630 bytes fits a 4-bit 32x32 bitmap: a 118-byte header with a 16-entry palette,
				// then 512 pixel bytes.
				if(dt3.Length != 630)
				{
					MessageBox.Show("なんか、ファイルがおかしいかもです。",
						"えらー？",
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
	
					return;
				}

				int i,j;

				for(i=0;i<512;i++)
				{
					// Bitmap rows are stored bottom-up, 16 bytes each, with the high nibble as the
					// left pixel. The index reduces to 32 * (31 - i/16) + 2 * (i%16), so i = 0
					// lands in row 31, columns 0 and 1.
					CharaBMPtmp[1023 - 32 * (i/16 + 1) + 2 * (i%16) + 1] = (dt3[118 + i] & 0xF0) >> 4; 
					CharaBMPtmp[1023 - 32 * (i/16 + 1) + 2 * (i%16) + 2] = dt3[118 + i] & 0x0F;
				}
					
				// Entries are blue, green, red, reserved, starting at 54. Reading from 58 puts
				// bitmap entry i + 1 into paletSet[i], matching map value v to paletSet[v - 1].
				for(i=0;i<16;i++)
				{
					int r = dt3[58 + 4 * i + 2];
					int g = dt3[58 + 4 * i + 1];
					int b = dt3[58 + 4 * i];

					paletSet[i] =  Color.FromArgb(r, g, b);
				
				}

				for(i=0;i<32;i++)
				{
					// Pixel (row j, column i) goes to tile (j/8)*4 + i/8. Row 10, column 20 lands
					// in tile 6, row 2, column 4.
					for(j=0;j<32;j++)
						this.CharaIconMap[j/8 * 4 + i/8, j%8, i%8] = CharaBMPtmp[j*32 +i];

				}

				// Cleared so that the warning below reflects only this image.
				FlagOf0Palet = 0;
				DrawChara();

				if(FlagOf0Palet == 1)
				{
					MessageBox.Show("パレットの0番が使われています。\r\n保存するまでに変更してください。",
						"えらー",
						MessageBoxButtons.OK, 
						MessageBoxIcon.Exclamation,
						MessageBoxDefaultButton.Button1);
				}

				// The image stays in memory until EnCode packs it into byt.
				FlagOfChange = 1;
			}
		}

		private void ChangeSelColor(object sender, System.EventArgs e)
		{
			// Opened modelessly on double-click and given this form through form1.
			Form2 frm = new Form2();

			frm.form1 = this;
			frm.Show();

		}
	}
}
