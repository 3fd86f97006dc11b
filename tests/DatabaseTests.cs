/*
 * Runs ObjectManager end to end against a database that Db.Fresh provides and Seed fills with
 * three customers and three orders. The tests cover inserts, updates, deletes, Refresh, Reset,
 * lazy fields, nested transactions, matching by filter objects, conditions, OQL queries, raw SQL
 * and command execution. A second manager from Db.NewManager reads back what the first one wrote,
 * so values come from the database and not from objects already in memory. The last test only
 * renders OQL as SQL text for three providers and compares the strings.
 */
using System;
using System.Data;
using Galdezo.NObject;
using Xunit;

namespace Galdezo.NObject.Tests
{
	/// <summary>
	/// The Orders table seen through a schema whose Note is loaded on demand.
	/// </summary>
	public sealed class LazyOrderInfo : TableInfo
	{
		/// <summary>
		/// Must stay above Instance: static initializers run in textual order, and the TableInfo
		/// base constructor calls owner.GetTableSet(), so a null LazySchema would throw there.
		/// </summary>
		public static readonly SchemaInfo LazySchema = new SchemaInfo("Lazy");
		public static readonly LazyOrderInfo Instance = new LazyOrderInfo();
		/// <summary>
		/// Assigned in the constructor after the base constructor has registered the table; the
		/// creation order Id, CustomerId, Amount, Note is the column order.
		/// </summary>
		public readonly FieldInfo Id, CustomerId, Amount, Note;

		/// <summary>
		/// Maps the same database table Orders that OrderInfo uses, but registers it in LazySchema,
		/// so both mappings read the same rows.
		/// </summary>
		private LazyOrderInfo() : base(LazySchema, "Order", "Order", "Orders", "", CacheType.None, false)
		{
			Id = new FieldInfo(this, "Id", "Id", "Id", DataType.Int32, 0, 0, null, false, true, false, false, false);
			CustomerId = new FieldInfo(this, "CustomerId", "CustomerId", "CustomerId", DataType.Int32, 0, 0, null, false, false, false, false, false);
			Amount = new FieldInfo(this, "Amount", "Amount", "Amount", DataType.Decimal, 10, 2, null, false, false, true, false, false);
			// Note is the only field built with the last flag set; the lazy-load steps of
			// SaveUpdateDeleteRefreshAndLazyLoad check that it is read on demand.
			Note = new FieldInfo(this, "Note", "Note", "Note", DataType.String, 100, 0, null, false, false, true, false, true);
			AddIndexField(new IndexInfo(this, "PK_LazyOrders", true), Id);
		}

		/// <summary>
		/// Returns a plain DataObject rather than an Order, so the tests read its values through
		/// Fields.FieldByInfo instead of typed properties.
		/// </summary>
		public override IDataObject NewDataObject()
		{
			return new DataObject(this);
		}
	}

	public class DatabaseTests
	{
		private static readonly CustomerInfo C = CustomerInfo.Instance;
		private static readonly OrderInfo O = OrderInfo.Instance;
		/// <summary>
		/// The 250 milliseconds make the DateTime round-trip assertions also check that the stored
		/// value keeps millisecond precision.
		/// </summary>
		private static readonly DateTime Born = new DateTime(1990, 5, 17, 8, 30, 15, 250);

		private static Order NewOrder(ObjectManager om, int id, int customerId, decimal amount, string note)
		{
			// Created through om, so Save writes to om's database; asserting Save lets a failed
			// seed row stop the test at once.
			Order o = (Order)om.CreateTableObject(O);
			o.Id = id;
			o.CustomerId = customerId;
			o.Amount = amount;
			o.Note = note;
			Assert.True(o.Save());
			return o;
		}

		/// <summary>
		/// Seeds three customers (2 has a null name and birth) and three orders.
		/// </summary>
		private static ObjectManager Seed()
		{
			// Seeded rows: customers 1 Ann (active), 2 (null name and birth, inactive), 3 Cy
			// (active); orders 10 (customer 1, 12.34, "first"), 11 (customer 1, 0.5, null), 12
			// (customer 3, 100, "third"). The counts asserted below are worked from these rows.
			ObjectManager om = Db.Fresh();
			Shop.NewCustomer(om, 1, "Ann", true, Born);
			Shop.NewCustomer(om, 2, null, false, null);
			Shop.NewCustomer(om, 3, "Cy", true, Born.AddDays(1));
			NewOrder(om, 10, 1, 12.34m, "first");
			NewOrder(om, 11, 1, 0.5m, null);
			NewOrder(om, 12, 3, 100m, "third");
			return om;
		}

