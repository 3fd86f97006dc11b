namespace Galdezo.NObject
{
	/// <summary>
	/// <para>A calculated value made by the arithmetic operators of <see cref="FieldInfo"/>, <see cref="ValueFunction"/> and this class.</para>
	/// <para>It can be compared and calculated further, and used wherever a scalar expression is accepted.</para>
	/// </summary>
	public class ValueExpression : ValueElement
	{
		/// <summary>
		/// Constructor for ValueExpression class.
		/// </summary>
		public ValueExpression()
			: base()
		{
		}

		#region Operators

		public static BoolExpression operator ==(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator !=(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >=(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <=(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator %(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public BoolExpression Like(ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(this);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator %(ValueExpression valueExpression1, SelectQueryBase iScalarExpr2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.In;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create((IScalarExpr)iScalarExpr2);
			oqlElement2.Operator = Operators.In;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public BoolExpression In(SelectQueryBase iScalarExpr2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(this);
			oqlElement1.Operator = Operators.In;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create((IScalarExpr)iScalarExpr2);
			oqlElement2.Operator = Operators.In;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator ==(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator !=(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >=(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <=(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator %(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public BoolExpression Like(FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(this);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator ==(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator !=(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >=(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <=(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator %(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public BoolExpression Like(ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(this);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator ==(ValueExpression valueExpression1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator !=(ValueExpression valueExpression1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >(ValueExpression valueExpression1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <(ValueExpression valueExpression1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >=(ValueExpression valueExpression1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <=(ValueExpression valueExpression1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator %(ValueExpression valueExpression1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public BoolExpression Like(object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = ValueElement.New(this);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator ==(object object1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator !=(object object1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >(object object1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <(object object1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >=(object object1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <=(object object1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator %(object object1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static ValueExpression operator +(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator -(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator *(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator /(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator +(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator -(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator *(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator /(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator +(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator -(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator *(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator /(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator +(ValueExpression valueExpression1, object object2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator -(ValueExpression valueExpression1, object object2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator *(ValueExpression valueExpression1, object object2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator /(ValueExpression valueExpression1, object object2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = ValueElement.New(valueExpression1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator +(object object1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator -(object object1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator *(object object1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		public static ValueExpression operator /(object object1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		#endregion // Operators

	}
}
