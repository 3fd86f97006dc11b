using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// OQL settings. Nothing in the library names a setting to load or check, so both calls do nothing.
	/// </summary>
	internal static class OqlConfig
	{
		/// <summary>
		/// Called when an ObjectManager is created.
		/// </summary>
		internal static void EnsureLoaded()
		{
		}

		/// <summary>
		/// Called before an OQL statement is written as SQL text.
		/// </summary>
		internal static void Validate()
		{
		}
	}
}
