using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

using TeltaTro.MetadataWrapper;
using TeltaTro.ApplicationWrapper;

namespace TeltaTro.DataAccessWrapper
{
	internal partial class mMIDataAccessEngine : IDisposable
	{
		private mMISQLEngine m_SQLEngine;

		private mGeopackageDataProvider m_mGeopackageDataProvider;

		private unsafe Ixbemex.MIDataAccessEngine* m_pDAE;

		private unsafe CommandProcessor* m_pCP;

		private bool m_bAmIResponsibleForDelete;
  
		private void DisposeManaged()
		{
			this.ReleaseNative();
		}

		/// <summary>
		/// Borrows the application's native engine and command processor.
		/// m_bAmIResponsibleForDelete stays false, so this wrapper never owns them.
		/// </summary>
		public unsafe mMIDataAccessEngine(mMIApp _app)
		{
			this.m_SQLEngine = null;
			this.m_pDAE = null;
			this.m_pCP = null;
			this.m_bAmIResponsibleForDelete = false;
			// A null app is rejected before any native pointer is read.
			if (null == _app)
			{
				throw new ArgumentNullException("_app");
			}
			else
			{
				this.m_pDAE = (Ixbemex.MIDataAccessEngine*)_app.GetInternalDataAccessEngine();
				this.m_pCP = (CommandProcessor*)_app.GetInternalCommandProcessor();
				// The SQL engine is built from the same command processor and this engine, so both
				// share the app's native objects.
				this.m_SQLEngine = new mMISQLEngine(this, this.m_pCP);
				// Keeps the app alive until its native pointers have been copied.
				GC.KeepAlive(_app);
				return;
			}
		}

		public unsafe void* GetInternal()
		{
			return this.m_pDAE;
		}

		public unsafe void* GetCommandProcessor()
		{
			return this.m_pCP;
		}

		public mMISQLEngine SQLEngine()
		{
			return this.m_SQLEngine;
		}

		public mMITable OpenTable(string kpchDataspec, mMetadata pmdt)
		{
			// Convenience overloads pass null for every parameter the caller leaves out.
			return this.OpenTable(kpchDataspec, pmdt, null);
		}

		public mMITable OpenTable(string FileName, mMITableSessionMetadata pmdtSession)
		{
			return this.OpenTable(FileName, pmdtSession, null);
		}

		public mMITable OpenTable(string FileName)
		{
			return this.OpenTable(FileName, (mMITableSessionMetadata)null, null);
		}

		public mMITable CreateTable(string kpchDataspec, mMetadata pmdt)
		{
			return this.CreateTable(kpchDataspec, pmdt, null);
		}

		public mMetadata MetadataFromFileSpec(string FileName)
		{
			return this.MetadataFromFileSpec(FileName, null);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool WriteTabFile(string pszDataspec, mMetadata pMetadata)
		{
			return mMIDataAccessEngine.WriteTabFile(pszDataspec, pMetadata, null);
		}

		/// <summary>
		/// Frees the engine and command processor only when this wrapper owns them.
		/// </summary>
		private unsafe void ReleaseNative()
		{
			if (this.m_bAmIResponsibleForDelete)
			{
				NativeMethods.DestroyCommandProcessor(this.m_pCP);
				NativeMethods.DestroyDataAccessEngine(this.m_pDAE);
			}
			this.m_pCP = null;
			this.m_pDAE = null;
		}

		/// <summary>
		/// Null, with an engine error pending, when the file is missing. The metadata and the
		/// session metadata are not passed on to the engine.
		/// </summary>
		public unsafe mMITable OpenTable(string kpchDataspec, mMetadata pmdt, mMITableSessionMetadata pmdtSession)
		{
			return this.OpenTable(kpchDataspec, pmdtSession, null);
		}

		public unsafe mMITable OpenTable(string FileName, mMITableSessionMetadata pmdtSession, string alias)
		{
			Ixbemex.MITable* pTable = NativeMethods.OpenTable(FileName, alias);
			return pTable == null ? null : new mMITable(pTable);
		}

		/// <summary>
		/// Writes the metadata as the table's TAB file and opens it; null if it cannot be written.
		/// </summary>
		public unsafe mMITable CreateTable(string kpchDataspec, mMetadata pmdt, mMITableSessionMetadata pmdtSession)
		{
			Ixbemex.MITable* pTable = NativeMethods.CreateTable(kpchDataspec, pmdt.getInternal());
			GC.KeepAlive(pmdt);
			return pTable == null ? null : new mMITable(pTable);
		}

		/// <summary>
		/// The metadata of a TAB file, or null (with an engine error pending) if it is missing.
		/// </summary>
		public unsafe mMetadata MetadataFromFileSpec(string FileName, string alias)
		{
			// The alias is not passed on to the engine.
			Ixbemex.Metadata* pMetadata = NativeMethods.MetadataFromFileSpec(FileName);
			if (pMetadata == null)
			{
				return null;
			}
			// The wrapper makes its own copy, so the one read is freed here.
			mMetadata pmdt = new mMetadata(pMetadata);
			NativeMethods.DestroyMetadata(pMetadata);
			return pmdt;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static unsafe bool WriteTabFile(string pszDataspec, mMetadata pMetadata, string alias)
		{
			// The alias is not passed on to the engine.
			bool bWritten = NativeMethods.WriteTabFile(pszDataspec, pMetadata.getInternal());
			GC.KeepAlive(pMetadata);
			return bWritten;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Finalization releases only native state. Explicit disposal goes through
			// DisposeManaged, which also ends up calling ReleaseNative.
			if (!disposing)
			{
				this.ReleaseNative();
			}
			else
			{
				this.DisposeManaged();
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
