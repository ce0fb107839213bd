/*
 * Holds the native objects behind one application instance: per-instance utility data, an
 * application, a data access engine, a command processor, a change manager and an app selection.
 * Both constructors null every pointer and then call Init, which creates the instance data and
 * makes it current before it appends brush bitmaps and creates the native objects. Dispose and the
 * finalizer both reach Cleanup, which destroys the native objects and then rebinds and destroys
 * the instance data. TeltaTroNativeContext only carries an instance data pointer and frees nothing
 * on Dispose.
 */
using System;
using System.Runtime.InteropServices;
using TeltaTro.DataAccessWrapper;

namespace TeltaTro.ApplicationWrapper
{
    /// <summary>
    /// Use to restore context when in multi-instance (ASP.NET) mode.
    /// </summary>
	internal class TeltaTroNativeContext : IDisposable
    {
        /// <summary>
        /// Stores the pointer as given; this wrapper never releases it, so the instance data stays
        /// owned by whoever created it.
        /// </summary>
        unsafe public TeltaTroNativeContext(Ixbemex.InstanceData *pData)
        {
            m_pData = pData;
        }

        unsafe public Ixbemex.InstanceData *Data()
        {
            return m_pData;
        }

        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool bDisposing) 
        {
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize (this);
        }

        public static string SlotName = "TeltaTroNativeContext";

