/*
 * Builds an exception whose message carries the engine's pending errors, turned into text from
 * per-thread resource tables. SetIxbemexResMngr must run on a thread before any text can be found
 * there. It sets the resource manager and a map from module GUIDs to table names. Every public
 * constructor passes its text through ConcatIxbemexMessage, which appends the errors and takes
 * them off the engine. GetIxbemexResource looks up a string and fills its ^0 and ^1 placeholders.
 * The ReportAnyIxbemexErrors helpers throw only when errors are pending.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;

namespace TeltaTro.Engine
{
	[Serializable]
	public partial class CoreEngineException : ApplicationException
	{
		/// <summary>
		/// ThreadStatic makes the resource manager and GUID table per thread. A thread that never
		/// calls SetIxbemexResMngr sees null and gets null resource text.
		/// </summary>
		[ThreadStatic]
		private static IResources m_sResMngr;

		/// <summary>
		/// Null on any thread where SetIxbemexResMngr has not yet run with a non-null manager.
		/// </summary>
		[ThreadStatic]
		private static Hashtable m_sGUIDToFileNameTable;

		/// <summary>
		/// Restores from serialized data without calling ConcatIxbemexMessage, so deserializing
		/// does not take pending engine errors.
		/// </summary>
		private CoreEngineException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// Every constructor routes its text through ConcatIxbemexMessage, so the final Message
		/// always carries that extra formatting.
		/// </summary>
		public CoreEngineException(string message, Exception innerException) : base(ConcatIxbemexMessage(message), innerException)
		{
		}

		public CoreEngineException(string message) : base(ConcatIxbemexMessage(message))
		{
		}

		public CoreEngineException(string ixbemexTable, string resName, string pMsg0, string pMsg1) : base(ConcatIxbemexMessage(GetIxbemexResource(ixbemexTable, resName, pMsg0, pMsg1)))
		{
		}

		public CoreEngineException(string ixbemexTable, string resName, string pMsg0) : base(ConcatIxbemexMessage(GetIxbemexResource(ixbemexTable, resName, pMsg0)))
		{
		}

		public CoreEngineException(string ixbemexTable, string resName) : base(ConcatIxbemexMessage(GetIxbemexResource(ixbemexTable, resName)))
		{
		}

		/// <summary>
		/// The int ID is turned into its decimal string, so ID 42 is looked up under the name "42".
		/// </summary>
		public CoreEngineException(string ixbemexTable, int iResID, string pMsg0, string pMsg1) : base(ConcatIxbemexMessage(GetIxbemexResource(ixbemexTable, iResID, pMsg0, pMsg1)))
		{
		}

		public CoreEngineException(string ixbemexTable, int iResID, string pMsg0) : base(ConcatIxbemexMessage(GetIxbemexResource(ixbemexTable, iResID, pMsg0)))
		{
		}

		public CoreEngineException(string ixbemexTable, int iResID) : base(ConcatIxbemexMessage(GetIxbemexResource(ixbemexTable, iResID)))
		{
		}

		/// <summary>
		/// Numeric IDs given alone are looked up in the "Strings" table.
		/// </summary>
		public CoreEngineException(int iResID) : base(ConcatIxbemexMessage(GetIxbemexResource("Strings", iResID)))
		{
		}

		/// <summary>
		/// With an empty message the result is just the error lines, with no leading newline.
		/// </summary>
		public CoreEngineException() : base(ConcatIxbemexMessage(""))
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal static bool HaveErrors()
		{
			return Module1.HaveIxbemexErrors();
		}

		/// <summary>
		/// The thrown exception's constructor takes the pending errors into its message.
		/// </summary>
		internal static void ReportAnyIxbemexErrors(int iResID)
		{
			if (HaveErrors())
			{
				throw new CoreEngineException(iResID);
			}
		}

		internal static void ReportAnyIxbemexErrors(string pErrStr)
		{
			if (HaveErrors())
			{
				throw new CoreEngineException(pErrStr);
			}
		}

		/// <summary>
		/// Passing null replaces the manager but keeps any old GUID table. Error lines then still
		/// find a table name, but their text comes back null, so nothing is appended.
		/// </summary>
		internal static void SetIxbemexResMngr(IResources pRes)
		{
			m_sResMngr = pRes;
			if (m_sResMngr != null)
			{
				// A new table is built on each call, so calling again never hits a duplicate-key
				// ArgumentException. Two GUIDs map to the same table name, which Hashtable allows.
				m_sGUIDToFileNameTable = new Hashtable(28);
				m_sGUIDToFileNameTable.Add("{D5CC7180-733A-11D2-BB9D-0060089F5A53}", "IxbemexDAEngineResources");
				m_sGUIDToFileNameTable.Add("{9FA72FD3-7008-11D2-BB9D-0060089F5A53}", "IxbemexAlltypeResources");
				m_sGUIDToFileNameTable.Add("{11B18180-7355-11D2-BB9D-0060089F5A53}", "IxbemexCommandProcessorResources");
				m_sGUIDToFileNameTable.Add("{EE011B72-700B-11D2-BB9D-0060089F5A53}", "IxbemexUtilityResources");
				m_sGUIDToFileNameTable.Add("{FE9E8630-7034-11D2-BB9D-0060089F5A53}", "IxbemexCoordSysResources");
				m_sGUIDToFileNameTable.Add("{D5750AB0-7035-11D2-BB9D-0060089F5A53}", "IxbemexDBInfoResources");
				m_sGUIDToFileNameTable.Add("{A0E7F630-7295-11D2-BB9D-0060089F5A53}", "IxbemexDBLayerResources");
				m_sGUIDToFileNameTable.Add("{46F0F330-7351-11D2-BB9D-0060089F5A53}", "IxbemexExprPacketResources");
				m_sGUIDToFileNameTable.Add("{D1AE9710-7361-11D2-BB9D-0060089F5A53}", "IxbemexExprPacketCreatorResources");
				m_sGUIDToFileNameTable.Add("{8203C631-B7A5-11D2-BCAF-00104B2CE85C}", "IxbemexFcnInfoServerResources");
				m_sGUIDToFileNameTable.Add("{3EB2EBB1-E77E-11D2-803F-0060089F5A53}", "IxbemexFindResources");
				m_sGUIDToFileNameTable.Add("{E8EB4121-8626-11D3-BD18-00104B2CE85C}", "IxbemexGeoResources");
				m_sGUIDToFileNameTable.Add("{5F5DB6B0-7036-11D2-BB9D-0060089F5A53}", "IxbemexGeoObjectResources");
				m_sGUIDToFileNameTable.Add("{69A26A09-3119-46AA-B4BA-91A9C72531F2}", "IxbemexGeoObjectProcessResources");
				m_sGUIDToFileNameTable.Add("{C2E04580-7036-11D2-BB9D-0060089F5A53}", "IxbemexMapperResources");
				m_sGUIDToFileNameTable.Add("{16A8158E-2F19-4BC4-8FEA-6B4473979C29}", "IxbemexMapperResources");
				m_sGUIDToFileNameTable.Add("{AD00FAF0-73FC-11D2-BB9D-0060089F5A53}", "IxbemexGeosetResources");
				m_sGUIDToFileNameTable.Add("{51832770-ABEA-11D2-BBBA-0060089F5A53}", "IxbemexLegendResources");
				m_sGUIDToFileNameTable.Add("{D6899860-7294-11D2-BB9D-0060089F5A53}", "IxbemexMILexerResources");
				m_sGUIDToFileNameTable.Add("{40DB3F91-B7BC-11D2-BCAF-00104B2CE85C}", "IxbemexMapBasicInternalFcnResources");
				m_sGUIDToFileNameTable.Add("{7253D491-45F7-11D3-A629-0060089F5A5D}", "IxbemexCommandExecutorResources");
				m_sGUIDToFileNameTable.Add("{57C63BF0-7297-11D2-BB9D-0060089F5A53}", "IxbemexProgramResources");
				m_sGUIDToFileNameTable.Add("{7BB63270-703F-11D2-BB9D-0060089F5A53}", "IxbemexRasterResources");
				m_sGUIDToFileNameTable.Add("{3FAAF7D0-734B-11D2-BB9D-0060089F5A53}", "IxbemexTextFileReaderResources");
				m_sGUIDToFileNameTable.Add("{249D9D70-25A0-11D3-A49B-0060089F59F6}", "IxbemexThematicsResources");
				m_sGUIDToFileNameTable.Add("{9FA72FD4-7008-11D2-BB9D-0060089F5A53}", "IxbemexXMLUtilResources");
				m_sGUIDToFileNameTable.Add("{20856220-AFEC-11D2-8C59-006008320255}", "IxbemexMIRDBResources");
				m_sGUIDToFileNameTable.Add("{3454CB80-BBA4-11D2-8C5B-006008320255}", "IxbemexMIRDBSpatialResources");
				GC.KeepAlive(m_sGUIDToFileNameTable);
			}
		}

		/// <summary>
		/// Appends to the message, a line each, the text of every pending engine error, from the
		/// table its module's GUID names, and clears them. Errors with no text add nothing.
		/// </summary>
		private static string ConcatIxbemexMessage(string message)
		{
			StringBuilder text = new StringBuilder(message);
			foreach (Ixbemex.EngineError error in Module1.TakeErrors())
			{
				// The Hashtable indexer gives null for an unknown key, so an error from an
				// unmapped module adds no text.
				string table = m_sGUIDToFileNameTable == null ? null : (string)m_sGUIDToFileNameTable[error.ModuleGuid];
				string errorText = table == null ? null : GetIxbemexResource(table, error.ResId, error.Arg0, error.Arg1);
				if (!string.IsNullOrEmpty(errorText))
				{
					// A newline is added only between pieces. For example, "Open failed" with
					// error texts "A" and "B" gives three lines, "Open failed", "A" and "B".
					if (text.Length > 0)
					{
						text.Append(Environment.NewLine);
					}
					text.Append(errorText);
				}
			}
			return text.ToString();
		}

		internal static string GetIxbemexResource(string ixbemexTable, string resName, string pMsg0, string pMsg1)
		{
			// Without a manager this returns null. StringBuilder(null) is empty, so the exception
			// message then holds only error lines, or nothing.
			if (m_sResMngr == null)
			{
				return null;
			}
			// A null string from the manager also gives an empty builder, so the result is "".
			StringBuilder text = new StringBuilder(m_sResMngr.GetTableString(ixbemexTable, resName));
			int pos = 0;
			// Each step reads text[pos + 1], so the scan stops before the last character, and a
			// trailing lone ^ stays.
			while (pos < text.Length - 1)
			{
				char next = text[pos + 1];
				if (text[pos] != '^')
				{
					pos++;
				}
				else if (next == '0' || next == '1')
				{
					string arg = next == '0' ? pMsg0 : pMsg1;
					if (arg == null)
					{
						// A placeholder with a null argument is left as written, for example "^1"
						// stays "^1", and is skipped.
						pos += 2;
					}
					else
					{
						text.Remove(pos, 2);
						text.Insert(pos, arg);
						// pos moves past the inserted argument, so a ^ inside the argument is
						// never expanded. For example, "File ^0" with "a^1" becomes "File a^1".
						pos += arg.Length;
					}
				}
				else
				{
					if (next == '^')
					{
						// "^^" collapses to one ^, and pos++ skips it so it stays literal. "50^^%"
						// becomes "50^%", while "^x" is left as it is.
						text.Remove(pos, 1);
					}
					pos++;
				}
			}
			return text.ToString();
		}

		internal static string GetIxbemexResource(string ixbemexTable, string resName, string pMsg0)
		{
			return GetIxbemexResource(ixbemexTable, resName, pMsg0, null);
		}

		internal static string GetIxbemexResource(string ixbemexTable, string resName)
		{
			return GetIxbemexResource(ixbemexTable, resName, null, null);
		}

		internal static string GetIxbemexResource(string ixbemexTable, int iResID, string pMsg0, string pMsg1)
		{
			return GetIxbemexResource(ixbemexTable, iResID.ToString(), pMsg0, pMsg1);
		}

		internal static string GetIxbemexResource(string ixbemexTable, int iResID, string pMsg0)
		{
			return GetIxbemexResource(ixbemexTable, iResID, pMsg0, null);
		}

		internal static string GetIxbemexResource(string ixbemexTable, int iResID)
		{
			return GetIxbemexResource(ixbemexTable, iResID, null, null);
		}
	}
}
