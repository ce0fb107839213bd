using Ixbemex;

namespace TeltaTro.AllTypeWrapper
{
	internal partial class mMIDataKey
	{
		///<summary>
		/// Keeps its own copy of pKey.
		///</summary>
		public unsafe mMIDataKey(void* pKey, mMIDataKey src)
		{
			m_pKey = NativeMethods.CopyDataKey((MIDataKey*)pKey);
		}

		private unsafe void DestroyInternal()
		{
			NativeMethods.DestroyDataKey(m_pKey);
			m_pKey = null;
		}
	}
}
