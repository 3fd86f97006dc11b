/*
 * Tests that read the Shop and Kit schemas back through SchemaInfo, TableInfo and ITableInfo, and
 * that take data objects through edits, Save, Reset, Delete and a transaction against an
 * XmlDataProvider. XmlManager calls Shop.Init before it builds a manager, so the customer–order
 * relation exists before any test looks it up. ShelfInfo and ItemInfo add themselves to Kit.Schema
 * when their static Instance is first touched. ItemInfo's constructor reads ShelfInfo.Instance, so
 * the shelf table is always built before the item table. The setter test shows that the DataType
 * declared on each FieldInfo decides the CLR type a field stores.
 */
using System;
using System.Collections;
using System.IO;
using Galdezo.NObject;
using Xunit;

namespace Galdezo.NObject.Tests
{
	/// <summary>
	/// Schema definitions read back through the public surface, and data objects whose
	/// field values carry state (new, modified, saved, committed, deleted).
	/// </summary>
	public class SchemaTests
	{
		/// <summary>
		/// A manager without a database: the XML provider keeps the objects in memory.
		/// </summary>
		private static ObjectManager XmlManager()
		{
			Shop.Init();
			// A new GUID in the file name gives every call its own path, so no two managers share
			// a file.
			string path = Path.Combine(Path.GetTempPath(), "nobject-t3-" + Guid.NewGuid().ToString("N") + ".xml");
			return new ObjectManager(new XmlDataProvider(path));
		}

		/// <summary>
		/// Copies any IEnumerable, such as PrimaryKeys, into an ArrayList so that Assert.Equal can
		/// compare it with an array.
		/// </summary>
		private static ArrayList List(IEnumerable items)
		{
			ArrayList list = new ArrayList();
			foreach(object item in items)
			{
				list.Add(item);
			}
			return list;
		}

		[Fact]
		public void SchemaIsReadBackThroughTablesAndInterfaces()
		{
			// Init returns at once after its first run, so calling it in every test adds the
			// relation only once.
			Shop.Init();
			CustomerInfo c = CustomerInfo.Instance;
			OrderInfo o = OrderInfo.Instance;

			Assert.Same(c, Shop.Schema.Tables["customer"]);
			// The lookup with "ORDER" finds the table declared as "Order", so alias lookup ignores
			// case. An unknown alias gives null rather than an exception.
			Assert.Same(o, Shop.Schema.TableByAlias("ORDER"));
			Assert.Null(Shop.Schema.TableByAlias("Nope"));
			// IndexOf by name returns -1 for a table the schema lacks.
			Assert.Equal(-1, Shop.Schema.Tables.IndexOf("Nope"));

			ITableInfo ti = o;
			// Index is the table's position in Schema.Tables, so the indexer and IndexOf agree on
			// it.
			Assert.Same(o, Shop.Schema.Tables[ti.Index]);
			Assert.Equal(ti.Index, Shop.Schema.Tables.IndexOf(o));
			// The key is Id alone, the only field added to PK_Orders.
			Assert.Equal(new object[] { o.Id }, List(ti.PrimaryKeys).ToArray());

			// the order is the child: its parent relation points at the customer
			ParentRelationInfo parent = (ParentRelationInfo)ti.ParentRelations[c];
			Assert.Same(c, parent.ParentTable);
			// the customer is the parent: its child relation points at the orders
			ChildRelationInfo child = (ChildRelationInfo)((ITableInfo)c).ChildRelations[o];
			Assert.Same(o, child.ChildTable);
			// ChildRelations indexed by an unrelated table gives null. The customer is never a
			// child, so it has no parent relations.
			Assert.Null(((ITableInfo)c).ChildRelations[CategoryInfo.Instance]);
			Assert.Equal(0, ((ITableInfo)c).ParentRelations.Count);
		}

