// Engine stand-in: making, copying and destroying metadata (see Metadata.cs), and its
// enumerators, which the wrappers only free.
using System.Collections.Generic;

namespace Ixbemex
{
	internal struct MetadataEnumerate { }
	internal struct MetadataTraverse { }

	internal static unsafe partial class NativeMethods
	{
		/// <summary>
		/// Empty metadata for a null source, else a copy of its items.
		/// </summary>
		public static Metadata* CreateMetadata(Metadata* pSrc)
		{
			MetadataState md = new MetadataState();
			MetadataState src = EngineHeap.State<MetadataState>(pSrc);
			if (src != null)
			{
				foreach (KeyValuePair<string, string> item in src.Items)
				{
					md.Items.Add(item.Key, item.Value);
				}
			}
			return EngineHeap.NewHandle<Metadata>(md);
		}

		public static void DestroyMetadata(Metadata* p) { EngineHeap.DeleteHandle(p); }
		public static void DestroyMetadataEnumerate(MetadataEnumerate* p) { EngineHeap.Delete(p); }
		public static void DestroyMetadataTraverse(MetadataTraverse* p) { EngineHeap.Delete(p); }
	}
}
