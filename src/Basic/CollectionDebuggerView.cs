/*
 * Gives the debugger a flat array view of a key-value collection, copying all pairs into a new
 * array each time Items is read.
 */
namespace Basic
{
	using System.Collections.Generic;
	using System.Diagnostics;

	internal sealed class CollectionDebuggerView<T, U>
	{
		private readonly ICollection<KeyValuePair<T, U>> c;

		public CollectionDebuggerView(ICollection<KeyValuePair<T, U>> col)
		{
			c = col;
		}

		/// <summary>
		/// RootHidden makes the debugger list the array's pairs directly under the collection, with
		/// no Items node in between.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		public KeyValuePair<T, U>[] Items
		{
			get
			{
				var arr = new KeyValuePair<T, U>[c.Count];
				c.CopyTo(arr, 0);
				return arr;
			}
		} 
	}
}
