namespace TeltaTro.Geometry
{
	/// <summary>
	/// Kinds of geometry object, numbered as the engine's OBJECT_TYPE; 0, a region, is the default.
	/// </summary>
	internal enum eObjectType
	{
		Region = 0,
		Polyline = 1,
		MultiPoint = 2,
		Rectangle = 3,
		RoundedRectangle = 4,
		Ellipse = 5,
		Arc = 6,
	}
}
