using Ixbemex;

namespace TeltaTro.AllTypeWrapper
{
	internal partial class mMIDataKey
	{
		///<summary>
		/// With no src, keeps its own copy of pKey; otherwise takes pKey over from src, which then
		/// no longer frees it.
		///</summary>
		public unsafe mMIDataKey(void* pKey, mMIDataKey src)
		{
			if (src == null)
			{
				m_pKey = NativeMethods.CopyDataKey((MIDataKey*)pKey);
			}
			else
			{
				m_pKey = (MIDataKey*)pKey;
				src.m_pKey = null;
			}
		}

		private unsafe void DestroyInternal()
		{
			NativeMethods.DestroyDataKey(m_pKey);
			m_pKey = null;
		}
	}
}
