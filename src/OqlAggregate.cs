/*
 * Offers SQL aggregate functions as expression objects. Public static factories return nested
 * classes, and each of those passes a display alias, an upper-case function name and its argument
 * to ValueFunction. Count accepts a scalar or a vector expression, while Sum, Min, Max and Avg
 * accept only scalar ones. Each class also defines explicit conversions from ValueElement and
 * FieldInfo, and Count defines one from TableInfo as well.
 */
using System; 
namespace Galdezo.NObject
{
	/// <summary>
	/// OqlAggregate Function들을 Expression으로 표현한다.
	/// </summary>	
	public class OqlAggregate
	{
		#region - (public static ValueFunction Count(IScalarExpr expr)) -
		public static ValueFunction Count(IScalarExpr expr)
		{
			return new OqlAggregate.Functions.Count(expr);
		}
		#endregion	
		#region - (public static ValueFunction Count(IVectorExpr expr)) -
		/// <summary>
		/// Count is the only aggregate with an overload for vector expressions; the matching Count
		/// constructor shows what that argument becomes.
		/// </summary>
		public static ValueFunction Count(IVectorExpr expr)
		{
			return new OqlAggregate.Functions.Count(expr);
		}
		#endregion		
		#region - (public static ValueFunction Sum(IScalarExpr expr)) -
		public static ValueFunction Sum(IScalarExpr expr)
		{
			return new OqlAggregate.Functions.Sum(expr);
		}
		#endregion	
		#region - (public static ValueFunction Min(IScalarExpr expr)) -
		public static ValueFunction Min(IScalarExpr expr)
		{
			return new OqlAggregate.Functions.Min(expr);
		}
		#endregion	
		#region - (public static ValueFunction Max(IScalarExpr expr)) -
		public static ValueFunction Max(IScalarExpr expr)
		{
			return new OqlAggregate.Functions.Max(expr);
		}
		#endregion		
		#region - (public static ValueFunction Avg(IScalarExpr expr)) -
		public static ValueFunction Avg(IScalarExpr expr)
		{
			return new OqlAggregate.Functions.Avg(expr);
		}
		#endregion	

		/// <summary>
		/// Functions is internal, so code outside the assembly reaches these classes only through
		/// the static factories, typed as ValueFunction.
		/// </summary>
		internal class Functions 
		{
			internal class Count : ValueFunction 
			{ 
				#region - constructor(IScalarExpr) -
				public Count(IScalarExpr expr)
					: base("Count", "COUNT", expr)
				{
				}
				#endregion
				#region - constructor(IVectorExpr) -
				/// <summary>
				/// The vector argument is not passed on. VectorToScalar replaces it with an Id
				/// element named *, whatever the vector holds.
				/// </summary>
				public Count(IVectorExpr expr)
					: base("Count", "COUNT", VectorToScalar(expr))
				{
				}
				#endregion
				#region - (private static OqlElement VectorToScalar(IVectorExpr expr)) -
				/// <summary>
				/// The expression is never read; every call returns a new Id element named *.
				/// </summary>
				private static OqlElement VectorToScalar(IVectorExpr expr)
				{
					return ScalarElement.Id("*");
				}
				#endregion
				#region - operator(ValueElement) as(Count) -
				/// <summary>
				/// These conversions let a ValueElement, FieldInfo or TableInfo be written as a
				/// cast, for example (OqlAggregate.Functions.Count)field. The compiler picks the
				/// constructor that runs from the argument's type.
				/// </summary>
				public static explicit operator OqlAggregate.Functions.Count(ValueElement element)
				{
					return new OqlAggregate.Functions.Count(element);
				}
				#endregion
				#region - operator(FieldInfo) as(Count) -
				public static explicit operator OqlAggregate.Functions.Count(FieldInfo info)
				{
					return new OqlAggregate.Functions.Count(info);
				}
				#endregion
				#region - operator(TableInfo) as(Count) -
				/// <summary>
				/// Only Count converts from TableInfo; the other aggregates convert from
				/// ValueElement and FieldInfo only.
				/// </summary>
				public static explicit operator OqlAggregate.Functions.Count(TableInfo info)
				{
					return new OqlAggregate.Functions.Count(info);
				}
				#endregion

			};

			internal class Sum : ValueFunction 
			{
				#region - constructor(IScalarExpr) -
				/// <summary>
				/// Sum, Min, Max and Avg follow the same pattern as Count with their own alias and
				/// name, and each takes only a scalar expression.
				/// </summary>
				public Sum(IScalarExpr expr)
					: base("Sum", "SUM", expr)
				{
				}
				#endregion

				#region - operator(ValueElement) as(Sum) -
				public static explicit operator OqlAggregate.Functions.Sum(ValueElement element)
				{
					return new OqlAggregate.Functions.Sum(element);
				}
				#endregion
				#region - operator(FieldInfo) as(Sum) -
				public static explicit operator OqlAggregate.Functions.Sum(FieldInfo info)
				{
					return new OqlAggregate.Functions.Sum(info);

				}
				#endregion
			};

			internal class Min : ValueFunction 
			{
				#region - constructor(IScalarExpr) -
				public Min(IScalarExpr expr)
					: base("Min", "MIN", expr)
				{
				}
				#endregion
				#region - operator(ValueElement) as(Min) -
				public static explicit operator OqlAggregate.Functions.Min(ValueElement element)
				{
					return new OqlAggregate.Functions.Min(element);
				}
				#endregion
				#region - operator(FieldInfo) as(Min) -
				public static explicit operator OqlAggregate.Functions.Min(FieldInfo info)
				{
					return new OqlAggregate.Functions.Min(info);

				}
				#endregion
			};
			
			internal class Max : ValueFunction 
			{
				#region - constructor(IScalarExpr) -
				public Max(IScalarExpr expr)
					: base("Max", "MAX", expr)
				{
				}
				#endregion
				#region - operator(ValueElement) as(Max) -
				public static explicit operator OqlAggregate.Functions.Max(ValueElement element)
				{
					return new OqlAggregate.Functions.Max(element);
				}
				#endregion
				#region - operator(FieldInfo) as(Max) -
				public static explicit operator OqlAggregate.Functions.Max(FieldInfo info)
				{
					return new OqlAggregate.Functions.Max(info);

				}
				#endregion
			};
			
			internal class Avg : ValueFunction 
			{
				#region - constructor(IScalarExpr) -
				public Avg(IScalarExpr expr)
					: base("Avg", "AVG", expr)
				{
				}
				#endregion
				#region - operator(ValueElement) as(Avg) -
				public static explicit operator OqlAggregate.Functions.Avg(ValueElement element)
				{
					return new OqlAggregate.Functions.Avg(element);
				}
				#endregion
				#region - operator(FieldInfo) as(Avg) -
				public static explicit operator OqlAggregate.Functions.Avg(FieldInfo info)
				{
					return new OqlAggregate.Functions.Avg(info);

				}
				#endregion
			};		
		}
	}
}
