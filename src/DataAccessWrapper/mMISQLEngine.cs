namespace TeltaTro.DataAccessWrapper
{
	/// <summary>
	/// SQL over the data access engine, through the application's command processor.
	/// </summary>
	internal class mMISQLEngine
	{
		private mMIDataAccessEngine m_pmDAE;

		private unsafe CommandProcessor* m_pCP;

		internal unsafe mMISQLEngine(mMIDataAccessEngine pmDAE, CommandProcessor* pCP)
		{
			this.m_pmDAE = pmDAE;
			this.m_pCP = pCP;
		}
	}
}
