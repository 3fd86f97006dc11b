/*
 * Shared fixtures for the tests. Db builds managers over a PostgreSQL database through ODBC and
 * recreates its three tables. Shop holds the schema, a one-time relation builder and small
 * helpers. Each TableInfo adds itself to Shop.Schema through a static Instance and a private
 * constructor, and each DataObject subclass reads and writes its values through Fields.FieldByInfo
 * with the matching FieldInfo. The customer–order relation is built in Shop.Init rather than in a
 * constructor, and every manager factory calls Init first.
 */
using System;
using System.Text.RegularExpressions;
using Galdezo.NObject;
using Xunit;

// the database tests share one PostgreSQL database
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galdezo.NObject.Tests
{
	/// <summary>
	/// The PostgreSQL database of the tests, reached through ODBC.
	/// </summary>
	public static class Db
	{
		public static string ConnectionString
		{
			get
			{
				// The environment variable takes precedence; the built-in string is used only when
				// the variable is unset.
				return Environment.GetEnvironmentVariable("NOBJECT_TEST_CONNECTION")
					?? "Driver={PostgreSQL Unicode};Server=127.0.0.1;Port=5432;Database=nobject_test;Uid=nobject;Pwd=nobject;BoolsAsChar=0;";
			}
		}

		/// <summary>
		/// A manager on a new DataProvider over the test database.
		/// </summary>
		public static ObjectManager NewManager()
		{
			Shop.Init();
			// Each call builds its own DataProvider and ConnectionProvider, so managers share no
			// provider.
			return new ObjectManager(new DataProvider(new ConnectionProvider(ConnectionType.Odbc, ConnectionString)));
		}

		/// <summary>
		/// A manager over freshly created, empty tables.
		/// </summary>
		public static ObjectManager Fresh()
		{
			ObjectManager om = NewManager();
			// IF EXISTS lets a first run on an empty database succeed. No foreign key is declared,
			// so the customer–order link exists only in the schema objects.
			om.ExecuteCommand("DROP TABLE IF EXISTS \"Orders\", \"Customers\", \"Categories\"");
			// The quoted names keep their case in PostgreSQL, matching the FieldInfo column names
			// exactly.
			om.ExecuteCommand("CREATE TABLE \"Customers\" (\"Id\" integer PRIMARY KEY, \"Name\" varchar(50), \"Active\" boolean, \"Birth\" timestamp, \"Photo\" bytea)");
			// numeric(10,2) matches the length 10 and scale 2 given to the Amount FieldInfo.
			om.ExecuteCommand("CREATE TABLE \"Orders\" (\"Id\" integer PRIMARY KEY, \"CustomerId\" integer NOT NULL, \"Amount\" numeric(10,2), \"Note\" varchar(100))");
			om.ExecuteCommand("CREATE TABLE \"Categories\" (\"Id\" integer PRIMARY KEY, \"Title\" varchar(50))");
			return om;
		}
	}

	/// <summary>
	/// The schema the tests share: customers 1-n orders, and a LocalFull lookup table.
	/// </summary>
	public static class Shop
	{
		public static readonly SchemaInfo Schema = new SchemaInfo("Shop");

		/// <summary>
		/// Read and written only while holding the lock on Schema.
		/// </summary>
		private static bool _initialized;

		/// <summary>
		/// Builds the relation once both tables exist.
		/// </summary>
		public static void Init()
		{
			// With the flag checked under the lock, a second or concurrent call returns without
			// adding the relation pairs again.
			lock (Schema)
			{
				if (_initialized)
					return;
				CustomerInfo c = CustomerInfo.Instance;
				OrderInfo o = OrderInfo.Instance;
				// k is otherwise unused; reading Instance adds the category table to Shop.Schema.
				CategoryInfo k = CategoryInfo.Instance;
				// The pair is parent key c.Id with child field o.CustomerId, and the child side
				// gets the same pair.
				ParentRelationInfo parent = new ParentRelationInfo(o, "Customer", "Orders");
				new FieldInfoPair(parent, c.Id, o.CustomerId);
				ChildRelationInfo child = new ChildRelationInfo(parent, c, "Customer", "Orders");
				new FieldInfoPair(child, c.Id, o.CustomerId);
				_initialized = true;
			}
		}

		/// <summary>
		/// Creates and saves a customer through the manager.
		/// </summary>
		public static Customer NewCustomer(ObjectManager om, int id, string name, bool active, object birth)
		{
			// birth is an object so that callers can pass a DateTime, null or DBNull. Asserting on
			// Save makes a failed insert fail the calling test.
			Customer c = (Customer)om.CreateTableObject(CustomerInfo.Instance);
			c.Id = id;
			c.Name = name;
			c.Active = active;
			c.Birth = birth;
			Assert.True(c.Save());
			return c;
		}

		/// <summary>
		/// SQL text with its white space collapsed.
		/// </summary>
		public static string Flat(string sql)
		{
			// Every run of white space becomes one space and the ends are trimmed, so "SELECT\n  *
			// FROM x " becomes "SELECT * FROM x".
			return Regex.Replace(sql, @"\s+", " ").Trim();
		}
	}

	public sealed class CustomerInfo : TableInfo
	{
		public static readonly CustomerInfo Instance = new CustomerInfo();
		public readonly FieldInfo Id, Name, Active, Birth, Photo;

		private CustomerInfo() : base(Shop.Schema, "Customer", "Customer", "Customers", "", CacheType.None, false)
		{
			Id = new FieldInfo(this, "Id", "Id", "Id", DataType.Int32, 0, 0, null, false, true, false, false, false);
			Name = new FieldInfo(this, "Name", "Name", "Name", DataType.String, 50, 0, null, false, false, true, false, false);
			Active = new FieldInfo(this, "Active", "Active", "Active", DataType.Bool, 0, 0, null, false, false, true, false, false);
			Birth = new FieldInfo(this, "Birth", "Birth", "Birth", DataType.DateTime, 0, 0, null, false, false, true, false, false);
			Photo = new FieldInfo(this, "Photo", "Photo", "Photo", DataType.Binary, 0, 0, null, false, false, true, false, false);
			AddIndexField(new IndexInfo(this, "PK_Customers", true), Id);
		}

		public override IDataObject NewDataObject()
		{
			// Returning Customer lets callers cast objects built for this table to Customer.
			return new Customer();
		}
	}

	public class Customer : DataObject
	{
		public Customer() : base(CustomerInfo.Instance) { }

		public int Id
		{
			// The int and bool getters unbox, so they throw while the field is null; string and
			// byte[] casts give null instead.
			get { return (int)Fields.FieldByInfo(CustomerInfo.Instance.Id).Value; }
			set { Fields.FieldByInfo(CustomerInfo.Instance.Id).Value = value; }
		}

		public string Name
		{
			get { return (string)Fields.FieldByInfo(CustomerInfo.Instance.Name).Value; }
			set { Fields.FieldByInfo(CustomerInfo.Instance.Name).Value = value; }
		}

		public bool Active
		{
			get { return (bool)Fields.FieldByInfo(CustomerInfo.Instance.Active).Value; }
			set { Fields.FieldByInfo(CustomerInfo.Instance.Active).Value = value; }
		}

		/// <summary>
		/// Typed as object so the property can hold and return null.
		/// </summary>
		public object Birth
		{
			get { return Fields.FieldByInfo(CustomerInfo.Instance.Birth).Value; }
			set { Fields.FieldByInfo(CustomerInfo.Instance.Birth).Value = value; }
		}

		public byte[] Photo
		{
			get { return (byte[])Fields.FieldByInfo(CustomerInfo.Instance.Photo).Value; }
			set { Fields.FieldByInfo(CustomerInfo.Instance.Photo).Value = value; }
		}
	}

	public sealed class OrderInfo : TableInfo
	{
		public static readonly OrderInfo Instance = new OrderInfo();
		public readonly FieldInfo Id, CustomerId, Amount, Note;

		private OrderInfo() : base(Shop.Schema, "Order", "Order", "Orders", "", CacheType.None, false)
		{
			Id = new FieldInfo(this, "Id", "Id", "Id", DataType.Int32, 0, 0, null, false, true, false, false, false);
			CustomerId = new FieldInfo(this, "CustomerId", "CustomerId", "CustomerId", DataType.Int32, 0, 0, null, false, false, false, false, false);
			// A Decimal with length 10 and scale 2, as in the Orders table.
			Amount = new FieldInfo(this, "Amount", "Amount", "Amount", DataType.Decimal, 10, 2, null, false, false, true, false, false);
			Note = new FieldInfo(this, "Note", "Note", "Note", DataType.String, 100, 0, null, false, false, true, false, false);
			AddIndexField(new IndexInfo(this, "PK_Orders", true), Id);
		}

		public override IDataObject NewDataObject()
		{
			return new Order();
		}
	}

	public class Order : DataObject
	{
		public Order() : base(OrderInfo.Instance) { }

		public int Id
		{
			get { return (int)Fields.FieldByInfo(OrderInfo.Instance.Id).Value; }
			set { Fields.FieldByInfo(OrderInfo.Instance.Id).Value = value; }
		}

		public int CustomerId
		{
			get { return (int)Fields.FieldByInfo(OrderInfo.Instance.CustomerId).Value; }
			set { Fields.FieldByInfo(OrderInfo.Instance.CustomerId).Value = value; }
		}

		public decimal Amount
		{
			get { return (decimal)Fields.FieldByInfo(OrderInfo.Instance.Amount).Value; }
			set { Fields.FieldByInfo(OrderInfo.Instance.Amount).Value = value; }
		}

		public string Note
		{
			get { return (string)Fields.FieldByInfo(OrderInfo.Instance.Note).Value; }
			set { Fields.FieldByInfo(OrderInfo.Instance.Note).Value = value; }
		}
	}

	/// <summary>
	/// A small lookup table served from the LocalCache.
	/// </summary>
	public sealed class CategoryInfo : TableInfo
	{
		public static readonly CategoryInfo Instance = new CategoryInfo();
		public readonly FieldInfo Id, Title;

		/// <summary>
		/// LocalFull cache type, unlike the other two tables, which use None.
		/// </summary>
		private CategoryInfo() : base(Shop.Schema, "Category", "Category", "Categories", "", CacheType.LocalFull, false)
		{
			Id = new FieldInfo(this, "Id", "Id", "Id", DataType.Int32, 0, 0, null, false, true, false, false, false);
			Title = new FieldInfo(this, "Title", "Title", "Title", DataType.String, 50, 0, null, false, false, true, false, false);
			AddIndexField(new IndexInfo(this, "PK_Categories", true), Id);
		}

		public override IDataObject NewDataObject()
		{
			return new Category();
		}
	}

	public class Category : DataObject
	{
		public Category() : base(CategoryInfo.Instance) { }

		public int Id
		{
			get { return (int)Fields.FieldByInfo(CategoryInfo.Instance.Id).Value; }
			set { Fields.FieldByInfo(CategoryInfo.Instance.Id).Value = value; }
		}

		public string Title
		{
			get { return (string)Fields.FieldByInfo(CategoryInfo.Instance.Title).Value; }
			set { Fields.FieldByInfo(CategoryInfo.Instance.Title).Value = value; }
		}
	}
}
