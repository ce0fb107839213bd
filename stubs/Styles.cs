// Engine stand-in: pens, brushes, fonts, symbols and the styles and tool settings built from
// them, all plain value structs in unmanaged memory. A pen width of 1-7 is in pixels; above 10
// it is tenths of a point plus 10, up to 72 points. A pen pattern is an index (1-118) with bit
// 0x80 for interleaved.
using System;
using System.Runtime.InteropServices;
using static Ixbemex.StyleValues;

namespace Ixbemex
{
	internal enum SYMBOL_TYPE { VECTOR_SYMBOL, FONT_SYMBOL, EFF_SYMBOL }

	internal struct cPen { public short Width; public short Pattern; public cColor Color; }
	internal struct cBrush { public int Pattern; public cColor Fore; public cColor Back; }
	internal unsafe struct cFont { public fixed char Name[32]; public short Style; public short Size; public cColor Fore; public cColor Back; }
	internal struct cSymbol { public SYMBOL_TYPE Type; }
	internal struct cVectorSymbol { public cSymbol Base; public short Shape; public short Size; public cColor Color; }
	internal unsafe struct cFontSymbol { public cSymbol Base; public fixed char Font[32]; public short Shape; public short Size; public cColor Color; }
	internal unsafe struct cEffSymbol { public cSymbol Base; public fixed char File[32]; public short Size; public short Style; public cColor Color; }
	internal struct cAreaStyle { public cPen Pen; public cBrush Brush; }
	internal struct cTextStyle { public cFont Font; public cPen Pen; }
	internal struct cAllStyle { public cPen Pen; public cBrush Brush; public cFont Font; public cVectorSymbol Symbol; }
	internal struct ImageStyles { public int Brightness; public int Contrast; public int Translucency; }
	internal struct GridStyles { public ImageStyles Image; public int ReliefShade; }

	/// <summary>
	/// A symbol of any kind held in place; Base.Type tells which kind it is.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	internal struct cAnySymbol
	{
		[FieldOffset(0)] public cSymbol Base;
		[FieldOffset(0)] public cVectorSymbol Vector;
		[FieldOffset(0)] public cFontSymbol Font;
		[FieldOffset(0)] public cEffSymbol Eff;
	}

	internal struct cToolSettings { public cAreaStyle Area; public cPen Line; public cTextStyle Text; public cAnySymbol Symbol; }

	/// <summary>
	/// The stand-in's ranges, default values and value helpers for styles.
	/// </summary>
	internal static unsafe class StyleValues
	{
		internal const int MaxPixelWidth = 7, PointWidthBase = 10, MaxPenWidth = 730, MaxPenPattern = 118, MaxBrushPattern = 71, MaxFontSize = 999;

		internal const string DefaultFontName = "Arial";

		// The structs have no padding, so equal bytes are equal values.
		internal static bool Same<T>(T* a, T* b) where T : unmanaged
		{
			return new ReadOnlySpan<byte>(a, sizeof(T)).SequenceEqual(new ReadOnlySpan<byte>(b, sizeof(T)));
		}

		internal static void SetName(char* dst, string name)
		{
			new Span<char>(dst, 32).Clear();
			name.AsSpan().CopyTo(new Span<char>(dst, 31));
		}

		internal static cPen DefaultPen() { return new cPen { Width = 1, Pattern = 2 }; }

		internal static cBrush DefaultBrush()
		{
			cBrush b = new cBrush { Pattern = 2 };
			*(int*)&b.Fore = 0xFFFFFF;
			return b;
		}

		internal static cFont DefaultFont()
		{
			cFont f = new cFont { Size = 10 };
			SetName(f.Name, DefaultFontName);
			return f;
		}

		internal static cVectorSymbol DefaultVectorSymbol() { return new cVectorSymbol { Base = { Type = SYMBOL_TYPE.VECTOR_SYMBOL }, Shape = 35, Size = 12 }; }

		internal static cFontSymbol DefaultFontSymbol()
		{
			cFontSymbol s = new cFontSymbol { Base = { Type = SYMBOL_TYPE.FONT_SYMBOL }, Shape = 36, Size = 12 };
			SetName(s.Font, DefaultFontName);
			return s;
		}

