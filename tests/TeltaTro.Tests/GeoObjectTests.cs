/*
 * Tests how mGeoObject makes objects, edits nodes and runs set and node operations, reading
 * results back from engine state through EngineHeap.State. Helpers build polylines and regions
 * from flat x,y lists, render nodes as text and compute area with the shoelace formula. Set and
 * node operations share one no-op coordinate system, while the distance tests use a projected
 * system and a long/lat one. Failures are checked by the resource ids of the queued errors, in
 * call order, and the object they were made on is shown to be unchanged.
 */
using System;
using System.Linq;
using Ixbemex;
using TeltaTro.CoordSysWrapper;
using TeltaTro.GeoObjectWrapper;
using TeltaTro.Geometry;
using Xunit;

namespace TeltaTro.Tests
{
	public unsafe class GeoObjectTests
	{
		/// <summary>
		/// Made once and shared by every test in the class.
		/// </summary>
		private static readonly mCoordSys Sys = mCoordSys.InitNoOpCSYS();

		/// <summary>
		/// Reads the state the engine keeps behind an object's native pointer, giving its type and
		/// polys.
		/// </summary>
		private static GeoObjectState St(mGeoObject o)
		{
			return EngineHeap.State<GeoObjectState>(o.GetUnManagedInternal());
		}

		private static mGeoObject Poly(eObjectType ot, params int[] xy)
		{
			// Pairs the values as (x0,y0), (x1,y1) and so on; integer division drops an odd
			// trailing value.
			return mGeoObject.CreateObjWithData(ot, Enumerable.Range(0, xy.Length / 2).Select(i => new LPoint(xy[2 * i], xy[2 * i + 1])).ToArray());
		}

		private static mGeoObject Square(int x, int y, int size)
		{
			// Square(0,0,10) gives 0,0 10,0 10,10 0,10, which runs anticlockwise with y up.
			return Poly(eObjectType.Region, x, y, x + size, y, x + size, y + size, x, y + size);
		}

		// The nodes of each poly in order, polys apart by " | ", or sorted when asked.
		private static string Nodes(mGeoObject o, bool sorted = false)
		{
			// Format 0.## keeps at most two decimals and drops trailing zeros, so 8.660 shows as
			// 8.66 and 10.0 as 10.
			var polys = St(o).Polys.Select(p => p.Select(n => $"{n.X:0.##},{n.Y:0.##}"));
			// Sorting merges all polys into one list, for results whose start node or order is not
			// fixed.
			return sorted ? string.Join(" ", polys.SelectMany(p => p).OrderBy(s => s)) : string.Join(" | ", polys.Select(p => string.Join(" ", p)));
		}

		// Results wind their holes against their outer polys, so signed areas add up.
		private static double Area(mGeoObject o)
		{
			// Sums the signed area of every poly before taking the absolute value, so an outer 100
			// plus a hole's -36 gives 64.
			return Math.Abs(St(o).Polys.Sum(p => p.Select((a, i) => a.X * p[(i + 1) % p.Count].Y - p[(i + 1) % p.Count].X * a.Y).Sum()) / 2);
		}

		[Fact]
		public void ObjectsAreMadeInsertedAndCloned()
		{
			// Nodes begin at the rectangle's first corner as given, (0,10), and run clockwise.
			Assert.Equal("0,10 20,10 20,0 0,0", Nodes(mGeoObject.Create(eObjectType.Rectangle, new LRect(0, 10, 20, 0), 0, 0)));

			mGeoObject line = Poly(eObjectType.Polyline, 0, 0, 10, 0);
			mGeoObject clone = (mGeoObject)line.Clone();
			// Inserts two nodes before node 1 of poly 0; line keeps its two nodes, so the clone
			// has nodes of its own.
			Assert.True(clone.InsertNodes(0, 1, new[] { new LPoint(5, 5), new LPoint(6, 6) }, 2, false));
			Assert.Equal("0,0 5,5 6,6 10,0", Nodes(clone));
			Assert.Equal("0,0 10,0", Nodes(line));

			// A region with a hole and an island; the poly and its hole are taken together.
			mGeoObject src = Square(0, 0, 10);
			// With true the nodes form a new poly at index 1, here a hole inside the square; the
			// next call adds an island as poly 2.
			src.InsertNodes(1, 0, new[] { new LPoint(2, 2), new LPoint(4, 2), new LPoint(4, 4) }, 3, true);
			src.InsertNodes(2, 0, new[] { new LPoint(20, 20), new LPoint(30, 20), new LPoint(30, 30) }, 3, true);
			mGeoObject dst = new mGeoObject();
			int[] index = { -1 };
			// index receives the position of the inserted poly in dst, which is 0.
			Assert.True(dst.InsertPolyAndHoles(src, 0, index));
			Assert.True(dst.InsertPoly(src, 2));
			Assert.Equal(0, index[0]);
			Assert.Equal("0,0 10,0 10,10 0,10 | 2,2 4,2 4,4 | 20,20 30,20 30,30", Nodes(dst));
		}