		private static object Scalar(ObjectManager om, string sql)
		{
			DataSet ds = om.GetDataSet(sql);
			// Returns the first column of the first row, or null when there is no row; a SQL NULL
			// comes back as DBNull.Value, and COUNT(*) is compared as a long (2L).
			return ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0][0];
		}

		[Fact]
		public void SaveUpdateDeleteRefreshAndLazyLoad()
		{
			ObjectManager om = Seed();

			// insert: values, nulls (DBNull), bool, DateTime and decimal round trip through a new manager
			ObjectManager other = Db.NewManager();
			Customer ann = (Customer)other.GetObject(C.Id, 1);
			Assert.False(ann.IsNew);
			Assert.False(ann.IsModified);
			Assert.Equal("Ann", ann.Name);
			Assert.True(ann.Active);
			Assert.Equal(Born, ann.Birth);
			Customer bob = (Customer)other.GetObject(C.Id, 2);
			Assert.Null(bob.Name);
			Assert.Null(bob.Birth);
			Assert.False(bob.Active);
			Assert.Equal(12.34m, ((Order)other.GetObject(O.Id, 10)).Amount);
			Assert.Null(((Order)other.GetObject(O.Id, 11)).Note);

			// update of a read object: only the row by its key changes; a value set back to null is stored as NULL
			ann.Name = "Anna";
			ann.Birth = null;
			Assert.True(ann.IsModified);
			Assert.True(ann.Save());
			Assert.False(ann.IsModified);
			Assert.Equal("Anna", Scalar(om, "SELECT \"Name\" FROM \"Customers\" WHERE \"Id\" = 1"));
			Assert.Equal(DBNull.Value, Scalar(om, "SELECT \"Birth\" FROM \"Customers\" WHERE \"Id\" = 1"));
			// Customer 3 keeps its name, which shows that the update touched only the row with
			// Ann's key.
			Assert.Equal("Cy", Scalar(om, "SELECT \"Name\" FROM \"Customers\" WHERE \"Id\" = 3"));
			bob.Name = "Bob";
			bob.Active = true;
			bob.Save();
			Assert.Equal(true, Scalar(om, "SELECT \"Active\" FROM \"Customers\" WHERE \"Id\" = 2"));

			// refresh reads the row again; Reset drops an unsaved edit
			om.ExecuteCommand("UPDATE \"Customers\" SET \"Name\" = 'Changed', \"Active\" = false WHERE \"Id\" = 1");
			Assert.True(ann.Refresh());
			Assert.Equal("Changed", ann.Name);
			Assert.False(ann.Active);
			ann.Name = "Unsaved";
			Assert.True(ann.Reset());
			Assert.Equal("Changed", ann.Name);
			Assert.False(ann.IsModified);

			// delete: the row is gone, the others stay
			Assert.True(ann.Delete());
			Assert.True(ann.IsDeleted);
			// Refresh returns false once the row is gone.
			Assert.False(ann.Refresh());
			Assert.Null(other.GetObject(C.Id, 1));
			Assert.NotNull(other.GetObject(C.Id, 3));
			// Three seeded customers minus Ann leaves 2.
			Assert.Equal(2L, Scalar(om, "SELECT COUNT(*) FROM \"Customers\""));

			// lazy field: not read with the row, fetched on first use, fetched again after a refresh
			LazyOrderInfo lz = LazyOrderInfo.Instance;
			IDataObject lazy = other.GetObject(lz.Id, 10);
			// Runs after the lazy object was read but before Note is first used; seeing later
			// below shows Note was fetched on access, while Amount keeps the 12.34 read with the
			// row.
			om.ExecuteCommand("UPDATE \"Orders\" SET \"Note\" = 'later' WHERE \"Id\" = 10");
			Assert.Equal("later", lazy.Fields.FieldByInfo(lz.Note).Value);
			Assert.Equal(12.34m, lazy.Fields.FieldByInfo(lz.Amount).Value);
			Assert.False(lazy.IsModified);
			om.ExecuteCommand("UPDATE \"Orders\" SET \"Note\" = 'again', \"Amount\" = 7 WHERE \"Id\" = 10");
			Assert.True(lazy.Refresh());
			Assert.Equal(7m, lazy.Fields.FieldByInfo(lz.Amount).Value);
			Assert.Equal("again", lazy.Fields.FieldByInfo(lz.Note).Value);
			// Order 11 was seeded with a null note, so the on-demand read yields null.
			Assert.Null(other.GetObject(lz.Id, 11).Fields.FieldByInfo(lz.Note).Value);
		}

