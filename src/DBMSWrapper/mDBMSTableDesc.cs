namespace TeltaTro.DBMSWrapper
{
	internal class mDBMSTableDesc
	{
		private string m_OwnerName;

		private string m_TableName;

		private string m_FullTableName;

		/// <summary>
		/// The full table name is never set here, so FullTableName returns null unless another part
		/// of the class assigns it.
		/// </summary>
		internal mDBMSTableDesc(string ownerName, string tableName)
		{
			this.m_OwnerName = ownerName;
			this.m_TableName = tableName;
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
