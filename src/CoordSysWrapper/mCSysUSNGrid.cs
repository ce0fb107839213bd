/*
 * Keeps two native pointers, a source coordinate system and a grid object, both null after
 * construction. Both Dispose paths call ReleaseNative, and Dispose() also suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.CoordSysWrapper
{
	internal partial class mCSysUSNGrid : IDisposable
	{
		private unsafe Ixbemex.CSYS* m_pSrcCSys;

		private unsafe Ixbemex.CSysUSNGrid* m_pCSysUSNGrid;

		private unsafe void DisposeManaged()
		{
			this.ReleaseNative();
		}

		public unsafe mCSysUSNGrid()
		{
			this.m_pSrcCSys = null;
			this.m_pCSysUSNGrid = null;
		}

		/// <summary>
		/// The disposing flag is ignored, so explicit disposal and any other call take the same
		/// release path.
		/// </summary>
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
