using System;
using Ixbemex;

using System.Runtime.InteropServices;

namespace TeltaTro.AllTypeWrapper
{
	///<summary>
	///  This class is a base class for all TeltaTro keys.
	///</summary>

	///<summary>
	///<para>
	///Objects of this class should never be instantiated directly.
	///Only classes derived from this class should be declared.
	///</para>
	///</summary>

	///<summary>
	///<para>
	///The methods in this class are used by all the derived classes
	///and therefore will behave the same for all of them.
	///The class assumes that all the derived classes have m_pKey of the type MIDataKey*.
	///</para>
	///</summary>
	internal partial class mMIDataKey : System.IDisposable
	{
		/// <summary>
		/// Derived key classes share this pointer and rely on it being of type MIDataKey*.
		/// </summary>
		private protected unsafe Ixbemex.MIDataKey* m_pKey;

		private void ReleaseInternal()
		{
			this.DestroyInternal();
		}
		
		///<summary>
		/// Creates and returns a copy of the key.
		///</summary>
		public unsafe mMIDataKey Copy()
		{
			// Passing the raw key with null asks the constructor for a new wrapper; the native key
			// is read during that constructor.
			mMIDataKey newKey = new mMIDataKey(m_pKey, null);
			// This keeps this wrapper alive until the copy has read m_pKey, so a finalizer cannot
			// free the key partway through.
			GC.KeepAlive(this);
			return newKey;
		}

		///<summary>
		/// Retrieves the raw underlying MIDataKey * pointer.
		///</summary>
		public unsafe void* GetInternalKey()
		{
			// The pointer is valid only while this wrapper is alive and undisposed.
			return m_pKey; 
		}

		/// <summary>
		/// As in the other wrappers, the native release runs whether the call comes from Dispose or
		/// from finalization.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                this.DestroyInternal();
            }
            else
            {
                this.DestroyInternal();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
	}//end class definition
}//end namespace definition
