/*
 * A list of AllType values built on CollectionBase, offering only Add and an indexed getter.
 * Disposal releases nothing.
 */
using TeltaTro.AllTypeWrapper;
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace TeltaTro.DataAccessWrapper
{
	internal class mAllTypeVector : CollectionBase, IDisposable
	{
		private void DisposeManaged()
		{
		}

		public mAllTypeVector()
		{
		}

		public void Add(AllType a)
		{
			base.List.Add(a);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// IndexerName makes At the indexer's compiled property name for other .NET languages,
		/// while C# callers still write v[i].
		/// </summary>
		[IndexerName("At")]
		public AllType this[int i]
		{
			get
			{
				// An out-of-range index throws ArgumentOutOfRangeException here. An item that is
				// not an AllType fails on the cast below.
				object item = base.List[i];
				GC.KeepAlive(this);
				return (AllType)item;
			}
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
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
