using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// mBrush is a wrapper to the unmanaged cBrush class.  It can only be used by the
	/// TeltaTro Styling classes
	/// It wraps the unmanaged code unsafely - trust the owner of mBrush to call dispose appropriately 
	/// or ideally just manage mBrush with a using statement
	/// </summary>
	internal partial class mBrush : IDisposable
	{
		unsafe Ixbemex.cBrush* m_pInternal;
		private bool m_bDelete;

		/// <summary>
		/// When bCopyAndOwn is true the native brush is copied and owned; when false it is
		/// borrowed, and the caller must keep it alive longer than this wrapper.
		/// </summary>
		unsafe public mBrush(Ixbemex.cBrush* pBrush, bool bCopyAndOwn)
		{
			if (bCopyAndOwn)
			{
				m_pInternal = NWrapper.NativeBrush__copyconstr_2(pBrush);
				m_bDelete = true;
			}
			else
			{
				m_pInternal = pBrush;
				m_bDelete = false;
			}
		}

		/// <summary>
		/// This overload always copies and owns the brush.
		/// </summary>
		unsafe public mBrush(Ixbemex.cBrush* pBrush)
		{
			m_pInternal = NWrapper.NativeBrush__copyconstr_2(pBrush);
			m_bDelete = true;
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}

		unsafe public void* GetUnManagedcBrushInternal()
		{
			return m_pInternal;
		}

		/// <summary>
		/// Swaps the pointer but leaves m_bDelete as it was, so ownership follows the flag, not the
		/// new pointer.
		/// </summary>
		unsafe public void SetUnManagedcBrushInternal(Ixbemex.cBrush* brush)
		{
			m_pInternal = brush;
		}

		unsafe public static bool operator ==(mBrush lhs, mBrush rhs)
		{
			// Two nulls are equal, one null is unequal, and two non-null brushes are compared
			// natively by value.
			if (object.Equals(lhs, null) && object.Equals(rhs, null))
				return true;
			if (!object.Equals(lhs, null) && !object.Equals(rhs, null))
			{
				bool bResult = NWrapper.NativeBrush__opequ(lhs.m_pInternal, rhs.m_pInternal);
				// Keeps both wrappers reachable until the native comparison returns.
				GC.KeepAlive(lhs);
				GC.KeepAlive(rhs);

				return bResult;
			}
			return false;
		}
		public static bool operator !=(mBrush lhs, mBrush rhs)
		{
			return !(lhs == rhs);
		}
		unsafe public bool IsValid()
		{
			bool bResult = NWrapper.NativeBrush_IsValid(m_pInternal);
			// Holds this wrapper alive until the native check has finished.
			GC.KeepAlive(this);
			return bResult;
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
			// Disposal and finalization both release the native brush.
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
