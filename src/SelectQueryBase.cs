namespace Galdezo.NObject
{
	public class SelectQueryBase: OqlQuery
	{
		public static BoolExpression operator ~(SelectQueryBase subquery)
		{
            BoolExpression boolExpr = new BoolExpression();
			OqlElement qElement = ScalarElement.Create((IScalarExpr) subquery);
			qElement.Operator = Operators.Exists;
			boolExpr.Children.Add(qElement);
			return boolExpr;
		}
	}
}
