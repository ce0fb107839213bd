namespace TeltaTro.CoordSysWrapper
{
	/// <summary>
	/// Projection types, numbered as the engine's CSYS_TYPE.
	/// </summary>
	internal enum mCoordSysType : short
	{
		NoOp = 0,
		LongLat = 1,
		Mercator = 2,
		TransverseMercator = 3,
		LambertConformalConic = 4,
		AlbersEqualArea = 5,
		ObliqueMercator = 6,
		AzimuthalEquidistant = 7,
		RotatedTransverseMercator = 8,
	}

	/// <summary>
	/// Datums, numbered as the engine's MIDATUM.
	/// </summary>
	internal enum mDatumID : short
	{
		WGS84 = 0,
		NAD27 = 1,
		NAD83 = 2,
		ED50 = 3,
		OSGB36 = 4,
	}

	/// <summary>
	/// Ellipsoids, numbered as the engine's MIELLIPSOID.
	/// </summary>
	internal enum mEllipsoid : byte
	{
		WGS84 = 0,
		GRS80 = 1,
		Clarke1866 = 2,
		International1924 = 3,
		Airy1830 = 4,
		Sphere = 5,
	}

	/// <summary>
	/// Precision filled by mCoordSys.ComputeCSYSPrecision: the smallest step told apart (system
	/// units for coordinates, metres for distances, square metres for areas) and the decimals
	/// that show it.
	/// </summary>
	internal struct UnitInfo
	{
		public double Precision;
		public int Decimals;
	}
}
