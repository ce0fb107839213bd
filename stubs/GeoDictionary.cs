// Engine stand-in: the geographic dictionary, its tables, their search info and the table
// enumerator, each a plain struct freed by its destroy function.
namespace Ixbemex
{
	internal static unsafe partial class NativeMethods
	{
		internal static void DestroyGeoDictionary(GeoDictionary* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyGeoTable(CGeoTable* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyGeoSearchInfo(GEOSEARCHINFO* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyGeoTableEnumerator(NativeGeoTableEnumerator* p)
		{
			EngineHeap.Delete(p);
		}
	}
}

internal struct GeoDictionary { }

internal struct CGeoTable { }

internal struct GEOSEARCHINFO { }

internal struct NativeGeoTableEnumerator { }
