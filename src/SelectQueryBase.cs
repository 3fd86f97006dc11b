/*
 * Lets ~ on a subquery yield a boolean expression that holds one exists node wrapping the
 * subquery.
 */
namespace Galdezo.NObject
{
	public class SelectQueryBase: OqlQuery
	{
		public static BoolExpression operator ~(SelectQueryBase subQuery)
		{
            BoolExpression boolExpr = new BoolExpression();
			OqlElement qElement = ScalarElement.Create((IScalarExpr) subQuery);
			qElement.Operator = Operators.Exists;
			boolExpr.Children.Add(qElement);
			return boolExpr;
		}
	}
}
