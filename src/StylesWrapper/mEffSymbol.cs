using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// mEffSymbol is a wrapper to the unmanaged cEffSymbol class.  It can only be used by the
	/// TeltaTro Styling classes
	/// It wraps the unmanaged code unsafely - trust the owner of mEffSymbol to call dispose appropriately 
	/// or ideally just manage mEffSymbol with a using statement
	/// </summary>
	internal partial class mEffSymbol: ISymbol,IDisposable
	{
		unsafe private Ixbemex.cEffSymbol* m_pInternal;
		private bool m_bDelete;

		/// <summary>
		/// Copies and owns when bCopyAndOwn is true and borrows the caller's symbol otherwise.
		/// </summary>
		unsafe public mEffSymbol(Ixbemex.cEffSymbol* pSymStyle, bool bCopyAndOwn)
		{
			if (bCopyAndOwn)
			{
				m_pInternal = NWrapper.NativeEffSymbol__copyconstr_2(pSymStyle);
				m_bDelete = true;
			}
			else
			{
				m_pInternal = pSymStyle;
				m_bDelete = false;
			}
		}

		unsafe public mEffSymbol( Ixbemex.cEffSymbol*  pSymStyle)
		{
			m_pInternal = NWrapper.NativeEffSymbol__copyconstr_2(pSymStyle);
			m_bDelete = true;
		}

		unsafe public mEffSymbol()
		{
			m_pInternal = NWrapper.NativeEffSymbol__defaultconstr_5();
			m_bDelete = true;
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}

		/// <summary>
		/// mEffSymbol implements ISymbol; returns the unmanaged symbol
		/// </summary>
		unsafe public virtual void* GetUnManagedcSymbolInternal()
		{
			// Returns the same pointer as GetUnManagedcEffSymbolInternal, so ISymbol callers get
			// this wrapper's native symbol.
			return m_pInternal;
		}

		unsafe public void* GetUnManagedcEffSymbolInternal()
		{
			return m_pInternal;
		}

		public static bool operator !=(mEffSymbol lhs, mEffSymbol rhs)
		{
			// Relies on an == operator declared elsewhere for this type.
			return !(lhs == rhs);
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
			// Disposal and finalization release the native symbol the same way.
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
			// Stops a second release from the finalizer once Dispose has run.
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
