/*
 * Declares a FunctionBase subclass with no members beyond an empty internal constructor.
 */
namespace Galdezo.NObject
{
	internal class ValueFunctionDefaults : FunctionBase
	{
		internal ValueFunctionDefaults()
		{
		}

	}
}
