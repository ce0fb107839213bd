// Engine stand-in: how its objects live in unmanaged memory. A plain value type keeps its
// fields in its struct; one that must hold managed data is a single GCHandle slot to a small
// managed state object.
using System;
using System.Runtime.InteropServices;

namespace Ixbemex
{
	internal static unsafe class EngineHeap
	{
		public static T* New<T>() where T : unmanaged
		{
			return (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));
		}

		public static T* New<T>(T value) where T : unmanaged
		{
			T* p = New<T>();
			*p = value;
			return p;
		}

		public static void Delete(void* p)
		{
			NativeMemory.Free(p);
		}

		/// <summary>
		/// Allocates an object of type T whose first pointer-sized slot holds a handle to state.
		/// </summary>
		public static T* NewHandle<T>(object state) where T : unmanaged
		{
			T* p = (T*)NativeMemory.AllocZeroed((nuint)Math.Max(sizeof(T), sizeof(IntPtr)));
			*(IntPtr*)p = GCHandle.ToIntPtr(GCHandle.Alloc(state));
			return p;
		}

		/// <summary>
		/// The state behind an object made by NewHandle, or null for a null object or slot.
		/// </summary>
		public static S State<S>(void* p) where S : class
		{
			if (p == null || *(IntPtr*)p == IntPtr.Zero)
			{
				return null;
			}
			return GCHandle.FromIntPtr(*(IntPtr*)p).Target as S;
		}

		/// <summary>
		/// Frees the handle and the object made by NewHandle.
		/// </summary>
		public static void DeleteHandle(void* p)
		{
			if (p == null)
			{
				return;
			}
			if (*(IntPtr*)p != IntPtr.Zero)
			{
				GCHandle.FromIntPtr(*(IntPtr*)p).Free();
			}
			NativeMemory.Free(p);
		}
	}
}
