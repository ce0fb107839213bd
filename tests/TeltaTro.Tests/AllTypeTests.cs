/*
 * Exercises the wrapper's AllType value. Text made by the Text helper is converted to numbers,
 * booleans, strings and geo objects, and each conversion's result flag, out value and error count
 * are checked. Tests that count errors call Module1.TakeErrors first, so errors left in the shared
 * store by another test do not change the count. Other tests cover culture-aware reading, logical
 * values, equality, the vector and copying of a native data key.
 */
using System.Globalization;
using Ixbemex;
using TeltaTro.AllTypeWrapper;
using TeltaTro.DataAccessWrapper;
using TeltaTro.GeoObjectWrapper;
using Xunit;
using WAllType = TeltaTro.AllTypeWrapper.AllType;

namespace TeltaTro.Tests
{
	public class AllTypeTests
	{
		private static WAllType Text(string s)
		{
			WAllType a = new WAllType();
			a.ResetAllType(s);
			return a;
		}

		[Fact]
		public void TextConvertsToNumbersAndStringsAtThePrecisionAsked()
		{
			// Clears earlier errors, so HaveIxbemexErrors at the end sees only this test's errors.
			Module1.TakeErrors();
			WAllType a = Text("3.14159");
			double d = 0;
			int i = 0;
			Assert.True(a.AllTypeToDouble(ref d));
			Assert.Equal(3.14159, d);
			// Precision 2 gives "3.14" from 3.14159, while the UI format keeps every digit of the
			// text.
			Assert.Equal("3.14", a.AllTypeToString(WAllType.ALLTYPE_PRECISION.PREC_2, false));
			Assert.Equal("3.14159", a.AllTypeToStringUIFormat());
			Assert.True(a.AllTypeToInt32(ref i, false));
			Assert.Equal(3, i);
			Assert.False(Module1.HaveIxbemexErrors());
		}

		[Fact]
		public void ValueThatDoesNotConvert_LeavesTheOutValueAndRecordsAnError()
		{
			Module1.TakeErrors();
			double d = 7;
			short sh = 5;
			bool b = false;
			mGeoObject obj = null;
			Assert.False(Text("abc").AllTypeToDouble(ref d));
			// 40000 is above 32767, the largest short, so the Int16 conversion fails instead of
			// wrapping.
			Assert.False(Text("40000").AllTypeToInt16(ref sh, false));
			Assert.False(Text("abc").AllTypeToBoolean(ref b));
			Assert.False(Text("abc").AllTypeToGeoObject(ref obj));
			Assert.Equal(7, d);
			Assert.Equal(5, sh);
			// Four failed conversions record four errors, and TakeErrors hands them back and
			// clears them.
			Assert.Equal(4, Module1.TakeErrors().Length);
		}

		[Fact]
		public void IntegersRoundHalfAwayFromZero_AndFitTheirType()
		{
			long l = 0;
			short sh = 0;
			// 2.5 rounds away from zero to 3, and -32768, the smallest short, still fits.
			Assert.True(Text("2.5").AllTypeToInt64(ref l, false));
			Assert.Equal(3, l);
			Assert.True(Text("-32768").AllTypeToInt16(ref sh, false));
			Assert.Equal(-32768, sh);
		}

		[Fact]
		public void FormatControlReadsAndWritesInTheUserCulture()
		{
			CultureInfo saved = CultureInfo.CurrentCulture;
			CultureInfo ui = (CultureInfo)CultureInfo.InvariantCulture.Clone();
			ui.NumberFormat.NumberDecimalSeparator = ",";
			ui.NumberFormat.NumberGroupSeparator = ".";
			// A comma decimal and dot grouping make the current culture differ from the invariant
			// one.
			CultureInfo.CurrentCulture = ui;
			try
			{
				WAllType a = Text("1.234,5");
				double d = 0;
				Assert.True(a.AllTypeToDoubleFmtCtl(ref d));
				Assert.Equal(1234.5, d);
				Assert.Equal("3,1", Text("3.14").AllTypeToString(WAllType.ALLTYPE_PRECISION.PREC_1, true));
				// The plain conversion rejects the same text, so only the FmtCtl form reads in the
				// user culture. TakeErrors drops that failure's error.
				Assert.False(a.AllTypeToDouble(ref d));
				Module1.TakeErrors();
			}
			finally
			{
				// Runs in finally, so the culture comes back even when an assert fails.
				CultureInfo.CurrentCulture = saved;
			}
		}

		[Fact]
		public void LogicalConvertsToBoolean_AndToNumberOnlyWhenAsked()
		{
			WAllType a = new WAllType();
			bool b = false;
			double d = 5;
			Assert.True(a.ResetAllTypeBoolean(true));
			Assert.True(a.AllTypeToBoolean(ref b));
			Assert.True(b);
			Assert.False(a.AllTypeToDouble(ref d));
			// A logical becomes a number only when the third argument is true, and true gives 1.
			Assert.True(a.AllTypeToDouble(ref d, false, true));
			Assert.Equal(1, d);
			Module1.TakeErrors();
		}

		[Fact]
		public void EqualityFollowsValueKindAndNullRules()
		{
			WAllType logical = new WAllType();
			logical.ResetAllTypeBoolean(true);
			WAllType none = null;
			Assert.True(Text("abc") == Text("abc"));
			Assert.True(Text("abc") != Text("abd"));
			// Text "T" and a logical true differ, so equality weighs the kind of value as well as
			// its content.
			Assert.True(Text("T") != logical);
			Assert.Equal(ALLTYPE_CMP.ALLTYPE_CMP_LESS, Text("abc").Compare(Text("abd")));
			// The operators take null on either side without throwing, and two nulls are equal.
			Assert.True(none == null);
			Assert.False(Text("abc") == none);
			Assert.True(none != Text("abc"));
		}

		[Fact]
		public void VectorKeepsValuesInOrder()
		{
			WAllType a = Text("a"), b = Text("b");
			mAllTypeVector v = new mAllTypeVector();
			v.Add(a);
			v.Add(b);
			Assert.Equal(2, v.Count);
			Assert.Same(a, v[0]);
			Assert.Same(b, v[1]);
		}

		[Fact]
		public unsafe void DataKeyCopyIsANewNativeKeyWithTheSameValue()
		{
			MIDataKey* p = EngineHeap.New(new MIDataKey { Value = 42 });
			mMIDataKey key = new mMIDataKey(p, null);
			// p is deleted before Copy, yet the copy still reads 42. The test therefore expects
			// the wrapper to hold its own key, not p.
			EngineHeap.Delete(p);
			mMIDataKey copy = key.Copy();
			Assert.True(copy.GetInternalKey() != key.GetInternalKey());
			Assert.Equal(42, ((MIDataKey*)copy.GetInternalKey())->Value);
			copy.Dispose();
			// A second Dispose does no harm, and the internal key ends as null.
			copy.Dispose();
			Assert.True(copy.GetInternalKey() == null);
		}
	}
}
