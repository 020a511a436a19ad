/*
 * Drives Form1 and its two dialogs on a synthetic ROM built by Image and opened through the
 * window's own Open button. Tests compare decoded state (CharaIconMap, paletSet, the flags) and
 * written bytes against Portrait patterns, and some read drawn pixels back from the screen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WindowsApplication2;
using Xunit;

public class CharaEditorTests : UiTest
{
	/// <summary>
	/// Gives a colour index 1–15, never 0, shifted by p so portraits differ; for example
	/// Portrait(2)(13, 21) = 1 + 78 % 15 = 4.
	/// </summary>
	static Func<int, int, int> Portrait(int p)
	{
		return (x, y) => 1 + (x + 3 * y + p) % 15;
	}

	// Character c's record at 0xB8000 + 0x40 * c names portrait c + 1 (its second byte FE, of
	// which only bit 0 counts). Portrait p's 16 tiles lie at 0x100000 + 512 * p, through the
	// block pointer 00 D0 at 0x19966, and its 15 colours at 0xC1000 + 0x20 * p.
	static byte[] Image()
	{
		var rom = Ui.Rom(0x110000);
		Ui.Put(rom, 0x19966, 1, 0x00, 0xD0);
		for (int c = 1; c <= 3; c++)
		{
			// Table entry for character c holds 0x8000 + 0x40 * c, matching its record at 0xB8000
			// + 0x40 * c.
			Ui.Put(rom, 0xB7012 + 2 * c, 2, 0x8000 + 0x40 * c);
			Ui.Put(rom, 0xB8000 + 0x40 * c, 1, c + 1, 0xFE);
			Ui.Put(rom, 0xC0000 + 2 * (c + 1), 2, 0x1000 + 0x20 * (c + 1));
			Ui.Put(rom, 0xC1000 + 0x20 * (c + 1), 2, Ui.Colours15);
			// Sixteen 32-byte tiles, four per row, make the 32x32 portrait of 512 bytes.
			Ui.Tiles(16, 4, Portrait(c + 1)).CopyTo(rom, 0x100000 + 512 * (c + 1));
		}
		return rom;
	}

	static Form1 Opened(byte[] rom)
	{
		return Ui.Open(new Form1(), "button1", rom);
	}

	static void AssertPortrait(Form1 win, Func<int, int, int> portrait)
	{
		// Tile index is y / 8 * 4 + x / 8; pixel (13, 21) is tile 9, row 5, column 5.
		for (int y = 0; y < 32; y++)
			for (int x = 0; x < 32; x++)
				Assert.Equal(portrait(x, y), win.CharaIconMap[y / 8 * 4 + x / 8, y % 8, x % 8]);
	}

	static void Paint(Form1 win, int slot, int x, int y)
	{
		// Palette slots are 20 px wide and editor cells 12 px, so both clicks land in centres;
		// slot k paints colour index k + 1.
		Ui.Raise(Ui.Get<Control>(win, "PaletBox"), "OnMouseDown", slot * 20 + 10, 12);
		Ui.Raise(Ui.Get<Control>(win, "CharaIcon1"), "OnMouseDown", x * 12 + 6, y * 12 + 6);
	}

	static NumericUpDown Chara(Form1 win)
	{
		return Ui.Get<NumericUpDown>(win, "numericUpDown1");
	}

	[Fact]
	public void StartOpensTheWindow()
	{
		Ui.AssertStarts<Form1>();
	}

	[Fact]
	public void OpenDecodesAndDrawsCharacterOne()
	{
		var win = Opened(Image());
		AssertPortrait(win, Portrait(2));
		for (int k = 0; k < 15; k++)
			Ui.AssertColor(Ui.Shown(Ui.Colours15[k]), win.paletSet[k]);
		// Index 4 at (13, 21) means Colours15[3] = 0x7C00, shown as (0, 0, 248); the large view
		// draws each pixel 12 px wide, the small one 2 px.
		int x = 13, y = 21, shown = Ui.Colours15[Portrait(2)(x, y) - 1];
		Ui.AssertColor(Ui.Shown(shown), Ui.Pixel(Ui.Get<Control>(win, "CharaIcon1"), x * 12 + 6, y * 12 + 6));
		Ui.AssertColor(Ui.Shown(shown), Ui.Pixel(Ui.Get<Control>(win, "CharaIconSmall"), x * 2 + 1, y * 2 + 1));
		Ui.AssertColor(Ui.Shown(Ui.Colours15[7]), Ui.Pixel(Ui.Get<Control>(win, "PaletBox"), 7 * 20 + 10, 12));

		var other = Image();
		// Both a cleared first title byte and a 0x8000-byte file are refused, and byt stays the
		// first image.
		other[0xFFC0] = 0;
		Assert.Equal(new[] { "なんか、ファイルがおかしいかもです。", "なんか、ファイルがおかしいかもです。" }, Ui.Answer(() => Ui.Click(win, "button1"), Ui.File(other, ".smc"), "OK")
			.Concat(Ui.Answer(() => Ui.Click(win, "button1"), Ui.File(new byte[0x8000], ".smc"), "OK")));
		Assert.Equal(Image(), win.byt);

		// A refused file keeps the header flag of a ROM behind a copier header.
		win = Opened(Ui.WithHeader(Image()));
		Ui.Answer(() => Ui.Click(win, "button1"), Ui.File(other, ".smc"), "OK");
		Assert.Equal(1, win.FlagOfCheckHeader);
		// Character 2 still decoding portrait 3 shows the 512-byte offset stays applied.
		Chara(win).Value = 2;
		AssertPortrait(win, Portrait(3));
	}

	[Fact]
	public void CharacterChangeAsksFirstAndAppliesOnlyOnYes()
	{
		var win = Opened(Image());
		Paint(win, 4, 0, 0);
		// Slot 4 painted index 5 at (0, 0); Yes keeps it for character 1, as the return to it
		// shows.
		var texts = Ui.Answer(() => Chara(win).Value = 2, "Yes");
		AssertPortrait(win, Portrait(3));
		Ui.Answer(() => Chara(win).Value = 1);
		Assert.Equal(5, win.CharaIconMap[0, 0, 0]);

		// Slot 9 paints index 10 at (1, 0); answering No drops it, so that pixel reverts to the
		// pattern.
		Paint(win, 9, 1, 0);
		texts.AddRange(Ui.Answer(() => Chara(win).Value = 3, "No"));
		Ui.Answer(() => Chara(win).Value = 1);
		Assert.Equal(new[] { 5, Portrait(2)(1, 0) }, new[] { win.CharaIconMap[0, 0, 0], win.CharaIconMap[0, 0, 1] });
		Assert.Equal(2, texts.Count);
		Assert.All(texts, t => Assert.StartsWith("内容が変更されています。変更を適応しますか？", t));
	}

	[Fact]
	public void PaintSetsTheClickedPixelInTheSelectedColour()
	{
		var win = Opened(Image());
		Paint(win, 4, 5, 6);
		Assert.Equal(4, win.NowPalet);
		Assert.Equal(5, win.CharaIconMap[0, 6, 5]);
		Assert.Equal(1, win.FlagOfChange);
		Ui.AssertColor(Ui.Shown(Ui.Colours15[4]), Ui.Pixel(Ui.Get<Control>(win, "CharaIcon1"), 5 * 12 + 6, 6 * 12 + 6));
		Ui.AssertColor(Ui.Shown(Ui.Colours15[4]), Ui.Pixel(Ui.Get<Control>(win, "CharaIconSmall"), 5 * 2 + 1, 6 * 2 + 1));
	}

	[Fact]
	public void DoubleClickOnTheStripChangesTheColourThroughForm2()
	{
		var win = Opened(Image());
		Ui.Raise(Ui.Get<Control>(win, "PaletBox"), "OnMouseDown", 3 * 20 + 10, 12);
		Ui.Raise(Ui.Get<Control>(win, "PaletBox"), "OnDoubleClick");
		var form2 = Ui.Opened<Form2>();
		Application.DoEvents();
		var rgb = new[] { "numericR", "numericG", "numericB" }.Select(n => Ui.Get<NumericUpDown>(form2, n)).ToArray();
		// Slot 3 holds 0x7C00: blue 31 * 8 = 248.
		Assert.Equal(new decimal[] { 0, 0, 248 }, rgb.Select(n => n.Value));
		rgb[0].Value = 100;
		rgb[1].Value = 200;
		rgb[2].Value = 36;
		Ui.Click(form2, "btnOK");
		Assert.Empty(Application.OpenForms.OfType<Form2>());
		Assert.Equal(1, win.FlagOfChange);

		Ui.Click(win, "btnEncode");
		// 100, 200, 36 become 12, 25, 4 in 5 bits, and 12 | 25 << 5 | 4 << 10 = 0x132C, stored low
		// byte first at entry 3 of portrait 2.
		Assert.Equal(new byte[] { 0x2C, 0x13 }, win.byt.Skip(0xC1040 + 2 * 3).Take(2));
	}

	[Fact]
	public void ApplyWritesTheTilesBitPlanes()
	{
		var win = Opened(Image());
		Paint(win, 14, 9, 10);
		Ui.Click(win, "btnEncode");
		// Apply clears FlagOfChange, rewrites portrait 2 at 0x100400 with (9, 10) as 15, and
		// rewrites all 15 colours unchanged.
		Assert.Equal(0, win.FlagOfChange);
		Assert.Equal(Ui.Tiles(16, 4, (x, y) => x == 9 && y == 10 ? 15 : Portrait(2)(x, y)), win.byt.Skip(0x100400).Take(512));
		Assert.Equal(Ui.Colours15.SelectMany(c => new[] { (byte)c, (byte)(c >> 8) }), win.byt.Skip(0xC1040).Take(30));
	}

	[Fact]
	public void SaveAppliesEditsAndWritesTheOpenedLength()
	{
		var win = Opened(Ui.WithHeader(Image()));
		Assert.Equal(1, win.FlagOfCheckHeader);
		AssertPortrait(win, Portrait(2));
		Paint(win, 0, 31, 31);
		string path = Ui.File(null, ".smc");
		Ui.Answer(() => Ui.Click(win, "button2"), path);
		var saved = File.ReadAllBytes(path);
		// A 0x200-byte header plus the 0x110000-byte image; portrait 2's tiles sit 512 bytes later
		// at 0x100600, with (31, 31) as index 1.
		Assert.Equal(0x110200, saved.Length);
		Assert.Equal(Ui.Tiles(16, 4, (x, y) => x == 31 && y == 31 ? 1 : Portrait(2)(x, y)), saved.Skip(0x100600).Take(512));
	}

	static readonly Color[] BmpColours = Enumerable.Range(0, 15).Select(i => Color.FromArgb(i * 16, 255 - i * 16, i * 8)).ToArray();

	[Fact]
	public void OpenBmpReadsA630BytePortraitAndItsColours()
	{
		var win = Opened(Image());
		// 118 header and palette bytes plus 32 * 32 / 2 pixel bytes give the 630-byte file; no
		// message box may appear.
		var bmp = Ui.Bmp(32, 32, Portrait(7), BmpColours);
		Assert.Empty(Ui.Answer(() => Ui.Click(win, "OpenBMPbtn"), Ui.File(bmp, ".bmp")));
		AssertPortrait(win, Portrait(7));
		for (int k = 0; k < 15; k++)
			Ui.AssertColor(BmpColours[k], win.paletSet[k]);
		Assert.Equal(1, win.FlagOfChange);
	}

	[Fact]
	public void OpenBmpRefusesOtherSizesAndWarnsOnColourZero()
	{
		var win = Opened(Image());
		// A 32x30 file is refused and leaves portrait 2; index 0 is loaded but warned about.
		var texts = Ui.Answer(() => Ui.Click(win, "OpenBMPbtn"), Ui.File(Ui.Bmp(32, 30, Portrait(7), BmpColours), ".bmp"), "OK");
		AssertPortrait(win, Portrait(2));
		Func<int, int, int> withZero = (x, y) => x == 3 && y == 4 ? 0 : Portrait(7)(x, y);
		texts.AddRange(Ui.Answer(() => Ui.Click(win, "OpenBMPbtn"), Ui.File(Ui.Bmp(32, 32, withZero, BmpColours), ".bmp"), "OK"));
		AssertPortrait(win, withZero);
		Assert.Equal(new[] { "なんか、ファイルがおかしいかもです。", "パレットの0番が使われています。\r\n保存するまでに変更してください。" }, texts);
	}

	[Fact]
	public void CharaParamEditsTheCharacterRecord()
	{
		var win = Opened(Image());
		Ui.Click(win, "ParamChange");
		var param = Ui.Opened<CharaParam>();
		Application.DoEvents();
		var number = Ui.Get<NumericUpDown>(param, "numericParamNo");
		var value = Ui.Get<NumericUpDown>(param, "numericValue");
		// Character 1's record at 0xB8040 starts 02 FE, so byte 0 names portrait 2.
		Assert.Equal(2, value.Value);
		number.Value = 1;
		Assert.Equal(0xFE, value.Value);
		number.Value = 0;
		value.Value = 4;
		// Writing 4 to byte 0 switches the shown portrait at once.
		Ui.Click(param, "btnOK");
		Assert.Equal(4, win.byt[0xB8040]);
		AssertPortrait(win, Portrait(4));
	}
}
