/*
 * Holds a native spatial connection pointer and a data-source name. All of its release paths only
 * forget the pointer and never destroy it.
 */
using Ixbemex;
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.DBMSWrapper
{
	internal class mDBMSConnection : IDisposable
	{
		private unsafe Ixbemex.RDBSpatialConnection* m_pInternal;

		private string m_DSName;

		private unsafe void DisposeManaged()
		{
			this.m_pInternal = null;
		}

		/// <summary>
		/// The connection is not freed here, so its native lifetime stays outside this wrapper.
		/// </summary>
		private unsafe void ReleaseNative()
		{
			this.m_pInternal = null;
		}

		public string GetDSName()
		{
			return this.m_DSName;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.m_pInternal = null;
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
