namespace Galdezo.NObject
{
	/// <summary>
	/// This class is used to be handled as equal to <see cref="OqlElement"/> class in Oql working process.
	/// </summary>
	public class ValueElement : OqlElement, IScalarExpr
	{
		/// <summary>
		/// Constructor for ValueElement.
		/// </summary>
		public ValueElement()
			: base("ValueElement")
		{
		}

		/// <summary>
		/// Gets the instance of <see cref="OqlElement"/>.
		/// </summary>
		public static OqlElement New(OqlElement element)
		{
			return element.Clone();
		}
		#region IScalarExpr Members

		OqlElement IScalarExpr.GetScalarElement()
		{
            return this;
		}

		#endregion

	}
}
