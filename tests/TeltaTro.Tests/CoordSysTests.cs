/*
 * Checks the coordinate system wrapper. Systems are built from the default, EPSG, SRID and CRS
 * codes and user parameters, compared with == and !=, and disposed. The tests also check
 * precision, distances, unit names and projection parameter counts. Utm33 builds a Transverse
 * Mercator system with origin longitude 15 and scale 0.9996, which should equal the EPSG 32633
 * system. Tests that count errors clear the shared store with Module1.TakeErrors first. The theory
 * registers new codes through mProjectionAlias and reads them back.
 */
using System;
using TeltaTro.CoordSysWrapper;
using TeltaTro.Engine;
using TeltaTro.Geometry;
using Xunit;

namespace TeltaTro.Tests
{
	public unsafe class CoordSysTests
	{
		private static mCoordSys Utm33(double azimuth, double falseEasting)
		{
			// The ten doubles follow the order of the Has predicates in
			// UnitsAndProjectionParameters: origin longitude and latitude, two parallels, azimuth,
			// scale, false easting and northing, range, bearing.
			return mCoordSys.InitCSYSFromUserDefinedParameters(mCoordSysType.TransverseMercator, DistanceUnit.Meter, 15, 0, 0, 0,
				azimuth, 0.9996, falseEasting, 0, 0, 0, DistanceUnit.Meter, false);
		}

		[Fact]
		public void SystemsAreMadeCopiedAndCompared()
		{
			mCoordSys ll = mCoordSys.InitCSYSAsDefaultLL();
			Assert.True(mCoordSys.InitCSYSFromEPSGCode(4326, false) == ll);
			Assert.True(mCoordSys.InitCSYSFromEPSGCode(4269, false) != ll);
			// Transverse Mercator takes no azimuth, so only the false easting tells them apart.
			Assert.True(Utm33(0, 500000) == Utm33(45, 500000));
			Assert.True(Utm33(0, 500000) != Utm33(0, 400000));
			Assert.True(Utm33(0, 500000) == mCoordSys.InitCSYSFromEPSGCode(32633, false));
			Assert.True(mCoordSys.InitNoOpCSYS() != ll);

			// copy is built from ll and set takes ll's internal value. Both must still equal a
			// fresh default after ll is disposed twice.
			mCoordSys copy = mCoordSys.InitCSYS(ll), set = mCoordSys.InitNoOpCSYS();
			set.SetUnManagedInternal(ll.GetUnManagedInternal());
			ll.Dispose();
			ll.Dispose();
			Assert.True(copy == mCoordSys.InitCSYSAsDefaultLL() && set == copy);
		}

		[Fact]
		public void FailuresGiveNullAndLeaveAnError()
		{
			Module1.TakeErrors();
			Assert.Null(mCoordSys.InitCSYSFromEPSGCode(999999, false));
			Assert.True(CoreEngineException.HaveErrors());
			// 4326 gives null as an SRID because no SRID code is known until the theory registers
			// one.
			Assert.Null(mCoordSys.InitCSYSFromSRIDCode(4326, false));
			Assert.Null(mCoordSys.InitCSYSFromUserDefinedParameters((mCoordSysType)99, DistanceUnit.Meter, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, DistanceUnit.Meter, false));
			// Three failed builds leave three errors.
			Assert.Equal(3, Module1.TakeErrors().Length);

			mCoordSys ll = mCoordSys.InitCSYSAsDefaultLL();
			// The operators must cope with null on either side.
			Assert.True(ll != null && null != ll && (mCoordSys)null == null);
		}

		[Fact]
		public void PrecisionFollowsTheSystemsScale()
		{
			LPoint limit = new LPoint(int.MinValue, int.MinValue);
			UnitInfo coord = default, dist = default, area = default;
			mCoordSys.InitCSYSAsDefaultLL().ComputeCSYSPrecision(ref limit, ref coord, ref dist, ref area);
			// The test expects the point passed in to be replaced by (CoordMin, CoordMax).
			Assert.Equal(new LPoint(mCoordSys.CoordMin, mCoordSys.CoordMax), limit);
			Assert.Equal(6, coord.Decimals);
			// Six decimals of a degree and the 111195 m a degree spans on the 6371 km sphere give
			// a step of 0.000001 × 111195 ≈ 0.1112.
			Assert.Equal(0.1112, dist.Precision, 4);

			LPoint origin = new LPoint(0, 0);
			Utm33(0, 500000).ComputeCSYSPrecision(ref origin, ref coord, ref dist, ref area, DistCalcType.DIST_PLANE);
			Assert.Equal(0.01, dist.Precision, 9);
			// Area decimals are twice the distance decimals: a step of 0.01 squared is 0.0001.
			Assert.Equal(new[] { 2, 2, 4 }, new[] { coord.Decimals, dist.Decimals, area.Decimals });
		}

