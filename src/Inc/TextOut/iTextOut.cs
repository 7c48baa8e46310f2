/*
 * Exposes a native text-drawing library to managed code: each public TextOut method converts the
 * font style to its int value and the image to its native handle with ToIntPtr. It then forwards
 * to the matching P/Invoke declaration in TextOutLib and returns that int result unchanged.
 * Operations come in pairs: the plain name sends strings as ANSI, and the W name sends them as
 * UTF-16. No state is kept between calls, so calls are linked only by the fontFileName string the
 * caller passes.
 */
using System.Runtime.InteropServices;

namespace Cvb
{

	public static class TextOut
	{
		/// <summary>
		/// Style of the char
		/// </summary>
		public enum TFontStyle
		{
			/// <summary>
			/// Apart from NORMAL, the values are distinct bits, and the int cast passes
			/// combinations through unchanged, so BOLD | UNDERLINE reaches the native call as 5.
			/// </summary>
			NORMAL = 0,
			BOLD = 1,
			UNDERLINE = 4,
			STRIKEOUT = 8,
		}

		public static int CreateFontFile(string fontFileName, string fontName, int fontHeight, TFontStyle style, bool blackOnWhite)
		{
			return Evtetix.Cvb.TextOutLib.CreateFontFile(fontFileName, fontName, fontHeight, (int)style, blackOnWhite);
		}
		public static int CreateFontFileW(string fontFileName, string fontName, int fontHeight, TFontStyle style, bool blackOnWhite)
		{
			// Routes to the Unicode CreateFontFile2W entry point, so both name strings are sent as
			// UTF-16.
			return Evtetix.Cvb.TextOutLib.CreateFontFile2W(fontFileName, fontName, fontHeight, (int)style, blackOnWhite);
		}
		public static int TextInImage(Cvb.Image.IMG img, int plane, string text, string fontFileName, int xPos, int yPos)
		{
			return Evtetix.Cvb.TextOutLib.TextInImage(img.ToIntPtr(), plane, text, fontFileName, xPos, yPos);
		}
		public static int TextInImageW(Cvb.Image.IMG img, int plane, string text, string fontFileName, int xPos, int yPos)
		{
			return Evtetix.Cvb.TextOutLib.TextInImageW(img.ToIntPtr(), plane, text, fontFileName, xPos, yPos);
		}
		public static int DateTimeInImage(Cvb.Image.IMG img, string fontFileName)
		{
			return Evtetix.Cvb.TextOutLib.DateTimeInImage(img.ToIntPtr(), fontFileName);
		}
		public static int DateTimeInImageW(Cvb.Image.IMG img, string fontFileName)
		{
			return Evtetix.Cvb.TextOutLib.DateTimeInImageW(img.ToIntPtr(), fontFileName);
		}
		public static int TickCountInImage(Cvb.Image.IMG img, string fontFileName)
		{
			return Evtetix.Cvb.TextOutLib.TickCountInImage(img.ToIntPtr(), fontFileName);
		}
		public static int TickCountInImageW(Cvb.Image.IMG img, string fontFileName)
		{
			return Evtetix.Cvb.TextOutLib.TickCountInImageW(img.ToIntPtr(), fontFileName);
		}

	}
}
namespace Evtetix.Cvb
{
	/// <summary>
	/// Skips the runtime security stack walk on each native call where code access security
	/// applies.
	/// </summary>
	[System.Security.SuppressUnmanagedCodeSecurity]
	static class TextOutLib
	{
		/// <summary>
		/// Library name shared by every declaration below; the platform loader adds the file
		/// extension when resolving it.
		/// </summary>
		public const string TEXTOUTLIB = "TextOut";

		/// <summary>
		/// With ANSI marshalling and ThrowOnUnmappableChar, a string holding a character outside
		/// the current ANSI code page throws instead of being replaced. The bool is marshalled as a
		/// four-byte Win32 BOOL.
		/// </summary>
		[DllImport(TEXTOUTLIB, CharSet=CharSet.Ansi, ThrowOnUnmappableChar=true, CallingConvention=CallingConvention.Winapi)] public static extern int CreateFontFile(string fontFileName, string fontName, int fontHeight, int style, bool blackOnWhite);
		[DllImport(TEXTOUTLIB, CharSet=CharSet.Ansi, ThrowOnUnmappableChar=true, CallingConvention=CallingConvention.Winapi)] public static extern int CreateFontFileW(string fontFileName, string fontName, int fontHeight, int style, bool blackOnWhite);
		/// <summary>
		/// Unicode marshalling passes both strings as UTF-16, so any name characters reach the
		/// native side intact.
		/// </summary>
		[DllImport(TEXTOUTLIB, CharSet=CharSet.Unicode, CallingConvention=CallingConvention.Winapi)] public static extern int CreateFontFile2W(string fontFileName, string fontName, int fontHeight, int style, bool blackOnWhite);

		[DllImport(TEXTOUTLIB, CharSet=CharSet.Ansi, ThrowOnUnmappableChar=true, CallingConvention=CallingConvention.Winapi)] public static extern int TextInImage(System.IntPtr img, int plane, string text, string fontFileName, int xPos, int yPos);
		[DllImport(TEXTOUTLIB, CharSet=CharSet.Unicode, ThrowOnUnmappableChar=true, CallingConvention=CallingConvention.Winapi)] public static extern int TextInImageW(System.IntPtr img, int plane, string text, string fontFileName, int xPos, int yPos);
		[DllImport(TEXTOUTLIB, CharSet=CharSet.Ansi, ThrowOnUnmappableChar=true, CallingConvention=CallingConvention.Winapi)] public static extern int DateTimeInImage(System.IntPtr img, string fontFileName);
		[DllImport(TEXTOUTLIB, CharSet=CharSet.Unicode, ThrowOnUnmappableChar=true, CallingConvention=CallingConvention.Winapi)] public static extern int DateTimeInImageW(System.IntPtr img, string fontFileName);
		[DllImport(TEXTOUTLIB, CharSet=CharSet.Ansi, ThrowOnUnmappableChar=true, CallingConvention=CallingConvention.Winapi)] public static extern int TickCountInImage(System.IntPtr img, string fontFileName);
		[DllImport(TEXTOUTLIB, CharSet=CharSet.Unicode, ThrowOnUnmappableChar=true, CallingConvention=CallingConvention.Winapi)] public static extern int TickCountInImageW(System.IntPtr img, string fontFileName);
	}
}
