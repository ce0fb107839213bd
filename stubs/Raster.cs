// Engine stand-in: raster, grid and WMS image infos with the image engine they use, hillshade
// writers and image registration infos. A WMS map definition is one handle slot to its client.
using System;
using System.Runtime.InteropServices;
using TeltaTro.Wms;

namespace Ixbemex
{
	internal struct ImageEngine { }

	internal unsafe struct RasterImageInfo
	{
		public ImageEngine* pEngine;
	}

	/// <summary>
	/// Each derived info begins with its RasterImageInfo, so it reads as one.
	/// </summary>
	internal struct GridImageInfo
	{
		public RasterImageInfo Raster;
	}

	internal unsafe struct WMSImageInfo
	{
		public RasterImageInfo Raster;
		public WMSMapDefinition* pDefinition;
		public void* pStyles;
	}

	internal struct MapDefinition
	{
		public IntPtr hClient;
	}

	internal struct WMSMapDefinition
	{
		public MapDefinition Map;
	}

	internal unsafe struct HillshadeWrite
	{
		public ImageEngine* pGridEngine;
	}

	internal struct ImageRegistrationInfo { }

	internal static unsafe partial class NativeMethods
	{
		private const string RasterModule = "{7BB63270-703F-11D2-BB9D-0060089F5A53}";

		private const int NoMapDefinition = 1;

		internal static void* @new(ulong size)
		{
			return NativeMemory.Alloc((nuint)size);
		}

		internal static void delete(void* p, ulong size)
		{
			NativeMemory.Free(p);
		}

		internal static ImageEngine* GetImageEngine()
		{
			return EngineHeap.New<ImageEngine>();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool SetWmsClient(MapDefinition* pDef, WmsClient pClient)
		{
			if (pDef == null)
			{
				Module1.RecordError(RasterModule, NoMapDefinition);
				return false;
			}
			GCHandle hClient = GCHandle.FromIntPtr(pDef->hClient);
			hClient.Target = pClient;
			return true;
		}

		/// <summary>
		/// The info takes the definition and keeps the styles and engine it is given.
		/// </summary>
		internal static WMSImageInfo* CreateWMSImageInfo(WMSMapDefinition* pDef, void* pStyles, ImageEngine* pEngine)
		{
			if (pDef == null)
			{
				Module1.RecordError(RasterModule, NoMapDefinition);
				return null;
			}
			return EngineHeap.New(new WMSImageInfo { Raster = { pEngine = pEngine }, pDefinition = pDef, pStyles = pStyles });
		}

		/// <summary>
		/// Frees the engine the info uses and clears its slot.
		/// </summary>
		internal static void ReleaseImageEngine(RasterImageInfo* p)
		{
			EngineHeap.Delete(p->pEngine);
			p->pEngine = null;
		}

		internal static void DestroyRasterImageInfo(RasterImageInfo* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyGridImageInfo(GridImageInfo* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyWMSImageInfo(WMSImageInfo* p)
		{
			EngineHeap.DeleteHandle(p->pDefinition);
			EngineHeap.Delete(p);
		}

		internal static void ReleaseGridEngine(HillshadeWrite* p)
		{
			EngineHeap.Delete(p->pGridEngine);
			p->pGridEngine = null;
		}

		internal static void DestroyHillshadeWrite(HillshadeWrite* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyImageRegistrationInfo(ImageRegistrationInfo* p)
		{
			EngineHeap.Delete(p);
		}
	}
}
