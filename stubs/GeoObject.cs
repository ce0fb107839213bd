// Engine stand-in: geometry objects. Not the native engine; each object keeps its type and its
// polys of nodes (or the frame of a rectangle, oval or arc), and the set operations are handed on
// to NetTopologySuite, working plainly in the objects' coordinates.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NetTopologySuite.Geometries;
using TeltaTro.Geometry;

namespace Ixbemex
{
	internal enum OBJECT_TYPE
	{
		OBJ_REGION = 0,
		OBJ_POLYLINE = 1,
		OBJ_MULTIPOINT = 2,
		OBJ_RECT = 3,
		OBJ_ROUNDRECT = 4,
		OBJ_ELLIPSE = 5,
		OBJ_ARC = 6,
	}

	/// <summary>
	/// A geometry object: one handle slot to its GeoObjectState.
	/// </summary>
	internal struct GeoObject
	{
		private IntPtr m_hState;
	}

	/// <summary>
	/// A node; Z and M are NaN where none was given.
	/// </summary>
	internal struct GeoNode
	{
		public double X, Y, Z, M;

		public GeoNode(double x, double y, double z = double.NaN, double m = double.NaN)
		{
			X = x;
			Y = y;
			Z = z;
			M = m;
		}
	}

	internal sealed class GeoObjectState
	{
		public OBJECT_TYPE Type;
		public List<List<GeoNode>> Polys = new List<List<GeoNode>>();
		// The frame of a rectangle, oval or arc, the corner oval of a rounded rectangle and the
		// arc's angles in degrees, anticlockwise from the x axis.
		public LRect Rect;
		public int OvalWidth, OvalHeight;
		public short BeginAngle, EndAngle;

		public GeoObjectState Copy()
		{
			GeoObjectState copy = (GeoObjectState)MemberwiseClone();
			copy.Polys = GeoOps.Copy(Polys);
			return copy;
		}
	}

	internal static unsafe partial class NativeMethods
	{
		public static GeoObject* CreateGeoObject(OBJECT_TYPE ot)
		{
			return GeoOps.New(new GeoObjectState { Type = ot });
		}

		public static GeoObject* CreateGeoObject(GeoObject* pObj)
		{
			return GeoOps.New(GeoOps.St(pObj).Copy());
		}

		/// <summary>
		/// A rectangle holds its four corners; a rounded rectangle and an ellipse keep their
		/// frame until they are made into nodes.
		/// </summary>
		public static GeoObject* CreateGeoObject(OBJECT_TYPE ot, LRect rect, int ovalWidth, int ovalHeight)
		{
			GeoObjectState st = new GeoObjectState { Type = ot, Rect = rect, OvalWidth = ovalWidth, OvalHeight = ovalHeight };
			if (ot == OBJECT_TYPE.OBJ_RECT)
			{
				st.Polys.Add(new List<GeoNode> { new GeoNode(rect.left, rect.top), new GeoNode(rect.right, rect.top),
					new GeoNode(rect.right, rect.bottom), new GeoNode(rect.left, rect.bottom) });
			}
			return GeoOps.New(st);
		}

		public static GeoObject* CreateArc(LRect rect, short beginAngle, short endAngle)
		{
			return GeoOps.New(new GeoObjectState { Type = OBJECT_TYPE.OBJ_ARC, Rect = rect, BeginAngle = beginAngle, EndAngle = endAngle });
		}

		/// <summary>
		/// The node object of pObj as a region or polyline; curves get sSegments segments to a
		/// full turn.
		/// </summary>
		public static GeoObject* CreateGeoObject(GeoObject* pObj, bool bRetRegion, int sSegments)
		{
			List<List<GeoNode>> polys = GeoOps.NodePolys(GeoOps.St(pObj), sSegments);
			if (polys.Sum(p => p.Count) == 0)
			{
				GeoOps.Error(4);
				return null;
			}
			return GeoOps.New(new GeoObjectState { Type = bRetRegion ? OBJECT_TYPE.OBJ_REGION : OBJECT_TYPE.OBJ_POLYLINE, Polys = GeoOps.Copy(polys) });
		}

		public static GeoObject* CreateObjWithData(OBJECT_TYPE ot, LPoint* pNodes, int numNodes, double* pZ, double* pM)
		{
			return GeoOps.New(new GeoObjectState { Type = ot, Polys = { GeoOps.Nodes(pNodes, null, 1, numNodes, pZ, pM) } });
		}

