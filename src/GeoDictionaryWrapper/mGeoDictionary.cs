/*
 * Wraps a native geo dictionary pointer together with a file path, and both start as null in the
 * constructor. Dispose and the finalizer both pass the pointer to DestroyGeoDictionary and then
 * null it, and Dispose suppresses finalization so that this happens only once per object.
 */
using System;
using System.Runtime.InteropServices;

namespace TeltaTro.GeoDictionaryWrapper
{
    internal partial class mGeoDictionary : IDisposable
    {
        unsafe private GeoDictionary *m_pInternal;
        private string m_FilePath;

        unsafe internal mGeoDictionary ()
        {
            m_pInternal = null;
            m_FilePath = null;
            // Keeps the object alive until construction completes.
            GC.KeepAlive(this);
        }

		~mGeoDictionary()
		{
			Cleanup ();
		}

        unsafe private void Cleanup()
        {
            NativeMethods.DestroyGeoDictionary(m_pInternal);
            m_pInternal = null;
        }

        /// <summary>
        /// Get file path of the GeoDictionary.
        /// </summary>
        public string GetFilePath()
        {
            // Returns null unless the path has been assigned after construction.
            return m_FilePath;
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
