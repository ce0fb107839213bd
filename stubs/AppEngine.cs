// Engine stand-in: the application's engine objects, the instance data bound to a thread (it
// keeps the brush pattern bitmaps) and expression packets.
using System;
using System.Collections.Generic;

namespace Ixbemex
{
	internal struct InstanceData { private IntPtr m_state; }
	internal struct JGD { }
	internal struct NADCON { }
	internal struct RGF93 { }
	internal struct NTv2 { }
	internal struct PenPatternInfo { }
	internal struct ProjectionAliasConverterCallback { }
	internal struct MIChangeManager { }
	internal struct MIApplication { }
	internal struct ExprPacket { private IntPtr m_state; }

	internal sealed class ExprPacketState
	{
		public string Expr;
		public IntPtr Table;
		public IntPtr DataEngine;
	}

	internal static unsafe partial class Module1
	{
		internal const string ProgramGuid = "{57C63BF0-7297-11D2-BB9D-0060089F5A53}";
		internal const string ExprPacketCreatorGuid = "{D1AE9710-7361-11D2-BB9D-0060089F5A53}";

		/// <summary>
		/// The thread's slot: the instance data bound to it.
		/// </summary>
		[ThreadStatic]
		private static InstanceData* s_pBound;

		/// <summary>
		/// New instance data with no brush bitmaps; its state is the list of them.
		/// </summary>
		public static InstanceData* CreateUtilityInstanceData()
		{
			return EngineHeap.NewHandle<InstanceData>(new List<IntPtr>());
		}

		public static bool SetInstanceData(InstanceData* pData)
		{
			// Binding cannot fail; null unbinds.
			s_pBound = pData;
			return true;
		}

		public static short GetBrushBitmapCount()
		{
			List<IntPtr> bitmaps = EngineHeap.State<List<IntPtr>>(s_pBound);
			return (short)(bitmaps == null ? 0 : bitmaps.Count);
		}

		public static bool AppendBrushBitmap(HBITMAP__* hBitmap)
		{
			List<IntPtr> bitmaps = EngineHeap.State<List<IntPtr>>(s_pBound);
			if (bitmaps == null)
			{
				RecordError(ProgramGuid, 1);
				return false;
			}
			bitmaps.Add((IntPtr)hBitmap);
			return true;
		}

		/// <summary>
		/// Destroys the instance data bound to this thread; the slot keeps its pointer until
		/// FreeSlot. The flags choose native caches the stand-in does not keep.
		/// </summary>
		public static void DestroyUtilityInstanceData(bool bFlag0, bool bFlag1)
		{
			EngineHeap.DeleteHandle(s_pBound);
		}

		public static void FreeSlot()
		{
			s_pBound = null;
		}

		/// <summary>
		/// A packet for the expression over the table and data engine given; null for an empty one.
		/// </summary>
		public static ExprPacket* CreateExprPacket(string expr, MITable* pTable, MIDataEngine* pDataEngine)
		{
			if (string.IsNullOrWhiteSpace(expr))
			{
				RecordError(ExprPacketCreatorGuid, 1);
				return null;
			}
			return EngineHeap.NewHandle<ExprPacket>(new ExprPacketState { Expr = expr, Table = (IntPtr)pTable, DataEngine = (IntPtr)pDataEngine });
		}

		public static void DestroyExprPacket(ExprPacket* p)
		{
			EngineHeap.DeleteHandle(p);
		}
	}

	internal static unsafe partial class NativeMethods
	{
		public static MIApplication* CreateMIApplication() { return EngineHeap.New<MIApplication>(); }
		public static void DestroyMIApplication(MIApplication* p) { EngineHeap.Delete(p); }
		public static MIChangeManager* CreateChangeManager() { return EngineHeap.New<MIChangeManager>(); }
		public static void DestroyChangeManager(MIChangeManager* p) { EngineHeap.Delete(p); }
		public static CommandProcessor* CreateCommandProcessor() { return EngineHeap.New<CommandProcessor>(); }
		public static void DestroyCommandProcessor(CommandProcessor* p) { EngineHeap.Delete(p); }
		public static MIAppSelection* CreateAppSelection() { return EngineHeap.New<MIAppSelection>(); }
		public static void DestroyAppSelection(MIAppSelection* p) { EngineHeap.Delete(p); }
	}
}

internal struct VectorSymbolInfo { }
internal struct BitmapSymbolCache { }
internal struct HBITMAP__ { }
internal struct CommandProcessor { }
internal struct MIAppSelection { }
internal struct MIDataEngine { }