		/// <summary>
		/// Nodes given in the coordinates of pCsys, placed at its (integer) system coordinates.
		/// </summary>
		public static GeoObject* CreateObjWithData(OBJECT_TYPE ot, DPoint* pNodes, CSYS* pCsys, int numNodes, double* pZ, double* pM)
		{
			return GeoOps.New(new GeoObjectState { Type = ot, Polys = { GeoOps.Nodes(null, pNodes, pCsys->SysPerUnit, numNodes, pZ, pM) } });
		}

		public static void DestroyGeoObject(GeoObject* pObj)
		{
			EngineHeap.DeleteHandle(pObj);
		}

		/// <summary>
		/// Inserts the nodes at nodeInd of poly polyInd; polyInd one past the last starts a new
		/// poly. Bounds are worked out when asked, so bFinish leaves nothing more to do.
		/// </summary>
		public static bool InsertNodes(GeoObject* pObj, int polyInd, int nodeInd, LPoint* pNodes, int numNodes, double* pZ, double* pM, bool bFinish)
		{
			List<List<GeoNode>> polys = GeoOps.St(pObj).Polys;
			int count = polyInd >= 0 && polyInd < polys.Count ? polys[polyInd].Count : 0;
			if (polyInd < 0 || polyInd > polys.Count || nodeInd < 0 || nodeInd > count)
			{
				GeoOps.Error(2, nodeInd, polyInd);
				return false;
			}
			if (polyInd == polys.Count)
			{
				polys.Add(new List<GeoNode>());
			}
			polys[polyInd].InsertRange(nodeInd, GeoOps.Nodes(pNodes, null, 1, numNodes, pZ, pM));
			return true;
		}

		public static bool InsertPoly(GeoObject* pObj, GeoObject* pSrc, int polyInd, int* pNewPolyInd)
		{
			return GeoOps.AddPoly(pObj, pSrc, polyInd, false, pNewPolyInd);
		}

		public static bool InsertPolyAndHoles(GeoObject* pObj, GeoObject* pSrc, int polyInd, int* pNewPolyInd)
		{
			return GeoOps.AddPoly(pObj, pSrc, polyInd, true, pNewPolyInd);
		}

		/// <summary>
		/// Walks a poly by the length pCsys measures for each segment in unit; the point is in the
		/// coordinates of pCsys, and pCalcOut receives the calculation used.
		/// </summary>
		public static bool PointAtDistance(GeoObject* pObj, int polyInd, CSYS* pCsys, double dist, MIUNIT unit, DistCalcType calcIn, DistCalcType* pCalcOut, DPoint* pPnt)
		{
			List<List<GeoNode>> polys = GeoOps.St(pObj).Polys;
			double rest = dist;
			for (int i = 0; rest >= 0 && polyInd >= 0 && polyInd < polys.Count && i + 1 < polys[polyInd].Count; i++)
			{
				GeoNode a = polys[polyInd][i], b = polys[polyInd][i + 1];
				DPoint pa = new DPoint(a.X / pCsys->SysPerUnit, a.Y / pCsys->SysPerUnit), pb = new DPoint(b.X / pCsys->SysPerUnit, b.Y / pCsys->SysPerUnit);
				double length = Module1.Distance(pCsys, &pa, &pb, unit, pCsys->Unit, false, calcIn, pCalcOut);
				if (rest <= length)
				{
					double f = length > 0 ? rest / length : 0;
					*pPnt = new DPoint(pa.x + f * (pb.x - pa.x), pa.y + f * (pb.y - pa.y));
					return true;
				}
				rest -= length;
			}
			GeoOps.Error(3, dist, polyInd);
			return false;
		}

		// The set operations work in the objects' own coordinates, so the system is not needed;
		// sSegments is how finely curves are made into nodes first.
		public static GeoObject* OverlapObjects(GeoObject* p1, GeoObject* p2, CSYS* pCsys, int sSegments)
		{
			return GeoOps.Op(p1, p2, sSegments, (a, b) => a.Intersection(b));
		}

		public static GeoObject* IntersectObjects(GeoObject* p1, GeoObject* p2, CSYS* pCsys, int sSegments)
		{
			return GeoOps.Op(p1, p2, sSegments, (a, b) => a.Intersection(b));
		}

