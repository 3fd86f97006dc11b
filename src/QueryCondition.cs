/*
 * Builds query conditions as a fluent chain in which the return type of each step decides what may
 * follow. QueryCondition starts or joins a clause with Criteria, And or Or. An expression operand
 * leads to a ScalarTester, which must then apply a comparison, Between, In, Like or null test;
 * most of those lead back to QueryCondition. Every step creates an element, sets its operator,
 * stores it as CurrNode and calls ApplyOperator. It then passes the resulting CurrNode to the next
 * builder as PrevNode, so the whole chain of builders shares one linked sequence of elements.
 */
namespace Galdezo.NObject
{
	#region Query condition

	public class QueryCondition 
		: OqlMeta
	{
		#region Logical operators

		/// <summary>
		/// The operand's kind picks the next builder. An IScalarExpr still needs a test, so a
		/// ScalarTester is returned, and the parameterless form returns an ExistsTester. A
		/// QueryCondition or string operand yields another QueryCondition, so the chain can go on
		/// at once with And or Or.
		/// </summary>
		public 
		ScalarTester
		Criteria(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.Criteria;
			this.CurrNode = node;

			ApplyOperator();

			// Each call returns a new builder linked through PrevNode rather than this one, so the
			// next step is made on the returned object.
			ScalarTester	another = new ScalarTester();
			another.PrevNode = base.CurrNode;

			return another;
		}

		/// <summary>
		/// No operand is given here; the element from ConditionElement.Create() only carries the
		/// operator, and the ExistsTester returned takes the following step.
		/// </summary>
		public 
		ExistsTester
		Criteria()
		{
			OqlElement		node = ConditionElement.Create();

			node.Operator = Operators.Criteria;
			this.CurrNode = node;

			ApplyOperator();

			ExistsTester	another = new ExistsTester();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		Criteria(
			QueryCondition		expression
		)
		{
			// The other condition chain is handed to ConditionElement.Create as a single operand,
			// so it combines with the current chain as one unit.
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.Criteria;
			this.CurrNode = node;

			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		Criteria(
			string		expression
		)
		{
			// Raw condition text gets no ScalarTester step; the chain returns to QueryCondition
			// directly.
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.Criteria;
			this.CurrNode = node;

			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		/// <summary>
		/// And mirrors Criteria with the same four operand kinds and return types, differing only
		/// in the operator stamped on the element. A chain like Criteria(x).EQ(1).And(y).GT(2)
		/// therefore alternates QueryCondition and ScalarTester.
		/// </summary>
		public 
		ScalarTester
		And(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.And;
			this.CurrNode = node;

			ApplyOperator();

			ScalarTester	another = new ScalarTester();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		ExistsTester
		And()
		{
			OqlElement		node = ConditionElement.Create();

			node.Operator = Operators.And;
			this.CurrNode = node;

			ApplyOperator();

			ExistsTester	another = new ExistsTester();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		And(
			QueryCondition		expression
		)
		{
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.And;
			this.CurrNode = node;

			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public 
		QueryCondition
		And(
			string		expression
		)
		{
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.And;
			this.CurrNode = node;

			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		/// <summary>
		/// Or repeats the And overloads with the Or operator stamped on each element.
		/// </summary>
		public 
		ScalarTester
		Or(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.Or;
			this.CurrNode = node;

			ApplyOperator();

			ScalarTester	another = new ScalarTester();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		ExistsTester
		Or()
		{
			OqlElement		node = ConditionElement.Create();

			node.Operator = Operators.Or;
			this.CurrNode = node;

			ApplyOperator();

			ExistsTester	another = new ExistsTester();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		Or(
			QueryCondition		expression
		)
		{
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.Or;
			this.CurrNode = node;

			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public 
		QueryCondition
		Or(
			string		expression
		)
		{
			OqlElement		node = ConditionElement.Create(expression);

			node.Operator = Operators.Or;
			this.CurrNode = node;

			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		#endregion
	}
	
	/// <summary>
	/// Applies a test to the operand left by Criteria, And or Or. Each comparison has an
	/// IScalarExpr overload for another expression and an object overload for a literal value.
	/// Overload resolution picks the IScalarExpr one for any argument whose static type implements
	/// it, so only other values reach ScalarElement.Create(object).
	/// </summary>
	public class ScalarTester 
		: OqlMeta
	{

		#region Compare operators

		public 
		QueryCondition
		Equal(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Equal;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		/// <summary>
		/// A bare null argument binds to the IScalarExpr overload instead, as IScalarExpr is the
		/// more specific parameter type; a null meant as a value must be typed as object to land
		/// here, and IsNull covers a null test.
		/// </summary>
		public 
		QueryCondition
		Equal(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.Equal;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		NotEqual(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.NotEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		NotEqual(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.NotEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		Greater(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Greater;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		Greater(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.Greater;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		GreaterOrEqual(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.GreaterOrEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		GreaterOrEqual(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.GreaterOrEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		Lesser(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.Lesser;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public 
		QueryCondition
		Lesser(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.Lesser;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public 
		QueryCondition
		LesserOrEqual(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.LesserOrEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public 
		QueryCondition
		LesserOrEqual(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.LesserOrEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		/// <summary>
		/// EQ through LE repeat the six comparisons but set the Short operator codes instead, so
		/// the two spellings stay distinct in the element chain.
		/// </summary>
		public 
		QueryCondition
		EQ(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.ShortEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		EQ(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.ShortEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		NE(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.ShortNotEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		NE(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.ShortNotEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		GT(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.ShortGreater;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		GT(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.ShortGreater;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		GE(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.ShortGreaterOrEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		GE(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.ShortGreaterOrEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		public 
		QueryCondition
		LT(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.ShortLesser;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		LT(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.ShortLesser;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		public 
		QueryCondition
		LE(
			IScalarExpr		expression
		)
		{
			OqlElement		node = ScalarElement.Create(expression);

			node.Operator = Operators.ShortLesserOrEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
		
		public 
		QueryCondition
		LE(
			object			value
		)
		{
			OqlElement		node = ScalarElement.Create(value);

			node.Operator = Operators.ShortLesserOrEqual;
			this.CurrNode = node;
		
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}

		#endregion

		#region Advanced criteria

				#region Between
				/// <summary>
				/// Stamps the Between operator on the given operand and hands the chain to a
				/// BetweenAnd for the following step rather than to a QueryCondition.
				/// </summary>
				public
				BetweenAnd
				Between(
					IScalarExpr		expression
				)
				{
					OqlElement		node = ScalarElement.Create(expression);

					node.Operator = Operators.Between;
					this.CurrNode = node;
				
					ApplyOperator();

					BetweenAnd		another = new BetweenAnd();
					another.PrevNode = base.CurrNode;

					return another;
				}
				public
				BetweenAnd
				Between(
					object			value
				)
				{
					OqlElement		node = ScalarElement.Create(value);

					node.Operator = Operators.Between;
					this.CurrNode = node;
				
					ApplyOperator();

					BetweenAnd		another = new BetweenAnd();
					another.PrevNode = base.CurrNode;

					return another;
				}
				/// <summary>
				/// NotBetween differs from Between only in the operator.
				/// </summary>
				public
				BetweenAnd
				NotBetween(
					IScalarExpr		expression
				)
				{
					OqlElement		node = ScalarElement.Create(expression);

					node.Operator = Operators.NotBetween;
					this.CurrNode = node;
				
					ApplyOperator();

					BetweenAnd		another = new BetweenAnd();
					another.PrevNode = base.CurrNode;

					return another;
				}
				public
				BetweenAnd
				NotBetween(
					object			value
				)
				{
					OqlElement		node = ScalarElement.Create(value);

					node.Operator = Operators.NotBetween;
					this.CurrNode = node;
				
					ApplyOperator();

					BetweenAnd		another = new BetweenAnd();
					another.PrevNode = base.CurrNode;

					return another;
				}

				#endregion

				#region In
				/// <summary>
				/// One call appends two elements. First comes an empty one carrying In; then,
				/// through a fresh ScalarTester linked after it, InList adds a VectorElement of the
				/// values. The separate value parameter means at least one value is required; for
				/// example, In(1, 2, 3) arrives as value 1 and values {2, 3}.
				/// </summary>
				public
				QueryCondition
				In(
					object					value
					,params object[]		values
				)
				{
					OqlElement				node = EmptyElement.Create();

					node.Operator = Operators.In;
					this.CurrNode = node;

					ApplyOperator();

					ScalarTester			another = new ScalarTester();
					another.PrevNode = base.CurrNode;

					return another.InList(value,values);
				}
				/// <summary>
				/// A subquery takes the same two-step path, with InList wrapping the query in a
				/// VectorElement instead of a value list.
				/// </summary>
				public
				QueryCondition
				In(
					SelectQuery		query
				)
				{
					OqlElement				node = EmptyElement.Create();

					node.Operator = Operators.In;
					this.CurrNode = node;

					ApplyOperator();

					ScalarTester			another = new ScalarTester();
					another.PrevNode = base.CurrNode;

					return another.InList(query);
				}

				/// <summary>
				/// NotIn mirrors In, stamping NotIn on the empty leading element; the value list
				/// goes through the same InList.
				/// </summary>
				public
				QueryCondition
				NotIn(
					object					value
					,params object[]		values
				)
				{
					OqlElement				node = EmptyElement.Create();

					node.Operator = Operators.NotIn;
					this.CurrNode = node;

					ApplyOperator();

					ScalarTester			another = new ScalarTester();
					another.PrevNode = base.CurrNode;

					return another.InList(value,values);
				}
				public
				QueryCondition
				NotIn(
					SelectQuery		query
				)
				{
					OqlElement				node = EmptyElement.Create();

					node.Operator = Operators.NotIn;
					this.CurrNode = node;

					ApplyOperator();

					ScalarTester			another = new ScalarTester();
					another.PrevNode = base.CurrNode;

					return another.InList(query);
				}

				/// <summary>
				/// A single string argument binds here rather than to In(object, params object[]),
				/// since string to string is a better conversion than string to object. So In("a")
				/// adds text through TempTester.InText, while In("a", "b") is a list of two values.
				/// </summary>
				public
				QueryCondition
				In(
					string		expression
				)
				{
					OqlElement				node = EmptyElement.Create();

					node.Operator = Operators.In;
					this.CurrNode = node;

					ApplyOperator();

					TempTester				another = new TempTester();
					another.PrevNode = base.CurrNode;

					return another.InText(expression);
				}
				
				/// <summary>
				/// NotIn(string) follows the same text path with the NotIn operator.
				/// </summary>
				public
				QueryCondition
				NotIn(
					string		expression
				)
				{
					OqlElement				node = EmptyElement.Create();

					node.Operator = Operators.NotIn;
					this.CurrNode = node;

					ApplyOperator();

					TempTester				another = new TempTester();
					another.PrevNode = base.CurrNode;

					return another.InText(expression);
				}

				/// <summary>
				/// Called by In and NotIn on the tester linked after their operator element. The
				/// vector carries Newline as its operator, the In or NotIn test having been
				/// recorded by that earlier element.
				/// </summary>
				internal
				QueryCondition
				InList(
					object					value
					,params object[]		values
				)
				{
					OqlElement	node = VectorElement.Create(value,values);

					node.Operator = Operators.Newline;
					this.CurrNode = node;

					ApplyOperator();

					QueryCondition	another = new QueryCondition();
					another.PrevNode = base.CurrNode;

					return another;
				}

				internal
				QueryCondition
				InList(
					SelectQuery query
				)
				{
					// The query is handed to VectorElement.Create whole, giving one element for
					// the subquery just as a value list gives one.
					OqlElement	node = VectorElement.Create(query);

					node.Operator = Operators.Newline;
					this.CurrNode = node;

					ApplyOperator();

					QueryCondition	another = new QueryCondition();
					another.PrevNode = base.CurrNode;

					return another;
				}
				#endregion


				#region Like
				/// <summary>
				/// The pattern is cast to object so ScalarElement.Create takes it through the
				/// object overload as a literal value, not through the string overload that OrderBy
				/// uses for expression text.
				/// </summary>
				public 
				ScalarTesterLikeEscape
				Like(
					string	pattern
				)
				{
					OqlElement				node = ScalarElement.Create((object)pattern);

					node.Operator = Operators.Like;
					this.CurrNode = node;

					ApplyOperator();

					// ScalarTesterLikeEscape is itself a QueryCondition, so Escape is optional and
					// the chain may go straight on with And or Or.
					ScalarTesterLikeEscape	another = new ScalarTesterLikeEscape();
					another.PrevNode = base.CurrNode;

					return another;
				}

				/// <summary>
				/// NotLike matches Like apart from the operator.
				/// </summary>
				public 
				ScalarTesterLikeEscape
				NotLike(
					string	pattern
				)
				{
					OqlElement				node = ScalarElement.Create((object)pattern);

					node.Operator = Operators.NotLike;
					this.CurrNode = node;

					ApplyOperator();

					ScalarTesterLikeEscape	another = new ScalarTesterLikeEscape();
					another.PrevNode = base.CurrNode;

					return another;
				}
				#endregion

				#region Use NULL value
				/// <summary>
				/// A null test has no operand, so an empty element only carries the operator and
				/// the chain returns to QueryCondition.
				/// </summary>
				public
				QueryCondition
				IsNull()
				{
					OqlElement		node = EmptyElement.Create();

					node.Operator = Operators.IsNull;
					this.CurrNode = node;
				
					ApplyOperator();

					QueryCondition	another = new QueryCondition();
					another.PrevNode = base.CurrNode;

					return another;
				}

				/// <summary>
				/// IsNotNull matches IsNull apart from the operator.
				/// </summary>
				public
				QueryCondition
				IsNotNull()
				{
					OqlElement		node = EmptyElement.Create();

					node.Operator = Operators.IsNotNull;
					this.CurrNode = node;
				
					ApplyOperator();

					QueryCondition	another = new QueryCondition();
					another.PrevNode = base.CurrNode;

					return another;
				}

				#endregion

		#endregion
	}

	public class ScalarTesterLikeEscape
		: QueryCondition
	{
		/// <summary>
		/// The escape string is cast to object for the same reason as the Like pattern. The result
		/// is a plain QueryCondition, so Escape can be applied only once after a Like.
		/// </summary>
		public QueryCondition
		Escape(
			string	escape
		)
		{
			OqlElement		node = ScalarElement.Create((object)escape);

			node.Operator = Operators.Escape;
			this.CurrNode = node;
			
			ApplyOperator();

			QueryCondition	another = new QueryCondition();
			another.PrevNode = base.CurrNode;

			return another;
		}
	}
	#endregion
	
}
