/*
 * Wraps native tool settings. These are built either from four style wrappers or, by default, with
 * the vector symbol type. mStyleToolSettingsArray keeps tool settings in an ArrayList with a
 * separate top index, so its count can be lowered without removing items. Each mToolSettings
 * releases its native settings through Cleanup, reached from Dispose or the finalizer.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;

namespace TeltaTro.StylesWrapper
{
    internal partial class mToolSettings : IDisposable
    {
        public unsafe mToolSettings (mAreaStyle pAreaStyle, PenHandle pLinePen, ISymbol pSymbol, mTextStyle pTextStyle)
        {
            // Takes each wrapper's native pointer and passes all four in one call, so each
            // argument must be non-null.
            m_pInternal = (Ixbemex.cToolSettings *)Module1.GetManagedToolSettings (
                (Ixbemex.cAreaStyle *)pAreaStyle.GetUnManagedcAreaStyleInternal(),
                (Ixbemex.cPen *)pLinePen.GetUnManagedcPenInternal(),
                (Ixbemex.cSymbol *)pSymbol.GetUnManagedcSymbolInternal(),
                (Ixbemex.cTextStyle *)pTextStyle.GetUnManagedcTextStyleInternal() );

            _mAreaStyle = null;
            _mPen = null;
            _mTextStyle = null;
            _mVectorSymbol = null;
            _mFontSymbol = null;
            _mEffSymbol = null;

            // Keeps the four wrappers reachable until the native call returns, so their native
            // objects are not finalized while in use.
            GC.KeepAlive(pAreaStyle);
            GC.KeepAlive(pLinePen);
            GC.KeepAlive(pSymbol);
            GC.KeepAlive(pTextStyle);
        }

        unsafe public mToolSettings ()
        {
            // Default settings use the vector symbol type; only _mAreaStyle is set here, and the
            // other cached wrappers keep their default null.
            m_pInternal = (Ixbemex.cToolSettings *)Module1.GetManagedToolSettings (Ixbemex.SYMBOL_TYPE.VECTOR_SYMBOL );

            _mAreaStyle = null;
        }

        private mAreaStyle  _mAreaStyle;
        private PenHandle   _mPen;
        private mTextStyle  _mTextStyle;
        private mVectorSymbol _mVectorSymbol;
        private mFontSymbol _mFontSymbol;
        private mEffSymbol  _mEffSymbol;

        unsafe private Ixbemex.cToolSettings *m_pInternal;

		~mToolSettings()
		{
			Cleanup();
		}

        /// <summary>
        /// Both branches call Cleanup, so disposing and finalizing release the native settings
        /// alike.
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

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize (this);
        }
    }

   
    internal class mStyleToolSettingsArray : IDisposable
    {
        private ArrayList	m_pList;
        /// <summary>
        /// Index of the current item, -1 when empty; count is m_nTop + 1 and can be less than the
        /// number of stored items.
        /// </summary>
        private int			m_nTop;

        public mStyleToolSettingsArray ()
        {
		    m_pList = new ArrayList();
		    m_nTop  =-1;
        }

        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool bDisposing) 
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize (this);
        }


    	public void Add(mToolSettings pmToolSettings)
        {
		    m_pList.Add (pmToolSettings);
		    // Add always appends after every stored item but raises m_nTop by only one. Example:
		    // with three items, SetCount(1) and then Add leaves the count at 2, and GetCurrent
		    // returns item 1, not the new item.
		    m_nTop = m_nTop + 1;
        }

        public mToolSettings AddNew()
        {
            mToolSettings pT = new mToolSettings();
            m_pList.Add (pT);
            m_nTop = m_nTop + 1;
            return pT;
        }

		public mToolSettings GetCurrent()
        {
            // With m_nTop at -1 the ArrayList indexer throws ArgumentOutOfRangeException.
            return (mToolSettings) m_pList[m_nTop];
        }

		public mToolSettings GetFirst()
        {
            // An empty array gets one default item first, so this never throws. Otherwise it
            // returns the item at m_nTop, the same as GetCurrent.
            if(m_nTop == -1)
            {
                AddNew();
            }
            return GetCurrent();
        }

		public mToolSettings GetItem(int nIndex)
        {
            // Reads any stored item, even one at or beyond GetCount, as long as it is below
            // GetCapacity.
            return (mToolSettings) m_pList[nIndex];
        }

		public int GetCount()
        {
            return m_nTop +1;
        }

		public int GetCapacity()
        {
            // Number of items actually stored, which Add and AddNew raise and SetCount never
            // changes.
            return m_pList.Count;
        }

		public void SetCount(int n)
        {
            // Moves only the top index; SetCount(0) makes the count zero while the stored items
            // remain in the list.
            m_nTop = n-1;
        }
    }
}
