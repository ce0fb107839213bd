/*
 * Owns a native geo table and its search info. Every release path destroys the table, then the
 * search info, and nulls each field after destroying it.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TeltaTro.GeoDictionaryWrapper
{
	internal partial class mGeoTable : IDisposable
	{
		private unsafe CGeoTable* m_pInternal;

		private unsafe GEOSEARCHINFO* m_pGeoSearchInfo;

		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		private unsafe void ReleaseNative()
		{
			NativeMethods.DestroyGeoTable(this.m_pInternal);
			this.m_pInternal = null;
			NativeMethods.DestroyGeoSearchInfo(this.m_pGeoSearchInfo);
			this.m_pGeoSearchInfo = null;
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
