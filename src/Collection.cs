using System;
using System.Collections;

namespace Galdezo.NObject
{
	/// <summary>
	/// The base class of the library's collections: a CollectionBase whose inner list is handed to the subclasses.
	/// </summary>
	public abstract class Collection : CollectionBase
	{
		protected Collection()
		{
		}

		/// <summary>
		/// Returns the inner list of this collection.
		/// </summary>
		protected internal ArrayList HList()
		{
			return InnerList;
		}
	}
}
