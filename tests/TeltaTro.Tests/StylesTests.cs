/*
 * Tests the style wrappers over native structs: pens, brushes, fonts, symbols, and the area, text
 * and tool-settings styles built from them. A wrapper takes a native pointer and a flag. With true
 * it copies the struct and frees that copy on disposal; with false it uses the given memory and
 * leaves it alone. Wrappers compare by field values. Native reads the private m_pInternal field by
 * reflection, to check the struct that mToolSettings builds.
 */
using System.Reflection;
using Ixbemex;
using TeltaTro.StylesWrapper;
using Xunit;

namespace TeltaTro.Tests
{
	public unsafe class StylesTests
	{
		static cToolSettings* Native(mToolSettings t)
		{
			// Reflection returns a pointer field boxed, and Pointer.Unbox turns it back into a raw
			// pointer.
			return (cToolSettings*)Pointer.Unbox(typeof(mToolSettings).GetField("m_pInternal", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t));
		}

		[Fact]
		public void Styles_CopiedComparedAndJoinedIntoToolSettings()
		{
			cPen pen = new cPen { Width = 2, Pattern = 2 };
			cBrush brush = new cBrush { Pattern = 5 };
			using PenHandle p1 = new PenHandle(&pen, true), p2 = new PenHandle(&pen, true);
			// Two owned copies of the same pen compare equal by value, not by address.
			Assert.True(p1 == p2);
			// Changing the source pen after p1 and p2 were made leaves them as they were, so each
			// holds its own copy.
			pen.Width = 3;
			using (PenHandle p3 = new PenHandle(&pen, true))
				Assert.True(p1 != p3);

			using mBrush b = new mBrush(&brush, true);
			using mFont f = new mFont();
			using mAreaStyle area = new mAreaStyle(p1, b);
			using mTextStyle text = new mTextStyle(f, p1);
			using mFontSymbol sym = new mFontSymbol();
			using mToolSettings ts = new mToolSettings(area, p1, sym, text);
			cToolSettings* t = Native(ts);
			// Each part of the native tool settings is wrapped without ownership and compared with
			// the style it came from.
			Assert.True(new PenHandle(&t->Area.Pen, false) == p1);
			Assert.True(new mBrush(&t->Area.Brush, false) == b);
			Assert.True(new PenHandle(&t->Line, false) == p1);
			Assert.True(new mFont(&t->Text.Font, false) == f);
			Assert.True(new PenHandle(&t->Text.Pen, false) == p1);
			Assert.True(new mFontSymbol(&t->Symbol.Font, false) == sym);

			// The sharing forms build their native styles too.
			using mAreaStyle sharedArea = new mAreaStyle(p1, b, true);
			using mTextStyle sharedText = new mTextStyle(f, p1, true);
			using mToolSettings shared = new mToolSettings(sharedArea, p1, sym, sharedText);
			Assert.True(new mBrush(&Native(shared)->Area.Brush, false) == b);
			Assert.True(new mFont(&Native(shared)->Text.Font, false) == f);

			using mToolSettings def = new mToolSettings();
			// The default tool settings hold a default vector symbol.
			Assert.True(new mVectorSymbol(&Native(def)->Symbol.Vector, false) == new mVectorSymbol());
		}

		/// <summary>
		/// Width 25 is what PointToWidth gives for 1.5 points, and pattern 133 is what
		/// MakePenPattern gives for 5 with true.
		/// </summary>
		[Theory]
		[InlineData(1, 2, true)]      // pixel width
		[InlineData(8, 2, false)]     // past the pixel widths, short of the point widths
		[InlineData(731, 2, false)]   // past the widest point width
		[InlineData(25, 133, true)]   // point width, interleaved pattern
		[InlineData(2, 0, false)]     // no pattern
		[InlineData(2, 119, false)]   // past the last pattern
		public void PenIsValid_ChecksWidthAndPattern(short width, short pattern, bool valid)
		{
			cPen pen = new cPen { Width = width, Pattern = pattern };
			using PenHandle p = new PenHandle(&pen, true);
			Assert.Equal(valid, p.IsValid());
		}

		[Fact]
		public void BrushAndFontIsValid_ChecksTheirRanges()
		{
			cBrush good = new cBrush { Pattern = 71 }, bad = new cBrush { Pattern = 72 };
			Assert.True(new mBrush(&good, false).IsValid());
			Assert.False(new mBrush(&bad, false).IsValid());

			using mFont f = new mFont();
			Assert.True(f.IsValid());
			// Dereferencing copies the font struct by value, and noSize is copied before the name
			// is cleared, so each copy breaks one field only.
			cFont noName = *(cFont*)f.GetUnManagedcFontInternal(), noSize = noName;
			noName.Name[0] = '\0';
			noSize.Size = 0;
			Assert.False(new mFont(&noName, false).IsValid());
			Assert.False(new mFont(&noSize, false).IsValid());
		}

