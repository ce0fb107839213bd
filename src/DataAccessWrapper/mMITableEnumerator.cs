/*
 * Owns a native table enumerator and keeps a reference to the data-access engine it came from, so
 * the engine stays reachable while the enumerator is. Every release path destroys the native
 * enumerator and then nulls the field.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.DataAccessWrapper
{
	internal partial class mMITableEnumerator : IDisposable
	{
		private unsafe NativeTableEnumerator* m_pEnumTables;

		private mMIDataAccessEngine m_pmDAEngine;
  
		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		internal unsafe mMITableEnumerator(NativeTableEnumerator* pEnumTables, mMIDataAccessEngine pmDAEngine)
		{
			this.m_pEnumTables = pEnumTables;
			this.m_pmDAEngine = pmDAEngine;
		}

		private unsafe void ReleaseNative()
		{
			NativeMethods.DestroyTableEnumerator(this.m_pEnumTables);
			this.m_pEnumTables = null;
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