		public static GeoObject* CombineObjects(GeoObject* p1, GeoObject* p2, CSYS* pCsys, int sSegments)
		{
			return GeoOps.Op(p1, p2, sSegments, (a, b) => a.Union(b));
		}

		public static GeoObject* EraseObject(GeoObject* pTarget, GeoObject* pCutter, CSYS* pCsys, int sSegments)
		{
			return GeoOps.Op(pTarget, pCutter, sSegments, (a, b) => a.Difference(b));
		}

		public static GeoObject* DifferenceObjects(GeoObject* pTarget, GeoObject* pCutter, CSYS* pCsys, int sSegments)
		{
			return GeoOps.Op(pTarget, pCutter, sSegments, (a, b) => a.Difference(b));
		}

		public static GeoObject* SymmetricDifference(GeoObject* pTarget, GeoObject* pCutter, CSYS* pCsys, int sSegments)
		{
			return GeoOps.Op(pTarget, pCutter, sSegments, (a, b) => a.SymmetricDifference(b));
		}

		/// <summary>
		/// The lines the outlines of two objects share; null where they share none.
		/// </summary>
		public static GeoObject* AdjacentObjects(GeoObject* p1, GeoObject* p2, CSYS* pCsys, int sSegments)
		{
			return GeoOps.Op(p1, p2, sSegments, (a, b) =>
			{
				Geometry shared = GeoOps.Outline(a).Intersection(GeoOps.Outline(b));
				return shared.Dimension == Dimension.Curve ? shared : null;
			});
		}

		/// <summary>
		/// Where the outlines meet, as points: bit 1 of inclParm keeps the points that are no node
		/// of either object (crossings), bit 2 those that are. Gives an empty object for none.
		/// </summary>
		public static GeoObject* IntersectNodes(GeoObject* p1, GeoObject* p2, CSYS* pCsys, int inclParm, int sSegments)
		{
			GeoObject* pRet = GeoOps.MeetingNodes(p1, p2, inclParm, sSegments);
			return pRet != null ? pRet : CreateGeoObject(OBJECT_TYPE.OBJ_MULTIPOINT);
		}

		/// <summary>
		/// As IntersectNodes, but null where there are no points.
		/// </summary>
		public static GeoObject* IntersectNodes2(GeoObject* p1, GeoObject* p2, CSYS* pCsys, int inclParm, int sSegments)
		{
			return GeoOps.MeetingNodes(p1, p2, inclParm, sSegments);
		}

		/// <summary>
		/// The points where segments of the object that are not neighbours meet; null for none.
		/// </summary>
		public static GeoObject* SelfIntersectNodes(GeoObject* pObj, CSYS* pCsys, int sSegments)
		{
			GeoObjectState st = GeoOps.St(pObj);
			List<List<GeoNode>> polys = GeoOps.NodePolys(st, sSegments);
			bool closed = GeoOps.IsClosed(st.Type);
			List<Coordinate> pts = new List<Coordinate>();
			for (int p = 0; p < polys.Count; p++)
			{
				List<LineSegment> segs = GeoOps.Segments(polys[p], closed);
				for (int q = p; q < polys.Count; q++)
				{
					List<LineSegment> others = GeoOps.Segments(polys[q], closed);
					for (int i = 0; i < segs.Count; i++)
					{
						for (int j = p == q ? i + 2 : 0; j < others.Count; j++)
						{
							Coordinate c = p == q && closed && i == 0 && j == segs.Count - 1 ? null : segs[i].Intersection(others[j]);
							if (c != null && !pts.Contains(c))
							{
								pts.Add(c);
							}
						}
					}
				}
			}
			return GeoOps.Points(pts);
		}

