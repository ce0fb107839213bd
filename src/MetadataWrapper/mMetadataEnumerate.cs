/*
 * Takes ownership of a native MetadataEnumerate pointer handed to its constructor; it does not
 * create one itself. Dispose(bool), Dispose and FinalDispose all end in DestroyMetadataEnumerate,
 * after which the field is cleared.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TeltaTro.StylesWrapper;
using TeltaTro.CoordSysWrapper;
using TeltaTro.GeoObjectWrapper;


namespace TeltaTro.MetadataWrapper
{
    internal partial class mMetadataEnumerate : IDisposable
    {
        unsafe private Ixbemex.MetadataEnumerate* m_pInternal;
        /// <summary>
        /// Stores pInternal unchanged and takes ownership of it: disposing this wrapper destroys
        /// it.
        /// </summary>
        unsafe internal mMetadataEnumerate(Ixbemex.MetadataEnumerate* pInternal)
        {
            m_pInternal = pInternal;
        }

        #region Internal use methods
        /// <summary>
        /// Returns the owned pointer. It stays valid only while this wrapper is not disposed.
        /// </summary>
        unsafe internal Ixbemex.MetadataEnumerate* getInternal()
        {
            return m_pInternal;
        }
        #endregion Internal use methods

        /// <summary>
        /// Clears the field after destroying it, so the pointer to the destroyed object is not
        /// kept.
        /// </summary>
        unsafe private void ReleaseUnmanaged()
        {
            NativeMethods.DestroyMetadataEnumerate(m_pInternal);
            m_pInternal = null;
        }

        #region IDisposable Members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            this.ReleaseUnmanaged();
        }

        #endregion

        #region Destructor and Dispose Methods
        private void FinalDispose()
        {
            this.ReleaseUnmanaged();
        }

        #endregion Destructor and Dispose Methods

#pragma warning disable 1591
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#pragma warning restore 1591
    };
}
