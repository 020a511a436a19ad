/*
 * Converts a 128-pixel-wide, 4-bit BMP into 8×8 planar tiles and packs them with a back-reference
 * compressor. It then writes the packed tiles and a 15-bit palette into the ROM image held by
 * MainWin. Opening a file fills CharaIconMap, paletSet, PaletBin and ReadedByte and sets
 * FlagOfReadFile. Encode then turns ReadedByte into EncodeUnit tokens, and Struct2Bin, with
 * NextWrite, writes them into Encoded as flag-header bytes interleaved with data. Saving the tiles
 * needs FlagOfEncode; it appends Encoded after the last stored data and patches a 3-byte pointer
 * at MainWin.UnitOffSet. Saving the palette needs only a loaded file, and DrawUnit previews the
 * tiles whenever the form repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;


namespace SuperRobotWar4_UnitEditer
{
    public partial class UnitEncoder : Form
    {
        /// <summary>
        /// Not assigned in this class; the save handlers and ROMDataEndAddr read and write its byt
        /// array and offsets, so it has to be set before they run.
        /// </summary>
        public MainWindow MainWin;

        /// <summary>
        /// Output of Struct2Bin: byte 0 is the first flag header, and the first EncodeLength bytes
        /// are valid.
        /// </summary>
        public byte[] Encoded = new Byte[1 << 20];
        /// <summary>
        /// Planar tile data built by OpenBMPFile_Click and compressed by Encode; ReadedByteLength
        /// bytes are used.
        /// </summary>
        public byte[] ReadedByte = new Byte[1 << 20];
        /// <summary>
        /// 15 colours as little-endian 15-bit values, two bytes each.
        /// </summary>
        public byte[] PaletBin = new Byte[30];

        public long ReadByte;
        public long WriteByte;

        public int EncodeLength;
        public int ReadedByteLength;
        /// <summary>
        /// NextWrite state: ReadBit is the next free bit in Head, counting down from 7; HeadAddr is
        /// the output slot reserved for the current flag byte; EncodedByte is the next free output
        /// position.
        /// </summary>
        public int ReadBit;
        public int HeadAddr;
        public int EncodedByte;
        /// <summary>
        /// Number of tiles in the loaded image, 16 per 8-pixel band; DrawUnit draws this many.
        /// </summary>
        public int MaxBank;
        /// <summary>
        /// Flag bits of the header being built, indexed by bit position.
        /// </summary>
        public int[] Head = new int[8];
        /// <summary>
        /// Loaded image as [tile, row, column] palette indices; tiles run 16 to an image row, so
        /// 256 tiles cover 128×128 pixels.
        /// </summary>
        public int[, ,] CharaIconMap = new int[256, 8, 8];
        /// <summary>
        /// paletSet[n] holds BMP palette entry n + 1, because index 0 is treated as transparent and
        /// never looked up.
        /// </summary>
        public Color[] paletSet = new Color[16];

        /// <summary>
        /// FlagOfReadFile becomes 1 once a BMP is loaded, FlagOfEncode once Encode has run; the
        /// button handlers check them.
        /// </summary>
        public int FlagOfReadFile;
        public int FlagOfEncode;

        /// <summary>
        /// One compression token: CopyType 0 is a literal byte in PasteValue; types 1 to 3 copy
        /// LoopTime bytes from AddrDiffer bytes back and differ only in how Struct2Bin packs them.
        /// </summary>
        public struct EncodeUnit
        {
            public int CopyType;
            public byte PasteValue;
            public uint AddrDiffer;
            public uint LoopTime;
        }

        /// <summary>
        /// Token buffer filled by Encode and read by Struct2Bin, one entry per literal or copy.
        /// </summary>
        public EncodeUnit[] EncUnitByte = new EncodeUnit[1 << 16];


        public UnitEncoder()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Encoding runs only after a file is loaded and only while FlagOfEncode is still 0;
        /// otherwise a warning is shown.
        /// </summary>
        private void EncodeBtn_Click(object sender, EventArgs e)
        {

            if (FlagOfEncode == 0)
            {
                if (FlagOfReadFile == 1)
                {
                    Encode();
                    MessageBox.Show("ファイル変換完了しました。", "おしらせ", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                }
                else
                {
                    MessageBox.Show("モチツケ。まずはファイルを開くんだ", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            else
            {
                MessageBox.Show("もう変換すんでますよ？", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Greedy compression: at each position it finds the longest earlier match, picks a token
        /// type from its length and distance, and skips the copied bytes. Every earlier position is
        /// tried, so the search time grows with the square of ReadedByteLength.
        /// </summary>
        private void Encode()
        {
            int i, j, k;
            int EncodeCount = 0;

            for (i = 0; i < ReadedByteLength; i++)
            {
                int thiscount;
                int max = 0;
                int addrdiffer = 0;
                // 繰り返し検索
                for (j = 1; j <= i; j++)
                {
                    if (ReadedByte[i] == ReadedByte[i - j])
                    {
                        thiscount = 0;
                        k = 0;
                        // The match may overlap the current position when j is less than its
                        // length; e.g. j = 1 over a run of equal bytes matches the whole run.
                        while (ReadedByte[i + k] == ReadedByte[i - j + k])
                        {
                            thiscount++;
                            k++;
                            // Stops at 250 bytes or at the end of the input.
                            if ((thiscount >= 250) || (i + k >= ReadedByteLength))
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        thiscount = 0;
                    }

                    // ３回以上の一致ならどこまで戻ってもカウントに
                    // それ以外の場合は２５５バイト以内に戻る場合のみカウントに
                    if (thiscount > 2)
                    {
                        // Only a strictly longer match replaces the best one, so ties keep the
                        // nearest distance.
                        if (thiscount > max)
                        {
                            max = thiscount;
                            addrdiffer = j;
                        }
                    }
                    else
                    {
                        if ((j < 256) && (thiscount > max))
                        {
                            max = thiscount;
                            addrdiffer = j;
                        }
                    }
                }               
                // Lengths 6–9 use the two-byte form and 10 or more the three-byte form.
                if ((max > 5) && (max < 10))
                {
                    EncUnitByte[EncodeCount].CopyType = 2;
                    EncUnitByte[EncodeCount].LoopTime = (uint)max;
                    EncUnitByte[EncodeCount].AddrDiffer = (uint)addrdiffer;
                    // Together with the loop's i++ this advances by max; e.g. max = 7 at i = 40
                    // resumes at i = 47.
                    i += max - 1;
                }
                else if (max > 9)
                {
                    EncUnitByte[EncodeCount].CopyType = 3;
                    EncUnitByte[EncodeCount].LoopTime = (uint)max;
                    EncUnitByte[EncodeCount].AddrDiffer = (uint)addrdiffer;
                    i += max - 1;
                }
                else if ((max > 1) && (max < 6) && (addrdiffer < 256))
                {
                    EncUnitByte[EncodeCount].CopyType = 1;
                    EncUnitByte[EncodeCount].LoopTime =  (uint)max;
                    EncUnitByte[EncodeCount].AddrDiffer = (uint)addrdiffer;
                    i += max - 1;
                }
                else if ((max > 2) && (max < 6) && (addrdiffer > 256))
                {
                    EncUnitByte[EncodeCount].CopyType = 2;
                    EncUnitByte[EncodeCount].LoopTime =  (uint)max;
                    EncUnitByte[EncodeCount].AddrDiffer = (uint)addrdiffer;
                    i += max - 1;
                }
                else
                {
                    EncUnitByte[EncodeCount].CopyType = 0;
                    EncUnitByte[EncodeCount].PasteValue = ReadedByte[i];
                }
                EncodeCount++;

            }

            // End marker: type 3 with LoopTime 1 and AddrDiffer 0 packs to bytes 00 00 00 after
            // flags 0 and 1; a real type 3 copy has a length byte of at least 9.
            EncUnitByte[EncodeCount].CopyType = 3;
            EncUnitByte[EncodeCount].LoopTime = 1;
            EncUnitByte[EncodeCount].AddrDiffer = 0;
            EncodeCount++;
            Struct2Bin(EncodeCount);
            FlagOfEncode = 1;
        }

        /// <summary>
        /// Appends one flag bit. Bits fill Head from position 7 down, so the first bit of a group
        /// becomes the MSB. After the eighth bit, the byte goes into the slot at HeadAddr and the
        /// current output position is reserved for the next header, so each header sits before the
        /// data written after it.
        /// </summary>
        private void NextWrite(int n)
        {
            Head[ReadBit] = n;
            ReadBit--;
            if (ReadBit < 0)
            {
                int i; int h = 0;
                for (i = 0; i < 8; i++)
                {
                    h += (Head[i] & 1) << i;
                }
                Encoded[HeadAddr] = (byte)(h & 255);
                HeadAddr = EncodedByte;
                EncodedByte++;
                ReadBit = 7;
            }
        }

        /// <summary>
        /// Writes the first n tokens into Encoded, starting at byte 1 because byte 0 is reserved
        /// for the first header; the NextWrite state is reset here before any bit is written.
        /// </summary>
        private void Struct2Bin(int n)
        {
           
            EncodedByte = 1;
            ReadBit = 7;
            HeadAddr = 0;
            long temp;
            int i; int j;
            for (j = 0; j < n; j++)
            {
                switch (EncUnitByte[j].CopyType)
                {
                    // Literal: the byte, then flag 1.
                    case 0:
                        Encoded[EncodedByte] = EncUnitByte[j].PasteValue;
                        EncodedByte++;
                        NextWrite(1);
                        break;
                    // Short copy, length 2–5 and distance 1–255: flags 0 0, the high bit of length
                    // − 2, the negated distance as one byte, then the low bit; e.g. length 5,
                    // distance 3 gives flags 0 0 1 1 and byte FD.
                    case 1:
                        NextWrite(0); NextWrite(0);
                        NextWrite((int)((EncUnitByte[j].LoopTime - 2) / 2));
                        Encoded[EncodedByte] = (byte)(256 - EncUnitByte[j].AddrDiffer);
                        EncodedByte++;
                        NextWrite((int)((EncUnitByte[j].LoopTime - 2) % 2));
                        break;
                    // Two-byte copy: flag 0, then a big-endian word with the negated distance in
                    // its top 13 bits and length − 2 in its low 3 bits, then flag 1; e.g. distance
                    // 300, length 7: 65236 << 3 = 0x7F6A0 gives F6 A0, plus 5 gives F6 A5.
                    case 2:
                        NextWrite(0);
                        temp = (65536 - EncUnitByte[j].AddrDiffer) << 3;
                        Encoded[EncodedByte] = (byte)((temp >> 8) & 255);
                        Encoded[EncodedByte + 1] = (byte)(temp & 255);
                        Encoded[EncodedByte + 1] += (byte)(7 & (EncUnitByte[j].LoopTime - 2));
                        EncodedByte += 2;
                        NextWrite(1);
                        break;
                    // Three-byte copy: the same distance word with its low 3 bits left 0, which
                    // sets it apart from type 2, whose length field is 1–7; the third byte holds
                    // length − 1.
                    case 3:
                        NextWrite(0);
                        temp = (65536 - EncUnitByte[j].AddrDiffer) << 3;
                        Encoded[EncodedByte] = (byte)((temp >> 8) & 255);
                        Encoded[EncodedByte + 1] = (byte)(temp & 255);
                        Encoded[EncodedByte + 2] += (byte)(EncUnitByte[j].LoopTime - 1);
                        EncodedByte += 3;
                        NextWrite(1);
                        break;
                    default:
                        break;
                }
            }
            
            // Writes the last header into its reserved slot.
            i = 0;
            for (j = 0; j < 8; j++)
            {
                i += Head[j] << j;
            }
            Encoded[HeadAddr] = (byte)(i & 255);
			EncodeLength = EncodedByte;
        }

        /// <summary>
        /// Loads a 4-bit BMP with a 118-byte header (file header, info header and 16 palette
        /// entries). It splits the image into 8×8 tiles, builds the 15-bit palette and the planar
        /// tile data, and draws a preview. Only the low bytes of width and height, at offsets 18
        /// and 22, are checked.
        /// </summary>
        private void OpenBMPFile_Click(object sender, EventArgs e)
        {
            int[] PasteImage = new int[1 << 20];


            // Read the paste Image
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                int i, j, k, l;
                int r, g, b;
                int temp;
                // Forn to use "open" function
                string fileName = openFileDialog1.FileName;
                FileStream fs = File.OpenRead(fileName);
                BinaryReader br = new BinaryReader(fs);
                byte[] tempByte = br.ReadBytes((int)fs.Length);

                // Pixel data size; at 128 pixels of 4 bits, each row is 64 bytes, so temp / 64 is
                // the row count.
                temp = (int)fs.Length - 118;
                br.Close();
                fs.Close();

                if (tempByte[18] != 128)
                {
                    MessageBox.Show("幅は１２８限定だってば", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                if (tempByte[22] % 8 != 0)
                {
                    MessageBox.Show("高さが８の倍数じゃなくね？", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
                // CharaIconMap holds 256 tiles, which is 128 rows of pixels.
                if (temp / 64 > 128)
                {
                    MessageBox.Show("高さは１２８までだってば", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }





                // Reversing the whole pixel array turns bottom-up rows into top-down ones, but it
                // also reverses the bytes in each row and the two pixels in each byte; the next
                // loop undoes that within each row.
                byte[] ByteImage = new byte[temp];

                for (i = 0; i < temp; i++)
                {
                    ByteImage[temp - i - 1] = tempByte[i + 118];
                }

                for (i = 0; i < 64; i++)
                {
                    for (j = 0; j < temp / 64; j++)
                    {
                        // Byte i of reversed row j holds pixels 126 − 2i and 127 − 2i of that row,
                        // high nibble first; e.g. i = 0 fills pixels 126 and 127.
                        PasteImage[128 * (j + 1) - 2 * i - 2] = (ByteImage[64 * j + i] & 240) >> 4;
                        PasteImage[128 * (j + 1) - 2 * i - 1] = ByteImage[64 * j + i] & 15;
                    }

                }

                // Reads B, G, R from offset 58, one entry past the palette start at 54, so
                // paletSet[j] is entry j + 1.
                for (j = 0; j < 16; j++)
                {
                    // パレット情報
                    b = tempByte[58 + 4 * j];
                    g = tempByte[58 + 4 * j + 1];
                    r = tempByte[58 + 4 * j + 2];
                    paletSet[j] = Color.FromArgb(r, g, b);
                }
                for (i = 0; i < 128; i++)
                {
                    for (j = 0; j < temp / 64; j++)
                    {
                        // Pixel (i, j) goes to tile 16 × (j / 8) + i / 8 at row j % 8, column i %
                        // 8; e.g. pixel (20, 9) lands in tile 18, row 1, column 4.
                        CharaIconMap[16 * (j / 8) + i / 8, j % 8, i % 8] = PasteImage[128 * j + i];
                    }
                }
                // Each band of 8 rows is 512 bytes and 16 tiles; e.g. a 128×64 image has 4096
                // bytes and 128 tiles.
                MaxBank = 16 * (temp / 512);
                

                // PaletBin colour j is paletSet[j] with R in bits 0–4, G in 5–9 and B in 10–14,
                // low byte first; e.g. 255, 0, 0 gives 31, stored as 1F 00.
                for (j = 0; j < 15; j++)
                {
                    // 各色８ビットのパレットを５ビットずつ（１５ビット色）に格下げ しょうがないんや
                    temp = (paletSet[j].R >> 3) + ((paletSet[j].G >> 3) << 5) + ((paletSet[j].B >> 3) << 10);
                    PaletBin[j * 2] = (byte)(temp & 255);
                    PaletBin[(j * 2) + 1] = (byte)((temp & 65280) >> 8);
                }

                for (i = 0; i < 16 * (tempByte[22] / 8); i++)
                {
                    // タイルの画像をVRAMフォーマットに変換
                    for (k = 0; k < 8; k++)
                    {
                        // Each tile takes 32 bytes: for row k, planes 0 and 1 at bytes 2k and 2k +
                        // 1 and planes 2 and 3 at 16 + 2k and 17 + 2k, with the leftmost pixel in
                        // the top bit.
                        ReadedByte[(i * 32) + (k * 2)] = 
                              (byte)(((CharaIconMap[i, k, 0] & 0x01) << 7)
                            + ((CharaIconMap[i, k, 1] & 0x01) << 6)
                            + ((CharaIconMap[i, k, 2] & 0x01) << 5)
                            + ((CharaIconMap[i, k, 3] & 0x01) << 4)
                            + ((CharaIconMap[i, k, 4] & 0x01) << 3)
                            + ((CharaIconMap[i, k, 5] & 0x01) << 2)
                            + ((CharaIconMap[i, k, 6] & 0x01) << 1)
                            + ((CharaIconMap[i, k, 7] & 0x01)));
                        ReadedByte[(i * 32) + (k * 2) + 1] =
                              (byte)(((CharaIconMap[i, k, 0] & 0x02) << 6)
                            + ((CharaIconMap[i, k, 1] & 0x02) << 5)
                            + ((CharaIconMap[i, k, 2] & 0x02) << 4)
                            + ((CharaIconMap[i, k, 3] & 0x02) << 3)
                            + ((CharaIconMap[i, k, 4] & 0x02) << 2)
                            + ((CharaIconMap[i, k, 5] & 0x02) << 1)
                            + ((CharaIconMap[i, k, 6] & 0x02))
                            + ((CharaIconMap[i, k, 7] & 0x02) >> 1));
                        ReadedByte[(i * 32) + (k * 2) + 16] =
                              (byte)(((CharaIconMap[i, k, 0] & 0x04) << 5)
                            + ((CharaIconMap[i, k, 1] & 0x04) << 4)
                            + ((CharaIconMap[i, k, 2] & 0x04) << 3)
                            + ((CharaIconMap[i, k, 3] & 0x04) << 2)
                            + ((CharaIconMap[i, k, 4] & 0x04) << 1)
                            + ((CharaIconMap[i, k, 5] & 0x04))
                            + ((CharaIconMap[i, k, 6] & 0x04) >> 1)
                            + ((CharaIconMap[i, k, 7] & 0x04) >> 2));
                        ReadedByte[(i * 32) + (k * 2) + 17] =
                              (byte)(((CharaIconMap[i, k, 0] & 0x08) << 4)
                            + ((CharaIconMap[i, k, 1] & 0x08) << 3)
                            + ((CharaIconMap[i, k, 2] & 0x08) << 2)
                            + ((CharaIconMap[i, k, 3] & 0x08) << 1)
                            + ((CharaIconMap[i, k, 4] & 0x08))
                            + ((CharaIconMap[i, k, 5] & 0x08) >> 1)
                            + ((CharaIconMap[i, k, 6] & 0x08) >> 2)
                            + ((CharaIconMap[i, k, 7] & 0x08) >> 3));
                    }
                }

                // Width × height / 2, which equals 32 bytes per tile; e.g. 128×64 gives 4096.
                ReadedByteLength = tempByte[18] * tempByte[22] / 2;
                FlagOfReadFile = 1;
                DrawUnit();
            }
        }
        
        /// <summary>
        /// Returns the file offset for new data: 0x300000, or 0x300200 with a 512-byte header,
        /// while the ROM is no longer than that; otherwise the 24-bit little-endian end address
        /// that SaveBinFile_Click stores in the last three bytes below 0x400000.
        /// </summary>
        private int ROMDataEndAddr()
        {
            int RomFileLength = 0x300000;
            if (MainWin.FlagOfCheckHeader == 1)
            {
                RomFileLength += 512;
            }
            if (MainWin.RomFileLength <= RomFileLength)
            {
                return RomFileLength;
            }
            else
            {
                return MainWin.byt[0x3FFFFD] + MainWin.byt[0x3FFFFE] * 256 + MainWin.byt[0x3FFFFF] * 65536;
            }

        }

        /// <summary>
        /// Appends Encoded at ROMDataEndAddr, records the new end for the next save and points the
        /// unit entry at UnitOffSet to the data.
        /// </summary>
        private void SaveBinFile_Click(object sender, EventArgs e)
        {
            if (FlagOfEncode == 1)
            {
                int i, j;
                int UnitAddr = (int)MainWin.UnitOffSet;

                j = ROMDataEndAddr();

                for (i = 0; i < EncodeLength; i++)
                {
                    MainWin.byt[j + i] = Encoded[i];
                }

                // Growing the ROM length to 0x400000 makes later ROMDataEndAddr calls read the
                // stored end pointer.
                if (j + EncodeLength > 0x300000)
                {
                    MainWin.RomFileLength = 0x400000;
                }

                MainWin.byt[0x3FFFFD] = (byte)((j + EncodeLength) & 255);
                MainWin.byt[0x3FFFFE] = (byte)(((j + EncodeLength) & 65280) >> 8);
                MainWin.byt[0x3FFFFF] = (byte)(((j + EncodeLength) & 0xFF0000) >> 16);


                // Converts the file offset to the stored address: add 0xC00000, less 512 when a
                // header is present; e.g. offset 0x300000 without a header becomes 0xF00000.
                j += 0xC00000;
                if (MainWin.FlagOfCheckHeader == 1)
                {
                    j -= 512;
                }


                // Stored as three bytes, low byte first.
                MainWin.byt[UnitAddr] = (byte)(j & 255);
                MainWin.byt[UnitAddr + 1] = (byte)((j & 65280) >> 8);
                MainWin.byt[UnitAddr + 2] = (byte)((j & 0xFF0000) >> 16);

                MessageBox.Show("ユニットを書き込みましたよ。", "あなうんす", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                MainWin.DeCodeMaping();
            }
            else
            {
                MessageBox.Show("先に変換しちゃってよ", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Writes the 30 palette bytes at MainWin.PalAddr; this needs a loaded file but not an
        /// encoded one.
        /// </summary>
        private void SavePaletBtn_Click(object sender, EventArgs e)
        {
            if (FlagOfReadFile == 1)
            {
                int i;
                for (i = 0; i < 30; i++)
                {
                    MainWin.byt[MainWin.PalAddr + i] = PaletBin[i];
                }

                MessageBox.Show("パレットを書き込みましたよ。", "あなうんす", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                MainWin.DeCodeMaping();
            }
            else
            {
                MessageBox.Show("モチツケ。まずはファイルを開くんだ", "えらー？", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
        }


        /// <summary>
        /// Draws each tile at 3× scale, 16 to a row in 24-pixel cells, with a red frame and its hex
        /// number. Drawing goes to an off-screen bitmap that is then copied to TileViewBox. Index 0
        /// pixels are left undrawn and index n uses paletSet[n − 1].
        /// </summary>
        public void DrawUnit()
        {
            Graphics g;
            Graphics g2 = TileViewBox.CreateGraphics();
            Brush b;
            Pen p;
            int i, j, k;

            Bitmap offScreenBuffer = new Bitmap(384, 192 + 1);
            g = Graphics.FromImage(offScreenBuffer);

            Font drawFont = new Font("Arial", 8);
            SolidBrush drawBrush = new SolidBrush(Color.Red);
            for (i = 0; i < MaxBank; i++)
            {
                for (j = 0; j < 8; j++)
                {
                    for (k = 0; k < 8; k++)
                    {
                        if ((CharaIconMap[i, j, k] & 15) != 0)
                        {
                            b = new SolidBrush(paletSet[(CharaIconMap[i, j, k] & 15) - 1]);
                            g.FillRectangle(b, (k + (i % 16) * 8) * 3, (j + (i / 16) * 8) * 3, 3, 3);
                        }
                    }
                }

                p = new Pen(Color.Red);
                g.DrawRectangle(p, (i % 16) * 24, (i / 16) * 24, 24, 24);
                RectangleF drawRect = new RectangleF((i % 16) * 24, (i / 16) * 24, 20, 16); 
                g.DrawString(i.ToString("X2"), drawFont, drawBrush, drawRect);
            }
            g2.DrawImage(offScreenBuffer, 0, 0);
            offScreenBuffer.Dispose();
            g.Dispose();
            g2.Dispose();
            drawFont.Dispose();
            drawBrush.Dispose();
        }

        /// <summary>
        /// Redraws the preview on the form's Paint event, but only once a file is loaded.
        /// </summary>
        private void RepaintWindow(object sender, PaintEventArgs e)
        {
            if (FlagOfReadFile == 1)
            { 
			    DrawUnit();
			}
        }
    }
}
