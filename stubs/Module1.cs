// Engine stand-in: not the native geographic engine, only a plain replacement that lets the
// wrappers run. It keeps what it is given and answers from that. Module1, NativeMethods and
// NWrapper are split by area into the other files of this folder.
using System;
using System.Collections.Generic;

namespace Ixbemex
{
	internal static unsafe partial class Module1
	{
		/// <summary>
		/// Errors the engine has recorded on this thread and not yet reported.
		/// </summary>
		[ThreadStatic]
		private static List<EngineError> s_errors;

		/// <summary>
		/// Records a failure: the module's GUID (as in CoreEngineException's GUID table), the
		/// resource id of its message and up to two arguments for it.
		/// </summary>
		internal static void RecordError(string moduleGuid, int resId, string arg0 = null, string arg1 = null)
		{
			if (s_errors == null)
			{
				s_errors = new List<EngineError>();
			}
			s_errors.Add(new EngineError(moduleGuid, resId, arg0, arg1));
		}

		public static bool HaveIxbemexErrors()
		{
			return s_errors != null && s_errors.Count > 0;
		}

		/// <summary>
		/// Hands back the pending errors in the order they were recorded and clears them.
		/// </summary>
		internal static EngineError[] TakeErrors()
		{
			if (s_errors == null)
			{
				return new EngineError[0];
			}
			EngineError[] errors = s_errors.ToArray();
			s_errors.Clear();
			return errors;
		}
	}

	internal sealed class EngineError
	{
		public readonly string ModuleGuid;
		public readonly int ResId;
		public readonly string Arg0;
		public readonly string Arg1;

		public EngineError(string moduleGuid, int resId, string arg0, string arg1)
		{
			ModuleGuid = moduleGuid;
			ResId = resId;
			Arg0 = arg0;
			Arg1 = arg1;
		}
	}

	internal static unsafe partial class NativeMethods
	{
	}

	internal static unsafe partial class NWrapper
	{
	}
}
