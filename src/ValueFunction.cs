/*
 * Turns C# operators applied to a ValueFunction into query expression trees instead of evaluating
 * them. Comparison operators, `%` and the Like and In methods return a new BoolExpression.
 * Arithmetic operators return a new ValueExpression. Both are built the same way: the two operands
 * are wrapped as OqlElement children, left first, and each child gets an Operators tag.
 * ValueExpression operands are wrapped with ValueElement.New and all other operands with
 * ScalarElement.Create. Overloads taking object on either side let a plain value stand as either
 * operand.
 */
namespace Galdezo.NObject
{
	/// <summary>
	/// Gives ValueFunction operands a full set of comparison and arithmetic operators. Because `==`
	/// and `!=` return BoolExpression, `f == g` on two instances builds a query condition and does
	/// not test reference identity, so use object.ReferenceEquals for identity checks. Each
	/// comparison overload has a partner with the same parameter types (`==` with `!=`, `&lt;` with
	/// `&gt;`, `&lt;=` with `&gt;=`), as C# requires.
	/// </summary>
	public class ValueFunction:ScalarFunction
	{

		/// <summary>
		/// 构造函数
		/// </summary>
		protected ValueFunction(string alias, string name, params object[] paramsList):base(alias,name,paramsList)
		{
			
		}
		/// <summary>
		/// 比较运算
		/// </summary>
        public static BoolExpression operator %(ValueFunction valueFunction1, SelectQueryBase subQuery)
		{
			// Although `%` means Like elsewhere in this class, this overload tags both children
			// In, so `f % subQuery` gives an In condition whose right child is the subquery. A
			// right operand whose compile-time type is SelectQueryBase picks this overload over
			// the object one, because it is more specific.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			// The left and right children carry the same tag. That holds for every method in this
			// class except subtraction.
			left.Operator = Operators.In;
			// Both children have the same tag, so the order of the two Add calls is the only thing
			// that tells left from right: Children[0] is the left operand and Children[1] the
			// right.
			expression.Children.Add(left);
			// The subquery reaches ScalarElement.Create as an IScalarExpr. If its runtime type
			// does not implement that interface, the explicit cast throws InvalidCastException.
			OqlElement right = ScalarElement.Create((IScalarExpr)subQuery);
			right.Operator = Operators.In;
			expression.Children.Add(right);
			return expression;
		}

