/*
 * Drives one application wrapper through its brush bitmaps, its thread-bound instance data and
 * expression packets. A valid expression should give a packet and a blank one null, and two errors
 * should be recorded. Disposing twice should leave both internal pointers null.
 */
using System;
using System.IO;
using TeltaTro.ApplicationWrapper;
using TeltaTro.DataAccessWrapper;
using Xunit;

namespace TeltaTro.Tests
{
	public unsafe class AppTests
	{
		[Fact]
		public void AppCountsBitmapsOfItsInstanceDataAndMakesPackets()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tab");
			File.WriteAllText(path, "Owner=Sales\n");
			Module1.TakeErrors();
			// The two handles become the first two brush bitmaps.
			mMIApp app = new mMIApp(new IntPtr[] { (IntPtr)11, (IntPtr)12 }, null, 0, null, -1);
			Assert.Equal(2, app.GetBrushBitmapCount());
			Assert.True(app.AppendBrushBitmap((IntPtr)13));
			Assert.Equal(3, app.GetBrushBitmapCount());

			// Bitmaps belong to the instance data bound to the thread.
			Assert.True(app.ClearInstanceData());
			Assert.Equal(0, app.GetBrushBitmapCount());
			Assert.False(app.AppendBrushBitmap((IntPtr)14));
			Assert.True(app.SetInstanceData());
			// Rebinding brings back all three bitmaps, so clearing only unbound them.
			Assert.Equal(3, app.GetBrushBitmapCount());

			using (mMITable table = new mMIDataAccessEngine(app).OpenTable(path))
			{
				Ixbemex.ExprPacket* packet = app.MakeExprPacket("Pop > 1000", table);
				Assert.True(packet != null);
				Module1.DestroyExprPacket(packet);
				Assert.True(app.MakeExprPacket(" ", table) == null);
			}
			Assert.Equal(2, Module1.TakeErrors().Length);

			app.Dispose();
			app.Dispose();
			// After Dispose the count reads 0 instead of failing.
			Assert.True(app.GetInternalMIApp() == null && app.GetInternalDataAccessEngine() == null);
			Assert.Equal(0, app.GetBrushBitmapCount());
		}
	}
}
