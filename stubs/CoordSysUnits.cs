// Engine stand-in: unit names and checks, distances and precision in a coordinate system.
// Long/lat systems measure along a sphere of radius 6371000 m, the others in their plane.
using System;
using System.Runtime.InteropServices;
using TeltaTro.CoordSysWrapper;
using TeltaTro.Geometry;

namespace Ixbemex
{
	internal static unsafe partial class Module1
	{
		private const double CSysEarthRadius = 6371000.0;
		private const double CSysRadians = Math.PI / 180.0;

		public static void* AllocateMemory(ulong size)
		{
			return NativeMemory.Alloc((nuint)size);
		}

		public static void FreeMemory(void* p)
		{
			NativeMemory.Free(p);
		}

		public static bool IsValidUnit(MIUNIT unit)
		{
			return UnitTable.Find(unit) != null;
		}

		public static bool IsDistanceUnit(MIUNIT unit)
		{
			UnitRow row = UnitTable.Find(unit);
			return row != null && !row.IsArea;
		}

		/// <summary>
		/// The area unit that is the square of a distance unit; -1, with an error, where there is none.
		/// </summary>
		public static AreaUnit GetUnitSquareCounterpart(MIUNIT unit)
		{
			UnitRow row = UnitTable.Find(unit);
			if (row == null || row.Square == MIUNIT.MIUNIT_NONE)
			{
				RecordError(CoordSysGuid, 6, ((short)unit).ToString());
				return (AreaUnit)(-1);
			}
			return (AreaUnit)row.Square;
		}

		/// <summary>
		/// Writes at most len characters of the name, and a terminating null, into pName.
		/// </summary>
		private static bool GetUnitName(MIUNIT unit, Func<UnitRow, string> name, char* pName, short len)
		{
			UnitRow row = UnitTable.Find(unit);
			if (row == null)
			{
				RecordError(CoordSysGuid, 4, ((short)unit).ToString());
				return false;
			}
			string text = name(row);
			int n = Math.Min(text.Length, (int)len);
			text.AsSpan(0, n).CopyTo(new Span<char>(pName, n));
			pName[n] = '\0';
			return true;
		}

		public static bool GetUnitKeyword(MIUNIT unit, char* pName, short len) { return GetUnitName(unit, r => r.Keyword, pName, len); }
		public static bool GetUnitAbbr(MIUNIT unit, char* pName, short len) { return GetUnitName(unit, r => r.Abbr, pName, len); }
		public static bool GetUnitFullName(MIUNIT unit, char* pName, short len) { return GetUnitName(unit, r => r.FullName, pName, len); }

		/// <summary>
		/// Metres in one unit; a degree counts as one degree of arc on the sphere. NaN, with an
		/// error, for a unit that is not a distance unit.
		/// </summary>
		private static double CSysMetresPer(MIUNIT unit)
		{
			UnitRow row = UnitTable.Find(unit);
			if (row == null || row.IsArea)
			{
				RecordError(CoordSysGuid, 4, ((short)unit).ToString());
				return double.NaN;
			}
			return unit == MIUNIT.MIUNIT_DEGREE ? CSysEarthRadius * CSysRadians : row.Size;
		}

		private static bool CSysIsSpherical(CSYS* pCsys, DistCalcType calc)
		{
			return pCsys->Type == CSYS_TYPE.CSYS_LONGLAT && calc == DistCalcType.DIST_SPHERICAL;
		}

		private static DPoint CSysToCoord(CSYS* pCsys, LPoint* pPnt)
		{
			return new DPoint(pPnt->x / pCsys->SysPerUnit, pPnt->y / pCsys->SysPerUnit);
		}