        /// <summary>
        /// Method form of the `%` subquery operator, with this as the left operand. It builds the
        /// same two-child In tree, so either spelling gives the same result.
        /// </summary>
        public BoolExpression In(SelectQueryBase subQuery)
        {
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(this);
			left.Operator = Operators.In;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create((IScalarExpr)subQuery);
			right.Operator = Operators.In;
			expression.Children.Add(right);
			return expression;
        }

		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator ==(ValueFunction valueFunction1, object object2)
		{
			// Wraps a plain value as the right operand. For example, `f == 5` gives a
			// BoolExpression whose children are the wrapped f and the wrapped 5, both tagged
			// Equal. A right operand whose compile-time type is ValueExpression, FieldInfo or
			// ValueFunction picks its more specific overload instead.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Equal;
			expression.Children.Add(left);
			// Overloads are chosen from the compile-time type. A ValueExpression or FieldInfo held
			// in an object variable lands here and is wrapped by ScalarElement.Create, not
			// ValueElement.New.
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Equal;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator !=(ValueFunction valueFunction1, object object2)
		{
			// Tags both children NotEqual. For example, `f != 0` gives children [f, 0], each
			// marked NotEqual, with no separate negation node.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.NotEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.NotEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >(ValueFunction valueFunction1, object object2)
		{
			// Operand order matters here. `f > 5` puts f first and 5 second, both tagged Greater.
			// `5 > f` goes to the object-first overload further down and puts 5 first.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Greater;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Greater;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <(ValueFunction valueFunction1, object object2)
		{
			// Builds a Lesser tree rather than flipping to Greater, so `f < 5` stays as [f, 5]
			// tagged Lesser. Nothing in this class normalizes the direction of a comparison.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Lesser;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Lesser;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >=(ValueFunction valueFunction1, object object2)
		{
			// Tags both children GreaterOrEqual. A range such as 1 to 9 needs one call per bound
			// (`f >= 1` and `f <= 9`), and the two results are combined outside this class.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <=(ValueFunction valueFunction1, object object2)
		{
			// Mirror of `>=` with the LesserOrEqual tag. The right operand always goes through
			// ScalarElement.Create, since its parameter type is object.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.LesserOrEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.LesserOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator %(ValueFunction valueFunction1, object object2)
		{
			// `%` stands for Like here, so `f % pattern` gives children [f, pattern], both tagged
			// Like.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
		}
        /// <summary>
        /// 比较运算
        /// </summary>
        public BoolExpression Like(object object2)
        {
			// Named equivalent of the `%` operator above, with this as the left operand. It builds
			// the identical two-child Like tree.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(this);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
        }

		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator ==(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// The right operand is an already built ValueExpression and is wrapped with
			// ValueElement.New. Trace for `f == g + 1`, with g a ValueFunction: `g + 1` first
			// becomes a ValueExpression through the object overload of `+`, then this overload
			// nests that subtree as the right child tagged Equal.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Equal;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Equal;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator !=(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// Same shape as the ValueExpression `==` overload, with both children tagged NotEqual.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.NotEqual;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.NotEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// For `f > a * b`, with a and b ValueFunctions, the `*` operator builds the product
			// first. This overload then nests it as the right child, tagged Greater.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Greater;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Greater;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// Tags both children Lesser, with the ValueExpression nested through ValueElement.New
			// as the right child.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Lesser;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Lesser;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >=(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// Tags both children GreaterOrEqual, with the computed expression as the right child.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <=(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// Tags both children LesserOrEqual, with the computed expression as the right child.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.LesserOrEqual;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.LesserOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator %(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// Like against a computed ValueExpression. The subtree becomes the second child and
			// both children are tagged Like.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
		}
        /// <summary>
        /// 比较运算
        /// </summary>
        public  BoolExpression  Like(ValueExpression valueExpression2)
        {
			// Named form of the `%` ValueExpression overload, with this as the left operand.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(this);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
        }
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator ==(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// FieldInfo right operands are wrapped by ScalarElement.Create, like plain values. For
			// example, `f == field` gives [f, field], both tagged Equal.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Equal;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Equal;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator !=(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Tags both children NotEqual, with the FieldInfo second.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.NotEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.NotEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Tags both children Greater, with f first and the FieldInfo second.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Greater;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Greater;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Tags both children Lesser, with f first and the FieldInfo second.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Lesser;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Lesser;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >=(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Tags both children GreaterOrEqual, with the FieldInfo as the right child.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <=(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Tags both children LesserOrEqual, with the FieldInfo as the right child.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.LesserOrEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.LesserOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator %(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// `%` against a FieldInfo means Like, with f as the first child.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
		}
        /// <summary>
        /// 比较运算      
        /// </summary>
        public BoolExpression Like(FieldInfo fieldInfo2)
        {
			// Named form of the `%` FieldInfo overload, with this as the left operand.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(this);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
        }

		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator ==(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Picked when both sides are ValueFunctions at compile time, since it is more specific
			// than both (ValueFunction, object) and (object, ValueFunction). Without it, `f == g`
			// would be ambiguous between those two.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Equal;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Equal;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator !=(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Tags both children NotEqual. It is needed for the same ambiguity reason as the
			// ValueFunction `==` overload.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.NotEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.NotEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Tags both children Greater. `f > g` keeps f as Children[0] and g as Children[1].
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Greater;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Greater;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Tags both children Lesser, keeping the written order of the two functions.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Lesser;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Lesser;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >=(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Tags both children GreaterOrEqual, with the left function first.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <=(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Tags both children LesserOrEqual, with the left function first.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.LesserOrEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.LesserOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator %(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Like between two functions, with both tagged Like and the left function as
			// Children[0].
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
		}
        /// <summary>
        /// 比较运算       
        /// </summary>        
        public BoolExpression Like(ValueFunction valueFunction2)
        {
			// Named form of the `%` ValueFunction overload, with this as the first child.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(this);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
        }		
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator ==(object object1, ValueFunction valueFunction2)
		{
			// Lets a plain value sit on the left, as in `5 == f`. The value stays Children[0], so
			// the tree keeps the written order rather than moving f to the front.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.Equal;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Equal;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator !=(object object1, ValueFunction valueFunction2)
		{
			// Tags both children NotEqual, with the plain value first.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.NotEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.NotEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >(object object1, ValueFunction valueFunction2)
		{
			// `5 > f` gives [5, f] tagged Greater. It means the same as `f < 5` but produces a
			// different tree.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.Greater;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Greater;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <(object object1, ValueFunction valueFunction2)
		{
			// Tags both children Lesser, with the plain value as the first child.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.Lesser;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Lesser;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator >=(object object1, ValueFunction valueFunction2)
		{
			// Tags both children GreaterOrEqual, with the plain value first and f second.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.GreaterOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator <=(object object1, ValueFunction valueFunction2)
		{
			// Tags both children LesserOrEqual, with the plain value first and f second.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.LesserOrEqual;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.LesserOrEqual;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 比较运算
		/// </summary>
		public static BoolExpression operator %(object object1, ValueFunction valueFunction2)
		{
			// Like with the plain value as the first child and f as the second, both tagged Like.
			BoolExpression expression = new BoolExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.Like;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Like;
			expression.Children.Add(right);
			return expression;
		}

        /// <summary>
        /// 数值加
        /// </summary>
        public static ValueExpression operator +(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Arithmetic operators return ValueExpression, so the sum can feed a further
			// comparison. For example, `g > f + field`, with g a ValueFunction, reaches the
			// ValueExpression overload of `>`.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Add;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值减
		/// </summary>
		public static ValueExpression operator -(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Subtraction breaks the same-tag pattern: the left child is tagged Add and only the
			// right child Subtract. For example, `f - field` gives [f tagged Add, field tagged
			// Subtract].
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Subtract;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值乘
		/// </summary>
		public static ValueExpression operator *(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Tags both children Multiply, with f first and the FieldInfo second.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Multiply;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Multiply;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值除
		/// </summary>
		public static ValueExpression operator /(ValueFunction valueFunction1, FieldInfo fieldInfo2)
		{
			// Only builds the tree. Nothing here inspects the divisor, because no value is
			// computed.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Divide;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(fieldInfo2);
			right.Operator = Operators.Divide;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值加
		/// </summary>
		public static ValueExpression operator +(ValueFunction valueFunction1, object object2)
		{
			// `f + 1` gives [f, 1], both tagged Add.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Add;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值减
		/// </summary>
		public static ValueExpression operator -(ValueFunction valueFunction1, object object2)
		{
			// `f - 1` gives [f tagged Add, 1 tagged Subtract], following the subtraction pattern.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Subtract;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值乘
		/// </summary>
		public static ValueExpression operator *(ValueFunction valueFunction1, object object2)
		{
			// Tags both children Multiply, with the plain value wrapped by ScalarElement.Create.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Multiply;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Multiply;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值除
		/// </summary>
		public static ValueExpression operator /(ValueFunction valueFunction1, object object2)
		{
			// Tags both children Divide, with f as the dividend child first.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Divide;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(object2);
			right.Operator = Operators.Divide;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值加
		/// </summary>
		public static ValueExpression operator +(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// Nests an already built ValueExpression as the right child through ValueElement.New.
			// For example, `f + (g * 2)` keeps the product as its own subtree, and this method
			// does not flatten it into the new node's children.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Add;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值减
		/// </summary>
		public static ValueExpression operator -(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// `f - (g + 1)` gives [f tagged Add, subtree tagged Subtract], so the Subtract tag
			// sits on the nested subtree as a whole.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Subtract;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值乘
		/// </summary>
		public static ValueExpression operator *(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// Tags both children Multiply, with the computed expression nested as the second
			// child.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Multiply;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Multiply;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值除
		/// </summary>
		public static ValueExpression operator /(ValueFunction valueFunction1, ValueExpression valueExpression2)
		{
			// Tags both children Divide, with the computed expression nested as the divisor child.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Divide;
			expression.Children.Add(left);
			OqlElement right = ValueElement.New(valueExpression2);
			right.Operator = Operators.Divide;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值加
		/// </summary>
		public static ValueExpression operator +(object object1, ValueFunction valueFunction2)
		{
			// `1 + f` keeps 1 as Children[0]. When both sides are ValueFunctions, the
			// (ValueFunction, ValueFunction) overload wins instead.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Add;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值减
		/// </summary>
		public static ValueExpression operator -(object object1, ValueFunction valueFunction2)
		{
			// `10 - f` gives [10 tagged Add, f tagged Subtract], keeping the written order of the
			// operands.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Subtract;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值乘
		/// </summary>
		public static ValueExpression operator *(object object1, ValueFunction valueFunction2)
		{
			// Tags both children Multiply, with the plain value first.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.Multiply;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Multiply;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值除
		/// </summary>
		public static ValueExpression operator /(object object1, ValueFunction valueFunction2)
		{
			// `10 / f` gives [10, f], both tagged Divide, with the plain value as the first child.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(object1);
			left.Operator = Operators.Divide;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Divide;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值加
		/// </summary>
		public static ValueExpression operator +(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Needed alongside the object overloads for the same reason as the ValueFunction `==`
			// overload: with only (ValueFunction, object) and (object, ValueFunction), `f + g`
			// would be ambiguous.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Add;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值减
		/// </summary>
		public static ValueExpression operator -(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// `f - g` gives [f tagged Add, g tagged Subtract], following the subtraction pattern.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Add;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Subtract;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值乘
		/// </summary>
		public static ValueExpression operator *(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Tags both children Multiply, with f first and g second.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Multiply;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Multiply;
			expression.Children.Add(right);
			return expression;
		}
		/// <summary>
		/// 数值除
		/// </summary>
		public static ValueExpression operator /(ValueFunction valueFunction1, ValueFunction valueFunction2)
		{
			// Tags both children Divide, keeping the written order of f and g.
			ValueExpression expression = new ValueExpression();
			OqlElement left = ScalarElement.Create(valueFunction1);
			left.Operator = Operators.Divide;
			expression.Children.Add(left);
			OqlElement right = ScalarElement.Create(valueFunction2);
			right.Operator = Operators.Divide;
			expression.Children.Add(right);
			return expression;
		}		
	}
}
