using System.Drawing;
using System.Windows.Forms;
using SRW4UnitView;
using Xunit;

public class UnitViewTests : UiTest
{
	// Graphic 1 is one 8x8 piece at X -8, Y 4 (drawn from (72, 100) at twice size); graphic 2
	// is the same tile at X 0, Y 0.
	static byte[] Image()
	{
		var rom = Ui.Rom(0x180000);
		Ui.Graphic(rom, 1, Ui.Packed, 0, 0x00, 4, 0xF8);
		Ui.Graphic(rom, 2, Ui.Packed, 0, 0x00, 0, 0);
		return rom;
	}

	static MainWindow Opened(byte[] rom)
	{
		return Ui.Open(new MainWindow(), "OpenBtn", rom);
	}

	static void AssertPiece(MainWindow win, int x, int y)
	{
		var box = Ui.Get<Control>(win, "UnitViewBox");
		Ui.AssertPiece(box, x, y, 0);
		Ui.AssertColor(Color.Red, Ui.Pixel(box, x * 2 + 8, y * 2));
	}

	[Fact]
	public void StartShowsTheBg0Background()
	{
		Ui.Start(typeof(MainWindow).Assembly, win =>
		{
			var box = Ui.Get<Control>(win, "UnitViewBox");
			Assert.Equal(new Size(320, 320), box.BackgroundImage.Size);
			Ui.AssertColor(Color.Black, Ui.Pixel(box, 160, 160));
		});
	}

	[Fact]
	public void OpenChecksTheTitleAndDrawsTheCurrentUnit()
	{
		var rom = Image();
		var win = Opened(rom);
		Assert.Equal(0, win.FlagOfCheckHeader);
		Assert.Equal(rom, win.byt);
		Assert.Equal("Unit :171000\r\nTile :067010\r\nPalet:066020\r\n", Ui.Get<Control>(win, "textBox1").Text);

		var wrong = Image();
		wrong[0xFFC3] = (byte)'A';
		var texts = Ui.Answer(() => Ui.Click(win, "OpenBtn"), Ui.File(wrong, ".smc"), "OK");
		texts.AddRange(Ui.Answer(() => Ui.Click(win, "OpenBtn"), Ui.File(new byte[0x20000], ".smc"), "OK"));
		texts.AddRange(Ui.Answer(() => Ui.Click(win, "OpenBtn"), Ui.File(new byte[0x8000], ".smc"), "OK"));
		Assert.Equal(new[] { "第四次スパロボのロムじゃねーです。", "なんか、ファイルがおかしいかもです。", "なんか、ファイルがおかしいかもです。" }, texts);
		Assert.Equal(rom, win.byt);

		// A refused file keeps the header flag of a ROM behind a copier header.
		win = Opened(Ui.WithHeader(rom));
		Ui.Answer(() => Ui.Click(win, "OpenBtn"), Ui.File(wrong, ".smc"), "OK");
		Assert.Equal(1, win.FlagOfCheckHeader);
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 2;
		Assert.Equal("Unit :172200\r\nTile :067220\r\nPalet:066240\r\n", Ui.Get<Control>(win, "textBox1").Text);
	}

	[Fact]
	public void UnitNumberUnpacksAndDrawsTheUnit()
	{
		// Before a ROM is open, a change of Unit No. draws nothing; Open then draws that unit.
		var win = Ui.Show(new MainWindow());
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 2;
		Assert.Equal("", Ui.Get<Control>(win, "textBox1").Text);
		Ui.Open(win, "OpenBtn", Image());
		AssertPiece(win, 80, 96);
		Assert.Equal("Unit :172000\r\nTile :067020\r\nPalet:066040\r\n", Ui.Get<Control>(win, "textBox1").Text);
		Ui.Get<NumericUpDown>(win, "UnitNumber").Value = 1;
		AssertPiece(win, 72, 100);
	}

	// A 16x16 piece is tiles n, n+1, n+16 and n+17; here they are each of one colour and packed
	// as literals, in an image behind a copier header.
	[Fact]
	public void SixteenBySixteenPieceDrawsFourTilesBehindACopierHeader()
	{
		var rom = Ui.Rom(0x180000);
		Ui.Graphic(rom, 1, Ui.Literals(Ui.Tiles(18, 16, (x, y) => x < 16 && y < 16 ? 1 + x / 8 + 2 * (y / 8) : 0)), 0, 0x10, 0, 0);
		var win = Opened(Ui.WithHeader(rom));
		Assert.Equal(1, win.FlagOfCheckHeader);
		Assert.Equal("Unit :171200\r\nTile :067210\r\nPalet:066220\r\n", Ui.Get<Control>(win, "textBox1").Text);
		var box = Ui.Get<Control>(win, "UnitViewBox");
		for (int q = 0; q < 4; q++)
			Ui.AssertColor(Ui.Shown(Ui.Colours15[q]), Ui.Pixel(box, (84 + q % 2 * 8) * 2, (100 + q / 2 * 8) * 2));
		Ui.AssertColor(Color.Red, Ui.Pixel(box, 192, 192 + 32));
	}
}
