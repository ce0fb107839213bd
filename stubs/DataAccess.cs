// Engine stand-in: the data access engine. A table is its file, opened under a name; a TAB file
// is the stand-in's own plain text form of a table's metadata, one key=value line per item.
using System;
using System.IO;
using System.Linq;

namespace Ixbemex
{
	internal struct MIDataAccessEngine { }
	internal struct MITable { private IntPtr m_name; }

	internal static unsafe partial class NativeMethods
	{
		internal const string DAEngineGuid = "{D5CC7180-733A-11D2-BB9D-0060089F5A53}";

		public static MIDataAccessEngine* CreateDataAccessEngine() { return EngineHeap.New<MIDataAccessEngine>(); }
		public static void DestroyDataAccessEngine(MIDataAccessEngine* p) { EngineHeap.Delete(p); }
		public static void DestroyTableEnumerator(NativeTableEnumerator* p) { EngineHeap.Delete(p); }

		/// <summary>
		/// Opens the file as a table named by the alias, or else by the file's name.
		/// </summary>
		public static MITable* OpenTable(string spec, string alias)
		{
			if (!File.Exists(spec))
			{
				Module1.RecordError(DAEngineGuid, 1, spec);
				return null;
			}
			return EngineHeap.NewHandle<MITable>(alias ?? Path.GetFileNameWithoutExtension(spec));
		}

		public static MITable* CreateTable(string spec, Metadata* pMetadata)
		{
			return WriteTabFile(spec, pMetadata) ? OpenTable(spec, null) : null;
		}

		public static string TableName(MITable* p)
		{
			return EngineHeap.State<string>(p);
		}

		public static void CloseTable(MITable* p)
		{
			EngineHeap.DeleteHandle(p);
		}

		public static bool WriteTabFile(string spec, Metadata* pMetadata)
		{
			MetadataState md = EngineHeap.State<MetadataState>(pMetadata);
			try
			{
				File.WriteAllLines(spec, md.Items.Select(item => item.Key + "=" + item.Value));
				return true;
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
			{
				Module1.RecordError(DAEngineGuid, 2, spec);
				return false;
			}
		}

		public static Metadata* MetadataFromFileSpec(string spec)
		{
			if (!File.Exists(spec))
			{
				Module1.RecordError(DAEngineGuid, 1, spec);
				return null;
			}
			MetadataState md = new MetadataState();
			foreach (string line in File.ReadLines(spec))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
				{
					md.Items[line.Substring(0, eq)] = line.Substring(eq + 1);
				}
			}
			return EngineHeap.NewHandle<Metadata>(md);
		}
	}
}

internal struct NativeTableEnumerator { }
