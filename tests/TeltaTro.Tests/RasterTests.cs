/*
 * Tests disposal of the raster wrappers. The WMS test builds and drops its objects inside a helper
 * that is never inlined, so no local keeps the client alive. It then forces a full collection to
 * show that a disposed mWMSImageInfo no longer holds the WmsClient it was created with. Each
 * Dispose is called twice to show that a second call is harmless.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using TeltaTro.GeoDictionaryWrapper;
using TeltaTro.RasterWrapper;
using TeltaTro.StylesWrapper;
using TeltaTro.Wms;
using Xunit;

namespace TeltaTro.Tests
{
	public class RasterTests
	{
		[Fact]
		public void WmsImageInfoHoldsItsClientUntilDisposed()
		{
			WeakReference client = MakeAndDisposeWmsInfo();
			// Collect, wait for finalizers, then collect again, so objects released by finalizers
			// are reclaimed as well.
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			Assert.False(client.IsAlive);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static unsafe WeakReference MakeAndDisposeWmsInfo()
		{
			WmsClient client = new WmsClient();
			using (mRasterStyle style = new mRasterStyle())
			{
				mWMSImageInfo info = mWMSImageInfo.Create(client, style);
				Ixbemex.WMSImageInfo* p = (Ixbemex.WMSImageInfo*)info.GetInternal();
				// The native info's definition pointer leads back to the same managed client.
				Assert.Same(client, Ixbemex.EngineHeap.State<WmsClient>(p->pDefinition));
				info.Dispose();
				info.Dispose();
				Assert.True(info.GetInternal() == null);
			}
			return new WeakReference(client);
		}

		[Fact]
		public unsafe void GridImageInfoAnswersNullColourAndTransparency()
		{
			Ixbemex.GridImageInfo* p = Ixbemex.EngineHeap.New(new Ixbemex.GridImageInfo { Raster = { pEngine = NativeMethods.GetImageEngine() } });
			using (mGridImageInfo info = new mGridImageInfo(p, true, true))
			{
				Assert.True(info.GetNullIsTransparent());
				Assert.Equal(Color.FromArgb(255, 255, 254), info.GetNullColor());
			}
		}

		[Fact]
		public void GeoDictionaryIsMadeAndDisposed()
		{
			mGeoDictionary dictionary = new mGeoDictionary();
			dictionary.Dispose();
			dictionary.Dispose();
			Assert.Null(dictionary.GetFilePath());
		}
	}
}