		[Fact]
		public void DistancesAreSphericalOnLongLatAndPlaneOnProjected()
		{
			mCoordSys ll = mCoordSys.InitCSYSAsDefaultLL(), utm = Utm33(0, 500000);
			DPoint o = new DPoint(0, 0), east = new DPoint(1, 0), p = new DPoint(3000, 4000);
			LPoint lo = new LPoint(0, 0), lEast = new LPoint(1000000, 0), lp = new LPoint(300000, 400000);
			DistCalcType used = DistCalcType.DIST_PLANE;
			// One degree along the equator is π × 6371 / 180 ≈ 111.195 km.
			Assert.Equal(111.195, ll.Distance(ref o, ref east, DistanceUnit.Kilometer, DistanceUnit.Degree, false, DistCalcType.DIST_SPHERICAL, ref used), 3);
			Assert.Equal(DistCalcType.DIST_SPHERICAL, used);
			// The long/lat system's whole units are millionths of a degree, so x = 1000000 is one
			// degree.
			Assert.Equal(111.195, ll.SysDistance(ref lo, ref lEast, DistanceUnit.Kilometer, false), 3);
			Assert.Equal(5.0, utm.Distance(ref o, ref p, DistanceUnit.Kilometer, DistanceUnit.Meter, false, DistCalcType.DIST_PLANE), 9);
			// Spherical is asked, but a projected system measures in its plane.
			Assert.Equal(5.0, utm.SysDistance(ref lo, ref lp, DistanceUnit.Kilometer, false, DistCalcType.DIST_SPHERICAL, ref used), 9);
			Assert.Equal(DistCalcType.DIST_PLANE, used);

			DPoint at60 = new DPoint(10, 60);
			double xw = 0, yw = 0;
			Assert.True(ll.DistToXYFromPnt(ref at60, 10, ref xw, ref yw, DistanceUnit.Kilometer));
			// At latitude 60 a degree of longitude is half a degree of latitude, so 10 km spans
			// twice as many degrees in x.
			Assert.Equal(2.0, xw / yw, 9);
			Assert.Equal(10 / 111.195, yw, 5);
		}

		[Fact]
		public void DistanceRules()
		{
			mCoordSys ll = mCoordSys.InitCSYSAsDefaultLL();
			DPoint o = new DPoint(0, 0), antipode = new DPoint(180, 0);
			// The antipode lies half a great circle away, π × 6371 km.
			Assert.Equal(Math.PI * 6371, ll.Distance(ref o, ref antipode, DistanceUnit.Kilometer, DistanceUnit.Degree, false), 6);
			// With the flag set the test expects the straight chord through the sphere, 2 × 6371
			// km.
			Assert.Equal(2 * 6371, ll.Distance(ref o, ref antipode, DistanceUnit.Kilometer, DistanceUnit.Degree, true), 6);
			// At latitude 60 the sphere halves a degree of longitude; the plane counts a degree of arc.
			DPoint a = new DPoint(0, 60), b = new DPoint(1, 60);
			Assert.Equal(55.6, ll.Distance(ref a, ref b, DistanceUnit.Kilometer, DistanceUnit.Degree, false), 1);
			Assert.Equal(111.195, ll.Distance(ref a, ref b, DistanceUnit.Kilometer, DistanceUnit.Degree, false, DistCalcType.DIST_PLANE), 3);

			LPoint lo = new LPoint(0, 0);
			int xi = 0, yi = 0;
			Assert.True(Utm33(0, 500000).DistToXYFromPnt(ref lo, 2, ref xi, ref yi, DistanceUnit.Kilometer));
			// 2 km is 2000 m, which is 200000 whole units of 0.01 m on each axis.
			Assert.Equal(new[] { 200000, 200000 }, new[] { xi, yi });

			Module1.TakeErrors();
			// An area unit cast to a distance unit is rejected with an error, and so is a distance
			// on the no-op system, which gives NaN.
			Assert.False(Utm33(0, 500000).DistToXYFromPnt(ref lo, 2, ref xi, ref yi, (DistanceUnit)AreaUnit.SquareMeter));
			Assert.True(double.IsNaN(mCoordSys.InitNoOpCSYS().SysDistance(ref lo, ref lo, DistanceUnit.Meter, false)));
			Assert.Equal(2, Module1.TakeErrors().Length);
		}