		internal static cEffSymbol DefaultEffSymbol() { return new cEffSymbol { Base = { Type = SYMBOL_TYPE.EFF_SYMBOL }, Size = 12 }; }

		internal static cAreaStyle DefaultAreaStyle() { return new cAreaStyle { Pen = DefaultPen(), Brush = DefaultBrush() }; }

		internal static cTextStyle DefaultTextStyle() { return new cTextStyle { Font = DefaultFont(), Pen = DefaultPen() }; }

		/// <summary>
		/// Copies the symbol at s, read as the kind its type names.
		/// </summary>
		internal static cAnySymbol CopySymbol(cSymbol* s)
		{
			cAnySymbol any = default;
			switch (s->Type)
			{
				case SYMBOL_TYPE.VECTOR_SYMBOL: any.Vector = *(cVectorSymbol*)s; break;
				case SYMBOL_TYPE.FONT_SYMBOL: any.Font = *(cFontSymbol*)s; break;
				default: any.Eff = *(cEffSymbol*)s; break;
			}
			return any;
		}
	}

	internal static unsafe partial class NWrapper
	{
		internal static void NativeColor___ctor_2(cColor* pColor, cColor* pSource) { *pColor = *pSource; }
		// A colour owns nothing; destroying it only clears it.
		internal static void NativeColor___dtor_8(cColor* pColor) { *pColor = default; }

		internal static cPen* NativePen__copyconstr_2(cPen* p) { return EngineHeap.New(*p); }
		internal static void NativePen__delete(cPen* p) { EngineHeap.Delete(p); }
		internal static bool NativePen__opequ(cPen* a, cPen* b) { return Same(a, b); }
		internal static short NativePen_PointToWidth(double dPoints) { return (short)(Math.Round(dPoints * 10) + PointWidthBase); }

		internal static bool NativePen_IsValid(cPen* p)
		{
			int w = p->Width, index = p->Pattern & ~0x80;
			bool widthOk = (w >= 1 && w <= MaxPixelWidth) || (w > PointWidthBase && w <= MaxPenWidth);
			return widthOk && index >= 1 && index <= MaxPenPattern;
		}

		internal static cBrush* NativeBrush__copyconstr_2(cBrush* p) { return EngineHeap.New(*p); }
		internal static void NativeBrush__delete(cBrush* p) { EngineHeap.Delete(p); }
		internal static bool NativeBrush__opequ(cBrush* a, cBrush* b) { return Same(a, b); }
		internal static bool NativeBrush_IsValid(cBrush* p) { return p->Pattern >= 1 && p->Pattern <= MaxBrushPattern; }

		internal static cFont* NativeFont__copyconstr_2(cFont* p) { return EngineHeap.New(*p); }
		internal static cFont* NativeFont__defaultconstr_5() { return EngineHeap.New(DefaultFont()); }
		internal static void NativeFont__delete(cFont* p) { EngineHeap.Delete(p); }
		internal static bool NativeFont__opequ(cFont* a, cFont* b) { return Same(a, b); }
		internal static bool NativeFont_IsValid(cFont* p) { return p->Name[0] != '\0' && p->Size >= 1 && p->Size <= MaxFontSize; }

		internal static cVectorSymbol* NativeVectorSymbol__copyconstr_2(cVectorSymbol* p) { return EngineHeap.New(*p); }
		internal static cVectorSymbol* NativeVectorSymbol__defaultconstr_5() { return EngineHeap.New(DefaultVectorSymbol()); }
		internal static void NativeVectorSymbol__delete(cVectorSymbol* p) { EngineHeap.Delete(p); }
		internal static bool NativeVectorSymbol__opequ(cVectorSymbol* a, cVectorSymbol* b) { return Same(a, b); }

		internal static cFontSymbol* NativeFontSymbol__copyconstr_2(cFontSymbol* p) { return EngineHeap.New(*p); }
		internal static cFontSymbol* NativeFontSymbol__defaultconstr_5() { return EngineHeap.New(DefaultFontSymbol()); }
		internal static void NativeFontSymbol__delete(cFontSymbol* p) { EngineHeap.Delete(p); }
		internal static bool NativeFontSymbol__opequ(cFontSymbol* a, cFontSymbol* b) { return Same(a, b); }

