/*
 * Owns a native DBMS owner enumerator. Dispose and ReleaseNative destroy it and then null the
 * field, so a repeated release passes null to the destroy call.
 */
using Ixbemex;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.DBMSWrapper
{
	internal partial class mDBMSOwnerEnumerator : IDisposable
	{
		private unsafe NativeDbmsOwnerEnumerator* m_pEnumOwners;

		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			Module1.DestroyDbmsOwnerEnumerator(this.m_pEnumOwners);
			this.m_pEnumOwners = null;
		}

		internal unsafe mDBMSOwnerEnumerator(NativeDbmsOwnerEnumerator* pEnumOwners)
		{
			this.m_pEnumOwners = pEnumOwners;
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
