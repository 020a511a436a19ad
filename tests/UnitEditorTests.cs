/*
 * Drives the unit editor's windows through the shared Ui helpers against a 0x180000-byte ROM image
 * built by Image, which holds two units, their graphics, the map and colour table pointers and
 * four free bytes at 0x67C04. Each test opens that image with Opened, then sets NumericUpDowns,
 * clicks buttons and answers dialogs through Ui.Answer. It compares the texts shown, the pixels in
 * UnitViewBox and the bytes left in win.byt. The encoder tests open a UnitEncoder from the main
 * window and pack a bitmap drawn by Picture into the open ROM, which needs the order open ROM,
 * open bitmap, encode, then write.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SuperRobotWar4_UnitEditer;
using Xunit;

public class UnitEditorTests : UiTest
{
	// Unit u's record sits at 0xBA000 + 0x40 * u: A5 00, then graphic g in bytes 2-3. The tables
	// at 0x40054 and 0x40009 point at the map and colour tables where 001 finds them too.
	static void Unit(byte[] rom, int u, int g)
	{
		// The pointer entry for unit u is the record's offset from 0xB0000; for u = 1 the two
		// bytes at 0xB9313 hold 0xA040, and the record lands at 0xBA040.
		Ui.Put(rom, 0xB9311 + 2 * u, 2, 0xA000 + 0x40 * u);
		Ui.Put(rom, 0xBA000 + 0x40 * u, 2, 0xA5, g);
	}

	// Unit 1 shows graphic 1: the tile of Packed at X -8, Y 4 and a 16x16 piece at X 32, Y 16.
	// Unit 2 shows graphic 2: the same tile at X 0, Y 0.
	static byte[] Image()
	{
		var rom = Ui.Rom(0x180000);
		// Both pointers lose 0xC00000 to reach the image, so the map table is at 0x640C0 and the
		// colour table at 0x608B2, the bases used for graphic 242 further down.
		Ui.Put(rom, 0x40054, 3, 0xC640C0);
		Ui.Put(rom, 0x40009, 3, 0xC608B2);
		Unit(rom, 1, 1);
		Unit(rom, 2, 2);
		Ui.Graphic(rom, 1, Ui.Packed, 0, 0x00, 4, 0xF8, 0, 0x10, 0x10, 0x20);
		Ui.Graphic(rom, 2, Ui.Packed, 0, 0x00, 0, 0);
		// Extend takes its four bytes from this run, so the 0xFF bytes mark it as free room;
		// clearing one of them refuses Extend.
		for (int a = 0x67C04; a <= 0x67C07; a++)
			rom[a] = 0xFF;
		return rom;
	}

	static MainWindow Opened(byte[] rom)
	{
		return Ui.Open(new MainWindow(), "OpenBtn", rom);
	}

	static byte[] Saved(MainWindow win)
	{
		// A null content asks Ui.File for a path only, which the Save dialog then receives.
		string path = Ui.File(null, ".smc");
		Ui.Answer(() => Ui.Click(win, "SaveFileBtn"), path);
		return File.ReadAllBytes(path);
	}

	[Fact]
	public void StartOpensTheWindow()
	{
		Ui.AssertStarts<MainWindow>();
	}

	[Fact]
	public void OpenFindsTheTitleAt0xFFC0WithOrWithoutACopierHeader()
	{
		var win = Opened(Image());
		Assert.Equal(0, win.FlagOfCheckHeader);
		// Graphic 1's piece at X -8, Y 4 is drawn from the origin (80, 96) used for unit 2: 80 - 8
		// = 72 and 96 + 4 = 100.
		Ui.AssertPiece(Ui.Get<Control>(win, "UnitViewBox"), 72, 100, 6);

		var other = Image();
		other[0xFFC6] = (byte)'X';
		Assert.Equal(new[] { "第四次スパロボのロムじゃねーです。" }, Ui.Answer(() => Ui.Click(win, "OpenBtn"), Ui.File(other, ".smc"), "OK"));
		// A file of only 0x8000 bytes is refused with a different message from the wrong title at
		// 0xFFC6.
		Assert.Equal(new[] { "なんか、ファイルがおかしいかもです。" }, Ui.Answer(() => Ui.Click(win, "OpenBtn"), Ui.File(new byte[0x8000], ".smc"), "OK"));
		// Neither refusal replaces the open ROM, so its title byte is still there.
		Assert.Equal((byte)'R', win.byt[0xFFC6]);

		win = Opened(Ui.WithHeader(Image()));
		Assert.Equal(1, win.FlagOfCheckHeader);
		Ui.AssertPiece(Ui.Get<Control>(win, "UnitViewBox"), 72, 100, 6);

		// A refused file keeps the header flag and the length of the open ROM.
		Ui.Answer(() => Ui.Click(win, "OpenBtn"), Ui.File(other, ".smc"), "OK");
		Assert.Equal(1, win.FlagOfCheckHeader);
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 2;
		// Behind the 0x200-byte header, unit 2's addresses are 0x200 above the headerless
		// 0x172000, 0x67020 and 0x66040.
		Assert.Equal(new long[] { 0x172200, 0x67220, 0x66240 }, new[] { win.UnitAddr, win.TileAddr, win.PalAddr });
		// The saved file keeps the header: 0x180000 + 0x200 = 0x180200.
		Assert.Equal(0x180200, Saved(win).Length);
	}

	[Fact]
	public void UnitNumberDrawsTheUnitsGraphicWithNumberedPiecesAnd255ClearsIt()
	{
		// Before a ROM is open, a change of Unit No. draws nothing; Open then draws that unit.
		var win = Ui.Show(new MainWindow());
		var box = Ui.Get<Control>(win, "UnitViewBox");
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 2;
		Ui.Open(win, "OpenBtn", Image());
		Assert.Equal(2, win.UnitGraphicID);
		Ui.AssertPiece(box, 80, 96, 6);
		// The piece's number covers some of its top rows.
		Assert.Contains(Enumerable.Range(193, 10), y => Ui.Pixel(box, 163, y).ToArgb() != Ui.Shown(Ui.Colours15[1]).ToArgb());

		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 255;
		// Unit 255 leaves the view black where pieces were drawn.
		Ui.AssertColor(Color.Black, Ui.Pixel(box, 161, 207));
	}

	[Fact]
	public void TileGroupShowsAPieceAndOkWritesIt()
	{
		var rom = Image();
		var win = Opened(rom);
		var tile = Ui.Get<NumericUpDown>(win, "TileNumber");
		tile.Value = 1;
		// Each piece is four bytes: bank, size flag, Y, X. The fields show Y and X one below the
		// stored bytes, so 0x20 shows as 31 and 0x10 as 15.
		Assert.Equal(new decimal[] { 0, 31, 15 }, new[] { "TileBankNum", "TilePosX", "TilePosY" }.Select(n => Ui.Get<NumericUpDown>(win, n).Value));

		// Unit 2 has one small piece: Tile No. comes back to it, and OK as shown changes nothing.
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 2;
		Assert.Equal(0, tile.Value);
		Ui.Click(win, "TileChangeBtn");
		Assert.Equal(rom, win.byt.Take(rom.Length));
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 1;
		tile.Value = 1;

		Ui.Get<NumericUpDown>(win, "TileBankNum").Value = 2;
		Ui.Get<NumericUpDown>(win, "TilePosX").Value = -5;
		Ui.Get<NumericUpDown>(win, "TilePosY").Value = 7;
		Ui.Get<CheckBox>(win, "TileMode").Checked = false;
		Ui.Click(win, "TileChangeBtn");
		// The write adds one back to each field: Y 7 is stored as 8, and X -5 as -4, which is
		// 0xFC. The cleared TileMode gives a size byte of 0x00.
		Assert.Equal(new byte[] { 2, 0x00, 8, 0xFC }, win.byt.Skip(0x67015).Take(4));
	}

	[Fact]
	public void ExtendAndDisposeShiftTheMapsBehindAndTheirPointers()
	{
		var rom = Image();
		var win = Opened(rom);
		var tile = Ui.Get<NumericUpDown>(win, "TileNumber");
		tile.Value = 1;
		Ui.Click(win, "TileExtendBtn");
		// The count byte goes from 2 to 3, and a new piece stands at the front. The old pieces
		// each move on by 4 bytes, so the old first piece is now Tile No. 1.
		Assert.Equal(new byte[] { 3, 0, 0x10, 0x20, 0x20, 0, 0x00, 4, 0xF8 }, win.byt.Skip(0x67010).Take(9));
		// The fields show the piece that now stands at Tile No.
		Assert.Equal(-9, Ui.Get<NumericUpDown>(win, "TilePosX").Value);
		// Graphic 2's map, 0x67020 before, starts 4 bytes later at 0x67024.
		Assert.Equal(rom.Skip(0x67020).Take(5), win.byt.Skip(0x67024).Take(5));
		// The map table entries are offsets from 0x60000: graphic 1's stays 0x7010, and graphic
		// 2's moves from 0x7020 to 0x7024.
		Assert.Equal(new byte[] { 0x10, 0x70, 0x24, 0x70 }, win.byt.Skip(0x640C2).Take(4));
		Assert.Equal(3, win.BankNum);

		// Dispose brings Tile No. back from the piece that is gone.
		tile.Value = 2;
		Ui.Click(win, "TileDisposeBtn");
		Assert.Equal(1, tile.Value);
		// Dispose takes back the 4 bytes, the count and graphic 2's pointer, so the image matches
		// the original byte for byte.
		Assert.Equal(rom, win.byt.Take(rom.Length));
	}

	// Dispose keeps the last piece, Extend needs the 4 bytes up to 0x67C07 free, graphics from 242
	// on are refused, and behind a copier header the pointers behind still follow.
	[Fact]
	public void ExtendAndDisposeRefuseWithoutRoomAndFollowACopierHeader()
	{
		var rom = Image();
		Unit(rom, 3, 242);
		// Graphic 242 points at graphic 2's data.
		Ui.Put(rom, 0x160000 + 3 * 242, 3, 0xD72000);
		Ui.Put(rom, 0x640C0 + 2 * 242, 2, 0x7020);
		Ui.Put(rom, 0x608B2 + 2 * 242, 2, 0x6040);
		// With one of the four bytes taken, Extend has no room.
		rom[0x67C05] = 0;
		var win = Opened(rom);
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 2;
		var texts = Ui.Answer(() => Ui.Click(win, "TileDisposeBtn"), "OK");
		texts.AddRange(Ui.Answer(() => Ui.Click(win, "TileExtendBtn"), "OK"));
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 3;
		texts.AddRange(Ui.Answer(() => Ui.Click(win, "TileExtendBtn"), "OK"));
		texts.AddRange(Ui.Answer(() => Ui.Click(win, "TileDisposeBtn"), "OK"));
		Assert.Equal(new[] { "これ以上減らせません", "これ以上増やせません", "このユニットには対応してません", "このユニットには対応してません" }, texts);
		Assert.Equal(rom, win.byt.Take(rom.Length));

		win = Opened(Ui.WithHeader(Image()));
		Ui.Click(win, "TileExtendBtn");
		// Behind the header the map table entries sit 0x200 further on, at 0x642C2, but keep the
		// same offsets.
		Assert.Equal(new byte[] { 0x10, 0x70, 0x24, 0x70 }, win.byt.Skip(0x642C2).Take(4));
	}

	[Fact]
	public void SaveWritesTheOpenedLength()
	{
		var win = Opened(Image());
		Ui.Click(win, "TileExtendBtn");
		// The saved file is 0x180000 bytes long, the length opened, even after Extend.
		Assert.Equal(win.byt.Take(0x180000), Saved(win));
	}

	// A 128x16 picture of runs and repeats: 32 tiles that the encoder packs with all its forms.
	static int Picture(int x, int y)
	{
		// Rows 0-7 are diagonal stripes; rows 8-15 are 3 on the left half and x * y % 16 on the
		// right. For example, Picture(7, 7) = (1 + 7) % 16 = 8, and 128x16 pixels make 16 by 2
		// tiles of 8x8.
		return y < 8 ? (x / 4 + y) % 16 : x < 64 ? 3 : x * y % 16;
	}

	/// <summary>
	/// Fifteen colours serve the values 1-15, so value v is drawn in BmpColours[v - 1]; i = 1 gives
	/// (16, 239, 8).
	/// </summary>
	static readonly Color[] BmpColours = Enumerable.Range(0, 15).Select(i => Color.FromArgb(i * 16, 255 - i * 16, i * 8)).ToArray();

	static byte[] Bytes3(int n)
	{
		var bytes = new byte[3];
		Ui.Put(bytes, 0, 3, n);
		return bytes;
	}

	static UnitEncoder Encoder(MainWindow win, byte[] bmp)
	{
		Ui.Click(win, "UnitEncordeBtn");
		var enc = Ui.Opened<UnitEncoder>();
		Ui.Answer(() => Ui.Click(enc, "OpenBMPFile"), Ui.File(bmp, ".bmp"));
		return enc;
	}

	[Fact]
	public void UnitEncoderPacksABitmapIntoTheUnitAndItsColours()
	{
		var win = Opened(Image());
		var enc = Encoder(win, Ui.Bmp(128, 16, Picture, BmpColours));
		Ui.AssertColor(BmpColours[Picture(7, 7) - 1], Ui.Pixel(Ui.Get<Control>(enc, "TileViewBox"), 22, 22));

		var texts = Ui.Answer(() => Ui.Click(enc, "EncodeBtn"), "OK");
		texts.AddRange(Ui.Answer(() => Ui.Click(enc, "SaveBinFile"), "OK"));
		texts.AddRange(Ui.Answer(() => Ui.Click(enc, "SavePaletBtn"), "OK"));
		Assert.Equal(new[] { "ファイル変換完了しました。", "ユニットを書き込みましたよ。", "パレットを書き込みましたよ。" }, texts);
		// 1024 bytes would be 32 bytes for each of the 32 tiles.
		Assert.True(enc.EncodeLength < 1024);
		// Graphic 1's data now starts at 0xF00000 - 0xC00000 = 0x300000, past the end of the
		// 0x180000 image.
		Assert.Equal(Bytes3(0xF00000), win.byt.Skip(0x160003).Take(3));
		Assert.Equal(Ui.Tiles(32, 16, Picture), win.UnpackedPix.Take(win.DecodedLength));
		for (int i = 0; i < 15; i++)
			Ui.AssertColor(Color.FromArgb(BmpColours[i].R & 0xF8, BmpColours[i].G & 0xF8, BmpColours[i].B & 0xF8), win.paletSet[i]);
	}

	[Fact]
	public void UnitEncoderRefusesOutOfTurnAndBadBitmaps()
	{
		var win = Opened(Image());
		Ui.Click(win, "UnitEncordeBtn");
		var enc = Ui.Opened<UnitEncoder>();
		var texts = Ui.Answer(() => Ui.Click(enc, "EncodeBtn"), "OK");
		texts.AddRange(Ui.Answer(() => Ui.Click(enc, "SaveBinFile"), "OK"));
		texts.AddRange(Ui.Answer(() => Ui.Click(enc, "SavePaletBtn"), "OK"));
		texts.AddRange(Ui.Answer(() => Ui.Click(enc, "OpenBMPFile"), Ui.File(Ui.Bmp(64, 16, Picture, BmpColours), ".bmp"), "OK"));
		texts.AddRange(Ui.Answer(() => Ui.Click(enc, "OpenBMPFile"), Ui.File(Ui.Bmp(128, 12, Picture, BmpColours), ".bmp"), "OK"));
		texts.AddRange(Ui.Answer(() => Ui.Click(enc, "OpenBMPFile"), Ui.File(Ui.Bmp(128, 136, Picture, BmpColours), ".bmp"), "OK"));
		Ui.Answer(() => Ui.Click(enc, "OpenBMPFile"), Ui.File(Ui.Bmp(128, 8, Picture, BmpColours), ".bmp"));
		// The first Encode succeeds on the accepted 128x8 bitmap; the second is refused as already
		// done.
		texts.AddRange(Ui.Answer(() => { Ui.Click(enc, "EncodeBtn"); Ui.Click(enc, "EncodeBtn"); }, "OK", "OK"));
		Assert.Equal(new[] { "モチツケ。まずはファイルを開くんだ", "先に変換しちゃってよ", "モチツケ。まずはファイルを開くんだ",
			"幅は１２８限定だってば", "高さが８の倍数じゃなくね？", "高さは１２８までだってば", "ファイル変換完了しました。", "もう変換すんでますよ？" }, texts);
		// None of the refused steps wrote to the open ROM.
		Assert.Equal(Image(), win.byt.Take(0x180000));
	}

	[Fact]
	public void WriteBinPastThreeMegabytesGrowsTheFileToFourAndKeepsTheEndPointer()
	{
		var win = Opened(Image());
		var enc = Encoder(win, Ui.Bmp(128, 16, Picture, BmpColours));
		Ui.Answer(() => { Ui.Click(enc, "EncodeBtn"); Ui.Click(enc, "SaveBinFile"); }, "OK", "OK");
		int first = enc.EncodeLength;
		Assert.Equal(0x400000, win.RomFileLength);

		enc.Close();
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 2;
		enc = Encoder(win, Ui.Bmp(128, 8, (x, y) => x % 16, BmpColours));
		Ui.Answer(() => { Ui.Click(enc, "EncodeBtn"); Ui.Click(enc, "SaveBinFile"); }, "OK", "OK");
		var saved = Saved(win);
		Assert.Equal(0x400000, saved.Length);
		// The last 3 bytes of the file hold the end of the used space: 0x300000 plus both encoded
		// lengths.
		Assert.Equal(Bytes3(0x300000 + first + enc.EncodeLength), saved.Skip(0x3FFFFD));
		// Graphic 2's data follows graphic 1's, at 0xF00000 + first.
		Assert.Equal(Bytes3(0xF00000 + first), saved.Skip(0x160006).Take(3));
		Assert.Equal(Ui.Tiles(16, 16, (x, y) => x % 16), win.UnpackedPix.Take(win.DecodedLength));
	}

	[Fact]
	public void UnitParamEditsTheUnitRecord()
	{
		var win = Opened(Image());
		Ui.Click(win, "TileEditBtn");
		var param = Ui.Opened<UnitParam>();
		var number = Ui.Get<NumericUpDown>(param, "ParamNumber");
		var value = Ui.Get<NumericUpDown>(param, "ParamValue");
		Assert.Equal(0xA5, value.Value);
		number.Value = 2;
		// Number 2 reads byte 2 of unit 1's record, its graphic ID.
		Assert.Equal(1, value.Value);
		value.Value = 2;
		Ui.Click(param, "ParamChangeBtn");
		// Writing byte 2 of the record at 0xBA040 changes unit 1 to graphic 2, so the view redraws
		// it from (80, 96).
		Assert.Equal(2, win.byt[0xBA042]);
		Assert.Equal(2, win.UnitGraphicID);
		Ui.AssertPiece(Ui.Get<Control>(win, "UnitViewBox"), 80, 96, 6);
	}
}