		internal static cEffSymbol* NativeEffSymbol__copyconstr_2(cEffSymbol* p) { return EngineHeap.New(*p); }
		internal static cEffSymbol* NativeEffSymbol__defaultconstr_5() { return EngineHeap.New(DefaultEffSymbol()); }
		internal static void NativeEffSymbol__delete(cEffSymbol* p) { EngineHeap.Delete(p); }
		internal static bool NativeEffSymbol__opequ(cEffSymbol* a, cEffSymbol* b) { return Same(a, b); }

		internal static cAreaStyle* NativeAreaStyle__copyconstr_2(cAreaStyle* p) { return EngineHeap.New(*p); }
		internal static cAreaStyle* NativeAreaStyle__copyconstr_4(cPen* pen, cBrush* brush) { return EngineHeap.New(new cAreaStyle { Pen = *pen, Brush = *brush }); }
		internal static cAreaStyle* NativeAreaStyle__defaultconstr_5() { return EngineHeap.New(DefaultAreaStyle()); }
		internal static void NativeAreaStyle__delete(cAreaStyle* p) { EngineHeap.Delete(p); }

		internal static cTextStyle* NativeTextStyle__copyconstr_2(cTextStyle* p) { return EngineHeap.New(*p); }
		// Without a pen the text style takes the default pen.
		internal static cTextStyle* NativeTextStyle__copyconstr_4(cFont* font, cPen* pen) { return EngineHeap.New(new cTextStyle { Font = *font, Pen = pen != null ? *pen : DefaultPen() }); }
		internal static cTextStyle* NativeTextStyle__defaultconstr_5() { return EngineHeap.New(DefaultTextStyle()); }
		internal static void NativeTextStyle__delete(cTextStyle* p) { EngineHeap.Delete(p); }

		internal static cAllStyle* NativeAllStyle__defaultconstr_5() { return EngineHeap.New(new cAllStyle { Pen = DefaultPen(), Brush = DefaultBrush(), Font = DefaultFont(), Symbol = DefaultVectorSymbol() }); }
		internal static void NativeAllStyle__delete(cAllStyle* p) { EngineHeap.Delete(p); }

		internal static ImageStyles* NativeImageStyles__defaultconstr_5() { return EngineHeap.New(new ImageStyles { Brightness = 50, Contrast = 50 }); }
		internal static void NativeImageStyles__delete(ImageStyles* p) { EngineHeap.Delete(p); }
		internal static GridStyles* NativeGridStyles__defaultconstr_5() { return EngineHeap.New(new GridStyles { Image = { Brightness = 50, Contrast = 50 } }); }
		internal static void NativeGridStyles__delete(GridStyles* p) { EngineHeap.Delete(p); }
	}

	internal static unsafe partial class Module1
	{
		/// <summary>
		/// New tool settings holding copies of the four parts.
		/// </summary>
		internal static cToolSettings* GetManagedToolSettings(cAreaStyle* area, cPen* line, cSymbol* symbol, cTextStyle* text)
		{
			return EngineHeap.New(new cToolSettings { Area = *area, Line = *line, Text = *text, Symbol = CopySymbol(symbol) });
		}

		/// <summary>
		/// New default tool settings whose symbol is a default one of the kind asked.
		/// </summary>
		internal static cToolSettings* GetManagedToolSettings(SYMBOL_TYPE symbolType)
		{
			cAnySymbol symbol = default;
			switch (symbolType)
			{
				case SYMBOL_TYPE.VECTOR_SYMBOL: symbol.Vector = DefaultVectorSymbol(); break;
				case SYMBOL_TYPE.FONT_SYMBOL: symbol.Font = DefaultFontSymbol(); break;
				default: symbol.Eff = DefaultEffSymbol(); break;
			}
			return EngineHeap.New(new cToolSettings { Area = DefaultAreaStyle(), Line = DefaultPen(), Text = DefaultTextStyle(), Symbol = symbol });
		}

		internal static void DeleteManagedToolSettings(cToolSettings* p) { EngineHeap.Delete(p); }
	}
}
