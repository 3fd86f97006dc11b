namespace Galdezo.NObject
{
	public class SelectQueryBase: OqlQuery
	{
		public static BoolExpression operator ~(SelectQueryBase iScalarExpr1)
		{
            BoolExpression boolExpr = new BoolExpression();
			OqlElement qElement = ScalarElement.Create((IScalarExpr) iScalarExpr1);
			qElement.Operator = Operators.Exists;
			boolExpr.Children.Add(qElement);
			return boolExpr;
		}
	}
}
