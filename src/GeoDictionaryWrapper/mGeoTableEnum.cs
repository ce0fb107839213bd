/*
 * Owns a native geo-table enumerator and keeps a reference to the dictionary that produced it, so
 * the dictionary stays reachable while the enumerator is. Every release path destroys the native
 * enumerator and then nulls the field.
 */
using Ixbemex;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.GeoDictionaryWrapper
{
	internal partial class mGeoTableEnum : IDisposable
	{
		private unsafe NativeGeoTableEnumerator* m_pInternal;

		private mGeoDictionary m_mpGeoDictionary;

		internal unsafe mGeoTableEnum(NativeGeoTableEnumerator* pEnumGeoTables, mGeoDictionary mpGeoDictionary)
		{
			this.m_pInternal = pEnumGeoTables;
			this.m_mpGeoDictionary = mpGeoDictionary;
		}

		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			NativeMethods.DestroyGeoTableEnumerator(this.m_pInternal);
			this.m_pInternal = null;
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
