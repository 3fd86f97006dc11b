using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// Base of ValueFunctionDefaults.
	/// </summary>
	internal abstract class FunctionBase
	{
		protected FunctionBase()
		{
		}
	}
}
