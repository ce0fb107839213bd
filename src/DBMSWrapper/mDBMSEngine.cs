/*
 * Wraps a native spatial engine and attaches a native connection-event sink to it. The sink is
 * built in raw memory and given this wrapper. _ConnectionFailed and _ConnectionLost turn native
 * event data into managed wrappers, invoke the subscribed handlers, and return whether they
 * handled the event. ReleaseNative first terminates and then frees the sink, and only forgets the
 * engine pointer. Handler lists are multicast delegates, and their add and remove accessors are
 * synchronized.
 */
using Ixbemex;
using TeltaTro.ApplicationWrapper;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace TeltaTro.DBMSWrapper
{
	internal partial class mDBMSEngine : IDisposable
	{
		/// <summary>
		/// The bool a handler returns becomes the result that _ConnectionFailed reports back.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public delegate bool ConnectionFailedEventHandler(mMIConnectionEventData pData);

		[return: MarshalAs(UnmanagedType.U1)]
		public delegate bool ConnectionLostEventHandler(mMIConnectionLostEventData pData);

		private mDBMSEngine.ConnectionFailedEventHandler m_OnConnectionFailed;

		private mDBMSEngine.ConnectionLostEventHandler m_OnConnectionLost;

		private unsafe Ixbemex.RDBSpatialEngine* m_pInternal;

		private unsafe MIDAConnectionEventSink* m_pSink;

		internal unsafe mDBMSEngine(Ixbemex.RDBSpatialEngine* pSEngine)
		{
			MIDAConnectionEventSink* pSinkMemory;
			MIDAConnectionEventSink* pSink;
			this.m_pInternal = pSEngine;
			// The byte count 40 is also passed to every delete of this block, so the allocation
			// and the frees must stay equal.
			pSinkMemory = (MIDAConnectionEventSink*)Module1.@new(40);
			bool constructed = false;
			try
			{
				if (pSinkMemory != null)
				{
					pSink = Module1.InitConnectionEventSink(pSinkMemory, this, 1);
					constructed = true;
				}
				else
				{
					// If allocation returned null, the engine runs without a sink, and
					// ReleaseNative skips sink teardown.
					pSink = null;
					constructed = true;
				}
			}
			finally
			{
				// constructed stays false only when InitConnectionEventSink throws. In that case
				// the raw block is freed before the exception leaves the constructor, and m_pSink
				// is never set.
				if (!constructed)
				{
					Module1.delete(pSinkMemory, 40);
				}
			}
			this.m_pSink = pSink;
		}

		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		/// <summary>
		/// Unregisters and frees the sink, so the engine hears no more events. The spatial engine
		/// belongs to the database side and is only forgotten.
		/// </summary>
		private unsafe void ReleaseNative()
		{
			// Once the sink is released, m_pSink is null, so a second release does nothing to the
			// sink.
			if (this.m_pSink != null)
			{
				// The sink is terminated before its memory is deleted, so termination never runs
				// on freed memory.
				Module1.TermConnectionEventSink(this.m_pSink);
				Module1.delete(this.m_pSink, 40);
				this.m_pSink = null;
			}
			this.m_pInternal = null;
		}

		public unsafe Ixbemex.RDBSpatialEngine* GetRDBSpatialEngine()
		{
			return this.m_pInternal;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe bool _ConnectionFailed(Ixbemex.MIConnectionEventData* pData)
		{
			bool handled = false;
			mMIConnectionEventData eventData = new mMIConnectionEventData(pData);
			if (eventData != null)
			{
				// The delegate is copied to a local so that a concurrent remove between the null
				// check and the call cannot leave the call on null.
				mDBMSEngine.ConnectionFailedEventHandler oConnectionFailed = this.m_OnConnectionFailed;
				if (oConnectionFailed != null)
				{
					handled = oConnectionFailed(eventData);
				}
				else
				{
					handled = false;
				}
				// The wrapper is disposed once the handlers return, so a handler should not keep
				// it for later use.
				eventData.Dispose();
			}
			return handled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal unsafe bool _ConnectionLost(MIConnectionLostEventData* pData)
		{
			mMIConnectionLostEventData lostEventData = new mMIConnectionLostEventData(pData);
			// Without a subscriber this returns false, the same as an unhandled event.
			bool handled = this.raise_OnConnectionLost(lostEventData);
			lostEventData.Dispose();
			return handled;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool raise_OnConnectionFailed(mMIConnectionEventData pData)
		{
			mDBMSEngine.ConnectionFailedEventHandler oConnectionFailed = this.m_OnConnectionFailed;
			if (oConnectionFailed != null)
			{
				return oConnectionFailed(pData);
			}
			return false;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		protected bool raise_OnConnectionLost(mMIConnectionLostEventData pData)
		{
			mDBMSEngine.ConnectionLostEventHandler oConnectionLost = this.m_OnConnectionLost;
			if (oConnectionLost != null)
			{
				return oConnectionLost(pData);
			}
			return false;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			this.ReleaseNative();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		public event mDBMSEngine.ConnectionLostEventHandler OnConnectionLost
		{
			// Synchronized locks on this instance, so add and remove serialize. The raise methods
			// read the field without the lock and rely on a local copy.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				// Combine with a null field just returns the handler. Subscribing one handler
				// twice calls it twice, and the multicast call returns only the last handler's
				// result.
				this.m_OnConnectionLost = (mDBMSEngine.ConnectionLostEventHandler)Delegate.Combine(this.m_OnConnectionLost, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// Remove drops the last matching occurrence. Removing the only handler leaves
				// null, and raising then returns false.
				this.m_OnConnectionLost = (mDBMSEngine.ConnectionLostEventHandler)Delegate.Remove(this.m_OnConnectionLost, value);
			}
		}

		public event mDBMSEngine.ConnectionFailedEventHandler OnConnectionFailed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.m_OnConnectionFailed = (mDBMSEngine.ConnectionFailedEventHandler)Delegate.Combine(this.m_OnConnectionFailed, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.m_OnConnectionFailed = (mDBMSEngine.ConnectionFailedEventHandler)Delegate.Remove(this.m_OnConnectionFailed, value);
			}
		}
	}
}