        //Data members
        unsafe private Ixbemex.InstanceData    *m_pData;

    }


    internal partial class mMIApp : IDisposable
    {
        /// <summary>
        /// Set by Init and reset to null by DestroyUtilityInstanceData; Cleanup tests it for null
        /// so that the instance data is destroyed at most once.
        /// </summary>
        unsafe private Ixbemex.InstanceData *m_pInstanceData;
        unsafe private Ixbemex.JGD *m_pJGD;
        unsafe private Ixbemex.NADCON *m_pNADCON;
        unsafe private Ixbemex.RGF93 *m_pRGF93;
        unsafe private Ixbemex.NTv2 *m_pNTv2;
        unsafe private VectorSymbolInfo *m_pVectorSymbolInfo;
        unsafe private BitmapSymbolCache *m_pBitmapSymbolCache;
        unsafe private Ixbemex.PenPatternInfo *m_pPenPatternInfo;
        unsafe private Ixbemex.ProjectionAliasConverterCallback *m_pProjectionAliasConverterCallback;
        unsafe private Ixbemex.MIChangeManager *m_pChangeManager;
        unsafe private MIAppSelection *m_pAppSelection;
        /// <summary>
        /// m_pApp, m_pDAE and m_pCP, like m_pChangeManager and m_pAppSelection, are created in Init
        /// and destroyed in Cleanup.
        /// </summary>
        unsafe private Ixbemex.MIApplication *m_pApp;
        unsafe private Ixbemex.MIDataAccessEngine *m_pDAE;
        unsafe private CommandProcessor *m_pCP;
        /// <summary>
        /// Both constructors set this to true; when true, DestroyUtilityInstanceData also calls
        /// Module1.FreeSlot.
        /// </summary>
        private bool m_bUseCallContext;

        unsafe public mMIApp(System.IntPtr[] hPatternBitmaps, string[] AppDataPaths,
            int preferredLanguage, string coordinateSystemSetPath, int arcNodeResolution)
        {
            //Init to NULL in case exception is raised while creating internal stuff
            m_pInstanceData         = null;
            m_pJGD                   = null;
            m_pNADCON                = null;
            m_pRGF93                 = null;
            m_pNTv2                  = null;
            m_pVectorSymbolInfo      = null;
            m_pBitmapSymbolCache     = null;
            m_pProjectionAliasConverterCallback = null;
            m_pChangeManager         = null;
            m_pAppSelection          = null;
            m_pApp                   = null;
            m_pDAE                   = null;
            m_pCP                    = null;

            m_bUseCallContext =true; //default

            // GetCallingAssembly is called inside this constructor, so it yields the assembly of
            // the code that constructed mMIApp, not this assembly.
            System.Reflection.Assembly sysRefAsm = System.Reflection.Assembly.GetCallingAssembly() ;

            this.Init (hPatternBitmaps, AppDataPaths, sysRefAsm, preferredLanguage, coordinateSystemSetPath, arcNodeResolution);
        }

        /// <summary>
        /// Passes null bitmaps, paths and assembly, language 0 and arc node resolution -1, so Init
        /// appends no brush bitmaps.
        /// </summary>
        unsafe public mMIApp()
        {
            //Init to NULL in case exception is raised while creating internal stuff
            m_pInstanceData         = null;
            m_pJGD                   = null;
            m_pNADCON                = null;
            m_pRGF93                 = null;
            m_pNTv2                  = null;
            m_pVectorSymbolInfo      = null;
            m_pBitmapSymbolCache     = null;
            m_pProjectionAliasConverterCallback = null;
            m_pChangeManager         = null;
            m_pAppSelection          = null;
            m_pApp                   = null;
            m_pDAE                   = null;
            m_pCP                    = null;

            m_bUseCallContext =true; //default

            this.Init (null, null, null, 0,null, -1);
        }

		/// <summary>
		/// Runs Cleanup only when Dispose was not called, because Dispose suppresses finalization.
		/// </summary>
		~mMIApp()
        {
            Cleanup();
        }
        
        //
        // instance methods
        //
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool SetInstanceData()
        {
            // Binds this object's instance data; the engine's result comes back as a one-byte
            // bool.
            return Module1.SetInstanceData (m_pInstanceData);
        }

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool ClearInstanceData()
        {
            // Unbinds the current instance data by passing null; nothing is destroyed.
            return Module1.SetInstanceData (null);
        }

        //
        // accessors
        //
        unsafe public void* GetInternalMIApp()
        {
            // These pointers stay owned by this object: Cleanup destroys them and sets the fields
            // to null, after which the accessors return null.
            return m_pApp;
        }
        unsafe public void* GetInternalDataAccessEngine()
        {
            return m_pDAE;
        }
        unsafe public void* GetInternalCommandProcessor()
        {
            return m_pCP;
        }
        unsafe public void* GetInternalChangeManager()
        {
            return m_pChangeManager;
        }
        unsafe public void* GetInternalAppSelection()
        {
            return m_pAppSelection;
        }

        public short GetBrushBitmapCount()
        {
            return Module1.GetBrushBitmapCount();
        }

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        unsafe public bool AppendBrushBitmap(IntPtr hPatternBitmap)
        {
            // The IntPtr is cast directly to the native bitmap handle type.
            return Module1.AppendBrushBitmap((HBITMAP__*)hPatternBitmap);
        }

        unsafe public Ixbemex.ExprPacket *MakeExprPacket(string pmstrExpr, TeltaTro.DataAccessWrapper.mMITable pmTable)
        {
            // Same as the three-argument overload with a null data engine.
            return this.MakeExprPacket(pmstrExpr, pmTable, null);
        }
        unsafe public Ixbemex.ExprPacket *MakeExprPacket(string pmstrExpr, TeltaTro.DataAccessWrapper.mMITable pmTable, MIDataEngine *pDataEngine)
        {
            // The caller owns the packet; an empty expression gives null and an engine error.
            Ixbemex.ExprPacket *pPacket = Module1.CreateExprPacket(pmstrExpr, pmTable == null ? null : pmTable.GetInternal(), pDataEngine);
            // Keeps pmTable reachable until the native call that uses its internal pointer has
            // returned, so a finalizer cannot free that pointer mid-call.
            GC.KeepAlive(pmTable);
            return pPacket;
        }
        /// <summary>
        /// Destroys the instance data that is current on this thread, passing false for both flags,
        /// then clears the field so that Cleanup will not destroy it again.
        /// </summary>
        unsafe private void DestroyUtilityInstanceData()
        {
            Module1.DestroyUtilityInstanceData (false, false);
            m_pInstanceData = null;

            if (m_bUseCallContext)
            {
                Module1.FreeSlot();
            }
            // Keeps this object from being finalized until the native calls above have finished.
            GC.KeepAlive(this);
        }

        unsafe private void Init(System.IntPtr[] hPatternBitmaps, string[] AppDataPaths, System.Reflection.Assembly sysRefAsm,
            int preferredLanguage, string coordinateSystemSetPath, int arcNodeResolution)
        {
            // The data paths, assembly, language, coordinate system set path and arc node
            // resolution are not passed on to the engine.
            m_pInstanceData = Module1.CreateUtilityInstanceData();
            // The result is not checked, and neither are AppendBrushBitmap results, so a failed
            // bind or append does not stop Init; a null array appends nothing.
            this.SetInstanceData();
            if (hPatternBitmaps != null)
            {
                foreach (System.IntPtr hPatternBitmap in hPatternBitmaps)
                {
                    this.AppendBrushBitmap(hPatternBitmap);
                }
            }
            m_pApp = NativeMethods.CreateMIApplication();
            m_pDAE = NativeMethods.CreateDataAccessEngine();
            m_pCP = NativeMethods.CreateCommandProcessor();
            m_pChangeManager = NativeMethods.CreateChangeManager();
            m_pAppSelection = NativeMethods.CreateAppSelection();
            // Static call, so it runs again for every mMIApp that is initialized.
            TeltaTro.Engine.CoreEngineException.SetIxbemexResMngr(new TeltaTro.Engine.EngineResources());
        }

        /// <summary>
        /// Destroys the native objects in the reverse of their creation order in Init (selection,
        /// change manager, command processor, engine, application) and nulls each field right after
        /// its destroy call.
        /// </summary>
        unsafe private void Cleanup()
        {
            NativeMethods.DestroyAppSelection(m_pAppSelection);
            m_pAppSelection = null;
            NativeMethods.DestroyChangeManager(m_pChangeManager);
            m_pChangeManager = null;
            NativeMethods.DestroyCommandProcessor(m_pCP);
            m_pCP = null;
            NativeMethods.DestroyDataAccessEngine(m_pDAE);
            m_pDAE = null;
            NativeMethods.DestroyMIApplication(m_pApp);
            m_pApp = null;
            // Null when Init never created the instance data or it has already been destroyed.
            if (m_pInstanceData != null)
            {
                // The engine destroys the instance data bound to this thread, so bind ours first.
                this.SetInstanceData();
                DestroyUtilityInstanceData();
            }
        }

        /// <summary>
        /// ThreadStatic gives each thread its own value; it has no initializer, so it starts as
        /// null on every thread.
        /// </summary>
        [ThreadStatic]
		internal static TeltaTroNativeContext m_pNonAspNetContext;

        /// <summary>
        /// Both branches call Cleanup, so disposing and finalizing free the native objects in the
        /// same way.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose ([MarshalAs(UnmanagedType.U1)] bool bDisposing) 
        {
            if(bDisposing)
            {
                Cleanup ();
            }
            else
            {
                Cleanup ();
            }
        }

        /// <summary>
        /// Suppressing finalization after Cleanup stops the finalizer from running Cleanup a second
        /// time.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize (this);
        }
    }
}
