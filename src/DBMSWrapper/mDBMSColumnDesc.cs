/*
 * Holds a table name and a column name as given, nulls included, and returns them unchanged.
 * Nothing changes them after construction.
 */
using Ixbemex;
namespace TeltaTro.DBMSWrapper
{
	internal class mDBMSColumnDesc
	{
		private string m_TableName;

		private string m_ColumnName;

		internal mDBMSColumnDesc(string tableName, string columnName)
		{
			this.m_TableName = tableName;
			this.m_ColumnName = columnName;
		}

		public string TableName()
		{
			return this.m_TableName;
		}

		public string ColumnName()
		{
			return this.m_ColumnName;
		}
	}
}