		[Fact]
		public void CompositeKeyAndTwoFieldRelationAreFound()
		{
			// Reading Instance builds each table and adds it to Kit.Schema, which ends up holding
			// exactly these two tables.
			ShelfInfo s = ShelfInfo.Instance;
			ItemInfo i = ItemInfo.Instance;

			// each schema holds only its own tables
			Assert.Equal(2, Kit.Schema.Tables.Count);
			Assert.Same(s, Kit.Schema.TableByAlias("Shelf"));
			Assert.Null(Shop.Schema.TableByAlias("Item"));
			Assert.False(Shop.Schema.Tables.Contains(i));

			// the primary key skips a plain index declared before it, and keeps the key fields in their order
			Assert.Equal(new object[] { s.Site, s.Code }, List(((ITableInfo)s).PrimaryKeys).ToArray());
			Assert.Equal(new object[] { i.Id }, List(((ITableInfo)i).PrimaryKeys).ToArray());

			// The two-field relation is found from both sides, each keyed by the other table.
			ParentRelationInfo up = (ParentRelationInfo)((ITableInfo)i).ParentRelations[s];
			Assert.Same(s, up.ParentTable);
			ChildRelationInfo down = (ChildRelationInfo)((ITableInfo)s).ChildRelations[i];
			Assert.Same(i, down.ChildTable);
		}

		[Fact]
		public void ObjectStateFollowsTheHandlers()
		{
			ObjectManager om = XmlManager();
			// A fresh object is new, unmodified and not deleted, and every field starts null.
			Customer c = (Customer)om.CreateTableObject(CustomerInfo.Instance);
			Assert.Same(CustomerInfo.Instance, c.INFO);
			Assert.True(c.IsNew);
			Assert.False(c.IsModified);
			Assert.False(c.IsDeleted);
			Assert.Null(c.Fields.FieldByInfo(CustomerInfo.Instance.Name).Value);
			// nothing to save, and nothing saved to delete
			Assert.False(c.Save());
			Assert.False(c.Delete());
			Assert.False(c.IsDeleted);

			// Edits leave IsNew true and turn IsModified on.
			c.Id = 1;
			c.Name = "Ann";
			Assert.True(c.IsNew);
			Assert.True(c.IsModified);
			// Fields[1] is Name, the second FieldInfo created in CustomerInfo, so Fields is
			// indexed in declaration order.
			Assert.Same(CustomerInfo.Instance.Name, c.Fields[1].GetFieldInfo());
			Assert.Equal("Ann", c.Fields[1].Value);

			// Reset of a new object drops the edits: it stays new, without values
			c.Reset();
			Assert.True(c.IsNew);
			Assert.False(c.IsModified);
			Assert.Null(c.Fields.FieldByInfo(CustomerInfo.Instance.Name).Value);

			c.Id = 1;
			c.Name = "Ann";
			// Active is set before saving because its getter unboxes to bool and would throw on a
			// null value.
			c.Active = true;
			// Saving a new, modified object returns true and clears both IsNew and IsModified. It
			// also puts the object in the manager's set, and a second Save with nothing changed
			// returns false.
			Assert.True(c.Save());
			Assert.False(c.IsNew);
			Assert.False(c.IsModified);
			Assert.Equal("Ann", c.Name);
			Assert.True(c.Active);
			Assert.Equal(1, om.GetObjectSet(CustomerInfo.Instance).Count);
			Assert.False(c.Save());

			// an edit of a saved object is undone by Reset
			c.Name = "Bob";
			Assert.True(c.IsModified);
			Assert.False(c.IsNew);
			Assert.Equal("Bob", c.Name);
			// Reset brings Name back to "Ann" and leaves the unedited Active as it was.
			c.Reset();
			Assert.False(c.IsModified);
			Assert.Equal("Ann", c.Name);
			Assert.True(c.Active);

			// a saved edit stays after Reset
			c.Name = "Cy";
			Assert.True(c.Save());
			c.Reset();
			Assert.Equal("Cy", c.Name);
			Assert.False(c.IsModified);

			// a modified object can be deleted; it leaves the cache
			c.Name = "Dee";
			// Delete succeeds even though Name holds an unsaved edit, and the set's count drops
			// from 1 to 0.
			Assert.True(c.Delete());
			Assert.True(c.IsDeleted);
			Assert.False(c.IsNew);
			Assert.Equal(0, om.GetObjectSet(CustomerInfo.Instance).Count);
		}

