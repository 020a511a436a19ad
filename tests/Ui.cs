using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test closes the windows that it leaves open and removes the files that it made.
public abstract class UiTest : IDisposable
{
	public void Dispose()
	{
		foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
			f.Dispose();
		if (Directory.Exists(Ui.Folder))
			Directory.Delete(Ui.Folder, true);
	}
}

// Drives the programs' own windows: their controls, Mono's file dialogs and message boxes, and
// what they drew on the screen. Also builds the ROM images and bitmaps that the tests open.
static class Ui
{
	public static T Get<T>(object form, string name)
	{
		return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(form);
	}

	public static void Click(Form form, string button)
	{
		Get<Button>(form, button).PerformClick();
	}

	// Raises a mouse or click event of a control as a user's click would.
	public static void Raise(Control c, string on, int x = 0, int y = 0)
	{
		object args = on == "OnMouseDown" ? new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) : EventArgs.Empty;
		typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new[] { args });
	}

	// Starts a program through its Main and runs check on its window, then closes it.
	public static void Start(Assembly program, Action<Form> check)
	{
		Exception failure = null;
		var timer = new Timer { Interval = 300 };
		timer.Tick += (s, e) =>
		{
			timer.Stop();
			var win = Application.OpenForms[0];
			try { check(win); }
			catch (Exception ex) { failure = ex; }
			win.Close();
		};
		timer.Start();
		program.EntryPoint.Invoke(null, null);
		timer.Dispose();
		if (failure != null) throw failure;
	}

	// Starts the program of window T through its Main and checks that the window opens.
	public static void AssertStarts<T>() where T : Form
	{
		Start(typeof(T).Assembly, win =>
		{
			Assert.IsType<T>(win);
			Assert.True(win.Visible);
			Assert.Equal(16, win.Icon.Width);
		});
	}

	public static T Show<T>(T form) where T : Form
	{
		form.Show();
		Application.DoEvents();
		return form;
	}

	// Shows the window and opens rom through its Open button and file dialog.
	public static T Open<T>(T win, string button, byte[] rom) where T : Form
	{
		Show(win);
		Answer(() => Click(win, button), File(rom, ".smc"));
		return win;
	}

	// Runs act while a timer answers, in turn, each dialog that it opens: a file dialog with a
	// path, a message box with the text of one of its buttons. Returns the message box texts.
	public static List<string> Answer(Action act, params string[] answers)
	{
		var texts = new List<string>();
		var queue = new Queue<string>(answers);
		var seen = new HashSet<Form>();
		var done = new HashSet<Form>();
		var timer = new Timer { Interval = 50 };
		timer.Tick += (s, e) =>
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
			{
				string answer = queue.Count > 0 ? queue.Peek() : null;
				var combo = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
				// A dialog is answered at the tick after the one that first sees it shown.
				if (done.Contains(f) || !f.Visible || (combo == null && f.GetType().Name != "MessageBoxForm") || seen.Add(f)) continue;
				done.Add(f);
				if (answer != null) queue.Dequeue();
				if (combo != null)
				{
					combo.Text = answer;
					(answer == null ? f.CancelButton : f.AcceptButton).PerformClick();
					continue;
				}
				texts.Add(Get<string>(f, "msgbox_text"));
				Get<Button[]>(f, "buttons").First(b => b != null && (answer == null || b.Text == answer)).PerformClick();
			}
		};
		timer.Start();
		try { act(); }
		finally { timer.Dispose(); }
		Assert.Empty(queue);
		return texts;
	}

	// The colour that the window shows at (x, y) of the control's client area.
	public static Color Pixel(Control c, int x, int y)
	{
		var bmp = new Bitmap(1, 1);
		using (var g = Graphics.FromImage(bmp))
			g.CopyFromScreen(c.PointToScreen(new Point(x, y)), Point.Empty, new Size(1, 1));
		return bmp.GetPixel(0, 0);
	}

	// The one open window of type T.
	public static T Opened<T>() where T : Form
	{
		return Application.OpenForms.OfType<T>().Single();
	}

	// Checks rows from..7 of an 8x8 piece drawn at (x, y) from the tile of Packed: pixels 1, 2,
	// 4, 8 in colours 0, 1, 3, 7, then nothing over the black bg0.
	public static void AssertPiece(Control box, int x, int y, int from)
	{
		int[] shown = { 0, 1, 3, 7 };
		for (int row = from; row < 8; row++)
		{
			for (int col = 0; col < 4; col++)
				AssertColor(Shown(Colours15[shown[col]]), Pixel(box, (x + col) * 2 + 1, (y + row) * 2 + 1));
			AssertColor(Color.Black, Pixel(box, (x + 5) * 2 + 1, (y + row) * 2 + 1));
		}
	}

	public static void AssertColor(Color expected, Color actual)
	{
		Assert.Equal(expected.ToArgb(), actual.ToArgb());
	}

	// A headerless image of the given size with the game's title at 0xFFC0.
	public static byte[] Rom(int size)
	{
		var rom = new byte[size];
		Encoding.ASCII.GetBytes("SUPER ROBOT WARS4").CopyTo(rom, 0xFFC0);
		return rom;
	}

	// The same image behind a 512-byte copier header.
	public static byte[] WithHeader(byte[] rom)
	{
		return new byte[512].Concat(rom).ToArray();
	}

	// Writes little-endian values of n bytes each from addr on.
	public static void Put(byte[] rom, int addr, int n, params int[] values)
	{
		foreach (int v in values)
			for (int i = 0; i < n; i++)
				rom[addr++] = (byte)(v >> (8 * i));
	}

	// The folder of the files that a test makes. Mono's file dialog makes thumbnails of the images
	// in the folder that it shows and deadlocks when it is closed meanwhile, so the folder holds no
	// more than one test's few bitmaps.
	public static readonly string Folder = Path.Combine(Path.GetTempPath(), "SRW4Tools.Tests");

	// A new file that holds data, or a path to save to where data is null.
	public static string File(byte[] data, string ext)
	{
		Directory.CreateDirectory(Folder);
		string path = Path.Combine(Folder, Guid.NewGuid().ToString("N") + ext);
		if (data != null)
			System.IO.File.WriteAllBytes(path, data);
		return path;
	}

	// A 4-bit bitmap, bottom row first, whose palette entry i+1 is colours[i].
	public static byte[] Bmp(int width, int height, Func<int, int, int> pixel, Color[] colours)
	{
		var bmp = new byte[118 + width * height / 2];
		Put(bmp, 0, 2, 0x4D42);
		Put(bmp, 2, 4, bmp.Length, 0, 118, 40, width, height);
		Put(bmp, 26, 2, 1, 4);
		for (int i = 0; i < colours.Length; i++)
			Put(bmp, 58 + 4 * i, 4, colours[i].ToArgb() & 0xFFFFFF);
		for (int y = 0; y < height; y++)
			for (int x = 0; x < width; x++)
				bmp[118 + (height - 1 - y) * width / 2 + x / 2] |= (byte)(pixel(x, y) << (x % 2 == 0 ? 4 : 0));
		return bmp;
	}

	// Packed tiles: literals, a short back-reference (distance 2, length 4), a two-byte long one
	// (distance 6, length 6), three-byte long ones (distance 2, lengths 4 and 14) and the end
	// mark. They unpack to one tile whose rows are 80 40 .. 20 10: pixels 1, 2, 4, 8, 0, 0, 0, 0.
	public static readonly byte[] Packed = { 0xC9, 0x80, 0x40, 0xFE, 0xFF, 0xD4, 0x75, 0xFF, 0xF0, 0x03, 0x20, 0x10, 0xFF, 0xF0, 0x0D, 0x00, 0x00, 0x00 };

	// 4-bit tiles as the ROM holds them, perRow to a row of the picture: a row of 8 pixels is planes 0 and
	// 1 in two bytes, then planes 2 and 3 16 bytes later, with the left pixel in bit 7.
	public static byte[] Tiles(int count, int perRow, Func<int, int, int> pixel)
	{
		var tiles = new byte[count * 32];
		for (int t = 0; t < count; t++)
			for (int y = 0; y < 8; y++)
				for (int x = 0; x < 8; x++)
					for (int p = 0; p < 4; p++)
						if ((pixel(t % perRow * 8 + x, t / perRow * 8 + y) >> p & 1) != 0)
							tiles[t * 32 + p / 2 * 16 + y * 2 + p % 2] |= (byte)(0x80 >> x);
		return tiles;
	}

	// Packs data of a multiple of 8 bytes as literals only: a flag byte FF before every 8 bytes,
	// then the end mark.
	public static byte[] Literals(byte[] raw)
	{
		var packed = new List<byte>();
		for (int i = 0; i < raw.Length; i += 8)
		{
			packed.Add(0xFF);
			packed.AddRange(raw.Skip(i).Take(8));
		}
		packed.AddRange(new byte[] { 0x40, 0, 0, 0 });
		return packed.ToArray();
	}

	// Lays out graphic g where 001 and 003 find it: packed tiles at 0x170000 + 0x1000 * g, the
	// map (count, then bank, size, Y, X a piece) at 0x67000 + 0x10 * g and the 15 colours at
	// 0x66000 + 0x20 * g.
	public static void Graphic(byte[] rom, int g, byte[] packed, params int[] pieces)
	{
		Put(rom, 0x160000 + 3 * g, 3, 0xD70000 + 0x1000 * g);
		Put(rom, 0x640C0 + 2 * g, 2, 0x7000 + 0x10 * g);
		Put(rom, 0x608B2 + 2 * g, 2, 0x6000 + 0x20 * g);
		packed.CopyTo(rom, 0x170000 + 0x1000 * g);
		Put(rom, 0x67000 + 0x10 * g, 1, pieces.Length / 4);
		Put(rom, 0x67001 + 0x10 * g, 1, pieces);
		Put(rom, 0x66000 + 0x20 * g, 2, Colours15);
	}

	// 15-bit colours and the colours that the programs show for them.
	public static readonly int[] Colours15 = { 0x001F, 0x03E0, 0x0421, 0x7C00, 0x0842, 0x0C63, 0x1084, 0x7FFF, 0x14A5, 0x18C6, 0x1CE7, 0x2108, 0x2529, 0x294A, 0x2D6B };
	public static Color Shown(int c)
	{
		return Color.FromArgb((c & 31) * 8, (c >> 5 & 31) * 8, (c >> 10 & 31) * 8);
	}
}
