using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TeltaTro.GeoDictionaryWrapper
{
	internal partial class mGeoTable : IDisposable
	{
		/// <summary>
		/// Both native pointers are released through ReleaseNative on either Dispose path.
		/// </summary>
		private unsafe CGeoTable* m_pInternal;

		private unsafe GEOSEARCHINFO* m_pGeoSearchInfo;

		private void DisposeManaged()
		{
			this.ReleaseNative();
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
