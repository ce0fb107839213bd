namespace TeltaTro.Geometry
{
	/// <summary>
	/// A point in integer system coordinates.
	/// </summary>
	internal struct LPoint
	{
		public int x;
		public int y;

		public LPoint(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// A point in coordinate-system units.
	/// </summary>
	internal struct DPoint
	{
		public double x;
		public double y;

		public DPoint(double x, double y)
		{
			this.x = x;
			this.y = y;
		}
	}

	internal struct LRect
	{
		public int left;
		public int top;
		public int right;
		public int bottom;

		public LRect(int left, int top, int right, int bottom)
		{
			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}
	}

	/// <summary>
	/// How a distance is measured: along the sphere, or straight in the plane of the system.
	/// </summary>
	internal enum DistCalcType
	{
		DIST_SPHERICAL = 0,
		DIST_PLANE = 1,
	}
}
