/*
 * Loads a ROM image into memory, then decompresses and draws the sprite of a chosen unit, and lets
 * the user edit that unit's tile layout list and save the image. Opening a file checks a 16-byte
 * title at 0xFFC0, either directly or after a 512-byte prefix, then copies the image into byt. It
 * records which case applied in FlagOfCheckHeader, and every later address calculation adds 512
 * when it is set. DeCodeMaping follows pointer tables from the unit number to the palette, the
 * compressed pixels and the layout list, runs UnitDecode, converts the result to 8x8 tiles in
 * UnitMap and calls DrawUnit. The tile buttons edit the layout list in byt in place and then
 * re-run DeCodeMaping, and Save writes byt back out.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace SuperRobotWar4_UnitEditer
{
	//
	// フォーム
	//
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Whole ROM image of 4 MiB (32*1024*1024/8 bytes); all reads and edits go through this
		/// buffer, and Save writes its first RomFileLength bytes.
		/// </summary>
		public byte[] byt = new byte[32 * 1024 * 1024/8];
		
		//
		// ユニットのデコード結果程
		public byte[] UnpackedPix = new byte[1024 * 1024];
		/// <summary>
		/// Decoded tiles indexed [tile, row, column], each cell a 4-bit color index where 0 is
		/// transparent; DrawUnit reads tiles k, k+1, k+16 and k+17 for 16x16 entries.
		/// </summary>
		public int[,,] UnitMap = new int[256, 8, 8];
		/// <summary>
		/// Unit number taken from UnitNumber and used as the index into the unit table in
		/// DeCodeMaping.
		/// </summary>
		public int NowUnit = 1;

		public long ux;
		public long uy;

		/// <summary>
		/// Colors for indexes 1..15: DeCodeMaping fills entries 0..14, and DrawUnit looks up
		/// paletSet[index - 1].
		/// </summary>
		public Color[] paletSet = new Color[16];

		// LZのヘッダビット
		public int[] Head = new int[8];

		// 開始アドレス
		public int UnitDataOffset = 758545;


		/*****
		* 初期化
		*/
		public MainWindow()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}



		/*****
		* 変数
		*/
		///
		///表示しているのはどこのユニットか？
		///
		public int NowPalet = 0;
		/// <summary>
		/// Read cursor into byt and write cursor into UnpackedPix, shared by UnitDecode and
		/// NextRead.
		/// </summary>
		public long ReadByte = 0;
		public long WriteByte = 0;
		/// <summary>
		/// -1 until a ROM is loaded, 0 when the title sits at 0xFFC0, 1 when it sits 0x200 further
		/// on; when it is 1, every computed file address gets 512 added.
		/// </summary>
		public int FlagOfCheckHeader = -1;
		/// <summary>
		/// Set to 1 after the first decode; RePaintWin redraws only once this is set.
		/// </summary>
		public int FlagOfDecode = 0;
		public int FlagOfChange = 0;

		/// <summary>
		/// Number of bytes UnitDecode wrote to UnpackedPix; DeCodeMaping turns each full 32 bytes
		/// into one tile.
		/// </summary>
		public int DecodedLength;

		/// <summary>
		/// Length of the loaded file, so Save writes back exactly that many bytes.
		/// </summary>
		public int RomFileLength;

		// LZ関連
		public int ReadBit = 0;

		/// <summary>
		/// The OffSet fields hold the file positions of pointer entries, and the Addr fields hold
		/// the data those entries point to; all include the 512-byte prefix when FlagOfCheckHeader
		/// is 1.
		/// </summary>
		public long UnitOffSet = 0;
		public long UnitAddr = 0;
		public long TileOffSet = 0;
		public long PalOffSet = 0;

		/// <summary>
		/// TileAddr is the start of the current unit's layout list: one count byte, then four bytes
		/// per entry (tile number, mode, Y, X).
		/// </summary>
		public long TileAddr = 0;
		public long PalAddr = 0;

		// タイルの数
		public int BankNum;

		/// <summary>
		/// Low 9 bits of the word at UnitDataAddr+2; this chooses the graphics pointer entries, and
		/// IDs of 242 or more are refused by the tile count buttons.
		/// </summary>
		public int UnitGraphicID;
		public int UnitDataAddr;

		// タイル関係
		public int MaxTile;
		/// <summary>
		/// Index of the layout entry shown in the tile group box.
		/// </summary>
		public int SelectTile;

		//
		// 汎用
		//
		void In2Head(byte ch)
		{
			// Splits ch into bits with Head[0] as the lowest; for example 0xA0 gives Head[7]=1 and
			// Head[5]=1, and the rest 0.
			for (int i = 0; i < 8; ++i) {
				Head[i] = ch%2;
				ch /= 2;
			}
		}
		/// <summary>
		/// Moves to the next control bit, using Head[7] down to Head[0], so each control byte is
		/// read most significant bit first. After eight bits the byte at ReadByte is loaded and
		/// skipped, so control bytes sit inline between data bytes.
		/// </summary>
		void NextRead()
		{
			ReadBit--;
			if (ReadBit < 0) {
				In2Head(byt[ReadByte]);
				ReadByte++;
				ReadBit = 7;
			}
		}

		/// <summary>
		/// Decompresses the stream at UnitAddr into UnpackedPix from index 0. A control bit of 1
		/// copies one literal byte. Bits 0 then 1 read a big-endian word holding a distance and a
		/// length. Bits 0 then 0 read two length bits and a one-byte distance. The loop ends only
		/// on a long reference whose low three bits and following count byte are both zero.
		/// </summary>
		private void UnitDecode(long UnitAddr)
		{
			ReadByte = UnitAddr;
			WriteByte = 0;
			// Starting at 0 makes the first NextRead load the first control byte at once.
			ReadBit = 0;
			int Size;
			long Disp;
			long PlusAddr;

			for (;;) {
				NextRead();

				if (Head[ReadBit] == 1) { //ビットなら
					UnpackedPix[WriteByte] = byt[ReadByte];
					WriteByte++;
					ReadByte++;
				} else {
					NextRead();
					if (Head[ReadBit] == 1) { //リピート
						// Bits 15..3 of the long reference word give the distance and bits 2..0
						// the length. For example, word 0xFFF9 has low bits 1, so Size is 3, and
						// Disp becomes 0xE000 | 0x1FFF = 0xFFFF, which is one byte back.
						Disp = byt[ReadByte] * 256 + byt[ReadByte+1];//ディスプレイスメント(読込み位置)
						ReadByte += 2;
						PlusAddr = Disp;

						//マスク情報の計算
						Disp = 57344 | (Disp >> 3);

						// Low bits 0 mean a count byte follows: Size is that byte plus 1 (2..256),
						// and a count of 0 ends the stream.
						if ((PlusAddr & 7) == 0) { //マスクが0なら
							if (byt[ReadByte] == 0) {
								break;//終了
							}
							Size = byt[ReadByte] + 1;
							ReadByte++;
						} else {//マスクが0以外なら
							// Low bits 1..7 give Size 3..9 directly.
							Size = (int)(PlusAddr & 7) + 2; //マスクをそのまま使う
						}
					} else {
						/*
						 * ビットを読み込んで、取得位置と転送量を算出する
						 */

						//連続データ数を取得
						NextRead();//ビットパターンがちがう
						// Two more control bits, high bit first, form a value 0..3, and Size
						// becomes value + 2, so 2..5. The next byte gives Disp 0xFF00..0xFFFF,
						// which is 256..1 bytes back.
						Size = 2 * Head[ReadBit];
						NextRead();
						Size += Head[ReadBit];

						Disp = 65280 + byt[ReadByte];//ディスプレイスメント
						ReadByte++;
						Size = (Size & 3) + 2;//連続データ数
					}
					// 65536 - Disp is the distance back from the write position, so Disp 0xFFFE
					// copies from WriteByte - 2. Copying byte by byte lets a short distance repeat
					// recent output: distance 1 with Size 4 writes the same byte four times.
					PlusAddr = WriteByte - (65536 - Disp); //取り出し位置(++添字っぽい)
					for (int i = 0; i < Size; ++i) {
						UnpackedPix[WriteByte] = UnpackedPix[PlusAddr];
						WriteByte++;
						PlusAddr++;
					}
				}
				
			}
			
			DecodedLength = (int)WriteByte;

		}

		/*****
		* ロードボタン
		*/

		private void OpenBtn_Click(object sender, System.EventArgs e)
		{
			// Validates the chosen file before replacing anything; if any check fails, byt,
			// FlagOfCheckHeader and RomFileLength keep their old values.
			long TitleAddr;
			// ファイルダイアログを開く
			if (openFileDialog.ShowDialog() != DialogResult.OK) {
				return;
			}

			// ファイルパス取得
			string FileName = openFileDialog.FileName;

			// Reads the whole file into Source; byt is overwritten only after the title check
			// passes.
			FileStream fs = File.OpenRead(FileName);
			BinaryReader br = new BinaryReader(fs);
			byte[] Source = br.ReadBytes((int)fs.Length);
			// ファイルの そーくっ
			br.Close();
			fs.Close();
			
			// The title is compared at 0xFFC0, or 0x200 further on for images with a 512-byte
			// prefix; only the first 16 bytes of SuperRobotR take part.
			TitleAddr = 0xffc0;
			byte[] SuperRobotR = { 0x53, 0x55, 0x50, 0x45, 0x52, 0x20, 0x52, 0x4F, 0x42, 0x4F, 0x54, 0x20, 0x57, 0x41, 0x52, 0x53, 0x34 };

			// 読めたロムに替えるまで、今のヘッダの有無とファイル長はそのまま
			int HeaderFlag = -1;
			// The length test keeps the indexes inside short files. The first byte decides which
			// position is checked, and any later mismatch rejects the file.
			if ((Source.Length >= TitleAddr + 16) && (Source[TitleAddr] == SuperRobotR[0])) {
				for (int i = 0; i < 16; ++i) {
					if (Source[TitleAddr + i] != SuperRobotR[i]) {
						MessageBox.Show("第四次スパロボのロムじゃねーです。", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
				}
				HeaderFlag = 0;
			} else if ((Source.Length >= TitleAddr + 0x200 + 16) && (Source[TitleAddr + 0x200] == SuperRobotR[0])) {
				for (int i = 0; i < 16; ++i) {
					if (Source[TitleAddr + 0x200 + i] != SuperRobotR[i]) {
						MessageBox.Show("第四次スパロボのロムじゃねーです。", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
						return;
					}
				}
				HeaderFlag = 1;
			}
			// Neither position began with the expected first byte.
			if (HeaderFlag == -1) {
				MessageBox.Show("なんか、ファイルがおかしいかもです。", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				return;

			}
			// CopyTo throws if the file is larger than byt (4 MiB).
			Source.CopyTo(this.byt , 0);
			FlagOfCheckHeader = HeaderFlag;
			RomFileLength = Source.Length;

			// マッピング〜デコード、タイル欄の表示
			this.UnitNumber_ValueChanged(sender, e);
		}

		/// <summary>
		/// Resolves the current unit's addresses through several pointer tables, loads its palette,
		/// decompresses its graphics into UnitMap and draws it. It returns early, leaving the
		/// picture unchanged, when a derived offset is negative or a target lies above 0x300000.
		/// </summary>
		public void DeCodeMaping()
		{
			// 変数の初期化
			int i = NowUnit;
			int j;
			int b;
			int g;
			int r;
			int x, y;
			int u, t, p;
			// Bases of the 3-byte pointer tables for layout lists and palettes.
			int a_pre = 0x40030;
			int c_pre = 0x40000;
			string tempstr = "";

			UnitDataOffset = 758545;

			// SFC->PCPATCH
			if (FlagOfCheckHeader == 1) {
				UnitDataOffset += 512;
			}

			// Little-endian 16-bit entry for unit i, placed in the 0xB0000 region; for example
			// bytes 34 12 give 0xB1234.
			UnitDataAddr = byt[UnitDataOffset + 2 * i] + byt[(UnitDataOffset + 2 * i + 1)] * 256 + 0xb0000;

			if (FlagOfCheckHeader == 1) {
				UnitDataAddr += 512;
			}
			
			// SFC->PCPATCH
			UnitGraphicID = byt[UnitDataAddr + 2] + byt[UnitDataAddr + 3] * 256;
			UnitGraphicID &= 0x1ff;
			if (FlagOfCheckHeader == 1) {
				a_pre += 512;
				c_pre += 512;
			}

			// The low byte of the ID indexes 2-byte entries in the chosen tables. x selects table
			// entry 12 for IDs below 256 and 13 otherwise, and u selects entry 3 or 4 in the same
			// way.
			y = (UnitGraphicID & 0x000ff); // キャラ番
			
			x = (UnitGraphicID + 0xc00) / 256;
			u = (UnitGraphicID + 0x300) / 256;

			// パターン定義
			TileOffSet = byt[a_pre + x * 3] + byt[a_pre + x * 3 + 1] * 256 + byt[a_pre + x * 3 + 2] * 65536 - 0xc00000;

			// Each table entry is a 3-byte little-endian address with 0xC00000 subtracted; for
			// example bytes 56 34 C2 give 0x023456.
			PalOffSet = byt[c_pre + u * 3] + byt[c_pre + u * 3 + 1] * 256 + byt[c_pre + u * 3 + 2] * 65536 - 0xc00000;

			// Graphics pointers take 3 bytes per ID starting at 0x160000, so ID 2 is read at
			// 0x160006.
			UnitOffSet = UnitGraphicID + (UnitGraphicID << 1) + 0x160000;
			if (FlagOfCheckHeader == 1) {
				TileOffSet += 512;
				PalOffSet += 512;
				UnitOffSet += 512;
			}
			// ロムを開く前のからっぽのバッファではマイナスになる
			if ((TileOffSet < 0) || (PalOffSet < 0)) {
				return;
			}


			// The layout list and the palette take their low 16 bits from the table entry and
			// their high byte from the table's own address.
			TileAddr = byt[TileOffSet+ y * 2] + byt[TileOffSet+ y * 2 + 1] * 256 + (TileOffSet & 0x0FF0000);
			PalAddr = byt[PalOffSet + y * 2] + byt[PalOffSet + y * 2 + 1] * 256 + (PalOffSet & 0x0FF0000);
			UnitAddr = byt[UnitOffSet] + byt[UnitOffSet+ 1] * 256 + byt[UnitOffSet+ 2] * 65536 - 0xc00000;

			if (FlagOfCheckHeader == 1) {
				TileAddr += 512;
				PalAddr += 512;
				UnitAddr += 512;
			}

			// Builds a text dump of the unit's first 64 parameter bytes, 16 per line, followed by
			// the resolved addresses.
			tempstr = tempstr + "UnitParam [" + UnitDataAddr.ToString("X6") + "]\r\n";
			for (int n = 0; n < 64; ++n) {
				tempstr = tempstr + byt[UnitDataAddr + n].ToString("X2") + " ";
				if ((n + 1) % 16 == 0) {
					tempstr += "\r\n";
				}
			}
			tempstr += "\r\n";

			tempstr = tempstr + "UnitAddr :" + UnitOffSet.ToString("X6") + "\r\n";
			tempstr = tempstr + "UnitData :" + UnitAddr.ToString("X6") + "\r\n";
			tempstr = tempstr + "TileAddr :" + (TileOffSet + y * 2).ToString("X6") + "\r\n";
			tempstr = tempstr + "TileData :" + TileAddr.ToString("X6") + "\r\n";
			tempstr = tempstr + "PaletData:" + PalAddr.ToString("X6") + "\r\n";

			if ((TileAddr < 0) || (TileAddr > 0x300000)) {
				return;
			}
			if ((PalAddr < 0) || (PalAddr > 0x300000)) {
				return;
			}

			// Reads 15 colors of 15 bits each, with 5 bits per channel and red in the lowest bits;
			// each channel is scaled to 0..248, so 0x7FFF gives (248, 248, 248).
			for (i = 0; i < 15; ++i) {
				b = byt[PalAddr + i * 2] + byt[PalAddr + i * 2 + 1] * 256;
				r = (b & 0x001F) << 3;
				g = (b & 0x03E0) >> 2;
				b = (b & 0x7C00) >> 7;
				paletSet[i] =Color.FromArgb(r, g, b);
			}

			//unit展開
			UnitDecode(UnitAddr);
			// Each 32-byte block becomes one 8x8 tile of four bitplanes. Row i takes planes 0 and
			// 1 from bytes 2i and 2i+1 and planes 2 and 3 from bytes 2i+16 and 2i+17, and column l
			// reads bit 7-l. For example, byte 0 = 0x80 and byte 17 = 0x80 give pixel (0,0) = 1 +
			// 8 = 9.
			for (j = 0; j < DecodedLength / 32; ++j) {
				for (i = 0; i < 8; ++i) {
					UnitMap[j, i, 0] = ((UnpackedPix[j * 32 + i * 2] & 128) >> 7) + ((UnpackedPix[j * 32 + i * 2 + 1] & 128) >> 6) + ((UnpackedPix[j * 32 + i * 2 + 16] & 128) >> 5) + ((UnpackedPix[j * 32 + i * 2 + 17] & 128) >> 4);
					UnitMap[j, i, 1] = ((UnpackedPix[j * 32 + i * 2] & 64) >> 6) + ((UnpackedPix[j * 32 + i * 2 + 1] & 64) >> 5) + ((UnpackedPix[j * 32 + i * 2 + 16] & 64) >> 4) + ((UnpackedPix[j * 32 + i * 2 + 17] & 64) >> 3);
					UnitMap[j, i, 2] = ((UnpackedPix[j * 32 + i * 2] & 32) >> 5) + ((UnpackedPix[j * 32 + i * 2 + 1] & 32) >> 4) + ((UnpackedPix[j * 32 + i * 2 + 16] & 32) >> 3) + ((UnpackedPix[j * 32 + i * 2 + 17] & 32) >> 2);
					UnitMap[j, i, 3] = ((UnpackedPix[j * 32 + i * 2] & 16) >> 4) + ((UnpackedPix[j * 32 + i * 2 + 1] & 16) >> 3) + ((UnpackedPix[j * 32 + i * 2 + 16] & 16) >> 2) + ((UnpackedPix[j * 32 + i * 2 + 17] & 16) >> 1);
					UnitMap[j, i, 4] = ((UnpackedPix[j * 32 + i * 2] & 8) >> 3) + ((UnpackedPix[j * 32 + i * 2 + 1] & 8) >> 2) + ((UnpackedPix[j * 32 + i * 2 + 16] & 8) >> 1) + (UnpackedPix[j * 32 + i * 2 + 17] & 8);
					UnitMap[j, i, 5] = ((UnpackedPix[j * 32 + i * 2] & 4) >> 2) + ((UnpackedPix[j * 32 + i * 2 + 1] & 4) >> 1) + (UnpackedPix[j * 32 + i * 2 + 16] & 4) + ((UnpackedPix[j * 32 + i * 2 + 17] & 4) << 1);
					UnitMap[j, i, 6] = ((UnpackedPix[j * 32 + i * 2] & 2) >> 1) + (UnpackedPix[j * 32 + i * 2 + 1] & 2) + ((UnpackedPix[j * 32 + i * 2 + 16] & 2) << 1) + ((UnpackedPix[j * 32 + i * 2 + 17] & 2) << 2);
					UnitMap[j, i, 7] = (UnpackedPix[j * 32 + i * 2] & 1) + ((UnpackedPix[j * 32 + i * 2 + 1] & 1) << 1) + ((UnpackedPix[j * 32 + i * 2 + 16] & 1) << 2) + ((UnpackedPix[j * 32 + i * 2 + 17] & 1) << 3);
				}
			}
			// デコード終了･･･
			FlagOfDecode = 1;
			FlagOfChange = 0;

			// 出力
			DrawUnit(TileAddr);

		}

		/// <summary>
		/// Draws the layout list at PatarnAddr onto a 320x320 bitmap over the bg0 background, then
		/// copies the bitmap to UnitViewBox in one DrawImage. Each pixel becomes a 2x2 square,
		/// index 0 is left undrawn, and each entry gets a red frame with its number.
		/// </summary>
		public void DrawUnit(long PatarnAddr)
		{
			// The count byte also sets BankNum, from which UnitNumber_ValueChanged derives
			// MaxTile.
			BankNum = byt[PatarnAddr];

			Graphics g0, g = UnitViewBox.CreateGraphics();
			Brush br;
			Pen p;
			int u, w, x, y, k, l;
			Bitmap bmp = new Bitmap(320, 320);
			g0 = Graphics.FromImage(bmp);
			System.Drawing.Font fnt = new System.Drawing.Font("Arial", 8);
			SolidBrush sb = new SolidBrush(Color.Red);

			g0.DrawImage(SuperRobotWar4_UnitEditer.Properties.Resources.bg0, 0, 0);

			for (u = 0; u < BankNum; ++u) {
				// Entry u starts at PatarnAddr + 1 + 4u: byte 0 is the tile, 1 the mode, 2 Y and 3
				// X. X and Y are signed offsets from (0x50, 0x60), so an X byte of 0xF0 gives 0x50
				// - 16 = 64.
				x = 0x50 + (sbyte)byt[PatarnAddr + u * 4 + 3 + 1];
				y = 0x60 + (sbyte)byt[PatarnAddr + u * 4 + 2 + 1];
				k = byt[PatarnAddr + u * 4 + 1];

				// Mode 0x00 draws tile k alone and 0x10 draws four tiles; any other mode value
				// draws nothing.
				if (byt[PatarnAddr + u * 4 + 1 + 1] == 0x00) {

					// 8bit*8byteを色づけ
					for (w = 0; w < 8; ++w) {
						for (l = 0; l < 8; ++l) {
							if ((UnitMap[k, w, l] & 0x0F) != 0) {
								br = new SolidBrush(paletSet[(UnitMap[k, w, l] & 0x0F) - 1]);
								g0.FillRectangle(br, (x + l) * 2, (y + w) * 2, 2, 2);
							}
						}
					}

					// 赤い枠に入れて
					p = new Pen(Color.Red);
					g0.DrawRectangle(p, x * 2, y * 2, 16, 16);
					System.Drawing.RectangleF pos = new System.Drawing.RectangleF(x * 2, y * 2, 16, 16);
					g0.DrawString(u.ToString(), fnt, sb, pos);

				} else if (byt[PatarnAddr + u * 4 + 1 + 1] == 0x10) {
					// 16bit*16byteを色づけ
					for (w = 0; w < 8; ++w) {
						// The 16x16 mode treats tiles as sixteen per row: k and k+1 on top, k+16
						// and k+17 below.
						for (l = 0; l < 8; ++l) {
							// 0
							if ((UnitMap[k, w, l] & 0x0F) != 0) {
								br = new SolidBrush(paletSet[(UnitMap[k, w, l] & 0x0F) - 1]);
								g0.FillRectangle(br, (x + l) * 2, (y + w) * 2, 2, 2);
							}
							// 1
							if ((UnitMap[k + 1, w, l] & 0x0F) != 0) {
								br = new SolidBrush(paletSet[(UnitMap[k + 1, w, l] & 0x0F) - 1]);
								g0.FillRectangle(br, (x + l + 0x08) * 2, (y + w) * 2, 2, 2);
							}
							// 16
							if ((UnitMap[k + 16, w, l] & 0x0F) != 0) {
								br = new SolidBrush(paletSet[(UnitMap[k + 16, w, l] & 0x0F) - 1]);
								g0.FillRectangle(br, (x + l) * 2, (y + w + 0x08) * 2, 2, 2);
							}
							// 17
							if ((UnitMap[k + 17, w, l] & 0x0F) != 0) {
								br = new SolidBrush(paletSet[(UnitMap[k + 17, w, l] & 0x0F) - 1]);
								g0.FillRectangle(br, (x + l + 0x08) * 2, (y + w + 0x08) * 2, 2, 2);
							}
						}
					}
					// 赤い枠に入れて
					p = new Pen(Color.Red);
					g0.DrawRectangle(p, x * 2, y * 2, 32, 32);
					System.Drawing.RectangleF pos = new System.Drawing.RectangleF(x * 2, y * 2, 16, 16);
					g0.DrawString(u.ToString(), fnt, sb, pos);
				}
            }
			// Only this step reaches the screen, and CreateGraphics output is not kept, so
			// RePaintWin must redraw it.
			g.DrawImage(bmp, 0, 0);
            bmp.Dispose();
			g.Dispose();
			g0.Dispose();
			fnt.Dispose();
			sb.Dispose();

		}




		/*****
		* ユニット番号変更
		*/
		private void UnitNumber_ValueChanged(object sender, System.EventArgs e)
		{
			// Numbers 255 and 256 are not decoded; the view is cleared instead.
			NowUnit = (int)UnitNumber.Value;
			// ユニット番号を変更した場合
			if ((NowUnit != 255)&&(NowUnit != 256)) {
				
				this.DeCodeMaping();

				// MaxTile is the last valid entry index; a count of 0 gives -1 and leaves
				// TileNumber unchanged.
				MaxTile = BankNum - 1;
				// タイル数の少ないユニットでは最後のタイルに戻す
				if (((int)TileNumber.Value > MaxTile) && (MaxTile >= 0)) {
					TileNumber.Value = MaxTile;
				}
				SelectTile = (int)TileNumber.Value;
				DataInput();

			}else{
				this.ClearUnitVeiwBox();
			}
		}

		private void ClearUnitVeiwBox()
		{
			Graphics Graph;
			Graph = UnitViewBox.CreateGraphics();
			Graph.DrawImage(SuperRobotWar4_UnitEditer.Properties.Resources.bg0, 0, 0);
			Graph.Dispose();
		}
		


		/*****
		* ユニットエデットボタン
		*/
		private void TileEditBtn_Click(object sender, System.EventArgs e)
		{
			UnitParam up2;
			up2 = new UnitParam();
			up2.MainWin = this;
			up2.Show();
		}
		/*****
		* 再描画
		*/
		private void RePaintWin(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Before the first decode there is nothing to redraw; after it, every paint runs the
			// whole decode again.
			if (FlagOfDecode == 1) {
				if ((NowUnit != 255)&&(NowUnit != 256)) {
					this.DeCodeMaping();
				}else{
					this.ClearUnitVeiwBox();
				}
			}
		}

		/*****
		* セーブ
		*/
		private void SaveFileBtn_Click(object sender, System.EventArgs e)
		{
			// 書き込みする場合　注意
			if (this.saveFileDialog1.ShowDialog() != DialogResult.OK) {
				return;
			}
			string path = this.saveFileDialog1.FileName;
			// FileMode.Create replaces an existing file, and the written bytes keep the 512-byte
			// prefix when the source had one.
			FileStream fs = new FileStream(path, FileMode.Create,	FileAccess.Write);
			fs.Write(this.byt , 0 , RomFileLength);
			fs.Close();
		}




		/*****
		* エンコードボタン
		*/

		private void UnitEncordeBtn_Click(object sender, System.EventArgs e)
		{
			// エンコードしてみる
			UnitEncoder UnitEnc;
			UnitEnc = new UnitEncoder();
			UnitEnc.MainWin = this;
			UnitEnc.Show();
		}
		// タイル破棄
		private void DisposeTile()
		{
			// Removes the first layout entry of the current unit. It decrements the count, shifts
			// every byte from TileAddr+5 through MaxAddr down by four and fills the freed last
			// four bytes with 0xFF. It then lowers by 4 each pointer in entries 1..241 of the
			// layout table that lies past this list.
			int MaxUnitNum = 242;
			// MaxAddr is the last byte of the region holding the layout lists; all shifting stays
			// inside it.
			int MaxAddr = 0x67c07;
			// SFC->PCPATCH
			if (FlagOfCheckHeader == 1) {
				MaxAddr += 512;
			}			
			byt[TileAddr]--;
			MaxTile--;

			for (int i = 0; ; ++i) {
				byt[TileAddr + 1 + i] = byt[TileAddr + 5 + i];

				if (TileAddr + 5 + i == MaxAddr) {
					break;
				}
			}
			byt[MaxAddr] = 0xff;
			byt[MaxAddr - 1] = 0xff;
			byt[MaxAddr - 2] = 0xff;
			byt[MaxAddr - 3] = 0xff;
			
			for (int i = 1; i < MaxUnitNum; ++i) {
				// Pointers are compared with TileAddr's low 16 bits after the prefix is removed;
				// for example, TileAddr 0x68200 with a prefix compares as 0x8000.
				int a = byt[TileOffSet + 2 * i] + byt[TileOffSet + 2 * i + 1] * 256;
				// ポインタはヘッダなしのアドレス (MaxAddr - 0x67c07 がヘッダ分)
				if ((a) > ((TileAddr - (MaxAddr - 0x67c07)) & 0xffff)) {
					a -= 4;
					byt[TileOffSet + 2 * i] = (byte)((a) & 0xff);
					byt[TileOffSet + 2 * i + 1] = (byte)((a & 0xff00) >> 8);
				}
			}
		}
		// タイル展開
		private void ExtendTile()
		{
			// Inserts a new first entry by shifting bytes from TileAddr+1 up by four. The copy
			// starts from the end so no byte is overwritten before it is read, and it drops the
			// region's last four bytes, which CanTileExtend requires to be 0xFF. Later pointers
			// move forward by 4.
			int MaxUnitNum = 242;
			int MaxAddr = 0x67c07;
			// SFC->PCPATCH
			if (FlagOfCheckHeader == 1) {
				MaxAddr += 512;
			}			
			byt[TileAddr]++;
			MaxTile++;

			for (int i = 0; ; ++i) {
				byt[MaxAddr - i] = byt[MaxAddr - i - 4];
				if (TileAddr + 1 == MaxAddr - i - 4) {
					break;
				}
			}
			// The new entry is tile 0, in 16x16 mode, at Y 0x20 and X 0x20, in the order DataInput
			// reads.
			byt[TileAddr +1] = 0x00;	// バンク番号
			byt[TileAddr + 2] = 0x10;	// 16*16
			byt[TileAddr + 3] = 0x20;	// Y
			byt[TileAddr + 4] = 0x20;	// X
			
			for (int i = 1; i < MaxUnitNum; ++i) {
				int a = byt[TileOffSet + 2 * i] + byt[TileOffSet + 2 * i + 1] * 256;
				// ポインタはヘッダなしのアドレス (MaxAddr - 0x67c07 がヘッダ分)
				if ((a) > ((TileAddr - (MaxAddr - 0x67c07)) & 0xffff)) {
					a += 4;
					byt[TileOffSet + 2 * i] = (byte)((a) & 0xff);
					byt[TileOffSet + 2 * i + 1] = (byte)((a & 0xff00) >> 8);
				}
			}            
		}

		/// <summary>
		/// Room remains only while the region ends in four 0xFF bytes, the padding that DisposeTile
		/// leaves.
		/// </summary>
		private bool CanTileExtend()
		{
			int MaxAddr = 0x67c07;
			// SFC->PCPATCH
			if (FlagOfCheckHeader == 1) {
				MaxAddr += 512;
			}			

			if ((byt[MaxAddr] == 0xff) && (byt[MaxAddr - 1] == 0xff) && (byt[MaxAddr - 2] == 0xff) && (byt[MaxAddr - 3] == 0xff)) {
				return true;
			}
			return false;
		}

		private void TileDisposeBtn_Click(object sender, System.EventArgs e)
		{
			// Only IDs below 242 fall within the table entries 1..241 that these edits adjust, and
			// at least one entry must remain.
			if (UnitGraphicID < 242) {
				if (byt[TileAddr] > 0x01) {
					this.DisposeTile();
					// Re-decoding redraws the changed list, then TileNo_ValueChanged clamps the
					// selection to the new MaxTile and reloads the fields.
					this.DeCodeMaping();
					this.TileNo_ValueChanged(sender, e);
				} else {
					MessageBox.Show("これ以上減らせません", "こうしょん", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
			} else {
				MessageBox.Show("このユニットには対応してません", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
		}

		private void TileExtendBtn_Click(object sender, System.EventArgs e)
		{
			if (UnitGraphicID < 242) {
				if (this.CanTileExtend()) {
					this.ExtendTile();
					this.DeCodeMaping();
					this.TileNo_ValueChanged(sender, e);
				} else {
					MessageBox.Show("これ以上増やせません", "こうしょん", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
				}
			} else {
				MessageBox.Show("このユニットには対応してません", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
			}
		}

		private void TileChangeBtn_Click(object sender, System.EventArgs e)
		{
			// X and Y are stored plus 1 and DataInput subtracts 1 again, so entering 32 stores
			// 0x21 and shows 32 on reload.
			byt[TileAddr + 1 + SelectTile * 4 + 3] = (byte)(0x01 + (sbyte)TilePosX.Value);
			byt[TileAddr + 1 + SelectTile * 4 + 2] = (byte)(0x01 + (sbyte)TilePosY.Value);
			byt[TileAddr + 1 + SelectTile * 4] = (byte)TileBankNum.Value;
			if (TileMode.Checked) {
				byt[TileAddr + 1 + SelectTile * 4 + 1] = 0x10;
			} else {
				byt[TileAddr + 1 + SelectTile * 4 + 1] = 0x00;
			}
			this.DeCodeMaping();
		}

		/// <summary>
		/// タイル数変更イベントハンドラ
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TileNo_ValueChanged(object sender, System.EventArgs e)
		{
			// Keeps the selection at or below MaxTile, which Dispose and Extend change.
			if ((int)TileNumber.Value > MaxTile) {
				TileNumber.Value = MaxTile;
			}
			SelectTile = (int)TileNumber.Value;
			DataInput();
		}

		/// <summary>
		/// タイルのデータを入れる
		/// </summary>
		private void DataInput()
		{
			// Fills the controls from the selected entry; nothing in byt changes until
			// TileChangeBtn is clicked.
			TilePosX.Value = -0x01 + (sbyte)byt[TileAddr + 1 + SelectTile * 4 + 3];
			TilePosY.Value = -0x01 + (sbyte)byt[TileAddr + 1 + SelectTile * 4 + 2];
			TileBankNum.Value = byt[TileAddr + 1 + SelectTile * 4];
			TileMode.Checked = (byt[TileAddr + 1 + SelectTile * 4 + 1] == 0x10);
			
		}


	}
}
