// Example: sets up the engine, measures a distance, intersects two regions and shows the text of
// an engine error. Everything it prints is computed on the engine stand-in in stubs/.
using System;
using System.Linq;
using Ixbemex;
using TeltaTro.ApplicationWrapper;
using TeltaTro.CoordSysWrapper;
using TeltaTro.DataAccessWrapper;
using TeltaTro.Engine;
using TeltaTro.GeoObjectWrapper;
using TeltaTro.Geometry;

namespace TeltaTro.Example
{
	/// <summary>
	/// Runs the example end to end: computes a great-circle distance, intersects two squares and
	/// prints the engine's error text for a table that does not open.
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// Builds a region from the four corners in order around the square; Square(5, 5, 10) gives
		/// (5,5), (15,5), (15,15), (5,15).
		/// </summary>
		private static mGeoObject Square(int x, int y, int size)
		{
			LPoint[] nodes = { new LPoint(x, y), new LPoint(x + size, y), new LPoint(x + size, y + size), new LPoint(x, y + size) };
			return mGeoObject.CreateObjWithData(eObjectType.Region, nodes);
		}

		private static unsafe void Main()
		{
			using (mMIApp app = new mMIApp())
			{
				mCoordSys longLat = mCoordSys.InitCSYSAsDefaultLL();
				DPoint paris = new DPoint(2.3522, 48.8566);
				DPoint berlin = new DPoint(13.4050, 52.5200);
				// Each point holds longitude in x and latitude in y, and the coordinate unit is
				// given as degrees. The distance is asked for in kilometres and printed with one
				// decimal.
				double km = longLat.Distance(ref paris, ref berlin, DistanceUnit.Kilometer, DistanceUnit.Degree, false);
				Console.WriteLine($"Paris to Berlin: {km:0.0} km");

				// The two squares overlap on (5,5)-(10,10). The intersection is computed in the
				// no-op system, and all three objects are disposed when the block ends.
				using (mGeoObject a = Square(0, 0, 10), b = Square(5, 5, 10))
				using (mGeoObject both = mGeoObject.IntersectObjects(a, b, mCoordSys.InitNoOpCSYS()))
				{
					GeoObjectState st = EngineHeap.State<GeoObjectState>(both.GetUnManagedInternal());
					foreach (var poly in st.Polys)
					{
						Console.WriteLine("Intersection of (0,0)-(10,10) and (5,5)-(15,15): " + string.Join(" ", poly.Select(n => $"({n.X},{n.Y})")));
					}
				}

				mMIDataAccessEngine dae = new mMIDataAccessEngine(app);
				// A null table sends the example to the engine's error report instead of using the
				// table.
				if (dae.OpenTable("no-such-table.tab") == null)
				{
					try
					{
						CoreEngineException.ReportAnyIxbemexErrors("The table could not be opened.");
					}
					catch (CoreEngineException e)
					{
						Console.WriteLine("Engine error: " + e.Message);
					}
				}
			}
		}
	}
}
