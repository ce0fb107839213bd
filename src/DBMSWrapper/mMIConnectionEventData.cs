using Ixbemex;
using System;
using System.Runtime.InteropServices;

namespace TeltaTro.DBMSWrapper
{
	/// <summary>
	/// Non-owning view of native event data. Dispose frees nothing, and the pointer is valid only
	/// for the length of the callback.
	/// </summary>
	internal class mMIConnectionEventData : IDisposable
	{
		protected unsafe Ixbemex.MIConnectionEventData* m_pData;

		public unsafe mMIConnectionEventData(Ixbemex.MIConnectionEventData* pData)
		{
			this.m_pData = pData;
		}

		public mMIConnectionEventData()
		{
		}

		private void DisposeManaged()
		{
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
