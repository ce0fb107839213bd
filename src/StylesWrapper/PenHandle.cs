using System;
using Ixbemex;
using System.Runtime.ExceptionServices;

namespace TeltaTro.StylesWrapper
{
	/// <summary>
	/// PenHandle is a wrapper to the Ixbemex cPen class and can only be used by the TeltaTro's Styling classes.
	/// It wraps the unmanaged code unsafely - trust the owner of PenHandle to call dispose appropriately 
	/// or ideally just manage PenHandle with a using statement
	/// </summary>
	internal partial class PenHandle : IDisposable
	{
		unsafe private Ixbemex.cPen* m_pInternal;
		private bool m_bDelete;

		/// <summary>
		/// When bCopyAndOwn is true the wrapper holds its own native copy and m_bDelete marks it
		/// for release; when false it borrows pPen, so the caller must keep that object alive
		/// longer than this wrapper.
		/// </summary>
		unsafe public PenHandle( Ixbemex.cPen * pPen, bool bCopyAndOwn)
		{
			if (bCopyAndOwn)
			{
				m_pInternal = NWrapper.NativePen__copyconstr_2(pPen);
				m_bDelete = true;
			}
			else
			{
				m_pInternal = pPen;
				m_bDelete = false;
			}
		}

		/// <summary>
		/// This overload always copies and owns, matching the bCopyAndOwn = true path.
		/// </summary>
		unsafe public PenHandle(Ixbemex.cPen*  pPen)
		{
			m_pInternal = NWrapper.NativePen__copyconstr_2(pPen);
			m_bDelete = true;
		}

		private void DestroyNative()
		{
			ReleaseNative();
		}

		unsafe public void* GetUnManagedcPenInternal()
		{
			return m_pInternal;
		}

		/// <summary>
		/// Replaces the pointer without touching m_bDelete, so an owned pointer set here is the one
		/// ReleaseNative will act on.
		/// </summary>
		unsafe public void SetUnManagedcPenInternal(Ixbemex.cPen* pPen)
		{
			m_pInternal = pPen;
		}

		unsafe public static bool operator ==(PenHandle lhs, PenHandle rhs)
		{
			// Two null wrappers compare equal; a single null compares unequal; two non-null
			// wrappers compare their native pens by value, not by reference.
			if (object.Equals(lhs, null)  && object.Equals(rhs,null))
				return true;
				
			if (!object.Equals(lhs, null)  && !object.Equals(rhs,null))
                {
				bool result = NWrapper.NativePen__opequ(lhs.m_pInternal, rhs.m_pInternal);
				// Keeps both wrappers reachable until the native comparison returns, so a
				// finalizer cannot release the pens mid-call.
				GC.KeepAlive(lhs);
                GC.KeepAlive(rhs);
				return result;			
			}
			else
				return false;
		}
		public static bool operator !=(PenHandle lhs, PenHandle rhs)
		{
			return !(lhs == rhs);
		}
		public static short PointToWidth(double dPoints)
		{
			return NWrapper.NativePen_PointToWidth(dPoints);
		}
		public static short MakePenPattern(short sPattern, bool bInterleaved)
		{
			// Bit 0x0080 marks an interleaved pattern and the low seven bits hold the index, e.g.
			// 5 becomes 0x85 (133) when interleaved and stays 5 otherwise.
			int i;
			if(bInterleaved)
				i = ( sPattern | 0x0080); // eInterleavedPattern
			else
				i = ( sPattern & 0x007F); 
			return (short)i;
		}
		public static short GetPenIndexFromPattern(int sPattern)
		{
			// Drops the interleave bit to recover the index, e.g. 0x85 gives 5.
			return (short)(sPattern & 0x007F); // eInterleavedPattern
		}
		unsafe public bool IsValid()
		{
			bool bResult = NWrapper.NativePen_IsValid(m_pInternal);
			// Holds this wrapper alive until the native check has finished reading m_pInternal.
			GC.KeepAlive(this);
			return bResult;
		}

		#region protected
		//***********
		//MANAGED OBJECTS are accessible from Finalize and Dispose.
		//Logically they can be collected if they are not being referenced.
		//
		//***********

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// Both branches release the native object, so disposal and finalization free it the
			// same way.
			if (disposing)
			{
				ReleaseNative();
			}
			else
			{
				ReleaseNative();
			}
		}

		/// <summary>
		/// public void IDisposable::Dispose()
		/// </summary>
		public void Dispose()
		{
			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue
			// and prevent finalization code for this object
			// from executing a second time.

			Dispose(true);
			// Native memory is already released here, so the finalizer must not run a second time.
			GC.SuppressFinalize(this);
		}
		#endregion

	}
}