		[Fact]
		public void CurvesBecomeNodeObjects()
		{
			mGeoObject oval = mGeoObject.Create(eObjectType.Ellipse, new LRect(0, 10, 20, 0), 0, 0);
			GeoObjectState ring = St(mGeoObject.CreateNodeObject(oval, true, 16));
			Assert.Equal(OBJECT_TYPE.OBJ_REGION, ring.Type);
			Assert.Equal(16, ring.Polys[0].Count);
			// Every node lies on the ellipse with centre (10,5) and semi-axes 10 and 5, to nine
			// decimals.
			Assert.All(ring.Polys[0], n => Assert.Equal(1, Math.Pow((n.X - 10) / 10, 2) + Math.Pow((n.Y - 5) / 5, 2), 9));

			GeoObjectState arc = St(mGeoObject.CreateNodeObject(mGeoObject.CreateArc(new LRect(-10, 10, 10, -10), 0, 90), false, 3));
			Assert.Equal(OBJECT_TYPE.OBJ_POLYLINE, arc.Type);
			// Three segments over 90 degrees put nodes every 30 degrees on radius 10: (10,0),
			// (8.66,5), (5,8.66), (0,10).
			Assert.Equal("10,0 8.66,5 5,8.66 0,10", string.Join(" ", arc.Polys[0].Select(n => $"{n.X:0.##},{n.Y:0.##}")));

			// A rounded rectangle turns a quarter of its corner oval at each corner.
			mGeoObject round = mGeoObject.CreateNodeObject(mGeoObject.Create(eObjectType.RoundedRectangle, new LRect(0, 10, 20, 0), 4, 4), true, 4);
			// Corners are cut 2 in from each side, and four nodes per corner oval leave two at
			// each corner.
			Assert.Equal("20,8 18,10 2,10 0,8 0,2 2,0 18,0 20,2", Nodes(round));
		}

		[Fact]
		public void PointAtDistanceMeasuresInTheSystem()
		{
			mCoordSys utm = mCoordSys.InitCSYSFromEPSGCode(32633, false), ll = mCoordSys.InitCSYSAsDefaultLL();
			DistCalcType used = DistCalcType.DIST_SPHERICAL;
			mGeoObject line = mGeoObject.CreateObjWithData(eObjectType.Polyline, new[] { new DPoint(0, 0), new DPoint(10, 0), new DPoint(10, 10) }, utm, 3);
			// 15 along a path of 10 east then 10 north uses all of the first segment and 5 of the
			// second, ending at (10,5).
			DPoint p = line.PointAtDistance(0, utm, 15, DistanceUnit.Meter, DistCalcType.DIST_PLANE, ref used);
			Assert.Equal((10.0, 5.0), (p.x, p.y));
			Assert.Equal(DistCalcType.DIST_PLANE, used);

			// On long/lat the segments are measured on the sphere.
			DPoint a = new DPoint(0, 0), b = new DPoint(1, 0);
			// The length of one degree of longitude on the equator, so 1.5 of it ends halfway up
			// the northward second segment.
			double degree = ll.Distance(ref a, ref b, DistanceUnit.Kilometer, DistanceUnit.Degree, false);
			line = mGeoObject.CreateObjWithData(eObjectType.Polyline, new[] { a, b, new DPoint(1, 1) }, ll, 3);
			p = line.PointAtDistance(0, ll, 1.5 * degree, DistanceUnit.Kilometer, DistCalcType.DIST_SPHERICAL, ref used);
			Assert.Equal(1, p.x, 6);
			Assert.Equal(0.5, p.y, 3);
			Assert.Equal(DistCalcType.DIST_SPHERICAL, used);
		}

		[Fact]
		public void FailuresLeaveEngineErrors()
		{
			Module1.TakeErrors();
			mGeoObject sq = Square(0, 0, 10), empty = new mGeoObject();
			Assert.False(sq.InsertNodes(2, 0, new[] { new LPoint(1, 1) }, 1, true));
			Assert.False(sq.InsertNodes(0, 5, new[] { new LPoint(1, 1) }, 1, true));
			Assert.False(empty.InsertPoly(sq, 1));
			sq.PointAtDistance(0, mCoordSys.InitCSYSFromEPSGCode(32633, false), 1000, DistanceUnit.Meter, DistCalcType.DIST_PLANE);
			Assert.False(mGeoObject.ObjBoundsIntersect(empty, sq));
			Assert.True(mGeoObject.CreateNodeObject(empty, true, 8).GetUnManagedInternal() == null);
			// Ids follow call order: 2 for each bad insert, 1 for the bad InsertPoly, 3 for the
			// distance call, and 4 for each call on the empty object.
			Assert.Equal(new[] { 2, 2, 1, 3, 4, 4 }, Module1.TakeErrors().Select(e => e.ResId));
			// None of the failed calls changed the square.
			Assert.Equal("0,0 10,0 10,10 0,10", Nodes(sq));
		}

