/* Stand-in for the SDK's native TextOut library, on fontconfig and FreeType. */
#include <fontconfig/fontconfig.h>
#include <ft2build.h>
#include FT_FREETYPE_H
#include <stdio.h>
#include <time.h>

typedef unsigned short wchar;

static char *u8(wchar *s, char *o)
{
	char *d = o;
	for (; *s; s++)
		if (*s < 0x80)
			*d++ = *s;
		else if (*s < 0x800)
			*d++ = 0xC0 | *s >> 6, *d++ = 0x80 | (*s & 63);
		else
			*d++ = 0xE0 | *s >> 12, *d++ = 0x80 | (*s >> 6 & 63), *d++ = 0x80 | (*s & 63);
	*d = 0;
	return o;
}

int CreateFontFile(char *file, char *name, int height, int style, int blackOnWhite)
{
	FcResult r;
	FcChar8 *path;
	FcPattern *p = FcPatternBuild(0, FC_FAMILY, FcTypeString, name, FC_WEIGHT, FcTypeInteger, style & 1 ? FC_WEIGHT_BOLD : FC_WEIGHT_REGULAR, (char *)0);
	FcConfigSubstitute(0, p, FcMatchPattern);
	FcDefaultSubstitute(p);
	FcPattern *m = FcFontMatch(0, p, &r);
	FcPatternGetString(m, FC_FILE, 0, &path);
	FILE *f = fopen(file, "w");
	int failed = !f || fprintf(f, "%d %d %d %s\n", height, style, blackOnWhite, path) < 0 || fclose(f);
	FcPatternDestroy(p);
	FcPatternDestroy(m);
	return failed ? -1 : 0;
}

int CreateFontFile2W(wchar *file, wchar *name, int height, int style, int blackOnWhite)
{
	char a[8192], b[8192];
	return CreateFontFile(u8(file, a), u8(name, b), height, style, blackOnWhite);
}

static void put(int *img, int from, int to, int x, int y, int v)
{
	if (x >= 0 && x < img[0] && y >= 0 && y < img[1])
		for (; from < to; from++)
			((unsigned char *)(img + 3))[(from * img[1] + y) * img[0] + x] = v;
}

static int draw(int *img, int from, int to, void *text, int wide, char *font, int x, int y)
{
	int size, style, black, i, j, n, c;
	char path[4096];
	FT_Library lib;
	FT_Face face;
	FILE *f = fopen(font, "r");
	if (!f)
		return -1;
	n = fscanf(f, "%d %d %d %4095[^\n]", &size, &style, &black, path);
	fclose(f);
	if (n != 4 || from < 0 || to > img[2])
		return -1;
	FT_Init_FreeType(&lib);
	if (FT_New_Face(lib, path, 0, &face))
		return FT_Done_FreeType(lib), -1;
	FT_Set_Pixel_Sizes(face, 0, size);
	int v = black ? 0 : 255, pen = x, base = y + (face->size->metrics.ascender >> 6);
	for (n = 0; (c = wide ? ((wchar *)text)[n] : ((unsigned char *)text)[n]); n++)
	{
		if (FT_Load_Char(face, c, FT_LOAD_RENDER))
			continue;
		FT_GlyphSlot g = face->glyph;
		for (i = 0; i < g->bitmap.rows; i++)
			for (j = 0; j < g->bitmap.width; j++)
				if (g->bitmap.buffer[i * g->bitmap.pitch + j] > 127)
					put(img, from, to, pen + g->bitmap_left + j, base - g->bitmap_top + i, v);
		pen += g->advance.x >> 6;
	}
	for (j = x; j < pen; j++)
	{
		if (style & 4)
			put(img, from, to, j, base + 1, v);
		if (style & 8)
			put(img, from, to, j, base - size / 4, v);
	}
	FT_Done_FreeType(lib);
	return 0;
}

int TextInImage(int *img, int plane, char *text, char *font, int x, int y)
{
	return draw(img, plane, plane + 1, text, 0, font, x, y);
}

int TextInImageW(int *img, int plane, wchar *text, wchar *font, int x, int y)
{
	char a[8192];
	return draw(img, plane, plane + 1, text, 1, u8(font, a), x, y);
}

int DateTimeInImage(int *img, char *font)
{
	char s[32];
	time_t now = time(0);
	strftime(s, sizeof s, "%Y-%m-%d %H:%M:%S", localtime(&now));
	return draw(img, 0, img[2], s, 0, font, 0, 0);
}

int TickCountInImage(int *img, char *font)
{
	char s[32];
	struct timespec t;
	clock_gettime(CLOCK_MONOTONIC, &t);
	sprintf(s, "%lld", t.tv_sec * 1000LL + t.tv_nsec / 1000000);
	return draw(img, 0, img[2], s, 0, font, 0, 0);
}

int DateTimeInImageW(int *img, wchar *font)
{
	char a[8192];
	return DateTimeInImage(img, u8(font, a));
}

int TickCountInImageW(int *img, wchar *font)
{
	char a[8192];
	return TickCountInImage(img, u8(font, a));
}
