/*
 * Lets query conditions and arithmetic on table fields be written with ordinary C# operators and a
 * few methods. Comparisons, %, Like and In return a new BoolExpression, and + - * / return a new
 * ValueExpression. Every member builds its result the same way. The left operand is wrapped as an
 * OqlElement child, then the right one, so child order follows source order. Each child is tagged
 * with an operator value; only subtraction tags its left child Add. Fields, plain values and
 * ValueFunctions are wrapped by ScalarElement.Create, while a ValueExpression is added as what its
 * Clone() returns, through ValueElement.New. Inside this namespace the bare name FieldInfo binds
 * to this class, not System.Reflection.FieldInfo, because members of the enclosing namespace are
 * found before file-level using imports.
 */
using System.Reflection;
using Galdezo.NObject;

namespace Galdezo.NObject
{
	/// <summary>
	/// <para>Use it with <see cref="TableInfo"/> class.</para>
	/// </summary>
	public class FieldInfo : FieldInfoBase
	{
		/// <summary>
		/// Constructor for FieldInfo class.
		/// </summary>
		/// <param name="owner">The TableInfo class owns FieldInfo class.</param>
		/// <param name="caption">Caption of the field.</param>
		/// <param name="alias">Alias of the field.</param>
		/// <param name="name">Name of the field.</param>
		/// <param name="dataType">Data type of the field.</param>
		/// <param name="width">Width of the field.</param>
		/// <param name="scale">Scale of the field.</param>
		/// <param name="defaultValue">Default value of the field.</param>
		/// <param name="isAutoIncrement">Set true if this field is AutoIn.</param>
		/// <param name="isPrimary">Set true if this field is primary key.</param>
		/// <param name="isNullable">Set true if this field can contains null value.</param>
		/// <param name="isReadOnly">Set true if this field should not to be updated.</param>
		/// <param name="isLazyLoad">Set true if this field is lazy load.</param>
		public FieldInfo(TableInfo owner, string caption, string alias, string name, DataType dataType, int width, int scale, object defaultValue, bool isAutoIncrement, bool isPrimary, bool isNullable, bool isReadOnly, bool isLazyLoad)
			: base(owner, caption, alias, name, dataType, width, scale, defaultValue, isAutoIncrement, isPrimary, isNullable, isReadOnly, isLazyLoad)
		{
		}

		#region Operators