		[Fact]
		public void TransactionsCommitRollbackAndNest()
		{
			ObjectManager om = Seed();
			ObjectManager outside = Db.NewManager();

			// a rolled back insert and update leave no trace; the object's values return to the committed ones
			om.BeginTransaction();
			Assert.True(om.InTransaction);
			Assert.Equal(1, om.TransactionLevel);
			Customer dan = Shop.NewCustomer(om, 4, "Dan", true, Born);
			Customer ann = (Customer)om.GetObject(C.Id, 1);
			ann.Name = "Rolled";
			ann.Save();
			Assert.Equal("Rolled", Scalar(om, "SELECT \"Name\" FROM \"Customers\" WHERE \"Id\" = 1"));
			// The outside manager still sees Ann while om's transaction is open.
			Assert.Equal("Ann", ((Customer)outside.GetObject(C.Id, 1)).Name);
			om.Rollback();
			Assert.False(om.InTransaction);
			Assert.Equal(0, om.TransactionLevel);
			Assert.Null(outside.GetObject(C.Id, 4));
			Assert.Equal("Ann", ((Customer)outside.GetObject(C.Id, 1)).Name);
			// After the rollback, the in-memory values return to the committed ones and the
			// inserted Dan counts as new again.
			Assert.Equal("Ann", ann.Name);
			Assert.True(dan.IsNew);

			// a rolled back delete keeps the row
			om.BeginTransaction();
			Assert.True(ann.Delete());
			om.Rollback();
			Assert.False(ann.IsDeleted);
			Assert.NotNull(outside.GetObject(C.Id, 1));

			// nested levels: only the outermost commit makes the work visible
			om.BeginTransaction();
			om.BeginTransaction();
			Assert.Equal(2, om.TransactionLevel);
			NewOrder(om, 13, 3, 1.25m, "nested");
			// Committing the inner level only lowers TransactionLevel to 1, so order 13 stays
			// invisible outside until the outer Commit.
			om.Commit();
			Assert.Equal(1, om.TransactionLevel);
			Assert.True(om.InTransaction);
			Assert.Null(outside.GetObject(O.Id, 13));
			ann.Name = "Committed";
			ann.Save();
			om.Commit();
			Assert.False(om.InTransaction);
			Assert.Equal(1.25m, ((Order)outside.GetObject(O.Id, 13)).Amount);
			Assert.Equal("Committed", ((Customer)outside.GetObject(C.Id, 1)).Name);

			// an inner rollback only lowers the level; an outer rollback undoes both levels
			om.BeginTransaction();
			NewOrder(om, 14, 3, 2m, null);
			om.BeginTransaction();
			NewOrder(om, 15, 3, 3m, null);
			// The inner rollback only lowers the level; the outer rollback then discards both
			// orders 14 and 15.
			om.Rollback();
			Assert.True(om.InTransaction);
			om.Rollback();
			Assert.Null(outside.GetObject(O.Id, 14));
			Assert.Null(outside.GetObject(O.Id, 15));

			// commit or rollback outside a transaction is refused
			Assert.Throws<Exception>(() => om.Commit());
			Assert.Throws<Exception>(() => om.Rollback());

			// the manager still works after the transactions
			Shop.NewCustomer(om, 5, "Eve", false, null);
			// Outside any transaction, the save is visible to the other manager at once.
			Assert.Equal("Eve", ((Customer)outside.GetObject(C.Id, 5)).Name);
		}

