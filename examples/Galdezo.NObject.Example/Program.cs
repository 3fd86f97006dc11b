/*
 * Declares a two-table schema, authors with many books, and runs one workflow against two stores.
 * Library.Init must run before any object is created, since it links the two tables once both
 * singleton TableInfo instances exist. Main stores sample rows in an XML file, reads them back
 * through a fresh provider and manager, and repeats the same Store and Work steps on an ODBC
 * database when a connection string is given. Store writes two authors and four books in one
 * transaction, while Work queries, sorts and deletes through the ObjectManager. Last, it prints
 * the SQL text built from an OQL query.
 */
using System;
using System.IO;
using Galdezo.NObject;

namespace Galdezo.NObject.Example
{
	/// <summary>
	/// The schema of the example: authors 1-n books.
	/// </summary>
	public static class Library
	{
		/// <summary>
		/// Both TableInfo constructors read this field, so it is initialized before either table
		/// singleton registers itself in it.
		/// </summary>
		public static readonly SchemaInfo Schema = new SchemaInfo("Library");

		/// <summary>
		/// The relation is built once both tables exist.
		/// </summary>
		public static void Init()
		{
			// The parent relation is created on BookInfo and the child relation on AuthorInfo, and
			// both are joined by the same Id-to-AuthorId field pair.
			ParentRelationInfo parent = new ParentRelationInfo(BookInfo.Instance, "Author", "Books");
			new FieldInfoPair(parent, AuthorInfo.Instance.Id, BookInfo.Instance.AuthorId);
			ChildRelationInfo child = new ChildRelationInfo(parent, AuthorInfo.Instance, "Author", "Books");
			new FieldInfoPair(child, AuthorInfo.Instance.Id, BookInfo.Instance.AuthorId);
		}
	}

	public sealed class AuthorInfo : TableInfo
	{
		/// <summary>
		/// This is the one shared instance, and Author's accessors all look up their fields through
		/// it.
		/// </summary>
		public static readonly AuthorInfo Instance = new AuthorInfo();
		public readonly FieldInfo Id, Name;

		private AuthorInfo() : base(Library.Schema, "Author", "Author", "Authors")
		{
			Id = new FieldInfo(this, "Id", "Id", "Id", DataType.Int32, 0, 0, null, false, true, false, false, false);
			Name = new FieldInfo(this, "Name", "Name", "Name", DataType.String, 50, 0, null, false, false, true, false, false);
			// The primary key index holds only Id, which matches the PRIMARY KEY column that the
			// database run creates.
			AddIndexField(new IndexInfo(this, "PK_Authors", true), Id);
		}

		/// <summary>
		/// This maps the table to the Author class, so objects created for it can be cast to
		/// Author, as Store does.
		/// </summary>
		public override IDataObject NewDataObject()
		{
			return new Author();
		}
	}

	public class Author : DataObject
	{
		public Author() : base(AuthorInfo.Instance) { }

		public int Id
		{
			// Each accessor finds its DataField by the FieldInfo singleton, and unboxing to int
			// throws when the stored value is null.
			get { return (int)Fields.FieldByInfo(AuthorInfo.Instance.Id).Value; }
			set { Fields.FieldByInfo(AuthorInfo.Instance.Id).Value = value; }
		}

		public string Name
		{
			get { return (string)Fields.FieldByInfo(AuthorInfo.Instance.Name).Value; }
			set { Fields.FieldByInfo(AuthorInfo.Instance.Name).Value = value; }
		}
	}

	public sealed class BookInfo : TableInfo
	{
		public static readonly BookInfo Instance = new BookInfo();
		public readonly FieldInfo Id, AuthorId, Title, Price;

		private BookInfo() : base(Library.Schema, "Book", "Book", "Books")
		{
			Id = new FieldInfo(this, "Id", "Id", "Id", DataType.Int32, 0, 0, null, false, true, false, false, false);
			AuthorId = new FieldInfo(this, "AuthorId", "AuthorId", "AuthorId", DataType.Int32, 0, 0, null, false, false, false, false, false);
			Title = new FieldInfo(this, "Title", "Title", "Title", DataType.String, 100, 0, null, false, false, true, false, false);
			// The 10 and 2 match the numeric(10,2) column that the ODBC run creates.
			Price = new FieldInfo(this, "Price", "Price", "Price", DataType.Decimal, 10, 2, null, false, false, true, false, false);
			AddIndexField(new IndexInfo(this, "PK_Books", true), Id);
		}

		public override IDataObject NewDataObject()
		{
			return new Book();
		}
	}

	public class Book : DataObject
	{
		public Book() : base(BookInfo.Instance) { }

		public int Id
		{
			get { return (int)Fields.FieldByInfo(BookInfo.Instance.Id).Value; }
			set { Fields.FieldByInfo(BookInfo.Instance.Id).Value = value; }
		}

		public int AuthorId
		{
			get { return (int)Fields.FieldByInfo(BookInfo.Instance.AuthorId).Value; }
			set { Fields.FieldByInfo(BookInfo.Instance.AuthorId).Value = value; }
		}

		public string Title
		{
			get { return (string)Fields.FieldByInfo(BookInfo.Instance.Title).Value; }
			set { Fields.FieldByInfo(BookInfo.Instance.Title).Value = value; }
		}

