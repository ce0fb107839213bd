/*
 * Wraps native raster objects: a hillshade writer and image registration info, each held as a raw
 * pointer. Each records ownership flags passed in at construction, and both Dispose and the
 * finalizer route to Cleanup. RasterEngineLoader has no members.
 */
using System;
using System.Runtime.InteropServices;
using TeltaTro.ApplicationWrapper;

namespace TeltaTro.RasterWrapper
{
    internal class RasterEngineLoader
    {
    }

    internal partial class mHillshadeWrite : IDisposable
    {
        unsafe private Ixbemex.HillshadeWrite *m_pInternal;
        /// <summary>
        /// Ownership flags are stored exactly as passed by the caller.
        /// </summary>
        private bool m_bOwnInternal;
        /// <summary>
        /// Recorded separately from m_bOwnInternal, so the writer and the grid engine can have
        /// different owners.
        /// </summary>
        private bool m_bOwnGridEngine;

        /// <summary>
        /// Stores the pointer without validating it; a null pointer is accepted here, unlike in
        /// mImageRegistrationInfo.Create.
        /// </summary>
        public unsafe mHillshadeWrite( Ixbemex.HillshadeWrite* pInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnEngine)
        {
            m_bOwnInternal      = bOwnInternal;
            m_pInternal         = pInternal;
            m_bOwnGridEngine    = bOwnEngine;
		}

		~mHillshadeWrite()
		{
            Cleanup();
        }

        /// <summary>
        /// Virtual, so a derived class can return a different pointer.
        /// </summary>
        public virtual unsafe void* GetInternal()
        {
            return m_pInternal;
        }

        /// <summary>
        /// Both branches call Cleanup, so the finalizer path and the Dispose path release the same
        /// way.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool bDisposing) 
        {
            if(bDisposing)
            {
               Cleanup ();
            }
            else
            {
                Cleanup ();
            }
        }

        /// <summary>
        /// Finalization is suppressed after Cleanup, so the finalizer does not clean up a second
        /// time.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize (this);
        }
    }

    internal partial class mImageRegistrationInfo:IDisposable
    {
        unsafe private Ixbemex.ImageRegistrationInfo *m_pInternal;
        private bool m_bOwnInternal;

        public unsafe mImageRegistrationInfo( Ixbemex.ImageRegistrationInfo* pInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnInternal)
        {
            m_bOwnInternal  = bOwnInternal;
            m_pInternal     = pInternal;
        }
        
		~mImageRegistrationInfo()
		{
            Cleanup();
        }
		
        /// <summary>
        /// Returns null for a null pointer instead of a wrapper, so a non-null result always holds
        /// a non-null pointer at creation.
        /// </summary>
        unsafe public static mImageRegistrationInfo Create ( Ixbemex.ImageRegistrationInfo* pInternal, [MarshalAs(UnmanagedType.U1)] bool bOwnInternal)
		{
            if(pInternal == null)
                return null;
			
			return new mImageRegistrationInfo (pInternal, bOwnInternal);
		}
   
        unsafe public void* GetInternal()
        {
            return m_pInternal;
        }
        
		/// <summary>
		/// Supplies false as the second argument of the two-argument overload.
		/// </summary>
		unsafe public void SetInternal(void *pInt)
        {
			SetInternal(pInt, false);
		}

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool bDisposing) 
        {
            if(bDisposing)
            {
               Cleanup ();
            }
            else
            {
                Cleanup ();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize (this);
        }

    }
}