		/// <summary>
		/// The target with a node added wherever the cutter's outline crosses one of its segments.
		/// </summary>
		public static GeoObject* OverlayNodes(GeoObject* pTarget, GeoObject* pCutter, CSYS* pCsys, int sSegments)
		{
			GeoObjectState target = GeoOps.St(pTarget), cutter = GeoOps.St(pCutter);
			bool closed = GeoOps.IsClosed(target.Type);
			List<LineSegment> cuts = GeoOps.NodePolys(cutter, sSegments).SelectMany(p => GeoOps.Segments(p, GeoOps.IsClosed(cutter.Type))).ToList();
			GeoObjectState res = new GeoObjectState { Type = target.Type == OBJECT_TYPE.OBJ_MULTIPOINT ? target.Type : closed ? OBJECT_TYPE.OBJ_REGION : OBJECT_TYPE.OBJ_POLYLINE };
			foreach (List<GeoNode> poly in GeoOps.NodePolys(target, sSegments))
			{
				List<GeoNode> nodes = new List<GeoNode>();
				for (int i = 0; i < poly.Count; i++)
				{
					nodes.Add(poly[i]);
					if (res.Type == OBJECT_TYPE.OBJ_MULTIPOINT || (!closed && i == poly.Count - 1))
					{
						continue;
					}
					LineSegment seg = new LineSegment(GeoOps.Coord(poly[i]), GeoOps.Coord(poly[(i + 1) % poly.Count]));
					nodes.AddRange(cuts.Select(s => seg.Intersection(s)).Where(c => c != null && !c.Equals2D(seg.P0) && !c.Equals2D(seg.P1))
						.Distinct().OrderBy(c => c.Distance(seg.P0)).Select(c => new GeoNode(c.X, c.Y)));
				}
				res.Polys.Add(nodes);
			}
			return GeoOps.New(res);
		}

		public static bool ObjBoundsIntersect(GeoObject* p1, GeoObject* p2)
		{
			return GeoOps.Bounds(p1, out Envelope e1) && GeoOps.Bounds(p2, out Envelope e2) && e1.Intersects(e2);
		}

		/// <summary>
		/// Whether the bounds of p1 lie within those of p2.
		/// </summary>
		public static bool ObjBoundsWithinObjBounds(GeoObject* p1, GeoObject* p2)
		{
			return GeoOps.Bounds(p1, out Envelope e1) && GeoOps.Bounds(p2, out Envelope e2) && e2.Contains(e1);
		}
	}

	/// <summary>
	/// What the geometry entries share: objects to and from NetTopologySuite, curves to nodes.
	/// </summary>
	internal static unsafe class GeoOps
	{
		private const string GeoObjectGuid = "{5F5DB6B0-7036-11D2-BB9D-0060089F5A53}";
		private static readonly GeometryFactory s_factory = new GeometryFactory();

		public static GeoObject* New(GeoObjectState st)
		{
			return EngineHeap.NewHandle<GeoObject>(st);
		}

		public static GeoObjectState St(GeoObject* pObj)
		{
			return EngineHeap.State<GeoObjectState>(pObj);
		}

		public static void Error(int resId, object arg0 = null, object arg1 = null)
		{
			Module1.RecordError(GeoObjectGuid, resId, Convert.ToString(arg0, CultureInfo.InvariantCulture), Convert.ToString(arg1, CultureInfo.InvariantCulture));
		}

		public static List<List<GeoNode>> Copy(List<List<GeoNode>> polys)
		{
			return polys.Select(p => new List<GeoNode>(p)).ToList();
		}

		/// <summary>
		/// Nodes from system points, or from points in a system's coordinates with its scale.
		/// </summary>
		public static List<GeoNode> Nodes(LPoint* pL, DPoint* pD, double scale, int numNodes, double* pZ, double* pM)
		{
			List<GeoNode> nodes = new List<GeoNode>(numNodes);
			for (int i = 0; i < numNodes; i++)
			{
				nodes.Add(new GeoNode(pL != null ? pL[i].x : Math.Round(pD[i].x * scale), pL != null ? pL[i].y : Math.Round(pD[i].y * scale),
					pZ != null ? pZ[i] : double.NaN, pM != null ? pM[i] : double.NaN));
			}
			return nodes;
		}

		public static Coordinate Coord(GeoNode n)
		{
			return new Coordinate(n.X, n.Y);
		}

		public static bool IsClosed(OBJECT_TYPE ot)
		{
			return ot != OBJECT_TYPE.OBJ_POLYLINE && ot != OBJECT_TYPE.OBJ_MULTIPOINT && ot != OBJECT_TYPE.OBJ_ARC;
		}

