// Engine stand-in: double comparison and rounding, polygon orientation, date and time values
// (plain structs holding hundred-nanoseconds) and interpolators named by their format.
using System;

namespace Ixbemex
{
	/// <summary>
	/// Number of significant digits less one, as mDouble.Precision numbers them.
	/// </summary>
	internal enum SIGNIFICANTDIGITS
	{
		SIGDIGITS_1 = 0, SIGDIGITS_2, SIGDIGITS_3, SIGDIGITS_4, SIGDIGITS_5, SIGDIGITS_6, SIGDIGITS_7, SIGDIGITS_8,
		SIGDIGITS_9, SIGDIGITS_10, SIGDIGITS_11, SIGDIGITS_12, SIGDIGITS_13, SIGDIGITS_14, SIGDIGITS_15
	}

	internal struct miDateTime
	{
		public long HNanoseconds;
	}

	internal struct miTime
	{
		public long HNanoseconds;
	}

	internal struct miTimeSpan
	{
		public long HNanoseconds;
	}

	internal static unsafe partial class Module1
	{
		private const string UtilityModule = "{EE011B72-700B-11D2-BB9D-0060089F5A53}";
		private const int ErrNoInterpolator = 1;
		private static readonly string[] s_interpolatorFormats = { "IDW", "TIN" };

		/// <summary>
		/// Equal when they differ by less than half a unit in the last of the digits asked for,
		/// counted from the larger one's first digit.
		/// </summary>
		public static bool DoublesEqual(double d1, double d2, SIGNIFICANTDIGITS digits)
		{
			double exp = Math.Floor(Math.Log10(Math.Max(Math.Abs(d1), Math.Abs(d2))));
			return Math.Abs(d1 - d2) <= 0.5 * Math.Pow(10, exp - (int)digits);
		}

		public static double RoundNearest(double dValue, double dRoundTo)
		{
			return Math.Round(dValue / dRoundTo, MidpointRounding.AwayFromZero) * dRoundTo;
		}

		/// <summary>
		/// Twice the signed area, negative when the points run clockwise; zero marks a degenerate ring.
		/// </summary>
		public static bool HasClockwiseOrientation(LPNT* pPnts, int numPoints, bool* pbValid)
		{
			long area2 = 0;
			for (int i = 0; i < numPoints; i++)
			{
				LPNT a = pPnts[i], b = pPnts[(i + 1) % numPoints];
				area2 += (long)a.x * b.y - (long)b.x * a.y;
			}
			*pbValid = area2 != 0;
			return area2 < 0;
		}

		public static miDateTime* CreateDateTime(long hnanoseconds)
		{
			return EngineHeap.New(new miDateTime { HNanoseconds = hnanoseconds });
		}

		public static miDateTime* CreateDateTime(miDateTime* p)
		{
			return EngineHeap.New(*p);
		}

		public static void DestroyDateTime(miDateTime* p)
		{
			EngineHeap.Delete(p);
		}

		public static miTime* CreateTime(long hnanoseconds)
		{
			return EngineHeap.New(new miTime { HNanoseconds = hnanoseconds });
		}

		public static miTime* CreateTime(miTime* p)
		{
			return EngineHeap.New(*p);
		}

		public static void DestroyTime(miTime* p)
		{
			EngineHeap.Delete(p);
		}

		public static miTimeSpan* CreateTimeSpan(long hnanoseconds)
		{
			return EngineHeap.New(new miTimeSpan { HNanoseconds = hnanoseconds });
		}

		public static miTimeSpan* CreateTimeSpan(miTimeSpan* p)
		{
			return EngineHeap.New(*p);
		}

		public static void DestroyTimeSpan(miTimeSpan* p)
		{
			EngineHeap.Delete(p);
		}

		/// <summary>
		/// The interpolator of a known format, or null (with an error) for any other.
		/// </summary>
		public static CMIInterpolatorInterface* CreateInterpolator(string strFormat)
		{
			int format = Array.IndexOf(s_interpolatorFormats, strFormat);
			if (format < 0)
			{
				RecordError(UtilityModule, ErrNoInterpolator, strFormat);
				return null;
			}
			return EngineHeap.New(new CMIInterpolatorInterface { Format = format });
		}
	}
}

/// <summary>
/// A point in whole units, as the orientation check takes it.
/// </summary>
public struct LPNT
{
	public int x;
	public int y;
}

/// <summary>
/// An interpolator: the index of its format among those the engine knows.
/// </summary>
internal struct CMIInterpolatorInterface
{
	public int Format;
}
