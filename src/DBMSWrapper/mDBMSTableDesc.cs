namespace TeltaTro.DBMSWrapper
{
	internal class mDBMSTableDesc
	{
		private string m_OwnerName;

		private string m_TableName;

		private string m_FullTableName;

		/// <summary>
		/// The full table name is "owner.table", or the table alone where there is no owner.
		/// </summary>
		internal mDBMSTableDesc(string ownerName, string tableName)
		{
			this.m_OwnerName = ownerName;
			this.m_TableName = tableName;
			this.m_FullTableName = string.IsNullOrEmpty(ownerName) ? tableName : ownerName + "." + tableName;
		}

		public string Owner()
		{
			return this.m_OwnerName;
		}

		public string Name()
		{
			return this.m_TableName;
		}

		public string FullTableName()
		{
			return this.m_FullTableName;
		}
	}
}