		[Fact]
		public void ResetInATransactionBringsBackTheSavedUncommittedValue()
		{
			ObjectManager om = XmlManager();
			Order a = (Order)om.CreateTableObject(OrderInfo.Instance);
			a.Id = 1;
			a.CustomerId = 1;
			a.Amount = 10m;
			a.Note = "first";
			// This save happens outside any transaction, so "first" is the stored starting value.
			a.Save();

			om.BeginTransaction();
			a.Note = "second";
			// Inside the transaction, Save of an edited object still returns true.
			Assert.True(a.Save());
			// Reset drops only the unsaved edit: the saved, uncommitted value comes back
			a.Note = "third";
			Assert.True(a.IsModified);
			a.Reset();
			Assert.False(a.IsModified);
			Assert.Equal("second", a.Note);
			// Amount was never edited after the first save, so it stays at 10.
			Assert.Equal(10m, a.Amount);
		}

		[Fact]
		public void SetterConvertsToTheFieldType()
		{
			ObjectManager om = XmlManager();
			Customer c = (Customer)om.CreateTableObject(CustomerInfo.Instance);
			FieldSet f = c.Fields;
			// Each value is converted to the field's type: the string "7" becomes the Int32 7, the
			// integer 1 becomes true, the double 12.5 becomes a string, and the date text becomes
			// a DateTime.
			f.FieldByInfo(CustomerInfo.Instance.Id).Value = "7";
			f.FieldByInfo(CustomerInfo.Instance.Active).Value = 1;
			f.FieldByInfo(CustomerInfo.Instance.Name).Value = 12.5;
			f.FieldByInfo(CustomerInfo.Instance.Birth).Value = "2020-01-02 03:04:05";
			Assert.Equal(7, c.Id);
			Assert.True(c.Active);
			Assert.Equal("12.5", c.Name);
			Assert.Equal(new DateTime(2020, 1, 2, 3, 4, 5), c.Birth);
			// DBNull.Value is stored as null.
			f.FieldByInfo(CustomerInfo.Instance.Birth).Value = DBNull.Value;
			Assert.Null(c.Birth);

			Order o = (Order)om.CreateTableObject(OrderInfo.Instance);
			o.Fields.FieldByInfo(OrderInfo.Instance.Amount).Value = "3.25";
			Assert.Equal(3.25m, o.Amount);
			// A long given to an Int32 field is narrowed, so 4L becomes 4.
			o.Fields.FieldByInfo(OrderInfo.Instance.CustomerId).Value = 4L;
			Assert.Equal(4, o.CustomerId);

			Guid tag = Guid.NewGuid();
			// Item objects are Rows, which have no typed properties, so every value goes through
			// Fields.
			IDataObject item = om.CreateTableObject(ItemInfo.Instance);
			FieldSet g = item.Fields;
			// Each assert below compares boxed values, so the stored type must match exactly. The
			// int 5 becomes 5L, "2" becomes a short, 1.5m becomes a double, "0.5" becomes a float,
			// the GUID text becomes a Guid, and the char 'x' becomes the string "x".
			g.FieldByInfo(ItemInfo.Instance.Id).Value = 5;
			g.FieldByInfo(ItemInfo.Instance.ShelfSite).Value = "2";
			g.FieldByInfo(ItemInfo.Instance.Weight).Value = 1.5m;
			g.FieldByInfo(ItemInfo.Instance.Ratio).Value = "0.5";
			g.FieldByInfo(ItemInfo.Instance.Tag).Value = tag.ToString();
			g.FieldByInfo(ItemInfo.Instance.Memo).Value = 'x';
			Assert.Equal(5L, g.FieldByInfo(ItemInfo.Instance.Id).Value);
			Assert.Equal((short)2, g.FieldByInfo(ItemInfo.Instance.ShelfSite).Value);
			Assert.Equal(1.5d, g.FieldByInfo(ItemInfo.Instance.Weight).Value);
			Assert.Equal(0.5f, g.FieldByInfo(ItemInfo.Instance.Ratio).Value);
			Assert.Equal(tag, g.FieldByInfo(ItemInfo.Instance.Tag).Value);
			Assert.Equal("x", g.FieldByInfo(ItemInfo.Instance.Memo).Value);

			// a value that does not convert is refused and changes nothing
			Customer n = (Customer)om.CreateTableObject(CustomerInfo.Instance);
			Assert.Throws<FormatException>(() => n.Fields.FieldByInfo(CustomerInfo.Instance.Id).Value = "abc");
			Assert.False(n.IsModified);
			// Id stays null, so the Value is read directly because the typed Id getter would
			// throw.
			Assert.Null(n.Fields.FieldByInfo(CustomerInfo.Instance.Id).Value);
		}
	}

