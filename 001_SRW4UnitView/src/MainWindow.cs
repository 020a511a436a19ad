/*
 * Loads an SNES ROM image, checks its title bytes, then for the selected unit number reads three
 * pointer tables, unpacks the unit's compressed tiles and draws its pieces at double scale into
 * the picture box. OpenBtn_Click fills the shared byt buffer and FlagOfCheckHeader, which
 * DeCodeMaping then reads. DeCodeMaping fills paletSet, and through UnitDecode also UnpackedPix
 * and UnitMap, before DrawUnit reads all three. UnitDecode pulls control bits through NextRead and
 * In2Head, which share ReadByte, ReadBit and Head with it. Changing the unit number reruns the
 * whole chain on the buffer already loaded.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace SRW4UnitView
{
    public partial class MainWindow : Form
    {
        /// <summary>
        /// Whole ROM image. Opening a file replaces it with that file's own array, so its length
        /// then matches the file.
        /// </summary>
        public byte[] byt = new byte[3146240];
        /// <summary>
        /// Output of UnitDecode. Every back-reference copy reads bytes already written here.
        /// </summary>
        public byte[] UnpackedPix = new byte[1048576];
        /// <summary>
        /// Decoded tiles as [tile, row, column] colour indices 0..15. DeCodeMaping fills one tile
        /// per 32 unpacked bytes.
        /// </summary>
        public int[, ,] UnitMap = new int[96, 8, 8];
        public long ux, uy;
        public int NowUnit = 1, NowPalet;
        /// <summary>
        /// Colour indices 1..15 are stored at 0..14. Entry 15 is never filled by this code.
        /// </summary>
        public Color[] paletSet = new Color[16];
        /// <summary>
        /// Read cursor into byt for UnitDecode. Flag bytes and data bytes share this one cursor, so
        /// they lie interleaved in the stream.
        /// </summary>
        public long ReadByte;
        public long WriteByte;
        /// <summary>
        /// Bits of the current flag byte, with Head[0] the lowest. NextRead hands them out from
        /// Head[7] down.
        /// </summary>
        public int[] Head = new int[8];
        /// <summary>
        /// 0 when the title sits at 0xFFC0, 1 when a 512-byte block precedes the image. In the
        /// second case every ROM offset is shifted by 512.
        /// </summary>
        public int FlagOfCheckHeader = 0;
        public int FlagOfDecode = 0;
        public int FlagOfChange = 0;
        public int DecodedLength;
        public int RomFileLength;
        /// <summary>
        /// Index into Head of the bit just read. A value below 0 means the flag byte is used up.
        /// </summary>
        public int ReadBit;
        /*命令の配列を1バイトからHead配列へ変換*/
        private void In2Head(byte ch)
        {
            // Peels bits off lowest first, so for 0xA0 Head[5] and Head[7] are 1 and the rest are
            // 0.
            for (int f = 0; f < 8; f++)
            {
                Head[f] = ch % 2;
                ch /= 2;
            }
            return;
        }
        /*１ビットデータ読み込み*/
        private void NextRead()
        {
            // A flag byte is fetched at the cursor only when a bit is needed and all eight are
            // spent, so it sits right before the data it governs. Starting at 7 means bits are
            // consumed from the highest down.
            ReadBit--;
            if (ReadBit < 0)
            {
                In2Head(byt[ReadByte]);
                ReadByte++;
                ReadBit = 7;
            }
        }
        /*ユニットデータの展開*/
        private void UnitDecode(long UnitAddr)
        {
            long pt, cm, pp, ofs;
            int i;
            ReadByte = UnitAddr;
            WriteByte = 0;
            // ReadBit 0 makes the first NextRead load a fresh flag byte from UnitAddr.
            ReadBit = 0;

            // Bit 1 copies one literal byte. Bits 01 read a two-byte reference, and bits 00 read a
            // one-byte reference with a two-bit length. The loop ends only on a two-byte reference
            // whose low three bits and count byte are both zero.
            while (true)
            {
                NextRead();//Head[]にコードをセット
                if (Head[ReadBit] == 1)//Head[]のreadbit番目が1だったら1バイト分直接データを持ってくる
                {
                    UnpackedPix[WriteByte] = byt[ReadByte];
                    WriteByte += 1;
                    ReadByte += 1;
                }
                else
                {
                    NextRead();
                    if (Head[ReadBit] == 1)
                    {
                        // Big-endian: the high 13 bits give the distance and the low 3 the length.
                        // For bytes 0x12 0x34, cm&7 is 4 so i is 6, pt becomes 0xE000|0x246 =
                        // 0xE246, and the copy reaches back 0x10000-0xE246 = 0x1DBA bytes.
                        pt = (byt[ReadByte] * 0x100 + byt[ReadByte + 1]);
                        ReadByte += 2;
                        cm = pt;
                        pt = ((7 << 13) | (pt >> 3));
                        // Length bits of 0 mean a count byte follows: 0 ends the stream, and n
                        // copies n+1 bytes.
                        if ((cm & 7) == 0)
                        {
                            if (byt[ReadByte] == 0) break;
                            i = byt[ReadByte] + 1;
                            ReadByte += 1;
                        }
                        else
                        {
                            // Length bits 1..7 copy 3..9 bytes.
                            i = (int)(cm & 7) + 2;
                        }
                    }
                    else
                    {
                        // Two more bits, high first, give a length of 2..5. The next byte gives a
                        // distance of 0x100 minus that byte, so 0xFE reaches back 2.
                        NextRead();
                        i = 2 * Head[ReadBit];
                        NextRead();
                        i += Head[ReadBit];
                        pt = (255 << 8) + byt[ReadByte];
                        ReadByte += 1;
                        i = (i & 3) + 2;
                    }
                    // Start of the back-reference: WriteByte minus the distance 0x10000-pt.
                    pp = WriteByte - (0x10000 - pt);
                    // Copies byte by byte, so a distance shorter than the length repeats bytes
                    // just written. Distance 1 with length 4 writes the previous byte four more
                    // times.
                    for (int j = 0; j < i; j++)
                    {
                        UnpackedPix[WriteByte] = UnpackedPix[pp];
                        WriteByte += 1;
                        pp += 1;
                    }
                }
            }
            // Unpacked byte count, which DeCodeMaping turns into a tile count.
            DecodedLength = (int)WriteByte;
            return;
        }
        public MainWindow()
        {
            InitializeComponent();
        }

        private void OpenBtn_Click(object sender, EventArgs e)
        {
            // A cancelled dialog leaves the loaded image and the view as they were.
            if (openFileDialog.ShowDialog() != DialogResult.OK) { return; }
            string filename = openFileDialog.FileName;
            FileStream fs = File.OpenRead(filename);
            BinaryReader br = new BinaryReader(fs);

            // The whole file is read at once, and all later lookups index this array.
            byte[] b = br.ReadBytes((int)fs.Length);
            br.Close();
            fs.Close();

            // Only the first 16 of these 17 bytes are compared below.
            byte[] SRW4HeaderCheck = new byte[17];
            SRW4HeaderCheck[0] = 0x53;//S
            SRW4HeaderCheck[1] = 0x55;//U
            SRW4HeaderCheck[2] = 0x50;//P
            SRW4HeaderCheck[3] = 0x45;//E
            SRW4HeaderCheck[4] = 0x52;//R
            SRW4HeaderCheck[5] = 0x20;//
            SRW4HeaderCheck[6] = 0x52;//R
            SRW4HeaderCheck[7] = 0x4F;//O
            SRW4HeaderCheck[8] = 0x42;//B
            SRW4HeaderCheck[9] = 0x4F;//O
            SRW4HeaderCheck[10] = 0x54;//T
            SRW4HeaderCheck[11] = 0x20;//
            SRW4HeaderCheck[12] = 0x57;//W
            SRW4HeaderCheck[13] = 0x41;//A
            SRW4HeaderCheck[14] = 0x52;//R
            SRW4HeaderCheck[15] = 0x53;//S
            SRW4HeaderCheck[16] = 0x34;//4
            
            
            //ファイル先頭から512バイトが、スーファミのヘッダかどうかチェック
            int HeaderFlag = -1;//不正なロムファイルだ
            long SRW4HeaderPt = 0xFFC0;
            // A title at 0xFFC0 means there is no leading block, and the length test keeps the
            // index inside the file. Once the first byte matches here, any later mismatch rejects
            // the file without trying the +512 position.
            if (b.Length >= SRW4HeaderPt + 16 && b[SRW4HeaderPt] == SRW4HeaderCheck[0])//先頭が一致=箱なし
            {
                for (int i = 0; i < 16; i++)
                {
                    if (b[SRW4HeaderPt + i] != SRW4HeaderCheck[i])
                    {
                        MessageBox.Show("第四次スパロボのロムじゃねーです。", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                HeaderFlag = 0;//箱なし
            }
            else if (b.Length >= SRW4HeaderPt + 512 + 16 && b[SRW4HeaderPt + 512] == 0x53)//箱あり
            {
                // This branch looks for the title 512 bytes further on, for an image with a
                // 512-byte block in front.
                for (int i = 0; i < 16; i++)
                {
                    if (b[SRW4HeaderPt + 512 + i] != SRW4HeaderCheck[i])
                    {
                        MessageBox.Show("第四次スパロボのロムじゃねーです。", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                HeaderFlag = 1;//箱あり
            }
            // Neither position held the first title byte, or the file is too short for either.
            if (HeaderFlag == -1)
            {
                MessageBox.Show("なんか、ファイルがおかしいかもです。", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }



            // The ROM buffer, the header flag and the length are replaced only after the title
            // matches, so a rejected file keeps the previous image.
            byt = b;
            FlagOfCheckHeader = HeaderFlag;
            RomFileLength = b.Length;

            // Draws whichever unit UnitNumber currently selects.
            DeCodeMaping();

        }


        /*ユニット番号を元にユニットマップデータ、パターン番号へのポインタを取得してシンプルリストと塗りつぶされた四角で表示*/
        /*・キャラを描くのが目的かエリアを描くのが目的かでユニットマップを作成する際の条件が変わる。
         * ・・目的に合った場所に並べられつつ、ユニットの移動などで当たり判定が消えるのを防いだりするのか？*/
        public void DeCodeMaping()
        {
            int UnitNo = NowUnit;
            int ix, i, j, k, l, m;
            long iy, AddrUnitPt, AddrUnitMapPt, AddrUnitPaletIndex, AddrUnitPaletPt;

            

            string InfoText = "";
            // Table offsets for an image with no leading block. They are shifted by 512 below when
            // FlagOfCheckHeader is 1.
            AddrUnitPt = 0x160000;
            AddrUnitMapPt = 0x640C0;
            AddrUnitPaletIndex = 0x608B2;
            if (FlagOfCheckHeader==1)
            {
                AddrUnitPt += 512;
                AddrUnitMapPt += 512;
                AddrUnitPaletIndex += 512;
            }
            // Three little-endian bytes per unit, minus 0xC00000 to give a file offset. Bytes 00
            // 80 D6 give 0xD68000-0xC00000 = 0x168000.
            AddrUnitPt = byt[AddrUnitPt + UnitNo * 3] + byt[AddrUnitPt + UnitNo * 3 + 1] * 256 + byt[AddrUnitPt + UnitNo * 3 + 2] * 0x10000 - 0xC00000;//ユニットデータファイル
            // Two little-endian bytes per unit, added to 0x60000. The palette index on the next
            // line is read the same way.
            AddrUnitMapPt = byt[AddrUnitMapPt + UnitNo * 2] + byt[AddrUnitMapPt + UnitNo * 2 + 1] * 256 + 0x60000;//ユニットマップデータへのポインタ
            AddrUnitPaletPt = byt[AddrUnitPaletIndex + UnitNo * 2] + byt[AddrUnitPaletIndex + UnitNo * 2 + 1] * 256 + 0x60000;//パレットアドレス
            // The pointers read from the tables are image offsets, so they get the 512 shift as
            // well as the tables.
            if (FlagOfCheckHeader == 1)
            {
                AddrUnitPt += 512;
                AddrUnitMapPt += 512;
                AddrUnitPaletPt += 512;
            }

            InfoText += "Unit :" + AddrUnitPt.ToString("X6") + "\r\n";
            InfoText += "Tile :" + AddrUnitMapPt.ToString("X6") + "\r\n";
            InfoText += "Palet:" + AddrUnitPaletPt.ToString("X6") + "\r\n";
            
            // Bad pointers stop the method before any decoding or drawing. The text box keeps its
            // old text, because InfoText is written only at the end.
            if (AddrUnitPt < 0) return;
            if (AddrUnitMapPt < 0 || AddrUnitMapPt > 0x300000) return;
            if (AddrUnitPaletPt < 0 || AddrUnitPaletPt > 0x300000) return;

            //パレット色配列作成
            for (i = 0; i < 15; i++)//No.1~15が変身時のパレット、No.0は不明、恐らくプロセス時の色
            {
                // Two bytes per colour, little-endian, holding 5 bits each of red, green and blue
                // from the bottom, each scaled by 8. 0x7FFF gives (248, 248, 248) and 0x001F gives
                // red 248.
                ix = byt[AddrUnitPaletPt + i * 2] + byt[AddrUnitPaletPt + i * 2 + 1] * 256;
                j = (ix & 31) << 3;
                k = (ix & (31 << 5)) >> 2;
                l = (ix & (31 << 10)) >> 7;
                paletSet[i] = Color.FromArgb(j, k, l);
            }
            
            UnitDecode(AddrUnitPt);

            
            /* ユニットマップ展開(i列j列のタイル上位から2, 3bit, 4,5bit, 6,7bitの各値が入る) *
             * ※近くのタイル同士でタイルマップの重複有り要注意(ユニットマップ720番付近)     */
            for (l = 0; l < DecodedLength / 32; l++)
            {
                // Each tile is 32 bytes in 4 bit planes. Row k takes planes 0 and 1 from bytes 2k
                // and 2k+1, and planes 2 and 3 from 2k+16 and 2k+17, with column 0 from bit 7.
                // Bytes 0x80, 0x80, 0x00, 0x80 give column 0 the index 1+2+0+8 = 11. A trailing
                // partial tile is dropped by the integer division.
                for (k = 0; k < 8; k++)
                {
                    UnitMap[l, k, 0] = ((UnpackedPix[l * 32 + k * 2] & (1 << 7)) >> 7) + ((UnpackedPix[l * 32 + k * 2 + 1] & (1 << 7)) >> 6) + ((UnpackedPix[l * 32 + k * 2 + 16] & (1 << 7)) >> 5) + ((UnpackedPix[l * 32 + k * 2 + 17] & (1 << 7)) >> 4);
                    UnitMap[l, k, 1] = ((UnpackedPix[l * 32 + k * 2] & (1 << 6)) >> 6) + ((UnpackedPix[l * 32 + k * 2 + 1] & (1 << 6)) >> 5) + ((UnpackedPix[l * 32 + k * 2 + 16] & (1 << 6)) >> 4) + ((UnpackedPix[l * 32 + k * 2 + 17] & (1 << 6)) >> 3);
                    UnitMap[l, k, 2] = ((UnpackedPix[l * 32 + k * 2] & (1 << 5)) >> 5) + ((UnpackedPix[l * 32 + k * 2 + 1] & (1 << 5)) >> 4) + ((UnpackedPix[l * 32 + k * 2 + 16] & (1 << 5)) >> 3) + ((UnpackedPix[l * 32 + k * 2 + 17] & (1 << 5)) >> 2);
                    UnitMap[l, k, 3] = ((UnpackedPix[l * 32 + k * 2] & (1 << 4)) >> 4) + ((UnpackedPix[l * 32 + k * 2 + 1] & (1 << 4)) >> 3) + ((UnpackedPix[l * 32 + k * 2 + 16] & (1 << 4)) >> 2) + ((UnpackedPix[l * 32 + k * 2 + 17] & (1 << 4)) >> 1);
                    UnitMap[l, k, 4] = ((UnpackedPix[l * 32 + k * 2] & (1 << 3)) >> 3) + ((UnpackedPix[l * 32 + k * 2 + 1] & (1 << 3)) >> 2) + ((UnpackedPix[l * 32 + k * 2 + 16] & (1 << 3)) >> 1) + (UnpackedPix[l * 32 + k * 2 + 17] & (1 << 3));
                    UnitMap[l, k, 5] = ((UnpackedPix[l * 32 + k * 2] & (1 << 2)) >> 2) + ((UnpackedPix[l * 32 + k * 2 + 1] & (1 << 2)) >> 1) + (UnpackedPix[l * 32 + k * 2 + 16] & (1 << 2)) + ((UnpackedPix[l * 32 + k * 2 + 17] & (1 << 2)) << 1);
                    UnitMap[l, k, 6] = ((UnpackedPix[l * 32 + k * 2] & (1 << 1)) >> 1) + (UnpackedPix[l * 32 + k * 2 + 1] & (1 << 1)) + ((UnpackedPix[l * 32 + k * 2 + 16] & (1 << 1)) << 1) + ((UnpackedPix[l * 32 + k * 2 + 17] & (1 << 1)) << 2);
                    UnitMap[l, k, 7] = (UnpackedPix[l * 32 + k * 2] & (1 << 0)) + ((UnpackedPix[l * 32 + k * 2 + 1] & (1 << 0)) << 1) + ((UnpackedPix[l * 32 + k * 2 + 16] & (1 << 0)) << 2) + ((UnpackedPix[l * 32 + k * 2 + 17] & (1 << 0)) << 3);
                }
            }

            FlagOfDecode = 1;
            FlagOfChange = 0;

            // Runs only after paletSet and UnitMap are filled, since DrawUnit reads both.
            DrawUnit(AddrUnitMapPt);
            textBox1.Text = InfoText;
        }
        /*ユニット展開*/
        /*パターンの描かれていないパターン？が混じっているのでユニットマップ番号には注意。*/
        public void DrawUnit(long PatarnAddr)//パターンデータへのポインタ
        {
            Graphics g, ug;
            int x, PosX, j, k, l, m, n, PosY, p, q;
            Brush  b;
            Pen p1;
            int MapNo;

            // The first byte is the piece count. Each piece follows as 4 bytes: tile number, size
            // byte, signed Y and signed X.
            int MapNum = byt[PatarnAddr];

            ug = UnitViewBox.CreateGraphics();
            // Drawn off-screen at double scale, with each source pixel a 2x2 block, so the 320x320
            // box shows 160x160 source pixels. An offset byte of 0xF8 is -8, giving PosX 72 and
            // screen x 144.
            Bitmap UnitImg = new Bitmap(320, 320);
            g = Graphics.FromImage(UnitImg);
            g.DrawImage(Properties.Resources.bg0, 0, 0);
            for (x = 0; x < MapNum; x++)
            {
                // The offsets are signed and centred on (80, 96).
                PosX = 80+(sbyte)byt[PatarnAddr + 1 + x * 4 + 3];
                PosY = 96 + (sbyte)byt[PatarnAddr + 1 + x * 4 + 2];
                MapNo = byt[PatarnAddr + 1 + x * 4 ];
                // Size byte 0 draws one 8x8 tile and 0x10 a 16x16 block. Any other value draws
                // nothing for that piece.
                if (byt[PatarnAddr + 1 + x * 4 + 1] == 0)
                {
                    for (j = 0; j < 8; j++)
                    {
                        for (k = 0; k < 8; k++)
                        {
                            // Index 0 is left transparent, and index n uses paletSet[n-1].
                            if ((UnitMap[MapNo,j,k] & 0xF) != 0)
                            {
                                b = new SolidBrush(paletSet[(UnitMap[MapNo, j, k] & 0xF) - 1]);
                                g.FillRectangle(b, (PosX + k) * 2, (PosY + j) * 2, 2, 2);
                            }
                        }
                    }
                    // A red outline marks each piece. Pieces are drawn in order, so later ones
                    // cover earlier ones.
                    p1 = new Pen(Color.Red);
                    g.DrawRectangle(p1, PosX * 2, PosY * 2, 16, 16);
                }
                else if (byt[PatarnAddr + 1 + x * 4 + 1] == 0x10)
                {
                    // The four tiles come from MapNo, MapNo+1, MapNo+16 and MapNo+17, treating the
                    // tiles as a grid 16 wide. Tile 3 uses 3, 4, 19 and 20.
                    for (j = 0; j < 8; j++)
                    {
                        for (k = 0; k < 8; k++)
                        {
                            if ((UnitMap[MapNo, j, k] & 0xF) != 0)
                            {
                                b = new SolidBrush(paletSet[(UnitMap[MapNo, j, k] & 0xF) - 1]);
                                g.FillRectangle(b, (PosX + k) * 2, (PosY + j) * 2, 2, 2);
                            }
                            if ((UnitMap[MapNo+1, j, k] & 0xF) != 0)
                            {
                                b = new SolidBrush(paletSet[(UnitMap[MapNo+1, j, k] & 0xF) - 1]);
                                g.FillRectangle(b, (PosX + k+8) * 2, (PosY + j) * 2, 2, 2);
                            }
                            if ((UnitMap[MapNo+16, j, k] & 0xF) != 0)
                            {
                                b = new SolidBrush(paletSet[(UnitMap[MapNo+16, j, k] & 0xF) - 1]);
                                g.FillRectangle(b, (PosX + k) * 2, (PosY + j+8) * 2, 2, 2);
                            }
                            if ((UnitMap[MapNo+17, j, k] & 0xF) != 0)
                            {
                                b = new SolidBrush(paletSet[(UnitMap[MapNo+17, j, k] & 0xF) - 1]);
                                g.FillRectangle(b, (PosX + k +8) * 2, (PosY + j + 8) * 2, 2, 2);
                            }
                        }
                    }
                    p1 = new Pen(Color.Red);
                    g.DrawRectangle(p1, PosX * 2, PosY * 2, 32, 32);
                }
            }

            // The image is drawn onto the control and kept as its image for the next repaints;
            // the one it replaces is released.
            ug.DrawImage(UnitImg, 0, 0);
            ug.Dispose();
            g.Dispose();
            Image OldImg = UnitViewBox.Image;
            UnitViewBox.Image = UnitImg;
            if (OldImg != null) OldImg.Dispose();

            return;
        }

        private void UnitNumber_ValueChanged(object sender, EventArgs e)
        {
            // UnitNumber is limited to 1..240 by its settings, so table entry 0 is never read.
            NowUnit = (int)UnitNumber.Value;
            // This redraws on every change. Before a ROM is opened, byt is an all-zero buffer, whose
            // unit address is negative, so nothing is drawn.
            DeCodeMaping();
        }
    }
}