		/// <summary>
		/// Returns a query condition, not a bool, so `a == b` on two fields never compares
		/// references. Use ReferenceEquals or `is null` when a reference test is needed. C#
		/// requires == and != to be declared in pairs, so each == overload here has a != partner
		/// with the same operand types.
		/// </summary>
		public static BoolExpression operator ==(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			// A fresh expression is created on every call, so the same field can take part in
			// several conditions without the results sharing a parent object.
			BoolExpression expr = new BoolExpression();
			// The left operand is added first. Keeping child order equal to operand order is what
			// lets a consumer tell `a > b` from `b > a` in the other overloads.
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			// The comparison is not stored as a separate node. Each operand child carries the
			// operator itself, and both children get the same value here.
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Same two-child shape as ==, with both children tagged NotEqual.
		/// </summary>
		public static BoolExpression operator !=(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// For `price &gt; cost` the result holds two children, price then cost, each tagged
		/// Greater. Nothing normalises direction, so swapping the operands in source swaps the
		/// children.
		/// </summary>
		public static BoolExpression operator >(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Mirrors &gt; with Lesser tags. `a &lt; b` is not rewritten into `b &gt; a`, so both
		/// forms reach whatever reads the expression.
		/// </summary>
		public static BoolExpression operator <(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Greater-or-equal is its own operator value, not a Greater child combined with an Equal
		/// child.
		/// </summary>
		public static BoolExpression operator >=(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Lesser-or-equal is likewise a single tag on each of the two children.
		/// </summary>
		public static BoolExpression operator <=(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// For fields, % has no remainder meaning. It builds a Like condition with the same
		/// children and tags that Like(FieldInfo) builds, so arithmetic modulo cannot be written
		/// with this operator.
		/// </summary>
		public static BoolExpression operator %(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Instance form of the % overload above, with this as the left operand. `a.Like(b)` and `a
		/// % b` yield children in the same order with the same Like tags.
		/// </summary>
		public BoolExpression Like(FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(this);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Chosen when the right side's static type is ValueExpression, for example `total == price
		/// * qty`. There * binds first and returns a ValueExpression, so this overload wins over
		/// the object one because its parameter type is more specific.
		/// </summary>
		public static BoolExpression operator ==(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			// ValueElement.New returns element.Clone(), so the child is what Clone() gives for the
			// argument rather than the argument itself. A null ValueExpression makes that Clone
			// call throw NullReferenceException.
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Same as the ValueExpression == overload, with NotEqual tags on both children.
		/// </summary>
		public static BoolExpression operator !=(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Example: `amount &gt; cost * 2` first builds `cost * 2` through the (FieldInfo, object)
		/// * overload, boxing 2, then lands here. The children are amount (Greater) and the cloned
		/// product (Greater).
		/// </summary>
		public static BoolExpression operator >(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Lesser against a computed expression. The field stays the first child even when the
		/// expression is the larger side of the intended test.
		/// </summary>
		public static BoolExpression operator <(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Same construction as &gt;, with GreaterOrEqual on both children.
		/// </summary>
		public static BoolExpression operator >=(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Same construction as &lt;, with LesserOrEqual on both children.
		/// </summary>
		public static BoolExpression operator <=(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// With a ValueExpression on the right, % still means Like, so the pattern side can be
		/// computed. For example, `name % (prefix + "%")` builds the sum through the (FieldInfo,
		/// object) + overload and then lands here.
		/// </summary>
		public static BoolExpression operator %(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Method form of the % overload taking a ValueExpression. The argument goes through
		/// ValueElement.New in the same way, so a null argument throws there too.
		/// </summary>
		public BoolExpression Like(ValueExpression valueExpression2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(this);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// With a SelectQueryBase on the right, % means In rather than Like. The overload with the
		/// more specific parameter type wins, but only while the query's static type is
		/// SelectQueryBase or derived. The same query held in an object variable binds to the
		/// (FieldInfo, object) overload and becomes Like.
		/// </summary>
		public static BoolExpression operator %(FieldInfo fieldInfo1, SelectQueryBase subQuery)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.In;
			expr.Children.Add(oqlElement1);
			// The explicit cast fixes the argument's static type as IScalarExpr for overload
			// resolution of Create. At run time it throws InvalidCastException if the query object
			// does not implement IScalarExpr, while a null reference passes the cast unchanged.
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create((IScalarExpr)subQuery);
			oqlElement2.Operator = Operators.In;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Method form of the In overload of %. The subquery is cast and wrapped the same way, and
		/// both children are tagged In.
		/// </summary>
		public BoolExpression In(SelectQueryBase subQuery)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(this);
			oqlElement1.Operator = Operators.In;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create((IScalarExpr)subQuery);
			oqlElement2.Operator = Operators.In;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Catch-all for right operands whose static type matches no more specific overload, such
		/// as numbers, strings, dates and variables typed object. `qty == 5` boxes 5 and yields
		/// children qty (Equal) and the element Create makes for 5 (Equal).
		/// </summary>
		public static BoolExpression operator ==(FieldInfo fieldInfo1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			// Only a FieldInfo, ValueExpression or ValueFunction typed as object arrives here. It
			// is then wrapped through the object path rather than through its own dedicated
			// overload.
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Inequality against a plain value. `status != "closed"` binds here, because string
		/// converts only to object among the right-hand parameter types in this file.
		/// </summary>
		public static BoolExpression operator !=(FieldInfo fieldInfo1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// `age &gt; 18` binds here with 18 boxed. The children are age (Greater) and the element
		/// for 18 (Greater).
		/// </summary>
		public static BoolExpression operator >(FieldInfo fieldInfo1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Same shape with Lesser. As elsewhere, no bounds or type compatibility between the field
		/// and the value is checked when the tree is built.
		/// </summary>
		public static BoolExpression operator <(FieldInfo fieldInfo1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >=(FieldInfo fieldInfo1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <=(FieldInfo fieldInfo1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// With a plain value, % is Like. `name % "A%"` puts the string as the right child tagged
		/// Like, and any wildcard characters in it pass through as-is, with nothing escaped here.
		/// </summary>
		public static BoolExpression operator %(FieldInfo fieldInfo1, object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Method form of the (FieldInfo, object) % overload. The value is wrapped by
		/// ScalarElement.Create exactly as there.
		/// </summary>
		public BoolExpression Like(object object2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(this);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Lets a value stand on the left, as in `5 == qty`. The value becomes the first child, so
		/// stored order is value then field, not normalised to field first.
		/// </summary>
		public static BoolExpression operator ==(object object1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator !=(object object1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// `18 &lt; age` binds to the reversed &lt; below, not to this one. Here `100 &gt; price`
		/// stores 100 first and price second, both tagged Greater.
		/// </summary>
		public static BoolExpression operator >(object object1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Reversed Lesser. The value child precedes the field child, matching how the expression
		/// was written.
		/// </summary>
		public static BoolExpression operator <(object object1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >=(object object1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <=(object object1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// % with the value on the left: `"A%" % name` produces Like with the pattern as the first
		/// child, the reverse of `name % "A%"`.
		/// </summary>
		public static BoolExpression operator %(object object1, FieldInfo fieldInfo2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// A ValueFunction operand goes through ScalarElement.Create like fields and values, unlike
		/// a ValueExpression, which goes through ValueElement.New and Clone.
		/// </summary>
		public static BoolExpression operator ==(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Equal;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Equal;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// NotEqual against a ValueFunction, built the same way as ==.
		/// </summary>
		public static BoolExpression operator !=(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.NotEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Greater against a ValueFunction. The field is the first child, and the ValueFunction's
		/// element is the second.
		/// </summary>
		public static BoolExpression operator >(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Greater;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Greater;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Lesser;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator >=(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.GreaterOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		public static BoolExpression operator <=(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.LesserOrEqual;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Like against a ValueFunction, so a function result can serve as the pattern side.
		/// </summary>
		public static BoolExpression operator %(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Method form of the ValueFunction % overload, with this as the left child.
		/// </summary>
		public BoolExpression Like(ValueFunction valueFunction2)
		{
			BoolExpression expr = new BoolExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(this);
			oqlElement1.Operator = Operators.Like;
			expr.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Like;
			expr.Children.Add(oqlElement2);

			return expr;
		}

		/// <summary>
		/// Arithmetic returns a ValueExpression, so results can feed comparisons. For `total == 1 +
		/// price`, + binds first and produces this expression, then the (FieldInfo,
		/// ValueExpression) == overload wraps a clone of it.
		/// </summary>
		public static ValueExpression operator +(object object1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Subtraction is the one operator whose two children get different tags. The left child
		/// keeps Add and only the right one gets Subtract, so `10 - price` stores [10: Add, price:
		/// Subtract]. Every - overload in this file uses the same split, so keep it consistent when
		/// changing any of them.
		/// </summary>
		public static ValueExpression operator -(object object1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Both children are tagged Multiply, in operand order, so `2 * qty` stores 2 first.
		/// </summary>
		public static ValueExpression operator *(object object1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// `100 / qty` stores 100 then qty, both tagged Divide. Nothing is evaluated here, so a
		/// zero divisor is not detected when the tree is built.
		/// </summary>
		public static ValueExpression operator /(object object1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(object1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Sum of two fields: `price + tax` gives [price: Add, tax: Add].
		/// </summary>
		public static ValueExpression operator +(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// `price - discount` gives [price: Add, discount: Subtract], following the same split as
		/// the other subtraction overloads.
		/// </summary>
		public static ValueExpression operator -(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Product of two fields, each child tagged Multiply.
		/// </summary>
		public static ValueExpression operator *(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Quotient of two fields, with the dividend first and the divisor second.
		/// </summary>
		public static ValueExpression operator /(FieldInfo fieldInfo1, FieldInfo fieldInfo2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(fieldInfo2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// `price + 1` binds here with 1 boxed: [price: Add, 1: Add].
		/// </summary>
		public static ValueExpression operator +(FieldInfo fieldInfo1, object object2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// `stock - 1` gives [stock: Add, 1: Subtract].
		/// </summary>
		public static ValueExpression operator -(FieldInfo fieldInfo1, object object2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// `price * 1.2` boxes the double and stores it as the second child tagged Multiply.
		/// </summary>
		public static ValueExpression operator *(FieldInfo fieldInfo1, object object2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// `total / 0` builds a valid tree, because the zero is just another value element here.
		/// </summary>
		public static ValueExpression operator /(FieldInfo fieldInfo1, object object2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(object2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Lets arithmetic nest. `a + b * c` first builds `b * c` through the field-field *
		/// overload, and this overload then adds what Clone() returns for it as the right child.
		/// The tree's shape therefore follows C# precedence and parentheses, since no overload
		/// regroups terms.
		/// </summary>
		public static ValueExpression operator +(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// `a - (b + c)` keeps the whole parenthesised sum as one cloned child tagged Subtract,
		/// next to a tagged Add.
		/// </summary>
		public static ValueExpression operator -(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Product with a computed expression. The ValueExpression child passes through
		/// ValueElement.New, so a null argument throws there.
		/// </summary>
		public static ValueExpression operator *(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// The field is the dividend and the computed expression is the divisor, in that order.
		/// </summary>
		public static ValueExpression operator /(FieldInfo fieldInfo1, ValueExpression valueExpression2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = ValueElement.New(valueExpression2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Sum of a field and a ValueFunction, both wrapped by ScalarElement.Create.
		/// </summary>
		public static ValueExpression operator +(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Subtracting a ValueFunction keeps the same split: the field is tagged Add and the
		/// function is tagged Subtract.
		/// </summary>
		public static ValueExpression operator -(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Add;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Subtract;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Product of a field and a ValueFunction, both children tagged Multiply.
		/// </summary>
		public static ValueExpression operator *(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Multiply;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		/// <summary>
		/// Like every pairing in this file, division by a ValueFunction returns a new
		/// ValueExpression with exactly two children, the field first.
		/// </summary>
		public static ValueExpression operator /(FieldInfo fieldInfo1, ValueFunction valueFunction2)
		{
			ValueExpression valueExpression = new ValueExpression();
			OqlElement oqlElement1 = Galdezo.NObject.ScalarElement.Create(fieldInfo1);
			oqlElement1.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement1);
			OqlElement oqlElement2 = Galdezo.NObject.ScalarElement.Create(valueFunction2);
			oqlElement2.Operator = Operators.Divide;
			valueExpression.Children.Add(oqlElement2);

			return valueExpression;
		}

		#endregion // Operators

	}
}
