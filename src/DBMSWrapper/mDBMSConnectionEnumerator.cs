/*
 * Owns a native DBMS connection enumerator. Dispose and ReleaseNative destroy it and then null the
 * field, so a repeated release passes null instead of the old pointer.
 */
using Ixbemex;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.DBMSWrapper
{
	internal partial class mDBMSConnectionEnumerator : IDisposable
	{
		private unsafe NativeDbmsConnectionEnumerator* m_pEnumConnections;

		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			Module1.DestroyDbmsConnectionEnumerator(this.m_pEnumConnections);
			this.m_pEnumConnections = null;
		}

		internal unsafe mDBMSConnectionEnumerator(NativeDbmsConnectionEnumerator* pEnumConnections)
		{
			this.m_pEnumConnections = pEnumConnections;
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
