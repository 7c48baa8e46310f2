/*
 * Tests the TextOut drawing calls with one font file that the static constructor creates before
 * any test runs. Pixels draws into a fresh 200x16 two-plane image, asserts the call returned 0,
 * and flattens both planes into one string so drawings compare as strings. Stamp accepts a stamped
 * image if it matches any text the clock could have shown while the call ran.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Cvb.Image;
using Xunit;
using static Cvb.TextOut;

public class TextOutTests
{
	const string Font = "test.font";

	static TextOutTests()
	{
		CreateFontFile(Font, "DejaVu Sans", 12, TFontStyle.NORMAL, false);
	}

	static string Pixels(Func<IMG, int> draw)
	{
		var img = new IMG(200, 16, 2);
		Assert.Equal(0, draw(img));
		// Index i selects plane i/3200, column i%200 and row i/200%16; for example, i=3401 reads
		// plane 1, x 1, y 1.
		return string.Concat(from i in Enumerable.Range(0, 6400) select (char)img[i / 3200, i % 200, i / 200 % 16]);
	}

	[Fact]
	public void TextGoesIntoItsPlaneInBothForms()
	{
		Assert.Equal(0, CreateFontFileW("testW.font", "DejaVu Sans", 12, TFontStyle.NORMAL, false));
		var drawn = Pixels(img => TextInImageW(img, 1, "Hello", "testW.font", 0, 0));
		Assert.Equal(Pixels(img => TextInImage(img, 1, "Hello", Font, 0, 0)), drawn);
		Assert.Contains('\xff', drawn);
		Assert.Equal(new string('\0', 3200), drawn[..3200]);
	}

	static void Stamp(Func<long> now, Func<long, string> text, params Func<IMG, string, int>[] stamps)
	{
		foreach (var stamp in stamps)
		{
			long start = now();
			// Both reference draws must return 0, because Pixels asserts that their OR is 0.
			Assert.Contains(Pixels(img => stamp(img, Font)), from t in Enumerable.Range(0, (int)(now() - start) + 1) let s = text(start + t) select Pixels(img => TextInImage(img, 0, s, Font, 0, 0) | TextInImage(img, 1, s, Font, 0, 0)));
		}
	}

	[Fact]
	public void DateTimeAndTickCountGoIntoEveryPlane()
	{
		Stamp(() => DateTime.Now.Ticks / 10_000_000, s => new DateTime(s * 10_000_000).ToString("yyyy-MM-dd HH:mm:ss"), DateTimeInImage, DateTimeInImageW);
		Stamp(() => Stopwatch.GetTimestamp() / (Stopwatch.Frequency / 1000), t => t.ToString(), TickCountInImage, TickCountInImageW);
	}

	[Fact]
	public void ErrorsReturnMinusOne()
	{
		Assert.Equal(-1, CreateFontFile("/no/such/dir/font", "DejaVu Sans", 12, TFontStyle.NORMAL, false));
		Assert.Equal(-1, TextInImage(new IMG(9, 9, 1), 0, "Hello", "/no/such/font", 0, 0));
		Assert.Equal(-1, TextInImage(new IMG(9, 9, 1), 1, "Hello", Font, 0, 0));
	}
}
