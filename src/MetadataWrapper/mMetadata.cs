/*
 * Owns one native Metadata object created through CreateMetadata. A constructor throws
 * OutOfMemoryException when that call returns null, so a constructed instance starts with a
 * non-null pointer. Disposing or finalizing destroys the native object and sets the pointer to
 * null.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TeltaTro.StylesWrapper;
using TeltaTro.CoordSysWrapper;
using TeltaTro.GeoObjectWrapper;

namespace TeltaTro.MetadataWrapper
{
    internal partial class mMetadata : IDisposable
    {
        /// <summary>
        /// Set only by the constructors and cleared by ReleaseUnmanaged.
        /// </summary>
        unsafe private Ixbemex.Metadata* m_pInternal;
        unsafe public mMetadata()
        {
            // Passing null asks CreateMetadata for a fresh object rather than one built from an
            // existing one.
            m_pInternal = NativeMethods.CreateMetadata(null);
            if (m_pInternal == null)
            {
                throw new OutOfMemoryException();
            }
        }

        /// <summary>
        /// Keeps what CreateMetadata(pObj) returns, not pObj itself. Ownership of pObj is not taken
        /// over.
        /// </summary>
        unsafe public mMetadata(Ixbemex.Metadata* pObj)
        {
            m_pInternal = NativeMethods.CreateMetadata(pObj);
            if (m_pInternal == null)
            {
                throw new OutOfMemoryException();
            }
        }
        #region Destructor and Dispose Methods
        private void FinalDispose()
        {
            ReleaseUnmanaged();
        }
        #endregion

        #region Internal use methods
        /// <summary>
        /// Gives out the pointer without transferring ownership. It stays valid only until this
        /// wrapper is disposed.
        /// </summary>
        unsafe public Ixbemex.Metadata* getInternal()
        {
            return m_pInternal;
        }
        #endregion Internal use methods

        /// <summary>
        /// Nulls the field right after destroying it, so the wrapper no longer keeps the destroyed
        /// pointer.
        /// </summary>
        unsafe private void ReleaseUnmanaged()
        {
            NativeMethods.DestroyMetadata(m_pInternal);
            m_pInternal = null;
        }

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            this.ReleaseUnmanaged();
        }

#pragma warning disable 1591
        /// <summary>
        /// Suppresses finalization once the native object is destroyed.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#pragma warning restore 1591
        #endregion
    };
}