		[Fact]
		public void SetOperationsOnTwoRegions()
		{
			mGeoObject a = Square(0, 0, 10), b = Square(5, 5, 10);
			// Squares spanning 0..10 and 5..15 overlap in the square 5..10.
			Assert.Equal("10,10 10,5 5,10 5,5", Nodes(mGeoObject.IntersectObjects(a, b, Sys), true));
			Assert.Equal(25, Area(mGeoObject.OverlapObjects(a, b, Sys)));
			// Union area is 100 + 100 - 25 = 175; erase and difference leave 100 - 25 = 75; the
			// symmetric difference is 175 - 25 = 150.
			Assert.Equal(175, Area(mGeoObject.CombineObjects(a, b, Sys)));
			Assert.Equal(75, Area(mGeoObject.EraseObject(a, b, Sys)));
			Assert.Equal(75, Area(mGeoObject.DifferenceObjects(a, b, Sys)));
			Assert.Equal(150, Area(mGeoObject.SymmetricDifference(a, b, Sys)));
			// A hole counts against the area; curves are made into nodes first.
			Assert.Equal(64, Area(mGeoObject.IntersectObjects(mGeoObject.DifferenceObjects(a, Square(2, 2, 6), Sys), a, Sys)));
			// An ellipse filling the 10 by 10 square has area near pi * 5 * 5 = 78.54, checked to
			// one decimal.
			Assert.Equal(78.5, Area(mGeoObject.IntersectObjects(a, mGeoObject.Create(eObjectType.Ellipse, new LRect(0, 10, 10, 0), 0, 0), Sys)), 1);
		}

		[Fact]
		public void NodeOperations()
		{
			mGeoObject a = Square(0, 0, 10), b = Square(5, 5, 10), side = Square(10, 0, 10), far = Square(50, 50, 5);
			// The edges of the two squares cross only at (10,5) and (5,10).
			Assert.Equal("10,5 5,10", Nodes(mGeoObject.IntersectNodes(a, b, Sys, 1), true));
			// Bit 2 keeps the meeting points that are nodes; IntersectNodes2 gives null for none.
			Assert.Equal("10,0 10,10", Nodes(mGeoObject.IntersectNodes2(a, side, Sys, 2), true));
			Assert.Null(mGeoObject.IntersectNodes2(a, side, Sys, 1));
			Assert.Equal("", Nodes(mGeoObject.IntersectNodes(a, far, Sys, 3)));

			// The bow-tie region's edges cross at its centre.
			Assert.Equal("5,5", Nodes(mGeoObject.SelfIntersectNodes(Poly(eObjectType.Region, 0, 0, 10, 10, 10, 0, 0, 10), Sys)));
			Assert.Null(mGeoObject.SelfIntersectNodes(a, Sys));

			Assert.Equal("10,0 10,10", Nodes(mGeoObject.AdjacentObjects(a, side, Sys), true));
			// The overlapping squares share no edge, so no object is made.
			Assert.True(mGeoObject.AdjacentObjects(a, b, Sys).GetUnManagedInternal() == null);

			// The crossing points with b, (10,5) and (5,10), are added to a's nodes in order
			// around a.
			Assert.Equal("0,0 10,0 10,5 10,10 5,10 0,10", Nodes(mGeoObject.OverlayNodes(a, b, Sys)));
		}

		[Fact]
		public void BoundsTests()
		{
			mGeoObject a = Square(0, 0, 10), inner = Square(2, 2, 3);
			Assert.True(mGeoObject.ObjBoundsIntersect(a, Square(5, 5, 10)));
			Assert.False(mGeoObject.ObjBoundsIntersect(a, Square(50, 50, 5)));
			Assert.True(mGeoObject.ObjBoundsWithinObjBounds(inner, a));
			Assert.False(mGeoObject.ObjBoundsWithinObjBounds(a, inner));
			// An arc's bounds are those of its nodes, not of its whole ellipse.
			Assert.False(mGeoObject.ObjBoundsIntersect(mGeoObject.CreateArc(new LRect(-10, 10, 10, -10), 0, 90), Square(-10, -10, 5)));
		}
	}
}
