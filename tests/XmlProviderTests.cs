/*
 * Tests of the XML-file provider with no server. Seed writes two customers and three orders
 * through one manager and saves the file. Each test then opens a new manager on the same file,
 * loads it with Shop.Schema, and checks queries, updates, deletes, a rollback, serialization and
 * format errors. Objects counts "<Object " in the raw text as a row count. Each test instance has
 * its own two temp files, which Dispose deletes.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using Galdezo.NObject;
using Xunit;

namespace Galdezo.NObject.Tests
{
	/// <summary>
	/// The XML-file provider (XmlDataProvider) and XmlHelper, with no server.
	/// </summary>
	public class XmlProviderTests : IDisposable
	{
		/// <summary>
		/// The whole message compared for every malformed file.
		/// </summary>
		private const string BadFormat = "Bad XML file format or XML file not match the present schema.";

		/// <summary>
		/// xUnit creates a new class instance for each test, so each test gets fresh files;
		/// GetTempFileName also creates them empty.
		/// </summary>
		private readonly string file = Path.GetTempFileName();
		private readonly string other = Path.GetTempFileName();

		public void Dispose()
		{
			File.Delete(file);
			File.Delete(other);
		}

		private ObjectManager Open(bool load, out XmlDataProvider xml)
		{
			Shop.Init();
			// The provider always uses the same file, so a reopened manager sees what an earlier
			// one saved.
			xml = new XmlDataProvider(file);
			ObjectManager om = new ObjectManager(xml);
			if (load)
			{
				xml.Load(Shop.Schema);
			}
			return om;
		}

		// two customers and three orders, saved one by one and written to the file
		private void Seed()
		{
			XmlDataProvider xml;
			ObjectManager om = Open(false, out xml);
			Customer ann = (Customer)om.CreateTableObject(CustomerInfo.Instance);
			ann.Id = 1; ann.Name = "Ann"; ann.Active = true; ann.Birth = new DateTime(1990, 5, 6, 12, 30, 0); ann.Photo = new byte[] { 1, 2, 3 };
			Assert.True(ann.Save());
			Customer bob = (Customer)om.CreateTableObject(CustomerInfo.Instance);
			bob.Id = 2; bob.Name = "Bob"; bob.Active = false;
			Assert.True(bob.Save());
			// customer and amount pair up by index: order 10 goes to customer 1 with 150.5, order
			// 11 to customer 1 with 20, and order 12 to customer 2 with 300. The notes are n0 to
			// n2.
			int[] customer = { 1, 1, 2 };
			decimal[] amount = { 150.5m, 20m, 300m };
			for (int i = 0; i < 3; i++)
			{
				Order o = (Order)om.CreateTableObject(OrderInfo.Instance);
				o.Id = 10 + i; o.CustomerId = customer[i]; o.Amount = amount[i]; o.Note = "n" + i;
				Assert.True(o.Save());
			}
			// Nothing is written to the file until this call.
			xml.Save();
		}

		private static int Objects(string path)
		{
			// Counts matches in the text without parsing it.
			return Regex.Matches(File.ReadAllText(path), "<Object ").Count;
		}

		[Fact]
		public void SavedObjectsComeBackFromTheFileOnceAndChangesReachIt()
		{
			Seed();
			// 2 customers plus 3 orders gives 5.
			Assert.Equal(5, Objects(file));

			XmlDataProvider xml;
			ObjectManager om = Open(true, out xml);
			ObjectSet customers = om.GetObjectSet(CustomerInfo.Instance);
			Assert.Equal(2, customers.Count);
			// Id == 1 here builds a condition from the FieldInfo and passes it to GetObject.
			Customer ann = (Customer)om.GetObject(CustomerInfo.Instance, CustomerInfo.Instance.Id == 1);
			Assert.Equal("Ann", ann.Name);
			Assert.True(ann.Active);
			Assert.Equal(new DateTime(1990, 5, 6, 12, 30, 0), ann.Birth);
			Assert.False(ann.IsNew);
			Customer bob = (Customer)om.GetObject(CustomerInfo.Instance, CustomerInfo.Instance.Id == 2);
			Assert.False(bob.Active);
			// Bob's Birth was never set, so it loads as null.
			Assert.Null(bob.Birth);

			// by condition, by filter object, through a reader
			ObjectSet big = om.GetObjectSet(OrderInfo.Instance, OrderInfo.Instance.Amount > 100m);
			Assert.Equal(2, big.Count);
			Assert.Equal(150.5m, ((Order)big.Find(OrderInfo.Instance.Id == 10)).Amount);
			Assert.Equal(300m, ((Order)big.Find(OrderInfo.Instance.Id == 12)).Amount);
			Order filter = new Order();
			filter.CustomerId = 1;
			// Only CustomerId is set on the filter, so it matches orders 10 and 11.
			Assert.Equal(2, om.GetObjectSet(filter).Count);
			Order second = (Order)om.GetObject(filter.INFO, OrderInfo.Instance.Note == "n1");
			Assert.Equal(11, second.Id);
			// Customer 2 has only order 12, so the second Read returns false.
			ObjectReaderBase reader = om.GetObjectReader(OrderInfo.Instance, OrderInfo.Instance.CustomerId == 2);
			Assert.True(reader.Read());
			Assert.Equal(12, ((Order)reader.Current).Id);
			Assert.False(reader.Read());
			reader.Close();
			reader = om.GetObjectReader(filter);
			int read = 0;
			while (reader.Read())
			{
				Assert.Equal(1, ((Order)reader.Current).CustomerId);
				read++;
			}
			Assert.Equal(2, read);

			// a loaded object saved again must not be added a second time
			ann.Name = "Anna";
			Assert.True(ann.Save());
			Assert.True(second.Delete());
			Order added = (Order)om.CreateTableObject(OrderInfo.Instance);
			added.Id = 13; added.CustomerId = 2; added.Amount = 5m; added.Note = "n3";
			Assert.True(added.Save());
			Order gone = new Order();
			gone.Id = 10;
			// Deletes order 10, matched on the Id set in gone.
			om.DeleteMatch(gone);
			Order bulk = new Order();
			bulk.Note = "bulk";
			// Sets Note to "bulk" on customer 2's orders, which are 12 and the new 13.
			om.UpdateMatch(OrderInfo.Instance, OrderInfo.Instance.CustomerId == 2, bulk);
			// the file's rows are the provider's only copy: clearing the cache must keep them
			om.ClearCache();
			om.ClearCache(OrderInfo.Instance);
			// Orders go from 3, less 11 and 10, plus 13, to 2.
			Assert.Equal(2, om.GetObjectSet(CustomerInfo.Instance).Count);
			Assert.Equal(2, om.GetObjectSet(OrderInfo.Instance).Count);
			Assert.Null(om.GetObject(OrderInfo.Instance, OrderInfo.Instance.Id == 11));
			xml.Save();

			string text = File.ReadAllText(file);
			// 2 customers plus 2 orders gives 4.
			Assert.Equal(4, Objects(file));
			Assert.Contains("Name=\"Anna\"", text);
			Assert.DoesNotContain("Name=\"Ann\"", text);
			Assert.DoesNotContain("Id=\"10\"", text);
			Assert.DoesNotContain("Id=\"11\"", text);
			Assert.Equal(2, Regex.Matches(text, "Note=\"bulk\"").Count);

			// Reopening proves the changes reached the file.
			om = Open(true, out xml);
			Assert.Equal("Anna", ((Customer)om.GetObject(CustomerInfo.Instance, CustomerInfo.Instance.Id == 1)).Name);
			ObjectSet orders = om.GetObjectSet(OrderInfo.Instance);
			Assert.Equal(2, orders.Count);
			Assert.Equal(5m, ((Order)orders.Find(OrderInfo.Instance.Id == 13)).Amount);
			Assert.Equal("bulk", ((Order)orders.Find(OrderInfo.Instance.Id == 12)).Note);
		}

		[Fact]
		public void RolledBackTransactionLeavesTheObjectsAsTheyWere()
		{
			Seed();
			string before = File.ReadAllText(file);
			XmlDataProvider xml;
			ObjectManager om = Open(true, out xml);
			Customer ann = (Customer)om.GetObject(CustomerInfo.Instance, CustomerInfo.Instance.Id == 1);
			Order first = (Order)om.GetObject(OrderInfo.Instance, OrderInfo.Instance.Id == 10);

			om.BeginTransaction();
			Assert.True(om.InTransaction);
			ann.Name = "Changed";
			Assert.True(ann.Save());
			Assert.True(first.Delete());
			Customer cid = (Customer)om.CreateTableObject(CustomerInfo.Instance);
			cid.Id = 3; cid.Name = "Cid"; cid.Active = true;
			Assert.True(cid.Save());
			// Rollback undoes the rename, the delete of order 10 and the insert of Cid.
			om.Rollback();

			Assert.False(om.InTransaction);
			Assert.Equal("Ann", ann.Name);
			Assert.True(ann.Active);
			Assert.Equal(new DateTime(1990, 5, 6, 12, 30, 0), ann.Birth);
			Assert.False(ann.IsModified);
			Assert.False(first.IsDeleted);
			Assert.Equal(150.5m, first.Amount);
			Assert.Equal(2, om.GetObjectSet(CustomerInfo.Instance).Count);
			Assert.Equal(3, om.GetObjectSet(OrderInfo.Instance).Count);
			xml.Save();
			// The saved text matches the seeded file character for character.
			Assert.Equal(before, File.ReadAllText(file));

			// after the rollback the object is still a stored one: a committed change updates it in place
			om.BeginTransaction();
			ann.Name = "Ann B";
			Assert.True(ann.Save());
			om.Commit();
			xml.Save();
			// Still 5 objects: the committed change replaced Ann's row in place instead of adding
			// one.
			Assert.Equal(5, Objects(file));
			Assert.Contains("Name=\"Ann B\"", File.ReadAllText(file));
		}

		[Fact]
		public void SerializeGivesTheFileFormatAndUnserializeReadsItBack()
		{
			Seed();
			XmlDataProvider xml;
			ObjectManager om = Open(true, out xml);
			// Bools are written as True or False and dates as yyyy-MM-dd HH:mm:ss. Binary values
			// are Base64, so bytes 1, 2, 3 give "AQID", and nulls are empty attributes.
			string text = XmlHelper.Serialize(om.GetObjectSet(CustomerInfo.Instance));
			Assert.Equal("<ObjectSpace><ObjectSet Name=\"Customer\">"
				+ "<Object Id=\"1\" Name=\"Ann\" Active=\"True\" Birth=\"1990-05-06 12:30:00\" Photo=\"AQID\" />"
				+ "<Object Id=\"2\" Name=\"Bob\" Active=\"False\" Birth=\"\" Photo=\"\" />"
				+ "</ObjectSet></ObjectSpace>", text);
			XmlDocument saved = new XmlDocument();
			saved.Load(file);
			// The customer set in the saved file is written in the same form.
			Assert.Contains(saved.DocumentElement.SelectSingleNode("ObjectSet[@Name='Customer']").OuterXml, text);

			File.WriteAllText(other, text);
			// Reads the file's Customer set into a new ObjectSet for that table.
			ObjectSet back = XmlHelper.Unserialize(other, om, CustomerInfo.Instance);
			Assert.Equal(2, back.Count);
			Customer ann = (Customer)back.Find(CustomerInfo.Instance.Id == 1);
			Assert.Equal("Ann", ann.Name);
			Assert.True(ann.Active);
			Assert.Equal(new DateTime(1990, 5, 6, 12, 30, 0), ann.Birth);
			Assert.Equal(new byte[] { 1, 2, 3 }, ann.Photo);
			Customer bob = (Customer)back.Find(CustomerInfo.Instance.Id == 2);
			Assert.Null(bob.Birth);
			// a null binary value is written as an empty attribute and read back as an empty value
			Assert.Empty(bob.Photo);
			// other callers still get new objects, ready to be inserted elsewhere
			Assert.True(ann.IsNew);

			// one table out of the two-table file, and an empty set for a table the file lacks
			ObjectSet orders = XmlHelper.Unserialize(file, om, OrderInfo.Instance);
			Assert.Equal(3, orders.Count);
			Assert.Same(OrderInfo.Instance, orders.INFO);
			// A table missing from the file gives an empty set that still carries its table.
			ObjectSet none = XmlHelper.Unserialize(file, om, CategoryInfo.Instance);
			Assert.Empty(none);
			Assert.Same(CategoryInfo.Instance, none.INFO);
			// Reading the whole schema gives one set for each set in the file, in file order, and
			// serializing it reproduces the saved document.
			ObjectSpace space = XmlHelper.Unserialize(file, om, Shop.Schema);
			Assert.Equal(2, space.Count);
			Assert.Equal(1, space.IndexOf(OrderInfo.Instance));
			Assert.Equal(saved.OuterXml, XmlHelper.Serialize(space));
		}

		[Fact]
		public void FileInABadFormatRaisesXmlHelpersError()
		{
			// The cases are a wrong root, a wrong set element, an unknown table, a wrong row
			// element and an unknown attribute.
			string[] bad =
			{
				"<Shop />",
				"<ObjectSpace><Table Name=\"Customer\" /></ObjectSpace>",
				"<ObjectSpace><ObjectSet Name=\"Supplier\" /></ObjectSpace>",
				"<ObjectSpace><ObjectSet Name=\"Customer\"><Row Id=\"1\" /></ObjectSet></ObjectSpace>",
				"<ObjectSpace><ObjectSet Name=\"Customer\"><Object Id=\"1\" Colour=\"red\" /></ObjectSet></ObjectSpace>",
			};
			foreach (string xmlText in bad)
			{
				File.WriteAllText(file, xmlText);
				// Assert.Throws requires exactly System.Exception, not a subclass.
				Exception e = Assert.Throws<Exception>(() => { XmlDataProvider xml; Open(true, out xml); });
				Assert.Equal(BadFormat, e.Message);
			}
		}
	}
}
