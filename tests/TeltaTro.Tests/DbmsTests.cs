/*
 * Checks that connection events played through Module1 reach the handlers registered on an
 * mDBMSEngine, and that a handler's bool result is what the play call returns. When no handler is
 * set, or the engine is disposed, the play call returns false.
 */
using TeltaTro.DBMSWrapper;
using Xunit;

namespace TeltaTro.Tests
{
	public class DbmsTests
	{
		[Fact]
		public unsafe void RefusedAndDroppedConnectionsReachHandlers()
		{
			Ixbemex.RDBSpatialEngine native;
			mDBMSEngine engine = new mDBMSEngine(&native);
			string failed = null, lost = null;
			bool sameIsChange = true, changed = false;
			engine.OnConnectionFailed += d => { failed = d.GetConnString() + "|" + d.GetToolkit(); return true; };
			// Setting the same connection string again does not count as a change, but a different
			// one does, and GetConnString gives the last string set.
			engine.OnConnectionLost += d =>
			{
				d.SetConnString("DSN=gis");
				sameIsChange = d.HasConnStrChanged();
				d.SetConnString("DSN=backup");
				changed = d.HasConnStrChanged();
				lost = d.GetConnString() + "|" + d.GetToolkit();
				return false;
			};
			Assert.True(Module1.PlayConnectionEvent("DSN=gis", "ODBC", false));
			Assert.False(Module1.PlayConnectionEvent("DSN=gis", "OCI", true));
			engine.Dispose();
			Assert.Equal("DSN=gis|ODBC", failed);
			Assert.Equal("DSN=backup|OCI", lost);
			Assert.False(sameIsChange);
			Assert.True(changed);
		}

		[Fact]
		public unsafe void UnhandledOrDisposedEngineHandlesNothing()
		{
			Ixbemex.RDBSpatialEngine native;
			mDBMSEngine engine = new mDBMSEngine(&native);
			Assert.False(Module1.PlayConnectionEvent("DSN=gis", "ODBC", false));
			int calls = 0;
			engine.OnConnectionFailed += d => ++calls > 0;
			// A second Dispose is harmless, and a handler added before disposal is never called
			// afterward.
			engine.Dispose();
			engine.Dispose();
			Assert.False(Module1.PlayConnectionEvent("DSN=gis", "ODBC", false));
			Assert.Equal(0, calls);
		}

		[Theory]
		[InlineData("gis", "roads", "gis.roads")]
		[InlineData(null, "roads", "roads")]
		public void FullTableNameJoinsOwnerAndTable(string owner, string table, string full)
		{
			// A null owner gives the table name alone, without a leading dot.
			Assert.Equal(full, new mDBMSTableDesc(owner, table).FullTableName());
		}
	}
}
