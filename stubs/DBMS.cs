// Engine stand-in: the database side. It keeps the connection event sinks that engines advise
// and plays a refused or dropped connection to them in the server's place.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using TeltaTro.DBMSWrapper;

namespace Ixbemex
{
	internal struct RDBSpatialEngine { }

	internal struct RDBSpatialConnection { }

	/// <summary>
	/// One handle slot to a ConnectionEventState.
	/// </summary>
	internal struct MIConnectionEventData
	{
		private IntPtr m_state;
	}

	internal sealed class ConnectionEventState
	{
		public string ConnString;
		public string Original;
		public string Toolkit;
	}

	internal static unsafe partial class Module1
	{
		private static readonly List<IntPtr> s_connectionSinks = new List<IntPtr>();

		internal static void* @new(ulong size)
		{
			return NativeMemory.Alloc((nuint)size);
		}

		internal static void delete(void* p, ulong size)
		{
			NativeMemory.Free(p);
		}

		/// <summary>
		/// Builds the sink in the given block around its engine; a non-zero bAdvise registers it
		/// for connection events.
		/// </summary>
		internal static MIDAConnectionEventSink* InitConnectionEventSink(MIDAConnectionEventSink* pSink, mDBMSEngine pEngine, int bAdvise)
		{
			pSink->hEngine = GCHandle.ToIntPtr(GCHandle.Alloc(pEngine));
			if (bAdvise != 0)
			{
				s_connectionSinks.Add((IntPtr)pSink);
			}
			return pSink;
		}

		/// <summary>
		/// Unregisters the sink and frees its handle; the block stays for its owner to delete.
		/// </summary>
		internal static void TermConnectionEventSink(MIDAConnectionEventSink* pSink)
		{
			s_connectionSinks.Remove((IntPtr)pSink);
			GCHandle.FromIntPtr(pSink->hEngine).Free();
		}

		/// <summary>
		/// Plays a refused (bLost false) or dropped connection to every advised sink; true when a
		/// handler has handled it.
		/// </summary>
		internal static bool PlayConnectionEvent(string connString, string toolkit, bool bLost)
		{
			bool handled = false;
			foreach (IntPtr p in s_connectionSinks.ToArray())
			{
				ConnectionEventState state = new ConnectionEventState { ConnString = connString, Original = connString, Toolkit = toolkit };
				MIDAConnectionEventSink* pSink = (MIDAConnectionEventSink*)p;
				if (bLost)
				{
					MIConnectionLostEventData* pLost = EngineHeap.NewHandle<MIConnectionLostEventData>(state);
					handled |= pSink->ConnectionLost(pLost);
					EngineHeap.DeleteHandle(pLost);
				}
				else
				{
					MIConnectionEventData* pData = EngineHeap.NewHandle<MIConnectionEventData>(state);
					handled |= pSink->ConnectionFailed(pData);
					EngineHeap.DeleteHandle(pData);
				}
			}
			return handled;
		}

		internal static string GetConnString(MIConnectionEventData* pData)
		{
			return EngineHeap.State<ConnectionEventState>(pData).ConnString;
		}

		internal static void SetConnString(MIConnectionEventData* pData, string connStr)
		{
			EngineHeap.State<ConnectionEventState>(pData).ConnString = connStr;
		}

		internal static string GetToolkit(MIConnectionEventData* pData)
		{
			return EngineHeap.State<ConnectionEventState>(pData).Toolkit;
		}

		internal static bool HasConnStrChanged(MIConnectionEventData* pData)
		{
			ConnectionEventState state = EngineHeap.State<ConnectionEventState>(pData);
			return state.ConnString != state.Original;
		}

		internal static void DestroyColumnEnumerator(NativeColumnEnumerator* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyDbmsConnectionEnumerator(NativeDbmsConnectionEnumerator* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyDbmsOwnerEnumerator(NativeDbmsOwnerEnumerator* p)
		{
			EngineHeap.Delete(p);
		}

		internal static void DestroyDbmsTableEnumerator(NativeDbmsTableEnumerator* p)
		{
			EngineHeap.Delete(p);
		}
	}
}

/// <summary>
/// A handle slot to the engine wrapper it reports to; it fits the 40-byte block mDBMSEngine
/// allocates.
/// </summary>
internal unsafe struct MIDAConnectionEventSink
{
	public IntPtr hEngine;

	private mDBMSEngine Engine
	{
		get { return (mDBMSEngine)GCHandle.FromIntPtr(this.hEngine).Target; }
	}

	public bool ConnectionFailed(Ixbemex.MIConnectionEventData* pData)
	{
		return this.Engine._ConnectionFailed(pData);
	}

	public bool ConnectionLost(MIConnectionLostEventData* pData)
	{
		return this.Engine._ConnectionLost(pData);
	}
}

/// <summary>
/// Begins with the event data it extends, so it reads as MIConnectionEventData.
/// </summary>
internal struct MIConnectionLostEventData
{
	public Ixbemex.MIConnectionEventData Base;
}

internal struct NativeColumnEnumerator { }

internal struct NativeDbmsConnectionEnumerator { }

internal struct NativeDbmsOwnerEnumerator { }

internal struct NativeDbmsTableEnumerator { }