		[Fact]
		public void PenWidthAndPatternHelpers()
		{
			Assert.Equal(25, PenHandle.PointToWidth(1.5));
			cPen widest = new cPen { Width = PenHandle.PointToWidth(72), Pattern = 2 };
			Assert.True(new PenHandle(&widest, false).IsValid());
			Assert.Equal(133, PenHandle.MakePenPattern(5, true));
			// With false, MakePenPattern turns 133 back into 5, as GetPenIndexFromPattern does.
			Assert.Equal(5, PenHandle.MakePenPattern(133, false));
			Assert.Equal(5, PenHandle.GetPenIndexFromPattern(133));
		}

		[Fact]
		public void Symbols_CompareByValue()
		{
			using mVectorSymbol v = new mVectorSymbol(), vc = new mVectorSymbol((cVectorSymbol*)v.GetUnManagedcVectorSymbolInternal());
			using mFontSymbol fs = new mFontSymbol(), fc = new mFontSymbol((cFontSymbol*)fs.GetUnManagedcFontSymbolInternal());
			using mEffSymbol e = new mEffSymbol(), ec = new mEffSymbol((cEffSymbol*)e.GetUnManagedcEffSymbolInternal());
			Assert.True(v == vc && fs == fc && e == ec);
			// Null equals null and differs from a live symbol, with no exception either way.
			Assert.True((mVectorSymbol)null == null && (mFontSymbol)null == null && (mEffSymbol)null == null);
			Assert.True(v != null && fs != null && e != null);
			((cVectorSymbol*)vc.GetUnManagedcVectorSymbolInternal())->Size++;
			((cFontSymbol*)fc.GetUnManagedcFontSymbolInternal())->Shape++;
			((cEffSymbol*)ec.GetUnManagedcEffSymbolInternal())->Size++;
			// Changing one field of each copy makes it unequal, so the copies have their own
			// memory.
			Assert.True(v != vc && fs != fc && e != ec);
		}

		[Fact]
		public void TextStyleFromFontAlone_TakesTheDefaultPen()
		{
			cPen pen = new cPen { Width = 3, Pattern = 5 };
			using PenHandle p = new PenHandle(&pen, true);
			using mFont f = new mFont();
			using mTextStyle withPen = new mTextStyle(f, p), fontOnly = new mTextStyle(f), def = new mTextStyle();
			Assert.True(new PenHandle(&((cTextStyle*)withPen.GetUnManagedcTextStyleInternal())->Pen, false) == p);
			// A text style made from a font alone carries the default text style's pen, not a pen
			// passed elsewhere.
			Assert.True(new PenHandle(&((cTextStyle*)fontOnly.GetUnManagedcTextStyleInternal())->Pen, false)
				== new PenHandle(&((cTextStyle*)def.GetUnManagedcTextStyleInternal())->Pen, false));
		}

		[Fact]
		public void StyleToolSettingsArray_GrowsAndKeepsCapacity()
		{
			using mStyleToolSettingsArray arr = new mStyleToolSettingsArray();
			// A new array already holds one tool settings, and GetFirst returns the same wrapper
			// each time.
			mToolSettings first = arr.GetFirst();
			Assert.Equal(1, arr.GetCount());
			Assert.Same(first, arr.GetFirst());
			arr.Add(new mToolSettings());
			Assert.Equal(2, arr.GetCount());
			arr.SetCount(0);
			Assert.Equal(0, arr.GetCount());
			// Setting the count to zero keeps the storage, so capacity stays at 2.
			Assert.Equal(2, arr.GetCapacity());
		}

		[Fact]
		public void Dispose_FreesOwnedOnceAndLeavesBorrowed()
		{
			cPen pen = new cPen { Width = 2, Pattern = 2 };
			PenHandle owner = new PenHandle(&pen, true);
			PenHandle borrowed = new PenHandle((cPen*)owner.GetUnManagedcPenInternal(), false);
			// Disposing the borrowing wrapper does not free the memory it points at, so the owner
			// stays valid.
			borrowed.Dispose();
			Assert.True(owner.IsValid());
			owner.Dispose();
			owner.Dispose();
			// After two Dispose calls the owner's pointer reads null.
			Assert.True(owner.GetUnManagedcPenInternal() == null);

			mToolSettings ts = new mToolSettings();
			ts.Dispose();
			ts.Dispose();
			mAllStyle all = new mAllStyle();
			all.Dispose();
			all.Dispose();
			Assert.True(all.GetUnManagedcAllStyleInternal() == null);
		}
	}
}
