/*
 * Builds OQL statements through fluent chains and C# operator overloads, renders them as SQL text
 * and compares that text exactly, so spacing, quoting and brackets all matter. Every rendering
 * passes through Sql, which also checks that brackets outside literals balance and that literal
 * quotes pair up. Most tests only render. QueriesRunOnPostgres also executes inserts, updates,
 * object queries and a grouped data set against a database from Db.Fresh. The All and AllOrders
 * prefixes are what SelectFrom renders before the condition.
 */
using System;
using System.Data;
using Galdezo.NObject;
using Xunit;

namespace Galdezo.NObject.Tests
{
	/// <summary>
	/// OQL built through the fluent API and the C# operators, written as SQL text, and run on PostgreSQL.
	/// </summary>
	public class OqlTests
	{
		/// <summary>
		/// C and O provide the Customers and Orders columns used both in rendered text and in the
		/// live queries.
		/// </summary>
		private static readonly CustomerInfo C = CustomerInfo.Instance;
		private static readonly OrderInfo O = OrderInfo.Instance;
		private const string All = "Select \"Customers\".* From \"Customers\" Where ";
		private const string AllOrders = "Select \"Orders\".* From \"Orders\" Where ";

		/// <summary>
		/// xUnit creates a new instance for each test, so Shop.Init runs before every one of them.
		/// </summary>
		public OqlTests()
		{
			Shop.Init();
		}

		/// <summary>
		/// The flattened text, after checking that brackets outside literals balance and literal quotes pair up.
		/// </summary>
		private static string Sql(string text)
		{
			string flat = Shop.Flat(text);
			int depth = 0;
			bool quoted = false;
			foreach (char ch in flat)
			{
				// Toggling on every quote handles doubled quotes: 'a''b' toggles four times and
				// ends outside the literal. A bracket inside a literal, as in 'x(', is not
				// counted.
				if (ch == '\'')
					quoted = !quoted;
				else if (!quoted && ch == '(')
					depth++;
				else if (!quoted && ch == ')')
					Assert.True(--depth >= 0, "unbalanced: " + flat);
			}
			Assert.False(quoted, "unclosed literal: " + flat);
			Assert.True(depth == 0, "unbalanced: " + flat);
			return flat;
		}

		private static string Sql(OqlMeta query)
		{
			return Sql(query.ToString());
		}

		[Fact]
		public void SelectWithJoinWhereGroupHavingOrder()
		{
			// Desc applies only to the key before it, and Add appends Id ascending; true is
			// written as '1'.
			Assert.Equal("Select \"Customers\".\"Name\", SUM(\"Orders\".\"Amount\") From \"Customers\" Inner Join \"Orders\" On \"Customers\".\"Id\" = \"Orders\".\"CustomerId\" Where \"Customers\".\"Active\" = '1' Group By \"Customers\".\"Name\" Having SUM(\"Orders\".\"Amount\") > 10 Order By \"Customers\".\"Name\" Desc, \"Customers\".\"Id\"",
				Sql(OQL.Select(C.Name, OqlAggregate.Sum(O.Amount)).From(C).InnerJoin(O).On(C.Id == O.CustomerId).Where(C.Active == true)
					.GroupBy(C.Name).Having(OqlAggregate.Sum(O.Amount) > 10).OrderBy(C.Name).Desc().Add(C.Id)));

			// every join kind, On with a fluent condition and with text
			Assert.Equal("Select \"Customers\".\"Id\" From \"Customers\" Left Join \"Orders\" On \"Customers\".\"Id\" = \"Orders\".\"CustomerId\" Right Join \"Orders\" On \"Customers\".\"Id\" = \"Orders\".\"CustomerId\" Full Join \"Orders\" On 1=1 Cross Join \"Orders\" Join \"Orders\" On \"Customers\".\"Id\" = \"Orders\".\"Id\" Left Join \"Orders\" On 1=1",
				Sql(OQL.Select(C.Id).From(C).LeftJoin(O).On(C.Id == O.CustomerId).RightJoin(O).On(OQL.Criteria(C.Id).Equal(O.CustomerId))
					.FullJoin(O).On("1=1").CrossJoin(O).Join(O).On(C.Id == O.Id).Join(O, JoinType.LeftJoin).On("1=1")));

			// SelectFrom / SelectWhere take the whole table; a subquery in the select list sits in brackets
			Assert.Equal(All + "\"Customers\".\"Id\" = 1", Sql(OQL.SelectFrom(C).Where(C.Id == 1)));
			Assert.Equal(All + "\"Customers\".\"Id\" = 1", Sql(OQL.SelectWhere(C.Id == 1)));
			Assert.Equal("Select \"Customers\".\"Id\", (Select COUNT(*) From \"Orders\" Where \"Orders\".\"CustomerId\" = \"Customers\".\"Id\") From \"Customers\"",
				Sql(OQL.Select(C.Id, OQL.Select(OqlAggregate.Count(O)).From(O).Where(O.CustomerId == C.Id)).From(C)));
			// Plain strings are copied into each clause as given.
			Assert.Equal("Select a, b From T Where a > 1 Group By a Having count(*) > 1 Order By a",
				Sql(OQL.Select("a", "b").From("T").Where("a > 1").GroupBy("a").Having("count(*) > 1").OrderBy("a")));
		}

