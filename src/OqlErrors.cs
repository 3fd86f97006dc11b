using System;

namespace Galdezo.NObject
{
	/// <summary>
	/// OQL 错误信息
	/// </summary>
	internal class OqlErrors
	{
		private OqlErrors(){}

		/// <summary>
		/// The condition (or order) cannot be evaluated in memory.
		/// </summary>
		internal static readonly string OQL_UnknownCondition = "The condition contains an operator or an operand that cannot be evaluated in memory.";
	}
}
