using System;
using System.Collections;

namespace Galdezo.NObject
{
	/// <summary>
	/// The base class of the library's read-only collections: a ReadOnlyCollectionBase whose inner list
	/// the subclasses (and only they) may still change.
	/// </summary>
	public abstract class ReadOnlyCollection : ReadOnlyCollectionBase
	{
		protected ReadOnlyCollection()
		{
		}

		/// <summary>
		/// Returns the inner, mutable list of this collection.
		/// </summary>
		protected internal ArrayList HList()
		{
			return InnerList;
		}
	}
}
