/*
 * Manages a native miTimeSpan pointer: a constructor either keeps the caller's pointer or stores
 * the one Module1.CreateTimeSpan returns, and disposal calls DestroyInternal.
 */
using System;
using Ixbemex;

using System.Runtime.InteropServices;

using TeltaTro.AllTypeWrapper;

namespace TeltaTro.UtilityWrapper
{
	/// <summary>
	/// Wraps the Ixbemex miTimeSpan.
	/// </summary>
	internal partial class mmiTimeSpan : System.IDisposable
	{
		private unsafe Ixbemex.miTimeSpan* m_pInternal;


		///<summary>
		/// public constructor
		///</summary>
		public unsafe mmiTimeSpan(Ixbemex.miTimeSpan* pTimeSpan, [MarshalAs(UnmanagedType.U1)]bool bOwn)
		{
			// Only when bOwn is true does the wrapper store pTimeSpan unchanged; with false the
			// stored pointer comes from Module1.CreateTimeSpan given pTimeSpan.
			if (bOwn)
			{
				m_pInternal = pTimeSpan;
			}
			else
			{
				m_pInternal = Module1.CreateTimeSpan(pTimeSpan);
			}
		}

		///<summary>
		/// public constructor
		///</summary>
		public unsafe mmiTimeSpan(long hnanoseconds)
		{
			m_pInternal = Module1.CreateTimeSpan(hnanoseconds);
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
		
		/// <summary>
		/// Returns the stored pointer untyped, for handing to native code.
		/// </summary>
		public unsafe void* GetUnManagedTimeSpanInternal()
		{
			return m_pInternal;
		}

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Whether disposing is true or false, DestroyInternal runs the same way.
            if (disposing)
            {
                this.DestroyInternal();
            }
            else
            {
                this.DestroyInternal();
            }
        }
	}//end mmiTimeSpan
}//end namespace TeltaTro.UtilityWrapper