		/// <summary>
		/// The object's polys, with a rounded rectangle, ellipse or arc made into one poly of
		/// nodes, segments segments to a full turn.
		/// </summary>
		public static List<List<GeoNode>> NodePolys(GeoObjectState st, int segments)
		{
			if (st.Type != OBJECT_TYPE.OBJ_ROUNDRECT && st.Type != OBJECT_TYPE.OBJ_ELLIPSE && st.Type != OBJECT_TYPE.OBJ_ARC)
			{
				return st.Polys;
			}
			LRect r = st.Rect;
			double cx = (r.left + r.right) / 2.0, cy = (r.top + r.bottom) / 2.0;
			double hw = Math.Abs(r.right - r.left) / 2.0, hh = Math.Abs(r.top - r.bottom) / 2.0;
			List<GeoNode> nodes = new List<GeoNode>();
			if (st.Type != OBJECT_TYPE.OBJ_ROUNDRECT)
			{
				// An ellipse goes a full turn; an arc from its begin to its end angle, both ends kept.
				bool arc = st.Type == OBJECT_TYPE.OBJ_ARC;
				double sweep = !arc ? 360 : st.EndAngle > st.BeginAngle ? st.EndAngle - st.BeginAngle : st.EndAngle - st.BeginAngle + 360;
				for (int i = 0; i < segments + (arc ? 1 : 0); i++)
				{
					double a = ((arc ? st.BeginAngle : 0) + sweep * i / segments) * Math.PI / 180;
					nodes.Add(new GeoNode(cx + hw * Math.Cos(a), cy + hh * Math.Sin(a)));
				}
				return new List<List<GeoNode>> { nodes };
			}
			// A quarter turn of the corner oval at each corner.
			double rx = Math.Min(hw, st.OvalWidth / 2.0), ry = Math.Min(hh, st.OvalHeight / 2.0);
			int m = Math.Max(1, segments / 4);
			for (int q = 0; q < 4; q++)
			{
				for (int k = 0; k <= m; k++)
				{
					double a = (q + (double)k / m) * Math.PI / 2;
					GeoNode n = new GeoNode(cx + (q == 0 || q == 3 ? 1 : -1) * (hw - rx) + rx * Math.Cos(a),
						cy + (q < 2 ? 1 : -1) * (hh - ry) + ry * Math.Sin(a));
					if (nodes.Count == 0 || !Near(nodes[nodes.Count - 1], n))
					{
						nodes.Add(n);
					}
				}
			}
			if (Near(nodes[0], nodes[nodes.Count - 1]))
			{
				nodes.RemoveAt(nodes.Count - 1);
			}
			return new List<List<GeoNode>> { nodes };
		}

		private static bool Near(GeoNode a, GeoNode b)
		{
			return Math.Abs(a.X - b.X) < 1e-6 && Math.Abs(a.Y - b.Y) < 1e-6;
		}

		public static List<LineSegment> Segments(List<GeoNode> poly, bool closed)
		{
			List<LineSegment> segs = new List<LineSegment>();
			for (int i = 0; i + 1 < poly.Count || (closed && poly.Count > 2 && i < poly.Count); i++)
			{
				segs.Add(new LineSegment(Coord(poly[i]), Coord(poly[(i + 1) % poly.Count])));
			}
			return segs;
		}

		/// <summary>
		/// A region's polys are rings, a poly inside an odd number of others being a hole.
		/// </summary>
		public static Geometry ToGeometry(GeoObjectState st, int segments)
		{
			List<List<GeoNode>> polys = NodePolys(st, segments);
			if (st.Type == OBJECT_TYPE.OBJ_MULTIPOINT)
			{
				return s_factory.CreateMultiPointFromCoords(polys.SelectMany(p => p).Select(Coord).ToArray());
			}
			if (!IsClosed(st.Type))
			{
				return s_factory.CreateMultiLineString(polys.Where(p => p.Count > 1).Select(p => s_factory.CreateLineString(p.Select(Coord).ToArray())).ToArray());
			}
			return polys.Where(p => p.Count > 2).Aggregate((Geometry)s_factory.CreatePolygon(), (g, p) => g.SymmetricDifference(Ring(p)));
		}

		public static Polygon Ring(List<GeoNode> poly)
		{
			return s_factory.CreatePolygon(poly.Append(poly[0]).Select(Coord).ToArray());
		}

		public static Geometry Outline(Geometry g)
		{
			return g.Dimension == Dimension.Surface ? g.Boundary : g;
		}

