/*
 * Builds OQL expression trees rather than computing values: every comparison, Like, In and
 * arithmetic operator here makes a new BoolExpression or ValueExpression node and hands it to
 * Pair, which appends the left and right operands as children, in source order, each tagged with
 * an operator. ValueExpression operands are wrapped with ValueElement.New, while fields,
 * functions, subqueries and plain values go through ScalarElement.Create. Arithmetic results are
 * ValueExpressions, so they can be combined again: for a ValueExpression e, (e + 1) * 2 gives a
 * Multiply node whose first child wraps the Add node built for e + 1 and whose second child holds
 * 2.
 */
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

		/// <summary>
		/// Returns a BoolExpression, not a bool, so writing a == b between ValueExpressions builds
		/// an Equal condition instead of testing identity; a reference check on two
		/// ValueExpressions needs object.ReferenceEquals. Both children get the same Equal tag.
		/// </summary>
		public static BoolExpression operator ==(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Equal, ValueElement.New(valueExpression2), Operators.Equal);
		}

		/// <summary>
		/// Same shape as ==, with NotEqual on both children.
		/// </summary>
		public static BoolExpression operator !=(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.NotEqual, ValueElement.New(valueExpression2), Operators.NotEqual);
		}

		/// <summary>
		/// The comparison operators differ only in the tag they put on both children: Greater here,
		/// then Lesser, GreaterOrEqual and LesserOrEqual below.
		/// </summary>
		public static BoolExpression operator >(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Greater, ValueElement.New(valueExpression2), Operators.Greater);
		}

		public static BoolExpression operator <(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Lesser, ValueElement.New(valueExpression2), Operators.Lesser);
		}

		public static BoolExpression operator >=(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.GreaterOrEqual, ValueElement.New(valueExpression2), Operators.GreaterOrEqual);
		}

		public static BoolExpression operator <=(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.LesserOrEqual, ValueElement.New(valueExpression2), Operators.LesserOrEqual);
		}

		/// <summary>
		/// C# has no LIKE operator, so % between two ValueExpressions builds a Like condition, with
		/// the right operand as the pattern.
		/// </summary>
		public static BoolExpression operator %(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Like, ValueElement.New(valueExpression2), Operators.Like);
		}

		/// <summary>
		/// Method form of % for readability; this becomes the first child, so the node is the same
		/// as this % valueExpression2.
		/// </summary>
		public BoolExpression Like(ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), ValueElement.New(this), Operators.Like, ValueElement.New(valueExpression2), Operators.Like);
		}

		/// <summary>
		/// With a SelectQueryBase on the right, % means IN, not LIKE. The choice is made by the
		/// static type: a query held in a variable typed object binds to the object overload and
		/// becomes a Like node instead. The cast to IScalarExpr throws InvalidCastException when
		/// the query type does not implement that interface.
		/// </summary>
		public static BoolExpression operator %(ValueExpression valueExpression1, SelectQueryBase subQuery)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.In, Galdezo.NObject.ScalarElement.Create((IScalarExpr)subQuery), Operators.In);
		}

		/// <summary>
		/// Method form of the IN overload of %; builds the same node with this as the first child.
		/// </summary>
		public BoolExpression In(SelectQueryBase subQuery)
		{
			return Pair(new BoolExpression(), ValueElement.New(this), Operators.In, Galdezo.NObject.ScalarElement.Create((IScalarExpr)subQuery), Operators.In);
		}

		/// <summary>
		/// Overloads taking a FieldInfo on the right compare the calculated value with a column,
		/// for example e &gt; O.Amount; the field goes through ScalarElement.Create and the tags
		/// follow the same pattern as the ValueExpression overloads.
		/// </summary>
		public static BoolExpression operator ==(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Equal, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Equal);
		}

		public static BoolExpression operator !=(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.NotEqual, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.NotEqual);
		}

		public static BoolExpression operator >(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Greater, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Greater);
		}

		public static BoolExpression operator <(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Lesser, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Lesser);
		}

		public static BoolExpression operator >=(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.GreaterOrEqual, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.GreaterOrEqual);
		}

		public static BoolExpression operator <=(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.LesserOrEqual, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.LesserOrEqual);
		}

		public static BoolExpression operator %(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Like, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Like);
		}

		/// <summary>
		/// Method form of % with a field as the pattern.
		/// </summary>
		public BoolExpression Like(FieldInfo fieldInfo2)
		{
			return Pair(new BoolExpression(), ValueElement.New(this), Operators.Like, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Like);
		}

		/// <summary>
		/// Overloads taking a ValueFunction on the right; the function result is wrapped by
		/// ScalarElement.Create, otherwise identical to the FieldInfo group.
		/// </summary>
		public static BoolExpression operator ==(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Equal, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Equal);
		}

		public static BoolExpression operator !=(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.NotEqual, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.NotEqual);
		}

		public static BoolExpression operator >(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Greater, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Greater);
		}

		public static BoolExpression operator <(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Lesser, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Lesser);
		}

		public static BoolExpression operator >=(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.GreaterOrEqual, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.GreaterOrEqual);
		}

		public static BoolExpression operator <=(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.LesserOrEqual, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.LesserOrEqual);
		}

		public static BoolExpression operator %(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Like, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Like);
		}

		public BoolExpression Like(ValueFunction valueFunction2)
		{
			return Pair(new BoolExpression(), ValueElement.New(this), Operators.Like, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Like);
		}

		/// <summary>
		/// Catch-all for constants: any right operand whose static type matches no more specific
		/// overload lands here and is passed to ScalarElement.Create, which decides how the value
		/// is represented in the tree.
		/// </summary>
		public static BoolExpression operator ==(ValueExpression valueExpression1, object object2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Equal, Galdezo.NObject.ScalarElement.Create(object2), Operators.Equal);
		}

		public static BoolExpression operator !=(ValueExpression valueExpression1, object object2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.NotEqual, Galdezo.NObject.ScalarElement.Create(object2), Operators.NotEqual);
		}

		public static BoolExpression operator >(ValueExpression valueExpression1, object object2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Greater, Galdezo.NObject.ScalarElement.Create(object2), Operators.Greater);
		}

		public static BoolExpression operator <(ValueExpression valueExpression1, object object2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Lesser, Galdezo.NObject.ScalarElement.Create(object2), Operators.Lesser);
		}

		public static BoolExpression operator >=(ValueExpression valueExpression1, object object2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.GreaterOrEqual, Galdezo.NObject.ScalarElement.Create(object2), Operators.GreaterOrEqual);
		}

		public static BoolExpression operator <=(ValueExpression valueExpression1, object object2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.LesserOrEqual, Galdezo.NObject.ScalarElement.Create(object2), Operators.LesserOrEqual);
		}

		/// <summary>
		/// With a constant on the right, e % "A%" yields a Like node whose second child holds the
		/// pattern "A%".
		/// </summary>
		public static BoolExpression operator %(ValueExpression valueExpression1, object object2)
		{
			return Pair(new BoolExpression(), ValueElement.New(valueExpression1), Operators.Like, Galdezo.NObject.ScalarElement.Create(object2), Operators.Like);
		}

		/// <summary>
		/// Method form of % against a constant.
		/// </summary>
		public BoolExpression Like(object object2)
		{
			return Pair(new BoolExpression(), ValueElement.New(this), Operators.Like, Galdezo.NObject.ScalarElement.Create(object2), Operators.Like);
		}

		/// <summary>
		/// Constant on the left, as in 5 &lt; e. The operands keep their written order, so the
		/// constant is the first child; swapping them would reverse the meaning of the ordered
		/// comparisons.
		/// </summary>
		public static BoolExpression operator ==(object object1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.Equal, ValueElement.New(valueExpression2), Operators.Equal);
		}

		public static BoolExpression operator !=(object object1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.NotEqual, ValueElement.New(valueExpression2), Operators.NotEqual);
		}

		public static BoolExpression operator >(object object1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.Greater, ValueElement.New(valueExpression2), Operators.Greater);
		}

		public static BoolExpression operator <(object object1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.Lesser, ValueElement.New(valueExpression2), Operators.Lesser);
		}

		public static BoolExpression operator >=(object object1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.GreaterOrEqual, ValueElement.New(valueExpression2), Operators.GreaterOrEqual);
		}

		public static BoolExpression operator <=(object object1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.LesserOrEqual, ValueElement.New(valueExpression2), Operators.LesserOrEqual);
		}

		/// <summary>
		/// There is no Like method for this order, since an object on the left has no instance
		/// method to call; only the operator form exists.
		/// </summary>
		public static BoolExpression operator %(object object1, ValueExpression valueExpression2)
		{
			return Pair(new BoolExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.Like, ValueElement.New(valueExpression2), Operators.Like);
		}

		/// <summary>
		/// Arithmetic operators return a ValueExpression, so their result can be compared or
		/// calculated further; the Add tag goes on both children.
		/// </summary>
		public static ValueExpression operator +(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Add, ValueElement.New(valueExpression2), Operators.Add);
		}

		/// <summary>
		/// Unlike the other operators, subtraction tags the left child Add and the right child
		/// Subtract, so a - b is stored as the children a (Add) and b (Subtract).
		/// </summary>
		public static ValueExpression operator -(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Add, ValueElement.New(valueExpression2), Operators.Subtract);
		}

		/// <summary>
		/// Multiply, then Divide below, use the same tag on both children, like the comparisons.
		/// </summary>
		public static ValueExpression operator *(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Multiply, ValueElement.New(valueExpression2), Operators.Multiply);
		}

		public static ValueExpression operator /(ValueExpression valueExpression1, ValueExpression valueExpression2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Divide, ValueElement.New(valueExpression2), Operators.Divide);
		}

		/// <summary>
		/// Arithmetic with a column on the right, for example e * O.Amount; the field is wrapped by
		/// ScalarElement.Create.
		/// </summary>
		public static ValueExpression operator +(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Add, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Add);
		}

		/// <summary>
		/// Same Add then Subtract tagging as the ValueExpression subtraction.
		/// </summary>
		public static ValueExpression operator -(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Add, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Subtract);
		}

		public static ValueExpression operator *(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Multiply, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Multiply);
		}

		public static ValueExpression operator /(ValueExpression valueExpression1, FieldInfo fieldInfo2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Divide, Galdezo.NObject.ScalarElement.Create(fieldInfo2), Operators.Divide);
		}

		/// <summary>
		/// Arithmetic with a function result on the right; tagging matches the FieldInfo group,
		/// including Add/Subtract for -.
		/// </summary>
		public static ValueExpression operator +(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Add, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Add);
		}

		public static ValueExpression operator -(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Add, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Subtract);
		}

		public static ValueExpression operator *(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Multiply, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Multiply);
		}

		public static ValueExpression operator /(ValueExpression valueExpression1, ValueFunction valueFunction2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Divide, Galdezo.NObject.ScalarElement.Create(valueFunction2), Operators.Divide);
		}

		/// <summary>
		/// Arithmetic with a constant on the right, for example e + 1, where 1 goes through
		/// ScalarElement.Create.
		/// </summary>
		public static ValueExpression operator +(ValueExpression valueExpression1, object object2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Add, Galdezo.NObject.ScalarElement.Create(object2), Operators.Add);
		}

		public static ValueExpression operator -(ValueExpression valueExpression1, object object2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Add, Galdezo.NObject.ScalarElement.Create(object2), Operators.Subtract);
		}

		public static ValueExpression operator *(ValueExpression valueExpression1, object object2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Multiply, Galdezo.NObject.ScalarElement.Create(object2), Operators.Multiply);
		}

		public static ValueExpression operator /(ValueExpression valueExpression1, object object2)
		{
			return Pair(new ValueExpression(), ValueElement.New(valueExpression1), Operators.Divide, Galdezo.NObject.ScalarElement.Create(object2), Operators.Divide);
		}

		/// <summary>
		/// Constant on the left, as in 1 - e or 10 / e; keeping the constant as the first child
		/// preserves the order that - and / depend on.
		/// </summary>
		public static ValueExpression operator +(object object1, ValueExpression valueExpression2)
		{
			return Pair(new ValueExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.Add, ValueElement.New(valueExpression2), Operators.Add);
		}

		/// <summary>
		/// The constant gets Add and the expression Subtract, so 1 - e is stored as the children 1
		/// (Add) and e (Subtract).
		/// </summary>
		public static ValueExpression operator -(object object1, ValueExpression valueExpression2)
		{
			return Pair(new ValueExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.Add, ValueElement.New(valueExpression2), Operators.Subtract);
		}

		public static ValueExpression operator *(object object1, ValueExpression valueExpression2)
		{
			return Pair(new ValueExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.Multiply, ValueElement.New(valueExpression2), Operators.Multiply);
		}

		public static ValueExpression operator /(object object1, ValueExpression valueExpression2)
		{
			return Pair(new ValueExpression(), Galdezo.NObject.ScalarElement.Create(object1), Operators.Divide, ValueElement.New(valueExpression2), Operators.Divide);
		}

		#endregion // Operators

		#region Helper

		/// <summary>
		/// Adds the two operands to the expression, each with its operator.
		/// </summary>
		private static T Pair<T>(T expression, OqlElement oqlElement1, OqlOperator operator1, OqlElement oqlElement2, OqlOperator operator2) where T : OqlElement
		{
			// Each operand's tag is set before it is appended, so the element already carries its
			// tag when it becomes a child; the generic T lets one helper fill and return either a
			// BoolExpression or a ValueExpression without a cast.
			oqlElement1.Operator = operator1;
			expression.Children.Add(oqlElement1);
			oqlElement2.Operator = operator2;
			expression.Children.Add(oqlElement2);
			// Returns the node it was given, so callers can build and return it in one expression.
			return expression;
		}

		#endregion
	}
}
