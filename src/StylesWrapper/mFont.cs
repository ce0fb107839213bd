using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// mFont is a wrapper to the unmanaged cFont class.  It can only be used by the
	/// TeltaTro Styling classes
	/// It wraps the unmanaged code unsafely - trust the owner of mFont to call dispose appropriately 
	/// or ideally just manage mFont with a using statement
	/// </summary>
	internal partial class mFont : IDisposable
	{
		private bool m_bDelete;
		unsafe private Ixbemex.cFont* m_pInternal;

		/// <summary>
		/// Copies and owns when bCopyAndOwn is true and borrows pFont otherwise, leaving the caller
		/// responsible for its lifetime.
		/// </summary>
		unsafe public mFont(Ixbemex.cFont* pFont, bool bCopyAndOwn)
		{
			if (bCopyAndOwn)
			{
				m_pInternal = NWrapper.NativeFont__copyconstr_2(pFont);
				m_bDelete = true;
			}
			else
			{
				m_pInternal = pFont;
				m_bDelete = false;
			}
		}

		unsafe public mFont( Ixbemex.cFont * pFont)
		{
			m_pInternal = NWrapper.NativeFont__copyconstr_2(pFont);
			m_bDelete = true;
		}

		/// <summary>
		/// Creates and owns a default native font.
		/// </summary>
		unsafe public mFont()
		{
			m_pInternal = NWrapper.NativeFont__defaultconstr_5();
			m_bDelete = true;
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}

		unsafe public void* GetUnManagedcFontInternal()
		{
			return m_pInternal;
		}

		unsafe public static bool operator ==(mFont lhs, mFont rhs)
		{
			// Two nulls are equal, one null is unequal, and two non-null fonts are compared
			// natively by value.
			if (object.Equals(lhs, null) && object.Equals(rhs, null))
				return true;
			if (!object.Equals(lhs, null) && !object.Equals(rhs, null))
			{
				bool bResult = NWrapper.NativeFont__opequ(lhs.m_pInternal, rhs.m_pInternal);
				// Keeps both wrappers reachable until the native comparison returns.
				GC.KeepAlive(lhs);
				GC.KeepAlive(rhs);
				return bResult;
			}
			return false;
		}
		public static bool operator !=(mFont lhs, mFont rhs)
		{
			return !(lhs == rhs);
		}
		unsafe public bool IsValid()
		{
			bool bResult = NWrapper.NativeFont_IsValid(m_pInternal);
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
			// Both branches release the native font.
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