	/// <summary>
	/// A second schema: a shelf with a two-field key, and items related to it by both fields.
	/// </summary>
	public static class Kit
	{
		public static readonly SchemaInfo Schema = new SchemaInfo("Kit");
	}

	/// <summary>
	/// One generic DataObject shared by both Kit tables; its values are reached only through
	/// Fields.
	/// </summary>
	public class Row : DataObject
	{
		public Row(TableInfo tableInfo) : base(tableInfo) { }
	}

	public sealed class ShelfInfo : TableInfo
	{
		public static readonly ShelfInfo Instance = new ShelfInfo();
		public readonly FieldInfo Code, Site, Opened;

		private ShelfInfo() : base(Kit.Schema, "Shelf", "Shelf", "Shelves", "", CacheType.None, false)
		{
			Code = new FieldInfo(this, "Code", "Code", "Code", DataType.String, 10, 0, null, false, true, false, false, false);
			Site = new FieldInfo(this, "Site", "Site", "Site", DataType.Int16, 0, 0, null, false, true, false, false, false);
			Opened = new FieldInfo(this, "Opened", "Opened", "Opened", DataType.DateTime, 0, 0, null, false, false, true, false, false);
			// This non-unique index is added before PK_Shelves, which lets the test check that the
			// primary key skips it.
			AddIndexField(new IndexInfo(this, "IX_Shelves_Opened", false), Opened);
			IndexInfo key = new IndexInfo(this, "PK_Shelves", true);
			AddIndexField(key, Site);
			AddIndexField(key, Code);
		}

		public override IDataObject NewDataObject()
		{
			return new Row(this);
		}
	}

	public sealed class ItemInfo : TableInfo
	{
		public static readonly ItemInfo Instance = new ItemInfo();
		public readonly FieldInfo Id, Weight, ShelfSite, ShelfCode, Ratio, Tag, Memo;

		private ItemInfo() : base(Kit.Schema, "Item", "Item", "Items", "", CacheType.None, false)
		{
			Id = new FieldInfo(this, "Id", "Id", "Id", DataType.Int64, 0, 0, null, false, true, false, false, false);
			Weight = new FieldInfo(this, "Weight", "Weight", "Weight", DataType.Double, 0, 0, null, false, false, true, false, false);
			ShelfSite = new FieldInfo(this, "ShelfSite", "ShelfSite", "ShelfSite", DataType.Int16, 0, 0, null, false, false, false, false, false);
			ShelfCode = new FieldInfo(this, "ShelfCode", "ShelfCode", "ShelfCode", DataType.String, 10, 0, null, false, false, false, false, false);
			Ratio = new FieldInfo(this, "Ratio", "Ratio", "Ratio", DataType.Float, 0, 0, null, false, false, true, false, false);
			Tag = new FieldInfo(this, "Tag", "Tag", "Tag", DataType.Guid, 0, 0, null, false, false, true, false, false);
			Memo = new FieldInfo(this, "Memo", "Memo", "Memo", DataType.Text, 0, 0, null, false, false, true, false, false);
			AddIndexField(new IndexInfo(this, "PK_Items", true), Id);
			// Reading ShelfInfo.Instance here builds the shelf table first if it does not exist
			// yet.
			ShelfInfo s = ShelfInfo.Instance;
			// The parent side and the child side each get the same two pairs, Site to ShelfSite
			// and Code to ShelfCode, in key order.
			ParentRelationInfo parent = new ParentRelationInfo(this, "Shelf", "Items");
			new FieldInfoPair(parent, s.Site, ShelfSite);
			new FieldInfoPair(parent, s.Code, ShelfCode);
			ChildRelationInfo child = new ChildRelationInfo(parent, s, "Shelf", "Items");
			new FieldInfoPair(child, s.Site, ShelfSite);
			new FieldInfoPair(child, s.Code, ShelfCode);
		}

		public override IDataObject NewDataObject()
		{
			return new Row(this);
		}
	}
}
