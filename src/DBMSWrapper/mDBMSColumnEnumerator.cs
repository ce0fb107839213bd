/*
 * Owns a native column enumerator pointer. Every disposal path destroys it through ReleaseNative
 * and then clears the field.
 */
using Ixbemex;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.DBMSWrapper
{
	internal partial class mDBMSColumnEnumerator : IDisposable
	{
		private unsafe NativeColumnEnumerator* m_pEnumColumns;
  
		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			// The field is cleared right after destruction, so a second call passes null rather
			// than the freed pointer.
			Module1.DestroyColumnEnumerator(this.m_pEnumColumns);
			this.m_pEnumColumns = null;
		}

		internal unsafe mDBMSColumnEnumerator(NativeColumnEnumerator* pEnumColumns)
		{
			this.m_pEnumColumns = pEnumColumns;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.ReleaseNative();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
