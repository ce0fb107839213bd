/*
 * The partial classes for date-time, time and time-span values each free their native object
 * through Module1, then clear the pointer so it no longer holds freed memory.
 */
using Ixbemex;

namespace TeltaTro.UtilityWrapper
{
	internal partial class mmiDateTime
	{
		private unsafe void DestroyInternal()
		{
			Module1.DestroyDateTime(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mmiTime
	{
		private unsafe void DestroyInternal()
		{
			Module1.DestroyTime(m_pInternal);
			m_pInternal = null;
		}
	}

	internal partial class mmiTimeSpan
	{
		private unsafe void DestroyInternal()
		{
			Module1.DestroyTimeSpan(m_pInternal);
			m_pInternal = null;
		}
	}
}