		public decimal Price
		{
			get { return (decimal)Fields.FieldByInfo(BookInfo.Instance.Price).Value; }
			set { Fields.FieldByInfo(BookInfo.Instance.Price).Value = value; }
		}
	}

	internal static class Program
	{
		/// <summary>
		/// Usage: Galdezo.NObject.Example [odbc-connection-string]
		/// (or the connection string in NOBJECT_CONNECTION).
		/// </summary>
		private static void Main(string[] args)
		{
			// This must come first, because it builds the author-book relations that the schema
			// otherwise lacks.
			Library.Init();
			BookInfo b = BookInfo.Instance;

			// an XML file: store, then read back in a new provider
			string file = Path.Combine(Path.GetTempPath(), "nobject-example.xml");
			// Each run starts without an old file, and File.Delete does nothing when the file does
			// not exist.
			File.Delete(file);
			XmlDataProvider xml = new XmlDataProvider(file);
			ObjectManager om = new ObjectManager(xml);
			Console.WriteLine("== XML file " + file);
			Store(om);
			// This writes what Store added to the file, and the read-back below depends on it.
			xml.Save();

			// A fresh provider and manager share nothing with the first pair, so Work sees only
			// what Load reads from the file.
			xml = new XmlDataProvider(file);
			om = new ObjectManager(xml);
			xml.Load(Library.Schema);
			Work("read back from " + file, om);
			// This writes the deletion that Work made back to the file.
			xml.Save();

			// a database through ODBC
			string connection = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("NOBJECT_CONNECTION");
			if (!string.IsNullOrEmpty(connection))
			{
				om = new ObjectManager(new DataProvider(new ConnectionProvider(ConnectionType.Odbc, connection)));
				om.ExecuteCommand("CREATE TABLE IF NOT EXISTS \"Authors\" (\"Id\" integer PRIMARY KEY, \"Name\" varchar(50))");
				om.ExecuteCommand("CREATE TABLE IF NOT EXISTS \"Books\" (\"Id\" integer PRIMARY KEY, \"AuthorId\" integer, \"Title\" varchar(100), \"Price\" numeric(10,2))");
				// This clears rows left by an earlier run, so Store can insert ids 1 to 4 again
				// without primary key clashes, and books are removed before their authors.
				om.ExecuteCommand(OQL.DeleteFrom(b).Where(b.Id > 0));
				om.ExecuteCommand(OQL.DeleteFrom(AuthorInfo.Instance).Where(AuthorInfo.Instance.Id > 0));
				Console.WriteLine("== database");
				Store(om);
				Work("read back from the database", om);
			}

			// the SQL of an OQL query
			Console.WriteLine("SQL:" + OQL.Select(AuthorInfo.Instance.Name, OqlAggregate.Count(b.Id))
				.From(AuthorInfo.Instance)
				.InnerJoin(b).On(b.AuthorId == AuthorInfo.Instance.Id)
				.Where(b.Price > 10m)
				.GroupBy(AuthorInfo.Instance.Name)
				.OrderBy(AuthorInfo.Instance.Name)
				.ToString());
		}

		private static void Store(ObjectManager om)
		{
			string[] titles = { "The Dispossessed", "A Wizard of Earthsea", "Kindred", "Dawn" };
			decimal[] prices = { 12.50m, 9.99m, 15.00m, 8.75m };

			// All six objects are saved in one transaction that is committed only after the last
			// book.
			om.BeginTransaction();
			for (int i = 0; i < 2; i++)
			{
				Author author = (Author)om.CreateTableObject(AuthorInfo.Instance);
				author.Id = i + 1;
				author.Name = i == 0 ? "Ursula K. Le Guin" : "Octavia E. Butler";
				author.Save();
			}
			for (int i = 0; i < titles.Length; i++)
			{
				Book book = (Book)om.CreateTableObject(BookInfo.Instance);
				book.Id = i + 1;
				// Integer division pairs the books with authors: i = 0 and 1 give AuthorId 1, and
				// i = 2 and 3 give AuthorId 2.
				book.AuthorId = i / 2 + 1;
				book.Title = titles[i];
				book.Price = prices[i];
				book.Save();
				Console.WriteLine("  stored book " + book.Id + ": " + book.Title);
			}
			om.Commit();
		}

		private static void Work(string where, ObjectManager om)
		{
			BookInfo b = BookInfo.Instance;
			Console.WriteLine("== " + where);

			// With the stored prices 12.50, 9.99, 15.00 and 8.75, books 1, 2 and 4 fall under 13,
			// and sorted by title they print as A Wizard of Earthsea, Dawn, The Dispossessed.
			ObjectSet cheap = om.GetObjectSet(b, b.Price < 13m);
			cheap.Sort(b.Title);
			foreach (Book book in cheap)
				Console.WriteLine("  under 13: " + book.Title + " " + book.Price);

			// Book 4 is fetched by primary key and deleted before the full listing is read.
			om.GetObject(b.Id, 4).Delete();

			ObjectSet all = om.GetObjectSet(b);
			all.SortDesc(b.Price);
			// Each book's author is fetched by Id one book at a time, using the AuthorId that
			// Store set.
			foreach (Book book in all)
				Console.WriteLine("  book " + book.Id + ": " + book.Title + " by " + ((Author)om.GetObject(AuthorInfo.Instance.Id, book.AuthorId)).Name + ", " + book.Price);
		}
	}
}