		/// <summary>
		/// Spherical (long/lat coordinates in degrees) where asked on a long/lat system: along the
		/// great circle, or along the chord when bStraightLine. Otherwise plane, the coordinates in
		/// coordUnit. pCalcOut says which was used.
		/// </summary>
		public static double Distance(CSYS* pCsys, DPoint* p1, DPoint* p2, MIUNIT distUnit, MIUNIT coordUnit, bool bStraightLine, DistCalcType calcIn, DistCalcType* pCalcOut)
		{
			double metres;
			if (CSysIsSpherical(pCsys, calcIn))
			{
				double dLat = Math.Sin((p2->y - p1->y) * CSysRadians / 2), dLon = Math.Sin((p2->x - p1->x) * CSysRadians / 2);
				double half = Math.Asin(Math.Min(1.0, Math.Sqrt(dLat * dLat + Math.Cos(p1->y * CSysRadians) * Math.Cos(p2->y * CSysRadians) * dLon * dLon)));
				metres = 2 * CSysEarthRadius * (bStraightLine ? Math.Sin(half) : half);
				*pCalcOut = DistCalcType.DIST_SPHERICAL;
			}
			else
			{
				metres = Math.Sqrt((p2->x - p1->x) * (p2->x - p1->x) + (p2->y - p1->y) * (p2->y - p1->y)) * CSysMetresPer(coordUnit);
				*pCalcOut = DistCalcType.DIST_PLANE;
			}
			return metres / CSysMetresPer(distUnit);
		}

		public static double SysDistance(CSYS* pCsys, LPoint* p1, LPoint* p2, MIUNIT distUnit, bool bStraightLine, DistCalcType calcIn, DistCalcType* pCalcOut)
		{
			DPoint d1 = CSysToCoord(pCsys, p1), d2 = CSysToCoord(pCsys, p2);
			return Distance(pCsys, &d1, &d2, distUnit, pCsys->Unit, bStraightLine, calcIn, pCalcOut);
		}

		/// <summary>
		/// A width in distUnit as x and y widths in system units at pPnt: on the sphere one degree of
		/// longitude shrinks with the cosine of the latitude.
		/// </summary>
		public static bool DistToXYFromPnt(CSYS* pCsys, DPoint* pPnt, double width, double* pXWidth, double* pYWidth, MIUNIT distUnit, DistCalcType calc)
		{
			double y = width * CSysMetresPer(distUnit) / CSysMetresPer(pCsys->Unit);
			if (double.IsNaN(y))
			{
				return false;
			}
			*pYWidth = y;
			*pXWidth = CSysIsSpherical(pCsys, calc) ? y / Math.Cos(pPnt->y * CSysRadians) : y;
			return true;
		}

		public static bool DistToXYFromPnt(CSYS* pCsys, LPoint* pPnt, double width, int* pXWidth, int* pYWidth, MIUNIT distUnit, DistCalcType calc)
		{
			DPoint d = CSysToCoord(pCsys, pPnt);
			double x, y;
			if (!DistToXYFromPnt(pCsys, &d, width, &x, &y, distUnit, calc))
			{
				return false;
			}
			*pXWidth = (int)Math.Round(x * pCsys->SysPerUnit);
			*pYWidth = (int)Math.Round(y * pCsys->SysPerUnit);
			return true;
		}

		/// <summary>
		/// Precision at pPnt: a coordinate is good to one integer system unit; a distance to the
		/// longer of the two one-unit steps from pPnt (in metres), an area to the cell they span
		/// (in square metres).
		/// </summary>
		public static void ComputeCSYSPrecision(CSYS* pCsys, LPoint* pPnt, UnitInfo* pCoordInfo, UnitInfo* pDistInfo, UnitInfo* pAreaInfo, DistCalcType calc)
		{
			LPoint xStep = new LPoint(pPnt->x + 1, pPnt->y), yStep = new LPoint(pPnt->x, pPnt->y + 1);
			DistCalcType used;
			double dx = SysDistance(pCsys, pPnt, &xStep, MIUNIT.MIUNIT_METER, false, calc, &used);
			double dy = SysDistance(pCsys, pPnt, &yStep, MIUNIT.MIUNIT_METER, false, calc, &used);
			SetCSysPrecision(pCoordInfo, 1.0 / pCsys->SysPerUnit);
			SetCSysPrecision(pDistInfo, Math.Max(dx, dy));
			SetCSysPrecision(pAreaInfo, dx * dy);
		}

		private static void SetCSysPrecision(UnitInfo* pInfo, double precision)
		{
			pInfo->Precision = precision;
			pInfo->Decimals = Math.Max(0, (int)Math.Ceiling(-Math.Log10(precision) - 1e-6));
		}
	}
}
