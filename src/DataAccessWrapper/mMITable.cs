using System;

namespace TeltaTro.DataAccessWrapper
{
	/// <summary>
	/// A table that the data access engine opened or created; it owns its native table.
	/// </summary>
	internal class mMITable : IDisposable
	{
		private unsafe Ixbemex.MITable* m_pTable;

		internal unsafe mMITable(Ixbemex.MITable* pTable)
		{
			this.m_pTable = pTable;
		}

		~mMITable()
		{
			this.ReleaseNative();
		}

		public unsafe Ixbemex.MITable* GetInternal()
		{
			return this.m_pTable;
		}

		public unsafe string Name()
		{
			string name = NativeMethods.TableName(this.m_pTable);
			GC.KeepAlive(this);
			return name;
		}

		private unsafe void ReleaseNative()
		{
			NativeMethods.CloseTable(this.m_pTable);
			this.m_pTable = null;
		}

		public void Dispose()
		{
			this.ReleaseNative();
			GC.SuppressFinalize(this);
		}
	}
}
