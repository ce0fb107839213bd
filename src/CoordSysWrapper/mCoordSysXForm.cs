/*
 * Wraps a native coordinate transform pointer together with an ownership flag. The static
 * factories build a native transform, either between two coordinate systems or as a no-op, and
 * wrap it. They return null instead of a wrapper when the native call yields null. Every disposal
 * path goes through ReleaseNative.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TeltaTro.CoordSysWrapper
{
	internal partial class mCoordSysXForm : IDisposable
	{
		private unsafe Ixbemex.CXFORM* m_pInternal;

		private bool m_bOwnInternal;
  
		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		public unsafe void* GetUnManagedInternal()
		{
			return this.m_pInternal;
		}

		public unsafe void SetUnManagedInternal(void* pInternal)
		{
			this.SetUnManagedInternal(pInternal, false);
		}

		public unsafe static mCoordSysXForm InitCXFORM(mCoordSys pSys1, mCoordSys pSys2)
		{
			mCoordSysXForm xform;
			// Both arguments must be non-null, or the GetUnManagedInternal calls throw
			// NullReferenceException before anything native is created.
			Ixbemex.CXFORM* pXForm = Module1.CreateCXFORM((Ixbemex.CSYS*)pSys1.GetUnManagedInternal(), (Ixbemex.CSYS*)pSys2.GetUnManagedInternal(), null);
			if (pXForm != null)
			{
				xform = new mCoordSysXForm(pXForm);
			}
			else
			{
				xform = null;
			}
			// These calls keep both wrappers reachable until the native call has finished with
			// their raw pointers.
			GC.KeepAlive(pSys1);
			GC.KeepAlive(pSys2);
			return xform;
		}

		public unsafe static mCoordSysXForm InitNoOpCXFORM()
		{
			mCoordSysXForm xform;
			Ixbemex.CXFORM* pXForm = Module1.CreateNoOpCXFORM(null);
			if (pXForm != null)
			{
				xform = new mCoordSysXForm(pXForm);
			}
			else
			{
				xform = null;
			}
			return xform;
		}

		private unsafe mCoordSysXForm(Ixbemex.CXFORM* pInternal)
		{
			// Only wrappers built by the factories are marked as owners of their pointer. The
			// public setter passes false for this flag.
			this.m_bOwnInternal = true;
			this.m_pInternal = pInternal;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.ReleaseNative();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
