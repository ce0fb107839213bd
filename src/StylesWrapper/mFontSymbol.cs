using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// mFontSymbol is a wrapper to the unmanaged cFontSymbol class and can 
	/// only be used within the TeltaTro Styling wrapper classes
	/// It wraps the unmanaged code unsafely - trust the owner of mFontSymbol to call dispose appropriately 
	/// or ideally just manage mFontSymbol with a using statement
    /// </summary>
	internal partial class mFontSymbol : ISymbol, IDisposable
	{
		unsafe private Ixbemex.cFontSymbol* m_pInternal;
		private bool m_bUsingOutlineStyle;
		private bool m_bDelete;

		/// <summary>
		/// The outline flag always starts false; ownership follows bCopyAndOwn as in the other
		/// wrappers.
		/// </summary>
		unsafe public mFontSymbol(Ixbemex.cFontSymbol* pSymStyle, bool bCopyAndOwn)
		{
			m_bUsingOutlineStyle = false;
			if (bCopyAndOwn)
			{
				m_pInternal = NWrapper.NativeFontSymbol__copyconstr_2(pSymStyle);
				m_bDelete = true;
			}
			else
			{
				m_pInternal = pSymStyle;
				m_bDelete = false;
			}
		}

		/// <summary>
		/// Always copies and owns the native font symbol.
		/// </summary>
		unsafe public mFontSymbol(Ixbemex.cFontSymbol* pSymStyle)
		{
			m_bUsingOutlineStyle = false;
			m_pInternal = NWrapper.NativeFontSymbol__copyconstr_2(pSymStyle);

			m_bDelete = true;
		}
		unsafe public mFontSymbol()
		{
			m_bUsingOutlineStyle = false;
			m_pInternal = NWrapper.NativeFontSymbol__defaultconstr_5();
			m_bDelete = true;
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}

		/// <summary>
		/// mFontSymbol implements ISymbol; returns the unmanaged symbol
		/// </summary>
		unsafe public virtual void* GetUnManagedcSymbolInternal()
		{
			// Shares one pointer with GetUnManagedcFontSymbolInternal, so either accessor returns
			// the same native object.
			return m_pInternal;
		}

		unsafe public virtual void* GetUnManagedcFontSymbolInternal()
		{
			return m_pInternal;
		}

		public static bool operator !=(mFontSymbol lhs, mFontSymbol rhs)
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
			// Disposal and finalization release the native font symbol the same way.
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
