/*
 * Wraps native connection-lost event data. The same pointer is reinterpreted as general
 * connection-event data and kept in an inner wrapper, and the four accessors forward to that
 * wrapper. The lost-specific pointer is stored but not read here. Both disposal paths dispose the
 * inner wrapper.
 */
using Ixbemex;
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TeltaTro.DBMSWrapper
{
	internal class mMIConnectionLostEventData : IDisposable
	{
		private mMIConnectionEventData m_pEventData;

		private unsafe MIConnectionLostEventData* m_pLostEventData;

		public unsafe mMIConnectionLostEventData(MIConnectionLostEventData* pData)
		{
			// The cast makes both fields point at the same native address, one typed as general
			// event data and one as lost-event data.
			this.m_pEventData = new mMIConnectionEventData((Ixbemex.MIConnectionEventData*)pData);
			this.m_pLostEventData = pData;
		}

		private void DisposeManaged()
		{
			this.ReleaseEventData();
		}

		private void ReleaseEventData()
		{
			// The inner reference is kept after disposal, so disposing again just calls its
			// Dispose again, which does nothing.
			if (this.m_pEventData != null)
			{
				this.m_pEventData.Dispose();
			}
		}

		public string GetConnString()
		{
			return this.m_pEventData.GetConnString();
		}

		public void SetConnString(string connStr)
		{
			this.m_pEventData.SetConnString(connStr);
		}

		public string GetToolkit()
		{
			return this.m_pEventData.GetToolkit();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool HasConnStrChanged()
		{
			return this.m_pEventData.HasConnStrChanged();
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.ReleaseEventData();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
