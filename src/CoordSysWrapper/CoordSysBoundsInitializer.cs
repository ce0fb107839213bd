namespace TeltaTro.CoordSysWrapper
{
	/// <summary>
	/// Holds no state; the constructor does no work.
	/// </summary>
	class CoordSysBoundsInitializer
	{
		/// <summary>
		/// Constructor, does nothing
		/// </summary>
		public CoordSysBoundsInitializer()
		{
		}
	}
}
