// Engine stand-in: metadata is a set of keys with text values, kept in a managed state object
// behind one GCHandle slot.
using System;
using System.Collections.Generic;

namespace Ixbemex
{
	internal struct Metadata
	{
		private IntPtr m_state;
	}

	internal sealed class MetadataState
	{
		/// <summary>
		/// The key under which metadata names its coordinate system, as "EPSG:code".
		/// </summary>
		public const string CoordSysKey = "CoordSys";

		public readonly SortedDictionary<string, string> Items = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);
	}
}
