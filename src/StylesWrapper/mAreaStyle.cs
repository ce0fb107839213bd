using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// mAreaStyle is a wrapper to the unmanaged cAreaStyle class.  It can only be used by the
	/// TeltaTro Styling classes
	/// It wraps the unmanaged code unsafely - trust the owner of mAreaStyle to call dispose appropriately 
	/// or ideally just manage mAreaStyle with a using statement
	/// </summary>
	internal partial class mAreaStyle : IDisposable
	{
		unsafe Ixbemex.cAreaStyle* m_pInternal;
		PenHandle _mPen;
		mBrush _mBrush;
		private bool m_bDelete;

		/// <summary>
		/// Owns a native copy when bCopyAndOwn is true and borrows pAreaStyle otherwise; the
		/// managed pen and brush stay unset.
		/// </summary>
		unsafe public mAreaStyle(Ixbemex.cAreaStyle* pAreaStyle, bool bCopyAndOwn)
		{
			if (bCopyAndOwn)
			{
				m_pInternal = NWrapper.NativeAreaStyle__copyconstr_2(pAreaStyle);
				m_bDelete = true;
			}
			else
			{
				m_pInternal = pAreaStyle;
				m_bDelete = false;
			}
			_mPen = null;
			_mBrush = null;
		}

		unsafe public mAreaStyle(Ixbemex.cAreaStyle* pAreaStyle)
		{
			m_pInternal = NWrapper.NativeAreaStyle__copyconstr_2(pAreaStyle);
			m_bDelete = true;
			_mPen = null;
			_mBrush = null;
		}

		/// <summary>
		/// The sharing form builds an owned native style from the pen and brush, as the form
		/// without bShare does, and also keeps both wrappers by reference; bShare is never read.
		/// </summary>
		unsafe public mAreaStyle(PenHandle pPen, mBrush pBrush, bool bShare)
		{
			m_pInternal = NWrapper.NativeAreaStyle__copyconstr_4((Ixbemex.cPen*)pPen.GetUnManagedcPenInternal(), (Ixbemex.cBrush*)pBrush.GetUnManagedcBrushInternal());
			_mPen = pPen;
			_mBrush = pBrush;
			m_bDelete = true;
			GC.KeepAlive(pPen);
			GC.KeepAlive(pBrush);
		}

		unsafe public mAreaStyle(PenHandle pPen, mBrush pBrush)
		{
			// Builds a new native area style from the pen and brush; the wrappers stay owned by
			// the caller.
			m_pInternal = NWrapper.NativeAreaStyle__copyconstr_4((Ixbemex.cPen*)pPen.GetUnManagedcPenInternal(), (Ixbemex.cBrush*)pBrush.GetUnManagedcBrushInternal());
			_mPen = null;
			_mBrush = null;
			m_bDelete = true;
			// Keeps the pen and brush wrappers alive until the native constructor has read their
			// pointers.
			GC.KeepAlive(pPen);
			GC.KeepAlive(pBrush);
		}

		unsafe public mAreaStyle()
		{
			m_pInternal = NWrapper.NativeAreaStyle__defaultconstr_5();
			m_bDelete = true;
			_mPen = null;
			_mBrush = null;
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}

		unsafe public void* GetUnManagedcAreaStyleInternal()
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
			// Both paths release the native style the same way.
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
