/*
 * Generic event data pairing an index with a non-null value at that index.
 */
using System;

namespace Ellalin.Metrology.Vision.Cognex
{
	/// <summary>
	/// Event data holding an index and the value at that index.
	/// </summary>
	public class EllalinToolGroupEventArgs<T> : EventArgs
	{
		int index;
		T value;
		
		// prevent no parameter ctor
		private EllalinToolGroupEventArgs()
		{
			index = -1;
			value = default(T);
		}
		
		public EllalinToolGroupEventArgs(int index, T value) : this()
		{
			// For a non-nullable value type this comparison is never true, so only null references
			// are rejected.
			if(value == null)
				throw new ArgumentNullException("value");
			
			this.index = index;
			this.value = value;
		}
		
		public int Index
		{
			get { return index; }
		}
		
		public T Value
		{
			get { return value; }
		}
	}
}
