using System.Runtime.InteropServices;

namespace TeltaTro.CoordSysWrapper
{
	internal partial class mCoordSysXForm
	{
		/// <summary>
		/// Frees the native transform when this wrapper owns it; safe to run twice.
		/// </summary>
		private unsafe void ReleaseNative()
		{
			if (this.m_pInternal != null && this.m_bOwnInternal)
			{
				Module1.DestroyCXFORM(this.m_pInternal);
			}
			this.m_pInternal = null;
		}

		/// <summary>
		/// Attaches pInternal, freeing it later only when bOwns; the transform held before is released.
		/// </summary>
		public unsafe void SetUnManagedInternal(void* pInternal, [MarshalAs(UnmanagedType.U1)] bool bOwns)
		{
			if (pInternal != this.m_pInternal)
			{
				this.ReleaseNative();
			}
			this.m_pInternal = (Ixbemex.CXFORM*)pInternal;
			this.m_bOwnInternal = bOwns;
		}
	}
}
