/*
 * Wraps a native miDateTime pointer, either adopting one passed in or getting one from
 * Module1.CreateDateTime, and calls DestroyInternal when disposed. GetUnManagedDateTimeInternal
 * hands the stored pointer back out for native calls.
 */
using System;
using Ixbemex;

using System.Runtime.InteropServices;

using TeltaTro.AllTypeWrapper;
using TeltaTro.CoordSysWrapper;
using TeltaTro.UtilityWrapper;

namespace TeltaTro.UtilityWrapper
{
	///<summary>Wraps the Ixbemex miDateTime.
	///</summary>
	internal partial class mmiDateTime : System.IDisposable
	{
		private unsafe Ixbemex.miDateTime* m_pInternal;

		///<summary>
		/// public constructor
		///</summary>
		public unsafe mmiDateTime(Ixbemex.miDateTime* pDateTime, [MarshalAs(UnmanagedType.U1)]bool bOwn)
		{
			// When bOwn is true the given pointer is stored as is; otherwise it goes to
			// Module1.CreateDateTime and the returned pointer is stored instead.
			if (bOwn)
			{
				m_pInternal = pDateTime;
			}
			else
			{
				m_pInternal = Module1.CreateDateTime(pDateTime);
			}
		}

		///<summary>
		/// public constructor
		///</summary>
		public unsafe mmiDateTime(long hnanoseconds)
		{
			m_pInternal = Module1.CreateDateTime(hnanoseconds);
		}
	
		///<summary>
		/// class methods
		///</summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void ReleaseInternal()
		{
			this.DestroyInternal();
		}
		
		public unsafe void* GetUnManagedDateTimeInternal()
		{
			return m_pInternal;
		}

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call DestroyInternal, so the disposing flag does not change what
            // happens.
            if (disposing)
            {
                this.DestroyInternal();
            }
            else
            {
                this.DestroyInternal();
            }
        }
	}//end mmiDateTime
}//end namespace
