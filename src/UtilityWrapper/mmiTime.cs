/*
 * Holds a native miTime pointer for managed callers, either taken directly or built by
 * Module1.CreateTime from another pointer or a long, and calls DestroyInternal on disposal through
 * either Dispose path.
 */
using System;
using Ixbemex;

using System.Runtime.InteropServices;

using TeltaTro.AllTypeWrapper;

namespace TeltaTro.UtilityWrapper
{
	///<summary>Wraps the Ixbemex miTime.</summary>
	internal partial class mmiTime : System.IDisposable
	{
		private unsafe Ixbemex.miTime* m_pInternal;


		///<summary>
		/// public constructor
		///</summary>
		public unsafe mmiTime(Ixbemex.miTime* pTime, [MarshalAs(UnmanagedType.U1)]bool bOwn)
		{
			// A true bOwn adopts pTime itself; a false one passes it to Module1.CreateTime and
			// keeps the pointer that call returns.
			if (bOwn)
			{
				m_pInternal = pTime;
			}
			else
			{
				m_pInternal = Module1.CreateTime(pTime);
			}
		}

		///<summary>
		/// public constructor
		///</summary>
		public unsafe mmiTime(long hnanoseconds)
		{
			m_pInternal = Module1.CreateTime(hnanoseconds);
		}
	
		///<summary>
		/// class methods
		///</summary>
		public void Dispose()
		{
			this.Dispose(true);
			// Tells the runtime that no finalizer needs to run for this object after explicit
			// disposal.
			GC.SuppressFinalize(this);
		}

		private void ReleaseInternal()
		{
			this.DestroyInternal();
		}
		
		public unsafe void* GetUnManagedTimeInternal()
		{
			return m_pInternal;
		}

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyInternal();
            }
            else
            {
                this.DestroyInternal();
            }
        }
	}//end mmiTime
}//end namespace