		[Fact]
		public void FluentConditions()
		{
			// Chained And and Or are written flat, with no brackets, so the result follows SQL
			// precedence; the quote in a'b is doubled.
			Assert.Equal(All + "\"Customers\".\"Id\" = 1 And \"Customers\".\"Name\" <> 'a''b' Or \"Customers\".\"Id\" > 2 And \"Customers\".\"Id\" >= 3 And \"Customers\".\"Id\" < 4 And \"Customers\".\"Id\" <= 5",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria(C.Id).Equal(1).And(C.Name).NotEqual("a'b").Or(C.Id).Greater(2)
					.And(C.Id).GreaterOrEqual(3).And(C.Id).Lesser(4).And(C.Id).LesserOrEqual(5))));
			// The short names render exactly as the long ones above.
			Assert.Equal(All + "\"Customers\".\"Id\" = 1 And \"Customers\".\"Id\" <> 2 And \"Customers\".\"Id\" > 3 And \"Customers\".\"Id\" >= 4 And \"Customers\".\"Id\" < 5 And \"Customers\".\"Id\" <= 6",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria(C.Id).EQ(1).And(C.Id).NE(2).And(C.Id).GT(3).And(C.Id).GE(4).And(C.Id).LT(5).And(C.Id).LE(6))));
			Assert.Equal(AllOrders + "\"Orders\".\"Amount\" + 1 Between \"Orders\".\"Id\" * 2 And \"Orders\".\"Id\" + 3 And \"Orders\".\"Id\" Not Between 1 And 9",
				Sql(OQL.SelectFrom(O).Where(OQL.Criteria(O.Amount + 1).Between(O.Id * 2).And(O.Id + 3).And(O.Id).NotBetween(1).And(9))));
			// Values given to In are joined with ", " and text values are quoted, while a single
			// string is copied in unchanged, so "1,2" stays without a space.
			Assert.Equal(All + "\"Customers\".\"Id\" In (1, 2, 3) And \"Customers\".\"Name\" Not In ('x', 'y''z') And \"Customers\".\"Id\" In (1,2) And \"Customers\".\"Id\" Not In (3)",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria(C.Id).In(1, 2, 3).And(C.Name).NotIn("x", "y'z").And(C.Id).In("1,2").And(C.Id).NotIn("3"))));
			Assert.Equal(All + "\"Customers\".\"Id\" In (Select \"Orders\".\"CustomerId\" From \"Orders\" Where \"Orders\".\"Amount\" > 5) And \"Customers\".\"Id\" Not In (Select \"Orders\".\"CustomerId\" From \"Orders\")",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria(C.Id).In(OQL.Select(O.CustomerId).From(O).Where(O.Amount > 5)).And(C.Id).NotIn(OQL.Select(O.CustomerId).From(O)))));
			// Escape follows the NotLike it applies to; Like values are quoted like any other
			// text.
			Assert.Equal(All + "\"Customers\".\"Name\" Like 'a''%' And \"Customers\".\"Name\" Not Like 'b!%' Escape '!' Or \"Customers\".\"Name\" Is Null Or \"Customers\".\"Birth\" Is Not Null",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria(C.Name).Like("a'%").And(C.Name).NotLike("b!%").Escape("!").Or(C.Name).IsNull().Or(C.Birth).IsNotNull())));
			Assert.Equal(All + "Exists (Select \"Orders\".\"Id\" From \"Orders\" Where \"Orders\".\"CustomerId\" = \"Customers\".\"Id\") And Exists (Select 1)",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria().Exists(OQL.Select(O.Id).From(O).Where(O.CustomerId == C.Id)).And().Exists("Select 1"))));

			// a nested condition or a condition in text that holds Or keeps its brackets under And, not under Or
			Assert.Equal(All + "(\"Customers\".\"Id\" = 1 Or \"Customers\".\"Id\" = 2) And \"Customers\".\"Id\" = 3 And (a = 1 or b = 2)",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria(OQL.Criteria(C.Id).Equal(1).Or(C.Id).Equal(2)).And(C.Id).Equal(3).And("a = 1 or b = 2"))));
			// A nested And condition under Or needs no brackets, because And already binds
			// tighter.
			Assert.Equal(All + "\"Customers\".\"Id\" = 1 And (\"Customers\".\"Id\" = 2 Or \"Customers\".\"Id\" = 3) Or \"Customers\".\"Id\" = 4 And \"Customers\".\"Id\" = 5",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria(C.Id).Equal(1).And(OQL.Criteria(C.Id).Equal(2).Or(C.Id).Equal(3))
					.Or(OQL.Criteria(C.Id).Equal(4).And(C.Id).Equal(5)))));
		}

		[Fact]
		public void OperatorConditions()
		{
			// In C#, comparison operators bind tighter than &, so each comparison is built first
			// and & then joins them as And.
			Assert.Equal(All + "\"Customers\".\"Id\" = 1 And \"Customers\".\"Id\" <> 2 And \"Customers\".\"Id\" > 3 And \"Customers\".\"Id\" < 4 And \"Customers\".\"Id\" >= 5 And \"Customers\".\"Id\" <= \"Orders\".\"CustomerId\"",
				Sql(OQL.SelectFrom(C).Where(C.Id == 1 & C.Id != 2 & C.Id > 3 & C.Id < 4 & C.Id >= 5 & C.Id <= O.CustomerId)));
			// % means Like when given text and In when given a query.
			Assert.Equal(All + "\"Customers\".\"Name\" Like 'x' And \"Customers\".\"Name\" Like 'a%' And \"Customers\".\"Id\" In (Select \"Orders\".\"CustomerId\" From \"Orders\") And \"Customers\".\"Id\" In (Select \"Orders\".\"Id\" From \"Orders\")",
				Sql(OQL.SelectFrom(C).Where(C.Name.Like("x") & C.Name % "a%" & C.Id % OQL.Select(O.CustomerId).From(O) & C.Id.In(OQL.Select(O.Id).From(O)))));

			// precedence of Or, And and Not
			Assert.Equal(All + "(\"Customers\".\"Id\" = 1 Or \"Customers\".\"Id\" = 2) And Not \"Customers\".\"Name\" Like 'a%'",
				Sql(OQL.SelectFrom(C).Where((C.Id == 1 | C.Id == 2) & !(C.Name % "a%"))));
			// C# & binds tighter than |, so this is 1 Or (2 And 3); SQL reads it the same way, so
			// no brackets are written.
			Assert.Equal(All + "\"Customers\".\"Id\" = 1 Or \"Customers\".\"Id\" = 2 And \"Customers\".\"Id\" = 3",
				Sql(OQL.SelectFrom(C).Where(C.Id == 1 | C.Id == 2 & C.Id == 3)));
			// Not over an And is bracketed, whereas Not over a single Like above is not.
			Assert.Equal(All + "Not (\"Customers\".\"Id\" = 1 And \"Customers\".\"Id\" = 2)",
				Sql(OQL.SelectFrom(C).Where(!(C.Id == 1 & C.Id == 2))));

			// TableInfo == condition: a semi-join over the relation, and != its negation; ~query is Exists
			Assert.Equal(All + "\"Customers\".\"Id\" In (Select \"Orders\".\"CustomerId\" From \"Orders\" Where \"Orders\".\"Amount\" > 5)",
				Sql(OQL.SelectFrom(C).Where(C == (O.Amount > 5))));
			Assert.Equal(AllOrders + "Not \"Orders\".\"CustomerId\" In (Select \"Customers\".\"Id\" From \"Customers\" Where \"Customers\".\"Name\" = 'x')",
				Sql(OQL.SelectFrom(O).Where(O != (C.Name == "x"))));
			// ~ on a query renders Exists around it.
			Assert.Equal(All + "Exists (Select \"Orders\".\"Id\" From \"Orders\")", Sql(OQL.SelectFrom(C).Where(~OQL.Select(O.Id).From(O))));
		}

		[Fact]
		public void ArithmeticKeepsItsGrouping()
		{
			// Brackets appear only where precedence needs them: the sum under *, and the inner
			// subtraction on the left of /.
			Assert.Equal(AllOrders + "(\"Orders\".\"Amount\" + 1) * 2 > \"Orders\".\"Id\" - (\"Orders\".\"Amount\" - 3) / 4",
				Sql(OQL.SelectFrom(O).Where((O.Amount + 1) * 2 > O.Id - (O.Amount - 3) / 4)));
			// Subtraction is left-associative, so a - (b - 1) keeps its brackets, a - b - 1 needs
			// none, and 10 - (a + b) keeps them.
			Assert.Equal(AllOrders + "\"Orders\".\"Amount\" - (\"Orders\".\"Id\" - 1) = 1 And \"Orders\".\"Amount\" - \"Orders\".\"Id\" - 1 = 2 And 10 - (\"Orders\".\"Amount\" + \"Orders\".\"Id\") = 3",
				Sql(OQL.SelectFrom(O).Where(O.Amount - (O.Id - 1) == 1 & O.Amount - O.Id - 1 == 2 & 10 - (O.Amount + O.Id) == 3)));
			// a * (b / c) differs from a * b / c in integers
			Assert.Equal(AllOrders + "\"Orders\".\"Amount\" / (\"Orders\".\"Id\" * 2) = 1 And \"Orders\".\"Amount\" * (\"Orders\".\"Id\" / 2) = 2 And \"Orders\".\"Amount\" / \"Orders\".\"Id\" * 2 = 3",
				Sql(OQL.SelectFrom(O).Where(O.Amount / (O.Id * 2) == 1 & O.Amount * (O.Id / 2) == 2 & O.Amount / O.Id * 2 == 3)));
			// Function arguments get no extra brackets, but 2 * (a + 1) keeps its own.
			Assert.Equal("Select \"Orders\".\"Amount\" * 2 + 1, 2 * (\"Orders\".\"Amount\" + 1), SUM(\"Orders\".\"Amount\") * 2, MAX(\"Orders\".\"Amount\" + 1) From \"Orders\"",
				Sql(OQL.Select(O.Amount * 2 + 1, 2 * (O.Amount + 1), OqlAggregate.Sum(O.Amount) * 2, OqlAggregate.Max(O.Amount + 1)).From(O)));

			// one expression used in two others stays in both
			ValueExpression v = O.Amount + O.Id;
			ValueExpression w = v * 2;
			ValueExpression x = v - 1;
			BoolExpression b = O.Id == 1 | O.Id == 2;
			BoolExpression p = b & O.Amount > 1;
			BoolExpression q = b & O.Amount < 2;
			// v is reused: under * the sum is bracketed, while as the left operand of - it is not,
			// so each use is written for its own parent.
			Assert.Equal(AllOrders + "(\"Orders\".\"Amount\" + \"Orders\".\"Id\") * 2 > 1 And \"Orders\".\"Amount\" + \"Orders\".\"Id\" - 1 > 2",
				Sql(OQL.SelectFrom(O).Where(w > 1 & x > 2)));
			// b keeps its brackets under each And, while the outer Or between p and q needs none.
			Assert.Equal(AllOrders + "(\"Orders\".\"Id\" = 1 Or \"Orders\".\"Id\" = 2) And \"Orders\".\"Amount\" > 1 Or (\"Orders\".\"Id\" = 1 Or \"Orders\".\"Id\" = 2) And \"Orders\".\"Amount\" < 2",
				Sql(OQL.SelectFrom(O).Where(p | q)));
		}

		[Fact]
		public void AggregatesAndCase()
		{
			// Count of a table renders COUNT(*) and Count of a column renders COUNT of that
			// column; this statement is only rendered, never run.
			Assert.Equal("Select COUNT(*), COUNT(\"Orders\".\"Id\"), MIN(\"Orders\".\"Amount\"), MAX(\"Orders\".\"Amount\"), AVG(\"Orders\".\"Amount\") From \"Orders\" Where \"Orders\".\"Amount\" = MAX(\"Orders\".\"Amount\")",
				Sql(OQL.Select(OqlAggregate.Count(O), OqlAggregate.Count(O.Id), OqlAggregate.Min(O.Amount), OqlAggregate.Max(O.Amount), OqlAggregate.Avg(O.Amount))
					.From(O).Where(O.Amount == OqlAggregate.Max(O.Amount))));
			// A simple Case writes its bool When value as '1', like other bool literals.
			Assert.Equal("Select \"Customers\".\"Id\", Case \"Customers\".\"Active\" When '1' Then 'yes' Else 'no' End From \"Customers\"",
				Sql(OQL.Select(C.Id, OQL.Case(C.Active).When(true).Then("yes").Else("no").End()).From(C)));
			// In a searched Case the Or inside When is written without brackets, and the quote in
			// o'k is doubled.
			Assert.Equal("Select Case When \"Customers\".\"Id\" > 1 Then \"Customers\".\"Name\" When \"Customers\".\"Id\" = 1 Or \"Customers\".\"Id\" = 0 Then 'o''k' Else 'z' End From \"Customers\"",
				Sql(OQL.Select(OQL.Case().When(C.Id > 1).Then(C.Name).When(C.Id == 1 | C.Id == 0).Then("o'k").Else("z").End()).From(C)));
			Assert.Equal(All + "Case \"Customers\".\"Id\" When 1 Then 2 Else 3 End = 2 Or \"Customers\".\"Id\" = 1",
				Sql(OQL.SelectFrom(C).Where(OQL.Criteria(OQL.Case(C.Id).When(1).Then(2).Else(3).End()).Equal(2).Or(C.Id).Equal(1))));

			// one function used twice keeps its arguments in both places; a data field argument is a value
			ValueFunction n = OqlAggregate.Count(O);
			ValueFunction m = OqlAggregate.Max(O.Amount + 1);
			// n and m appear in both Select and Having with the same text, so a function object
			// can be reused.
			Assert.Equal("Select COUNT(*), MAX(\"Orders\".\"Amount\" + 1) From \"Orders\" Group By \"Orders\".\"CustomerId\" Having COUNT(*) > 1 And MAX(\"Orders\".\"Amount\" + 1) > 2",
				Sql(OQL.Select(n, m).From(O).GroupBy(O.CustomerId).Having(n > 1 & m > 2)));
			Customer ann = new Customer { Name = "Ann" };
			Assert.Equal(All + "COALESCE(\"Customers\".\"Name\", 'Ann') = 'Ann'",
				Sql(OQL.SelectFrom(C).Where(new Coalesce(C.Name, ann.Fields.FieldByInfo(C.Name)) == "Ann")));
		}

		private class Coalesce : ValueFunction
		{
			/// <summary>
			/// The output shows COALESCE, the second of the two names, in the SQL.
			/// </summary>
			public Coalesce(params object[] values) : base("Coalesce", "COALESCE", values) { }
		}

		[Fact]
		public void WriteStatements()
		{
			// Text is quoted with its quote doubled, bool becomes '1' and DateTime is written as
			// 'yyyy-MM-dd HH:mm:ss'.
			Assert.Equal("Insert Into \"Customers\" (\"Id\", \"Name\", \"Active\", \"Birth\") Values (1, 'a''b', '1', '2020-01-02 03:04:05')",
				Sql(OQL.InsertInto(C).Fields(C.Id, C.Name, C.Active, C.Birth).Values(1, "a'b", true, new DateTime(2020, 1, 2, 3, 4, 5))));
			Assert.Equal("Insert Into \"Orders\" (\"Id\", \"CustomerId\") Select \"Customers\".\"Id\" + 10, \"Customers\".\"Id\" From \"Customers\" Where \"Customers\".\"Active\" = '1'",
				Sql(OQL.InsertInto(O).Fields(O.Id, O.CustomerId).Select(OQL.Select(C.Id + 10, C.Id).From(C).Where(C.Active == true))));
			// Set targets are bare column names, while the expressions on the right are
			// table-qualified; Add appends a further assignment.
			Assert.Equal("Update \"Orders\" Set \"Amount\" = \"Orders\".\"Amount\" * 2, \"Note\" = 'x' Where \"Orders\".\"Id\" = 1 Or \"Orders\".\"Id\" = 2",
				Sql(OQL.Update(O).Set(O.Amount, O.Amount * 2).Add(O.Note, "x").Where(O.Id == 1 | O.Id == 2)));
			Assert.Equal("Delete From \"Orders\" Where \"Orders\".\"Amount\" < 3 Or \"Orders\".\"Note\" Is Null",
				Sql(OQL.DeleteFrom(O).Where(OQL.Criteria(O.Amount).Lesser(3).Or(O.Note).IsNull())));
			// DeleteWhere renders the same text as DeleteFrom followed by Where.
			Assert.Equal("Delete From \"Orders\" Where \"Orders\".\"Amount\" < 3", Sql(OQL.DeleteWhere(O.Amount < 3)));
		}

		[Fact]
		public void EachSqlBuilderQuotes()
		{
			OqlMeta query = OQL.Select(C.Id).From(C).Where(C.Name == "q");
			// The same query renders with each builder's identifier quotes; Sql counts only round
			// brackets and single quotes, so square brackets and backticks pass its check.
			Assert.Equal("Select \"Customers\".\"Id\" From \"Customers\" Where \"Customers\".\"Name\" = 'q'", Sql(query.ToString(CustomSqlBuilder.Default)));
			Assert.Equal("Select [Customers].[Id] From [Customers] Where [Customers].[Name] = 'q'", Sql(query.ToString(CustomSqlBuilder.Access)));
			Assert.Equal("Select `Customers`.`Id` From `Customers` Where `Customers`.`Name` = 'q'", Sql(query.ToString(CustomSqlBuilder.MySQL)));
		}

		[Fact]
		public void QueryTreeLookups()
		{
			// the From and Where clauses of a select, not the select list
			OqlMeta query = OQL.Select(C.Id).From(C).Where(C.Id == 1);
			// GetFromTable returns the metadata instance itself.
			Assert.Same(C, query.GetFromTable());
			Assert.IsType<ConditionElement>(query.GetWhereCondition());

			// an element without an operator counts as None: a level of its own under And, which its children share
			OqlElement root = new EmptyElement();
			root.Operator = Operators.And;
			OqlElement bare = new EmptyElement();
			root.Children.Add(bare);
			OqlElement leaf = new EmptyElement();
			leaf.Operator = Operators.Or;
			bare.Children.Add(leaf);
			Assert.Equal(1, bare.PriorityLevel);
			Assert.Equal(1, leaf.PriorityLevel);
		}

		[Fact]
		public void QueriesRunOnPostgres()
		{
			ObjectManager om = Db.Fresh();
			// Ann and Bob are active and O'Neil is not; order 1 belongs to Ann and order 3 to
			// O'Neil.
			om.ExecuteCommand("INSERT INTO \"Customers\" (\"Id\", \"Name\", \"Active\") VALUES (1, 'Ann', true), (2, 'O''Neil', false), (3, 'Bob', true)");
			om.ExecuteCommand("INSERT INTO \"Orders\" (\"Id\", \"CustomerId\", \"Amount\") VALUES (1, 1, 10), (3, 2, 7)");
			// orders 11 and 13 for the active customers
			om.ExecuteCommand(OQL.InsertInto(O).Fields(O.Id, O.CustomerId).Select(OQL.Select(C.Id + 10, C.Id).From(C).Where(C.Active == true)));
			// Order 1 becomes 20 with the note it's, which later exercises a quote stored in the
			// data.
			om.ExecuteCommand(OQL.Update(O).Set(O.Amount, O.Amount * 2).Add(O.Note, "it's").Where(O.Id == 1));

			// Orders 1 (20, Ann) and 3 (7, O'Neil) exceed 5, while 11 and 13 have no amount; Name
			// descending puts O'Neil first.
			ObjectSet set = om.GetObjectSet(C, OQL.Select(C).From(C).InnerJoin(O).On(C.Id == O.CustomerId).Where(O.Amount > 5).OrderBy(C.Name).Desc());
			Assert.Equal(2, set.Count);
			Assert.Equal("O'Neil", ((Customer)set[0]).Name);
			Assert.Equal("Ann", ((Customer)set[1]).Name);

			// the note holds a quote; 13 * (3 / 2) = 13 in integers, where 13 * 3 / 2 would not be
			set = om.GetObjectSet(O, O.Note % "%'%" | O.Id * (O.CustomerId / 2) == 13);
			// Order 1 matches by its note and order 13 by 13 * (3 / 2); the row order is not
			// fixed, so the Ids are checked by their sum, 1 + 13.
			Assert.Equal(2, set.Count);
			Assert.Equal(14, ((Order)set[0]).Id + ((Order)set[1]).Id);
			// Customers with an order over 5 are 1 and 2, and of these only Ann is active.
			Assert.Equal("Ann", ((Customer)om.GetObject(C, C == (O.Amount > 5) & C.Active == true)).Name);

			// Ann has orders 1 and 11 while O'Neil and Bob have one each, so only Ann passes
			// Having; her sum is 20 because SUM skips the null amount.
			DataTable t = om.GetDataSet(OQL.Select(C.Name, OqlAggregate.Sum(O.Amount), OqlAggregate.Count(O)).From(C).LeftJoin(O).On(C.Id == O.CustomerId)
				.GroupBy(C.Name).Having(OqlAggregate.Count(O.Id) > 1).OrderBy(C.Name)).Tables[0];
			Assert.Equal(1, t.Rows.Count);
			Assert.Equal("Ann", t.Rows[0][0]);
			Assert.Equal(20m, t.Rows[0][1]);
			// COUNT(*) comes back as a PostgreSQL bigint, so the cell holds a long.
			Assert.Equal(2L, t.Rows[0][2]);
		}
	}
}
