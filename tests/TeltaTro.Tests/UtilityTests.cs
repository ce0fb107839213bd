/*
 * Tests the small utility wrappers: precision-based comparison and rounding of doubles, date and
 * time values held in native structs, per-thread file names, and the winding test for a ring of
 * integer points. Each value type's pointer constructor with false makes a new native object
 * holding the same HNanoseconds value.
 */
using Ixbemex;
using TeltaTro.UtilityWrapper;
using Xunit;

namespace TeltaTro.Tests
{
	public class UtilityTests
	{
		[Fact]
		public void DoublesCompareToThePrecisionAsked_AndRoundToTheNearestMultiple()
		{
			// At 3 digits 1.0001 and 1.0002 are equal; at 6 digits the first is smaller, so
			// Compare gives -1.
			Assert.Equal(0, mDouble.Compare(1.0001, 1.0002, mDouble.Precision.Digits3));
			Assert.Equal(-1, mDouble.Compare(1.0001, 1.0002, mDouble.Precision.Digits6));
			Assert.Equal(1, mDouble.Compare(1002, 1001, mDouble.Precision.Digits4));
			Assert.Equal(0, mDouble.Compare(0, 0, mDouble.Precision.Digits15));
			// 17 is nearer 15 than 20, and 18 is nearer 20.
			Assert.Equal(15, mDouble.RoundNearest(17, 5));
			Assert.Equal(20, mDouble.RoundNearest(18, 5));
		}

		[Fact]
		public unsafe void DateTimeValuesHoldTheirValue_AndACopyHoldsItInANewObject()
		{
			mmiDateTime dt = new mmiDateTime(123456789L);
			mmiDateTime dtCopy = new mmiDateTime((miDateTime*)dt.GetUnManagedDateTimeInternal(), false);
			// The copy has its own native struct, not the source's pointer.
			Assert.True(dtCopy.GetUnManagedDateTimeInternal() != dt.GetUnManagedDateTimeInternal());
			Assert.Equal(123456789L, ((miDateTime*)dtCopy.GetUnManagedDateTimeInternal())->HNanoseconds);
			dt.Dispose();
			dt.Dispose();
			// After disposal the pointer reads null, and the second Dispose is harmless.
			Assert.True(dt.GetUnManagedDateTimeInternal() == null);

			mmiTime t = new mmiTime(42L);
			mmiTime tCopy = new mmiTime((miTime*)t.GetUnManagedTimeInternal(), false);
			Assert.True(tCopy.GetUnManagedTimeInternal() != t.GetUnManagedTimeInternal());
			Assert.Equal(42L, ((miTime*)tCopy.GetUnManagedTimeInternal())->HNanoseconds);

			mmiTimeSpan s = new mmiTimeSpan(-7L);
			mmiTimeSpan sCopy = new mmiTimeSpan((miTimeSpan*)s.GetUnManagedTimeSpanInternal(), false);
			Assert.True(sCopy.GetUnManagedTimeSpanInternal() != s.GetUnManagedTimeSpanInternal());
			Assert.Equal(-7L, ((miTimeSpan*)sCopy.GetUnManagedTimeSpanInternal())->HNanoseconds);
		}

		[Fact]
		public void ConcatThreadIDPutsTheThreadBeforeTheExtension()
		{
			// The managed thread id goes between the base name and the extension, after an
			// underscore.
			Assert.Equal("log_" + System.Environment.CurrentManagedThreadId + ".txt", UtilityImpl.ConcatThreadID("log", ".txt"));
		}

		[Fact]
		public unsafe void OrientationFollowsTheWinding_AndFlagsADegenerateRing()
		{
			// With y up, (0,0) to (0,10) to (10,0) turns clockwise; ccw is the same points in
			// reverse.
			LPNT* cw = stackalloc LPNT[] { new LPNT { x = 0, y = 0 }, new LPNT { x = 0, y = 10 }, new LPNT { x = 10, y = 0 } };
			LPNT* ccw = stackalloc LPNT[] { new LPNT { x = 10, y = 0 }, new LPNT { x = 0, y = 10 }, new LPNT { x = 0, y = 0 } };
			LPNT* line = stackalloc LPNT[] { new LPNT { x = 0, y = 0 }, new LPNT { x = 5, y = 5 }, new LPNT { x = 10, y = 10 } };
			bool valid = false;
			Assert.True(UtilityImpl.HasClockwiseOrientation(cw, 3, &valid));
			Assert.True(valid);
			Assert.False(UtilityImpl.HasClockwiseOrientation(ccw, 3, &valid));
			Assert.True(valid);
			// Three collinear points enclose no area, so valid comes back false.
			UtilityImpl.HasClockwiseOrientation(line, 3, &valid);
			Assert.False(valid);
		}
	}
}
