using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// mVectorSymbol is a wrapper to the unmanaged cVectorSymbol class.  It can only be used by the
	/// TeltaTro Styling classes
	/// It wraps the unmanaged code unsafely - trust the owner of mVectorSymbol to call dispose appropriately 
	/// or ideally just manage mVectorSymbol with a using statement
	/// </summary>
	internal partial class mVectorSymbol : ISymbol,IDisposable
	{
		unsafe Ixbemex.cVectorSymbol* m_pInternal;
		private bool m_bDelete;

		/// <summary>
		/// Copies and owns when bCopyAndOwn is true and borrows the caller's vector symbol
		/// otherwise.
		/// </summary>
		unsafe public mVectorSymbol(Ixbemex.cVectorSymbol* pSymStyle, bool bCopyAndOwn)
		{
			if (bCopyAndOwn)
			{
				m_pInternal = NWrapper.NativeVectorSymbol__copyconstr_2(pSymStyle);
				m_bDelete = true;
			}
			else
			{
				m_pInternal = pSymStyle;
				m_bDelete = false;
			}
		}

		unsafe public mVectorSymbol(Ixbemex.cVectorSymbol* pSymStyle)
		{
			m_pInternal = NWrapper.NativeVectorSymbol__copyconstr_2(pSymStyle);
			m_bDelete = true;
		}

		unsafe public mVectorSymbol()
		{
			m_pInternal = NWrapper.NativeVectorSymbol__defaultconstr_5();
			m_bDelete = true;
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}


		/// <summary>
		/// mVectorSymbol implements ISymbol; returns the unmanaged symbol
		/// </summary>
		unsafe public virtual void* GetUnManagedcSymbolInternal()
		{
			// Returns the same pointer as GetUnManagedcVectorSymbolInternal.
			return m_pInternal;
		}

		unsafe public virtual void* GetUnManagedcVectorSymbolInternal()
		{
			return m_pInternal;
		}

		public static bool operator !=(mVectorSymbol lhs, mVectorSymbol rhs)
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
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
