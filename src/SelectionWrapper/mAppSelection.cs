/*
 * Builds a selection wrapper on top of an mMIApp: it borrows the app's native selection pointer
 * and creates a data access engine wrapper from the same app. Dispose releases nothing, so the
 * native selection is freed only by the mMIApp's Cleanup.
 */
using System;
using System.Runtime.InteropServices;
using TeltaTro.ApplicationWrapper;
using TeltaTro.DataAccessWrapper;

namespace TeltaTro.SelectionWrapper
{
    internal class mAppSelection : IDisposable
    {
        unsafe private MIAppSelection *m_pInternal;
        private TeltaTro.DataAccessWrapper.mMIDataAccessEngine m_pmDAE;

        unsafe public mAppSelection (mMIApp _app)
        {
            m_pInternal = null;
            m_pmDAE = new TeltaTro.DataAccessWrapper.mMIDataAccessEngine(_app);

            // Borrowed pointer; it stays valid only until the mMIApp's Cleanup destroys it.
            m_pInternal = (MIAppSelection *)_app.GetInternalAppSelection();

			// Keeps _app alive until its internal pointer has been read.
			GC.KeepAlive (_app);
        }

		/// <summary>
		/// Returns the borrowed pointer and passes no ownership.
		/// </summary>
		unsafe internal MIAppSelection * GetUnManagedInternal()
        {
            return m_pInternal;
        }

        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool bDisposing) 
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize (this);
        }

    }
}
