/*
 * Holds two native pointers for a military-grid coordinate system, and both start as null.
 * Dispose(bool), Dispose and FinalDispose all route through ReleaseUnmanaged, and Dispose
 * additionally suppresses finalization so the release is not repeated.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TeltaTro.Geometry;

namespace TeltaTro.CoordSysWrapper
{
    internal partial class mCSysMilGrid : IDisposable
    {
        /// <summary>
        /// Null after construction until something assigns it. Any code that reads it must handle
        /// the null case.
        /// </summary>
        unsafe private Ixbemex.CSYS* m_pSrcCSys;
        unsafe private Ixbemex.CSysMilGrid* m_pCSysMilGrid;
        unsafe public mCSysMilGrid()
        {
            this.m_pSrcCSys = null;
            this.m_pCSysMilGrid = null;
        }

        #region IDisposable Members

        /// <summary>
        /// The disposing flag makes no difference here. Both paths release the native state the
        /// same way.
        /// </summary>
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
        #endregion

#pragma warning disable 1591
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
#pragma warning restore 1591

    }
}
