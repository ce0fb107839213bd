/*
 * Gives a managed view of native connection-event data without owning it. Each accessor passes the
 * stored pointer to the engine, then keeps this wrapper alive until the call returns. Dispose
 * frees nothing, and the native data lives outside this class.
 */
using Ixbemex;
using System;
using System.Runtime.InteropServices;

namespace TeltaTro.DBMSWrapper
{
	internal class mMIConnectionEventData : IDisposable
	{
		protected unsafe Ixbemex.MIConnectionEventData* m_pData;

		public unsafe mMIConnectionEventData(Ixbemex.MIConnectionEventData* pData)
		{
			this.m_pData = pData;
		}

		/// <summary>
		/// This constructor leaves m_pData null, which the accessors would then pass on unchanged.
		/// </summary>
		public mMIConnectionEventData()
		{
		}

		private void DisposeManaged()
		{
		}

		public unsafe string GetConnString()
		{
			string connStr = Module1.GetConnString(this.m_pData);
			// KeepAlive keeps this wrapper reachable until the native call has returned.
			GC.KeepAlive(this);
			return connStr;
		}

		public unsafe void SetConnString(string connStr)
		{
			Module1.SetConnString(this.m_pData, connStr);
			GC.KeepAlive(this);
		}

		public unsafe string GetToolkit()
		{
			string toolkit = Module1.GetToolkit(this.m_pData);
			GC.KeepAlive(this);
			return toolkit;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool HasConnStrChanged()
		{
			// The bool is taken from the engine unchanged and marshalled as a single byte.
			bool changed = Module1.HasConnStrChanged(this.m_pData);
			GC.KeepAlive(this);
			return changed;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
