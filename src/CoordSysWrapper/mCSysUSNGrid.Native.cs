namespace TeltaTro.CoordSysWrapper
{
	internal partial class mCSysUSNGrid
	{
		/// <summary>
		/// Frees the grid and its source system, which this helper always owns; safe to run twice.
		/// </summary>
		private unsafe void ReleaseNative()
		{
			Module1.DestroyCSysUSNGrid(this.m_pCSysUSNGrid);
			Module1.DestroyCSYS(this.m_pSrcCSys);
			this.m_pCSysUSNGrid = null;
			this.m_pSrcCSys = null;
		}
	}
}