		[Fact]
		public void MatchByFilterObjectAndFieldValue()
		{
			ObjectManager om = Seed();

			// filter object: every assigned field is a criterion; a null one means IS NULL
			Customer active = new Customer();
			// Only assigned fields become criteria: Active = true matches customers 1 and 3, hence
			// a count of 2.
			active.Active = true;
			ObjectSet set = om.GetObjectSet(active);
			Assert.Equal(2, set.Count);
			Customer byName = new Customer();
			byName.Active = true;
			byName.Name = "Cy";
			Assert.Equal(3, ((Customer)om.GetObject(byName)).Id);
			Customer noName = new Customer();
			// Assigning null still marks the field as a criterion, matched as IS NULL, which finds
			// customer 2.
			noName.Name = null;
			Assert.Equal(2, ((Customer)om.GetObject(noName)).Id);
			Customer none = new Customer();
			none.Name = "Nobody";
			Assert.Null(om.GetObject(none));

			ObjectReaderBase reader = om.GetObjectReader(active);
			int read = 0;
			while (reader.Read())
			{
				Assert.True(((Customer)reader.Current).Active);
				read++;
			}
			reader.Close();
			Assert.Equal(2, read);
			Assert.True(reader.IsClosed);

			// field and value forms
			Assert.Equal("Cy", ((Customer)om.GetObject(C.Name, "Cy")).Name);
			Assert.Equal(2, om.GetObjectSet(O.CustomerId, 1).Count);
			Assert.Empty(om.GetObjectSet(O.CustomerId, 2));

			// UpdateMatch sets only the assigned fields of the value object on the matching rows
			Order ofAnn = new Order();
			ofAnn.CustomerId = 1;
			Order values = new Order();
			values.Note = "bulk";
			om.UpdateMatch(ofAnn, values);
			Assert.Equal(2L, Scalar(om, "SELECT COUNT(*) FROM \"Orders\" WHERE \"Note\" = 'bulk'"));
			Assert.Equal(100m, ((Order)om.GetObject(O.Id, 12)).Amount);
			Assert.Equal("third", ((Order)om.GetObject(O.Id, 12)).Note);

			// DeleteMatch by filter object and by field and value
			Order small = new Order();
			small.Amount = 0.5m;
			// Amount 0.5 matches only order 11; DeleteMatch by CustomerId 3 then removes order 12,
			// leaving order 10 and a count of 1.
			om.DeleteMatch(small);
			Assert.Null(om.GetObject(O.Id, 11));
			Assert.NotNull(om.GetObject(O.Id, 10));
			om.DeleteMatch(O.CustomerId, 3);
			Assert.Null(om.GetObject(O.Id, 12));
			Assert.Equal(1L, Scalar(om, "SELECT COUNT(*) FROM \"Orders\""));

			// reader and data set by filter object
			IDataReader dr = om.GetDataReader(active);
			int rows = 0;
			while (dr.Read())
				rows++;
			dr.Close();
			Assert.Equal(2, rows);
			DataTable table = om.GetDataSet(noName).Tables[0];
			Assert.Equal(1, table.Rows.Count);
			Assert.Equal(2, table.Rows[0]["Id"]);
			// Customer 2's null Birth arrives in the DataTable as DBNull.Value.
			Assert.Equal(DBNull.Value, table.Rows[0]["Birth"]);
		}

