/*
 * Tests the data-access wrapper against real temporary .tab files. Metadata is read from a small
 * text file, written back out through WriteTabFile and CreateTable, and tables are then opened by
 * path, with or without a given name. Failing calls return false or null and leave queued errors,
 * which Module1.TakeErrors drains. The test drains the queue first, so the count at the end covers
 * only the failures it causes.
 */
using System;
using System.IO;
using TeltaTro.ApplicationWrapper;
using TeltaTro.CoordSysWrapper;
using TeltaTro.DataAccessWrapper;
using TeltaTro.MetadataWrapper;
using TeltaTro.SelectionWrapper;
using Xunit;

namespace TeltaTro.Tests
{
	public unsafe class DataAccessTests
	{
		/// <summary>
		/// Builds a path in the temp folder from a new GUID in its 32-digit "N" form, so each call
		/// gives a fresh file name.
		/// </summary>
		private static string TempTab()
		{
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tab");
		}

		[Fact]
		public void TablesAndTabFilesRoundTrip()
		{
			Assert.Throws<ArgumentNullException>(() => new mMIDataAccessEngine(null));
			// Drains any errors already queued, so the count of four at the end is this test's
			// alone.
			Module1.TakeErrors();
			string src = TempTab(), tab = TempTab(), created = TempTab(), missing = TempTab();
			File.WriteAllText(src, "CoordSys=EPSG:4326\nOwner=Sales\n");
			using (mMIApp app = new mMIApp())
			using (mMIDataAccessEngine dae = new mMIDataAccessEngine(app))
			using (mAppSelection selection = new mAppSelection(app))
			using (mMetadata md = dae.MetadataFromFileSpec(src))
			{
				Assert.NotNull(dae.SQLEngine());
				Assert.True(selection.GetUnManagedInternal() != null && selection.GetUnManagedInternal() == app.GetInternalAppSelection());

				Assert.True(mMIDataAccessEngine.WriteTabFile(tab, md));
				// The written file matches the source line for line, so metadata read from a file
				// comes back out unchanged.
				Assert.Equal(File.ReadAllLines(src), File.ReadAllLines(tab));
				using (mMITable table = dae.CreateTable(created, md))
				{
					Assert.Equal(Path.GetFileNameWithoutExtension(created), table.Name());
				}
				Assert.Equal(File.ReadAllLines(src), File.ReadAllLines(created));
				Assert.Equal(Path.GetFileNameWithoutExtension(created), dae.OpenTable(created).Name());
				// The third argument names the table in place of the name taken from the file.
				Assert.Equal("Roads", dae.OpenTable(created, null, "Roads").Name());

				Assert.Null(dae.OpenTable(missing));
				Assert.Null(dae.MetadataFromFileSpec(missing));
				// missing was never created, so using it as a folder gives a path whose directory
				// does not exist.
				string unwritable = Path.Combine(missing, "t.tab");
				Assert.False(mMIDataAccessEngine.WriteTabFile(unwritable, md));
				Assert.Null(dae.CreateTable(unwritable, md));
				// One error each for the missing open, the missing metadata read, the failed write
				// and the failed create.
				Assert.Equal(4, Module1.TakeErrors().Length);
			}
		}

		[Fact]
		public void MetadataCopyNamesItsCoordSys()
		{
			string path = TempTab();
			File.WriteAllText(path, "CoordSys=EPSG:4326\n");
			using (mMIApp app = new mMIApp())
			using (mMetadata none = new mMetadata())
			{
				mMetadata read = new mMIDataAccessEngine(app).MetadataFromFileSpec(path);
				// The copy is built from the read metadata's native pointer and is used only after
				// that source is disposed.
				using (mMetadata copy = new mMetadata(read.getInternal()))
				{
					read.Dispose();
					Assert.True(mCoordSys.InitCSYSFromMetadata(copy) == mCoordSys.InitCSYSFromEPSGCode(4326, false));
				}
				// Empty metadata yields no coordinate system.
				Assert.Null(mCoordSys.InitCSYSFromMetadata(none));
			}
		}
	}
}
