/*
 * Owns a native DBMS table enumerator. Dispose and ReleaseNative destroy it and then null the
 * field, so a repeated release passes null to the destroy call.
 */
using Ixbemex;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.DBMSWrapper
{
	internal partial class mDBMSTableEnumerator : IDisposable
	{
		private unsafe NativeDbmsTableEnumerator* m_pEnumTables;

		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			Module1.DestroyDbmsTableEnumerator(this.m_pEnumTables);
			this.m_pEnumTables = null;
		}

		internal unsafe mDBMSTableEnumerator(NativeDbmsTableEnumerator* pEnumTables)
		{
			this.m_pEnumTables = pEnumTables;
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
