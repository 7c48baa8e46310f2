/*
 * Creates a font in a temporary file, draws the date-time and the joined arguments into a
 * one-plane image, then prints it as '#' text.
 */
#:project ../src/Inc/TextOut/iTextOut.csproj
using static Cvb.TextOut;

var font = Path.GetTempFileName();
var img = new Cvb.Image.IMG(140, 30, 1);
CreateFontFileW(font, "DejaVu Sans", 12, TFontStyle.NORMAL, false);
DateTimeInImageW(img, font);
TextInImageW(img, 0, string.Join(" ", args), font, 0, 15);
for (int y = 0; y < 30; y++)
	Console.WriteLine(string.Concat(Enumerable.Range(0, 140).Select(x => img[0, x, y] > 0 ? '#' : ' ')));