		/// <summary>
		/// An object from a result: its parts of the highest dimension, or null when it is empty.
		/// </summary>
		public static GeoObject* FromGeometry(Geometry g)
		{
			if (g == null || g.IsEmpty)
			{
				return null;
			}
			GeoObjectState st = new GeoObjectState { Type = g.Dimension == Dimension.Surface ? OBJECT_TYPE.OBJ_REGION : g.Dimension == Dimension.Curve ? OBJECT_TYPE.OBJ_POLYLINE : OBJECT_TYPE.OBJ_MULTIPOINT };
			List<GeoNode> points = new List<GeoNode>();
			for (int i = 0; i < g.NumGeometries; i++)
			{
				Geometry part = g.GetGeometryN(i);
				if (part.Dimension != g.Dimension)
				{
					continue;
				}
				if (part is Polygon pg)
				{
					// Rings repeat their first node at the end; polys do not.
					foreach (LineString ring in pg.InteriorRings.Prepend(pg.ExteriorRing))
					{
						st.Polys.Add(ring.Coordinates.Take(ring.NumPoints - 1).Select(c => new GeoNode(c.X, c.Y)).ToList());
					}
				}
				else if (part is LineString ls)
				{
					st.Polys.Add(ls.Coordinates.Select(c => new GeoNode(c.X, c.Y)).ToList());
				}
				else
				{
					points.Add(new GeoNode(part.Coordinate.X, part.Coordinate.Y));
				}
			}
			if (points.Count > 0)
			{
				st.Polys.Add(points);
			}
			return New(st);
		}

		public static GeoObject* Op(GeoObject* p1, GeoObject* p2, int segments, Func<Geometry, Geometry, Geometry> op)
		{
			return FromGeometry(op(ToGeometry(St(p1), segments), ToGeometry(St(p2), segments)));
		}

		public static GeoObject* Points(IEnumerable<Coordinate> pts)
		{
			List<GeoNode> nodes = pts.Select(c => new GeoNode(c.X, c.Y)).ToList();
			return nodes.Count == 0 ? null : New(new GeoObjectState { Type = OBJECT_TYPE.OBJ_MULTIPOINT, Polys = { nodes } });
		}

		public static GeoObject* MeetingNodes(GeoObject* p1, GeoObject* p2, int inclParm, int segments)
		{
			GeoObjectState s1 = St(p1), s2 = St(p2);
			HashSet<Coordinate> nodes = new HashSet<Coordinate>(NodePolys(s1, segments).Concat(NodePolys(s2, segments)).SelectMany(p => p).Select(Coord));
			Geometry meet = Outline(ToGeometry(s1, segments)).Intersection(Outline(ToGeometry(s2, segments)));
			return Points(meet.Coordinates.Distinct().Where(c => (inclParm & (nodes.Contains(c) ? 2 : 1)) != 0));
		}

		/// <summary>
		/// Insert poly polyInd of pSrc at the end of pObj, and with bHoles the polys of pSrc that
		/// lie inside it.
		/// </summary>
		public static bool AddPoly(GeoObject* pObj, GeoObject* pSrc, int polyInd, bool bHoles, int* pNewPolyInd)
		{
			List<List<GeoNode>> polys = St(pObj).Polys, src = St(pSrc).Polys;
			if (polyInd < 0 || polyInd >= src.Count)
			{
				Error(1, polyInd);
				return false;
			}
			Polygon outer = bHoles ? Ring(src[polyInd]) : null;
			List<List<GeoNode>> add = Copy(src.Where((p, i) => bHoles && i != polyInd && p.Count > 2 && outer.Contains(Ring(p))).Prepend(src[polyInd]).ToList());
			if (pNewPolyInd != null)
			{
				*pNewPolyInd = polys.Count;
			}
			polys.AddRange(add);
			return true;
		}

		/// <summary>
		/// An object's bounds from its nodes, a curve's taken finely; false for an object with none.
		/// </summary>
		public static bool Bounds(GeoObject* pObj, out Envelope env)
		{
			env = new Envelope();
			foreach (GeoNode n in NodePolys(St(pObj), 360).SelectMany(p => p))
			{
				env.ExpandToInclude(n.X, n.Y);
			}
			if (env.IsNull)
			{
				Error(4);
				return false;
			}
			return true;
		}
	}
}