		[Fact]
		public void UnitsAndProjectionParameters()
		{
			string name = null;
			Assert.True(mCoordSys.GetDistanceUnitFullName(DistanceUnit.Kilometer, ref name, 4));
			// The full name is cut to the length given: "kilometers" cut to 4 characters is
			// "kilo".
			Assert.Equal("kilo", name);
			Assert.True(mCoordSys.GetAreaUnitAbbr(AreaUnit.Hectare, ref name, 10));
			Assert.Equal("ha", name);
			Assert.True(mCoordSys.GetPaperUnitKeyword(PaperUnit.Point, ref name, 10));
			Assert.False(mCoordSys.GetDistanceUnitKeyword((DistanceUnit)99, ref name, 10));
			// The failed lookup left name as "pt", so a failure does not touch the out string.
			Assert.Equal("pt", name);
			Assert.True(mCoordSys.IsValidAreaUnit(AreaUnit.Acre));
			Assert.False(mCoordSys.IsDistanceUnit((DistanceUnit)AreaUnit.Acre));
			Assert.Equal(AreaUnit.SquareKilometer, mCoordSys.GetUnitSquareCounterpart(DistanceUnit.Kilometer));
			// Twip has no square unit, so -1 comes back.
			Assert.Equal((AreaUnit)(-1), mCoordSys.GetUnitSquareCounterpart(DistanceUnit.Twip));

			Func<mCoordSysType, bool>[] has = { mCoordSys.CSYSTypeHasOriginLongitude, mCoordSys.CSYSTypeHasOriginLatitude,
				mCoordSys.CSYSTypeHasStandardParallelOne, mCoordSys.CSYSTypeHasStandardParallelTwo, mCoordSys.CSYSTypeHasAzimuth,
				mCoordSys.CSYSTypeHasScaleFactor, mCoordSys.CSYSTypeHasFalseEasting, mCoordSys.CSYSTypeHasFalseNorthing,
				mCoordSys.CSYSTypeHasRange, mCoordSys.CSYSTypeHasBearing };
			foreach (mCoordSysType type in Enum.GetValues<mCoordSysType>())
			{
				// For every type, the count of double parameters must match the number of Has
				// predicates that hold.
				Assert.Equal(mCoordSys.CountCSYSDoubleParms(type), Array.FindAll(has, h => h(type)).Length);
			}
			Assert.Equal(6, mCoordSys.CountCSYSDoubleParms(mCoordSysType.LambertConformalConic));
			Assert.True(mCoordSys.CSYSTypeHasScaleFactor(mCoordSysType.TransverseMercator));
			Assert.False(mCoordSys.CSYSTypeHasScaleFactor(mCoordSysType.Mercator));

			Assert.True(mCoordSys.IsValidCSYSType(mCoordSysType.ObliqueMercator) && mCoordSys.IsValidDatum(mDatumID.NAD83) && mCoordSys.IsValidEllipsoid(mEllipsoid.Sphere));
			Assert.False(mCoordSys.IsValidCSYSType((mCoordSysType)99) || mCoordSys.IsValidDatum((mDatumID)99) || mCoordSys.IsValidEllipsoid((mEllipsoid)99));
		}

		[Theory]
		[InlineData(0)]
		[InlineData(1)]
		[InlineData(2)]
		public void RegisteredCodesGiveTheirSystem(int kind)
		{
			Func<int, bool, mCoordSys>[] init = { mCoordSys.InitCSYSFromEPSGCode, mCoordSys.InitCSYSFromSRIDCode, mCoordSys.InitCSYSFromCRSCode };
			Func<int, mCoordSys, bool>[] add = { mProjectionAlias.AddPOSCCode, mProjectionAlias.AddSRIDCode, mProjectionAlias.AddCRSCode };
			mCoordSys cs = Utm33(0, 100000 + kind);
			int code = 910000 + kind;
			// The code starts unregistered. Each case uses its own code and false easting, so one
			// case's registration cannot match another's.
			Assert.Null(init[kind](code, false));
			Assert.True(add[kind](code, cs));
			Assert.True(init[kind](code, false) == cs);
			// Each registry is separate, so the code is unknown to the next kind's lookup.
			// TakeErrors then clears the lookup errors.
			Assert.Null(init[(kind + 1) % 3](code, false));
			Module1.TakeErrors();
		}

		[Fact]
		public void TransformsAreMadeAndFreed()
		{
			mCoordSysXForm xform = mCoordSysXForm.InitCXFORM(mCoordSys.InitCSYSAsDefaultLL(), Utm33(0, 500000));
			mCoordSysXForm noOp = mCoordSysXForm.InitNoOpCXFORM();
			Assert.True(xform.GetUnManagedInternal() != null && noOp.GetUnManagedInternal() != null);
			xform.Dispose();
			xform.Dispose();
			noOp.Dispose();
			// Two disposals of the transform are harmless, and both internal pointers end as null.
			Assert.True(xform.GetUnManagedInternal() == null && noOp.GetUnManagedInternal() == null);
		}
	}
}