		[Fact]
		public void QueryByConditionSelectQueryAndText()
		{
			ObjectManager om = Seed();

			// condition
			Assert.Equal("Cy", ((Customer)om.GetObject(C, C.Id == 3)).Name);
			// Amount > 1 matches order 10 (12.34) and order 12 (100).
			ObjectSet big = om.GetObjectSet(O, O.Amount > 1);
			Assert.Equal(2, big.Count);
			// CustomerId 1 with a null Note leaves only order 11, so the second Read returns
			// false.
			ObjectReaderBase reader = om.GetObjectReader(O, OQL.Criteria(O.CustomerId).Equal(1).And(O.Note).IsNull());
			Assert.True(reader.Read());
			Assert.Equal(11, ((Order)reader.Current).Id);
			Assert.False(reader.Read());
			reader.Close();

			// select query, with its order
			ObjectSet sorted = om.GetObjectSet(O, OQL.SelectFrom(O).Where(O.Amount > 0.6m).OrderBy(O.Amount).Desc());
			Assert.Equal(2, sorted.Count);
			Assert.Equal(12, ((Order)sorted[0]).Id);
			Assert.Equal(10, ((Order)sorted[1]).Id);
			Assert.Equal(1, ((Customer)om.GetObject(C, OQL.SelectFrom(C).Where(C.Name == "Ann"))).Id);

			// raw select text; an empty text means the whole table
			Assert.Equal(3, ((Customer)om.GetObject(C, "SELECT * FROM \"Customers\" WHERE \"Name\" = 'Cy'")).Id);
			Assert.Equal(3, om.GetObjectSet(C).Count);
			Assert.NotNull(om.GetObject(C));
			// The text selects only Id and Amount, yet still yields Order objects; the first row
			// by Id is order 10 with 12.34.
			reader = om.GetObjectReader(O, "SELECT \"Id\", \"Amount\" FROM \"Orders\" ORDER BY \"Id\"");
			Assert.True(reader.Read());
			Assert.Equal(12.34m, ((Order)reader.Current).Amount);
			reader.Close();
			Assert.Equal(3, CountRows(om.GetObjectReader(O)));

			// data readers
			Assert.Equal(3, CountRows(om.GetDataReader(C)));
			Assert.Equal(1, CountRows(om.GetDataReader("SELECT * FROM \"Orders\" WHERE \"Amount\" = 100")));
			// Orders 10 and 11 belong to customer 1, giving 2 rows.
			Assert.Equal(2, CountRows(om.GetDataReader(OQL.Select(O.Id).From(O).Where(O.CustomerId == 1))));

			// data sets
			Assert.Equal(3, om.GetDataSet(O).Tables[0].Rows.Count);
			DataTable t = om.GetDataSet(C, C.Id == 1).Tables[0];
			Assert.Equal("Ann", t.Rows[0]["Name"]);
			Assert.Equal(true, t.Rows[0]["Active"]);
			Assert.Equal(Born, t.Rows[0]["Birth"]);
			t = om.GetDataSet(OQL.Select(O.Amount).From(O).Where(O.Id == 10)).Tables[0];
			Assert.Equal(12.34m, t.Rows[0][0]);
			// WHERE Active matches Ann and Cy, giving 2.
			Assert.Equal(2, om.GetDataSet("SELECT \"Id\" FROM \"Customers\" WHERE \"Active\"").Tables[0].Rows.Count);

			// a bool literal in a condition
			Assert.Equal(2, CountRows(om.GetDataReader(C, C.Active == true)));
		}

		/// <summary>
		/// Reads to the end, closes the reader and returns the row count; the overload below does
		/// the same for an IDataReader.
		/// </summary>
		private static int CountRows(ObjectReaderBase reader)
		{
			int n = 0;
			while (reader.Read())
				n++;
			reader.Close();
			return n;
		}

		private static int CountRows(IDataReader reader)
		{
			int n = 0;
			while (reader.Read())
				n++;
			reader.Close();
			return n;
		}

