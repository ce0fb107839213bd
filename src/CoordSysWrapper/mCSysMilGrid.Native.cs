namespace TeltaTro.CoordSysWrapper
{
    internal partial class mCSysMilGrid
    {
        /// <summary>
        /// Frees the grid and its source system, which this helper always owns; safe to run twice.
        /// </summary>
        unsafe private void ReleaseUnmanaged()
        {
            Module1.DestroyCSysMilGrid(this.m_pCSysMilGrid);
            Module1.DestroyCSYS(this.m_pSrcCSys);
            this.m_pCSysMilGrid = null;
            this.m_pSrcCSys = null;
        }
    }
}
