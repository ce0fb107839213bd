using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// mAllStyle is a wrapper to the unmanaged cAllStyle class.  It can only be used by the
	/// TeltaTro Styling classes
	/// It wraps the unmanaged code unsafely - trust the owner of mAllStyle to call dispose appropriately 
	/// or ideally just manage mAllStyle with a using statement
	/// </summary>
	internal partial class mAllStyle :IDisposable
	{
		unsafe Ixbemex.cAllStyle* m_pInternal;

		/// <summary>
		/// This wrapper has only a default constructor and holds no ownership flag, so the native
		/// combined style it creates is always its own.
		/// </summary>
		unsafe public mAllStyle()
		{
			m_pInternal = NWrapper.NativeAllStyle__defaultconstr_5();
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}


		/// <summary>
		/// The pointer stays valid only until Dispose; callers must not keep it afterwards.
		/// </summary>
		unsafe public void* GetUnManagedcAllStyleInternal()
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
			// Both branches release the native combined style.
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
