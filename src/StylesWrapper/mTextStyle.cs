using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// mTextStyle is a wrapper to the unmanaged cTextStyle class.  It can only be used by the
	/// TeltaTro Styling classes
	/// It wraps the unmanaged code unsafely - trust the owner of mTextStyle to call dispose appropriately 
	/// or ideally just manage mTextStyle with a using statement
	/// </summary>
	internal partial class mTextStyle :IDisposable
	{
		unsafe private Ixbemex.cTextStyle* m_pInternal;
		private mFont _mFont;
		private PenHandle _mPen;
		private bool m_bDelete;

		/// <summary>
		/// Copies and owns when bCopyAndOwn is true and borrows pTextStyle otherwise; the managed
		/// font and pen stay unset.
		/// </summary>
		unsafe public mTextStyle(Ixbemex.cTextStyle* pTextStyle, bool bCopyAndOwn)
		{
			if (bCopyAndOwn)
			{
				m_pInternal = NWrapper.NativeTextStyle__copyconstr_2(pTextStyle);
				m_bDelete = true;
			}
			else
			{
				m_pInternal = pTextStyle;
				m_bDelete = false;
			}
			_mPen = null;
			_mFont = null;
		}

		unsafe public mTextStyle(Ixbemex.cTextStyle* pTextStyle)
		{
			m_pInternal = NWrapper.NativeTextStyle__copyconstr_2(pTextStyle);
			_mPen = null;
			_mFont = null;
			m_bDelete = true;
		}

		unsafe public mTextStyle(mFont pFont)
		{
			// Passes a null pen, so the native text style is built from the font alone.
			m_pInternal = NWrapper.NativeTextStyle__copyconstr_4((Ixbemex.cFont*)pFont.GetUnManagedcFontInternal(), null);
			_mPen = null;
			_mFont = null;
			m_bDelete = true;
			// Keeps the font wrapper alive until the native constructor has read its pointer.
			GC.KeepAlive(pFont);
		}

		/// <summary>
		/// The sharing form builds an owned native style from the font and pen, as the form
		/// without bShare does, and also keeps both managed wrappers; bShare is never read.
		/// </summary>
		unsafe public mTextStyle(mFont pFont, PenHandle pPen, bool bShare)
		{
			m_pInternal = NWrapper.NativeTextStyle__copyconstr_4((Ixbemex.cFont*)pFont.GetUnManagedcFontInternal(), (Ixbemex.cPen*)pPen.GetUnManagedcPenInternal());
			_mPen = pPen;
			_mFont = pFont;
			GC.KeepAlive(pFont);
			GC.KeepAlive(pPen);
			m_bDelete = true;
		}

		unsafe public mTextStyle(mFont pFont, PenHandle pPen)
		{
			// Builds an owned native text style from the font and pen; the caller keeps ownership
			// of both wrappers.
			m_pInternal = NWrapper.NativeTextStyle__copyconstr_4((Ixbemex.cFont*)pFont.GetUnManagedcFontInternal(), (Ixbemex.cPen*)pPen.GetUnManagedcPenInternal());
			_mPen = null;
			_mFont = null;
			m_bDelete = true;
			GC.KeepAlive(pFont);
			GC.KeepAlive(pPen);
		}

		unsafe public mTextStyle()
		{
			m_pInternal = NWrapper.NativeTextStyle__defaultconstr_5();
			_mPen = null;
			_mFont = null;
			m_bDelete = true;
		}

		/// <summary>
		/// A null font yields a default style even when a pen is given; a non-null font with a null
		/// pen builds a font-only style.
		/// </summary>
		unsafe internal mTextStyle(Ixbemex.cFont* pFont, Ixbemex.cPen* pPen)
		{
			if (pFont != null)
			{
				if (pPen != null)
				{
					m_pInternal = NWrapper.NativeTextStyle__copyconstr_4(pFont, pPen);
				}
				else
				{
					m_pInternal = NWrapper.NativeTextStyle__copyconstr_4(pFont, null);
				}
			}
			else
			{
				m_pInternal = NWrapper.NativeTextStyle__defaultconstr_5();
			}
			_mPen = null;
			_mFont = null;
			m_bDelete = true;
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}

		unsafe public void* GetUnManagedcTextStyleInternal()
		{
			return m_pInternal;
		}

		#region protected
		//***********
		//MANAGED OBJECTS are accessible from Finalize and Dispose.
		//Logically they can be collected if they are not being referenced.
		//
		//***********

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// Both paths release the native text style.
			if (disposing)
			{
				ReleaseNative();
			}
			else
			{
				ReleaseNative();
			}
		}

		/// <summary>
		/// public void IDisposable::Dispose()
		/// </summary>
		public void Dispose()
		{
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.

			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