		[Fact]
		public void ExecuteCommandsAndConditionMatches()
		{
			ObjectManager om = Seed();

			// insert, update and delete queries, with values bound as parameters
			om.ExecuteCommand(OQL.InsertInto(O).Fields(O.Id, O.CustomerId, O.Amount, O.Note).Values(20, 3, 9.99m, "it's"));
			Order inserted = (Order)om.GetObject(O.Id, 20);
			Assert.Equal(9.99m, inserted.Amount);
			Assert.Equal("it's", inserted.Note);
			// Set and Assign both add assignments; CustomerId == 3 hits orders 12 and 20, while
			// order 10 keeps first.
			om.ExecuteCommand(OQL.Update(O).Set(O.Note, null).Assign(O.Amount, 5.5m).Where(O.CustomerId == 3));
			Assert.Null(((Order)om.GetObject(O.Id, 20)).Note);
			Assert.Equal(5.5m, ((Order)om.GetObject(O.Id, 12)).Amount);
			Assert.Equal("first", ((Order)om.GetObject(O.Id, 10)).Note);
			om.ExecuteCommand(OQL.Update(C).Set(C.Birth, Born.AddYears(1)).Where(C.Id == 3));
			Assert.Equal(Born.AddYears(1), ((Customer)om.GetObject(C.Id, 3)).Birth);
			om.ExecuteCommand(OQL.DeleteFrom(O).Where(O.Id == 20));
			Assert.Null(om.GetObject(O.Id, 20));

			// UpdateMatch and DeleteMatch with a condition
			Order values = new Order();
			values.Note = "cond";
			values.Amount = 1m;
			// Customer 1 owns orders 10 and 11, so both get Note cond and Amount 1, giving a count
			// of 2; order 12 keeps 5.5.
			om.UpdateMatch(O, O.CustomerId == 1, values);
			Assert.Equal(2L, Scalar(om, "SELECT COUNT(*) FROM \"Orders\" WHERE \"Note\" = 'cond' AND \"Amount\" = 1"));
			Assert.Equal(5.5m, ((Order)om.GetObject(O.Id, 12)).Amount);
			values = new Order();
			values.Note = null;
			om.UpdateMatch(O, O.Id == 10, values);
			Assert.Null(((Order)om.GetObject(O.Id, 10)).Note);
			// A value object with nothing assigned changes nothing: order 10 keeps Amount 1.
			om.UpdateMatch(O, O.Id == 10, new Order());
			Assert.Equal(1m, ((Order)om.GetObject(O.Id, 10)).Amount);
			// Orders 10 and 11 have Amount 1 and are deleted; order 12 (5.5) remains, and 20 was
			// deleted earlier, leaving 1.
			om.DeleteMatch(O, O.Amount < 2);
			Assert.Equal(1L, Scalar(om, "SELECT COUNT(*) FROM \"Orders\""));
			Assert.NotNull(om.GetObject(O.Id, 12));

			// a bool and a DateTime through UpdateMatch with a condition
			Customer flags = new Customer();
			flags.Active = false;
			flags.Birth = Born.AddMonths(2);
			om.UpdateMatch(C, C.Id == 1, flags);
			Customer ann = (Customer)om.GetObject(C.Id, 1);
			Assert.False(ann.Active);
			Assert.Equal(Born.AddMonths(2), ann.Birth);
			Assert.True(((Customer)om.GetObject(C.Id, 3)).Active);

			// a text command
			om.ExecuteCommand("DELETE FROM \"Customers\" WHERE \"Id\" > 1");
			Assert.Single(om.GetObjectSet(C));
		}

		[Fact]
		public void ProvidersQuoteAndMarkParameters()
		{
			Shop.Init();
			Customer values = new Customer();
			values.Name = "x";
			values.Active = true;
			// Values taken from field objects render as provider parameter markers, while the
			// literal 1 and 'Ann' are written inline in the expected text.
			UpdateQuery update = OQL.Update(C).Set(C.Name, values.Fields.FieldByInfo(C.Name)).Assign(C.Active, values.Fields.FieldByInfo(C.Active)).Where(C.Id == 1);
			SelectQuery select = OQL.Select(C.Id).From(C).Where(C.Name == "Ann");

			ObjectManager sql = new ObjectManager(new SqlServerDataProvider(new ConnectionProvider(ConnectionType.Sql, "Server=nowhere;Database=none;")));
			// SQL Server output uses bracketed names and @P1, @P2 markers; Access below uses ? and
			// Oracle uses double quotes with :P1, :P2.
			Assert.Equal("Update [Customers] Set [Name] = @P1, [Active] = @P2 Where [Customers].[Id] = 1", Shop.Flat(sql.OqlToSqlString(update)));
			Assert.Equal("Select [Customers].[Id] From [Customers] Where [Customers].[Name] = 'Ann'", Shop.Flat(sql.OqlToSqlString(select)));

			ObjectManager access = new ObjectManager(new AccessDataProvider(new ConnectionProvider(ConnectionType.OleDb, "Provider=none;")));
			Assert.Equal("Update [Customers] Set [Name] = ?, [Active] = ? Where [Customers].[Id] = 1", Shop.Flat(access.OqlToSqlString(update)));

			ObjectManager oracle = new ObjectManager(new OracleDataProvider(new ConnectionProvider(ConnectionType.Oracle, "Data Source=none;")));
			Assert.Equal("Update \"Customers\" Set \"Name\" = :P1, \"Active\" = :P2 Where \"Customers\".\"Id\" = 1", Shop.Flat(oracle.OqlToSqlString(update)));
			Assert.Equal("Select \"Customers\".\"Id\" From \"Customers\" Where \"Customers\".\"Name\" = 'Ann'", Shop.Flat(oracle.OqlToSqlString(select)));
		}
	}
}
