/*
 * Checks ObjectSet's in-memory find, filter, update, remove, sort, clone and merge against four
 * customers built by Customers, then DeleteMatch inside and outside transactions and the LocalFull
 * category cache against a database from Db.Fresh. Each test builds its own ObjectManager, so only
 * the static metadata instances are shared between tests. Ids reads results in set order, so order
 * is part of what is checked. SortedIds is used where only membership matters, and Id unwraps a
 * single found object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdezo.NObject;
using Xunit;

namespace Galdezo.NObject.Tests
{
	/// <summary>
	/// An ObjectSet finds, filters and sorts in memory; a LocalFull table is served by the LocalCache.
	/// </summary>
	public class ObjectSetTests
	{
		/// <summary>
		/// C and K are the metadata instances that build conditions, filter fields and sort keys;
		/// the Clone test relies on C being the very object held as the set's INFO.
		/// </summary>
		private static readonly CustomerInfo C = CustomerInfo.Instance;
		private static readonly CategoryInfo K = CategoryInfo.Instance;
		/// <summary>
		/// Two customers share this birth date, so the Sort test has a Birth tie that Name has to
		/// break.
		/// </summary>
		private static readonly DateTime Y85 = new DateTime(1985, 5, 5);

		// four customers kept by an XmlDataProvider (no database): 1 Ann, 2 "bob ", 3 Cid, 4 Dan
		private static ObjectSet Customers(out ObjectManager om)
		{
			Shop.Init();
			// A new temporary file name for each call keeps the stored customers of one test away
			// from every other test.
			om = new ObjectManager(new XmlDataProvider(Path.Combine(Path.GetTempPath(), "nobject-t6-" + Guid.NewGuid().ToString("N") + ".xml")));
			Shop.NewCustomer(om, 1, "Ann", true, new DateTime(1990, 1, 1));
			Shop.NewCustomer(om, 2, "bob ", false, Y85);
			Shop.NewCustomer(om, 3, "Cid", true, Y85);
			Shop.NewCustomer(om, 4, "Dan", false, null);
			// The set comes back in insertion order 1, 2, 3, 4, which the positional asserts and
			// Find's first-match results depend on.
			return om.GetObjectSet(C);
		}

		private static int[] Ids(ObjectSet set)
		{
			List<int> ids = new List<int>();
			// Reads in set order so a wrong order fails the assert; call SortedIds instead when
			// the operation does not promise an order.
			for (int i = 0; i < set.Count; i++)
				ids.Add(((Customer)set[i]).Id);
			return ids.ToArray();
		}

		private static int[] SortedIds(ObjectSet set)
		{
			return Ids(set).OrderBy(i => i).ToArray();
		}

		private static int Id(IDataObject o)
		{
			return ((Customer)o).Id;
		}

		[Fact]
		public void FindTakesFilterObjectFieldValueAndCondition()
		{
			ObjectManager om;
			ObjectSet set = Customers(out om);
			Assert.Equal(new[] { 1, 2, 3, 4 }, Ids(set));

			// A filter object compares only the fields assigned in it, and all of them must match:
			// Name Cid alone finds 3, but Name Cid with Active false finds nothing.
			Assert.Equal(3, Id(set.Find(new Customer { Name = "Cid" })));
			// Find returns the first match in set order: Active false matches 2 and 4 and yields
			// 2, and Id > 2 matches 3 and 4 and yields 3.
			Assert.Equal(2, Id(set.Find(C.Active, false)));
			Assert.Equal(3, Id(set.Find(C.Id > 2)));
			Assert.Null(set.Find(new Customer { Name = "Cid", Active = false }));
			Assert.Null(set.Find(C.Id, 9));
			Assert.Null(set.Find(C.Id == 9));
		}

		[Fact]
		public void GetSubSetRemoveMatchAndUpdateMatchTakeEachForm()
		{
			ObjectManager om;
			ObjectSet set = Customers(out om);

			// a subset keeps the order of the set
			Assert.Equal(new[] { 1, 3 }, Ids(set.GetSubSet(new Customer { Active = true })));
			Assert.Equal(new[] { 1 }, Ids(set.GetSubSet(C.Name, "Ann")));
			Assert.Equal(new[] { 2, 4 }, Ids(set.GetSubSet(C.Id >= 2 & C.Active == false)));
			Assert.Empty(Ids(set.GetSubSet(C.Id == 9)));
			Assert.Equal(4, set.Count);

			// an array in a filter object means one of its values, as the SQL's IN ( ... )
			Customer oneOf = new Customer();
			oneOf.Fields.FieldByInfo(C.Id).Value = new[] { 4, 2 };
			// The result keeps the set's order, 2 then 4, not the array's order of 4 then 2.
			Assert.Equal(new[] { 2, 4 }, Ids(set.GetSubSet(oneOf)));

			// RemoveMatch takes objects out of the set only: nothing is deleted
			ObjectSet work = set.Clone();
			Assert.Equal(2, work.RemoveMatch(new Customer { Active = false }));
			Assert.Equal(new[] { 1, 3 }, Ids(work));
			Assert.Equal(1, work.RemoveMatch(C.Id, 1));
			Assert.Equal(0, work.RemoveMatch(C.Id == 1));
			Assert.Equal(1, work.RemoveMatch(C.Name == "Cid"));
			Assert.Empty(Ids(work));
			Assert.Equal(4, set.Count);
			// Reading again through the manager still gives four, so removal never reached the
			// store.
			Assert.Equal(4, om.GetObjectSet(C).Count);
			Assert.False(set[0].IsDeleted);

			// UpdateMatch by filter object changes the matched objects in memory only
			Assert.Equal(2, set.UpdateMatch(new Customer { Active = true }, new Customer { Name = "Zed" }));
			Assert.Equal(new[] { 1, 3 }, SortedIds(set.GetSubSet(C.Name, "Zed")));
			Assert.True(set[0].IsModified);
			Assert.False(set[1].IsModified);
			Assert.True(((Customer)set[0]).Active);

			// by condition, saved at once
			Assert.Equal(2, set.UpdateMatch(C.Id > 1 & C.Id < 4, new Customer { Active = true }, true));
			Assert.Equal(new[] { 1, 2, 3 }, SortedIds(set.GetSubSet(C.Active == true)));
			Assert.False(set[1].IsModified);
			Assert.Equal("bob ", ((Customer)set[1]).Name);
			// No customer has Id 9, so 0 is returned and nothing is saved.
			Assert.Equal(0, set.UpdateMatch(new Customer { Id = 9 }, new Customer { Name = "None" }, true));
		}

		[Fact]
		public void ConditionNotEvaluableInMemoryRaisesUnknownCondition()
		{
			ObjectManager om;
			ObjectSet set = Customers(out om);
			BoolExpression like = C.Name.Like("A%");
			QueryCondition otherTable = OrderInfo.Instance.Amount > 1;

			// Like and a condition on the Orders table cannot be evaluated against in-memory
			// Customer objects, so every entry point raises the same message.
			Assert.Equal(OqlErrors.OQL_UnknownCondition, Assert.Throws<Exception>(() => set.Find(like)).Message);
			Assert.Equal(OqlErrors.OQL_UnknownCondition, Assert.Throws<Exception>(() => set.GetSubSet(otherTable)).Message);
			Assert.Equal(OqlErrors.OQL_UnknownCondition, Assert.Throws<Exception>(() => set.RemoveMatch(like)).Message);
			// An evaluable part joined by & does not let the operation run in part; the whole
			// condition is refused.
			Assert.Equal(OqlErrors.OQL_UnknownCondition, Assert.Throws<Exception>(() => set.DeleteMatch(C.Id == 1 & like)).Message);
			Assert.Equal(OqlErrors.OQL_UnknownCondition, Assert.Throws<Exception>(() => set.UpdateMatch(like, new Customer { Name = "X" }, true)).Message);
			// After all five throws the set keeps its order, its names and its deleted flags.
			Assert.Equal(new[] { 1, 2, 3, 4 }, Ids(set));
			Assert.Equal("Ann", ((Customer)set[0]).Name);
			Assert.False(set[0].IsDeleted);
		}

		[Fact]
		public void InMemoryComparisonsFollowTheValueTypes()
		{
			ObjectManager om;
			ObjectSet set = Customers(out om);

			// bool values are compared, not taken as equal
			Assert.Equal(new[] { 1, 3 }, SortedIds(set.GetSubSet(C.Active == true)));
			Assert.Equal(new[] { 2, 4 }, SortedIds(set.GetSubSet(C.Active != true)));
			// an int field against a fractional literal is not rounded
			Assert.Null(set.Find(C.Id == 2.5));
			Assert.Equal(new[] { 1, 2 }, SortedIds(set.GetSubSet(C.Id < 2.5)));
			Assert.Equal(new[] { 3, 4 }, SortedIds(set.GetSubSet(C.Id > 2.5m)));
			// text: case-insensitive, trailing blanks ignored
			Assert.Equal(2, Id(set.Find(C.Name == "BOB")));
			// a null never compares
			Assert.Equal(new[] { 2, 3 }, SortedIds(set.GetSubSet(C.Birth < new DateTime(1989, 1, 1))));
			// Dan's null birth date is in neither result, for < or for >.
			Assert.Equal(new[] { 1 }, SortedIds(set.GetSubSet(C.Birth > new DateTime(1989, 1, 1))));
			// Between, Or, Not and arithmetic
			Assert.Equal(new[] { 2, 3 }, SortedIds(set.GetSubSet(OQL.Criteria(C.Id).Between(2).And(3))));
			Assert.Equal(new[] { 1, 4 }, SortedIds(set.GetSubSet((C.Id == 1) | (C.Name == "Dan"))));
			Assert.Equal(new[] { 2, 3, 4 }, SortedIds(set.GetSubSet(!(C.Id == 1))));
			// The arithmetic runs in memory: only 3 * 2 gives 6.
			Assert.Equal(3, Id(set.Find(C.Id * 2 == 6)));
		}

		[Fact]
		public void SortOrdersByEachKeyAndDesc()
		{
			ObjectManager om;
			ObjectSet set = Customers(out om);

			// Birth ascending (null first), then Name descending
			set.Sort(OQL.OrderBy(C.Birth).Order(C.Name).Desc());
			// Dan (null) comes first, then the 1985 tie broken by Name descending, Cid before bob,
			// then Ann from 1990.
			Assert.Equal(new[] { 4, 3, 2, 1 }, Ids(set));
			// false before true, then by name
			set.Sort(C.Active, C.Name);
			// The inactive customers come first, bob before Dan, then the active ones, Ann before
			// Cid.
			Assert.Equal(new[] { 2, 4, 1, 3 }, Ids(set));
			// every key descending
			set.SortDesc(C.Active, C.Id);
			// Descending applies to both keys: active 3 and 1 by Id descending, then inactive 4
			// and 2.
			Assert.Equal(new[] { 3, 1, 4, 2 }, Ids(set));
		}

		[Fact]
		public void CloneCopiesTheListAndMergeWithAppends()
		{
			ObjectManager om;
			ObjectSet set = Customers(out om);
			ObjectSet clone = set.Clone();
			Assert.Same(C, clone.INFO);
			clone.RemoveMatch(C.Id, 1);
			Assert.Equal(4, set.Count);
			// The clone has its own list but holds the same objects: with 1 removed, its first
			// element is the set's second.
			Assert.Same(set[1], clone[0]);

			set.MergeWith(clone);
			// MergeWith appends the clone's items without dropping duplicates and leaves the clone
			// as it was.
			Assert.Equal(new[] { 1, 2, 3, 4, 2, 3, 4 }, Ids(set));
			Assert.Equal(new[] { 2, 3, 4 }, Ids(clone));
		}

		[Fact]
		public void DeleteMatchDeletesRowsAndLeavesNoDeletedObjectsAfterCommit()
		{
			ObjectManager om = Db.Fresh();
			om.ExecuteCommand("INSERT INTO \"Customers\" VALUES (1, 'Ann', true, NULL), (2, 'Bob', false, NULL), (3, 'Cid', true, NULL), (4, 'Dan', false, NULL), (5, 'Eve', true, NULL)");
			try
			{
				ObjectSet set = om.GetObjectSet(C);
				// Sorting by Id fixes the positions, so that set[3] below is Eve whatever order
				// the database returns.
				set.Sort(C.Id);

				// Outside a transaction the delete happens at once: the object leaves the set and
				// the row is gone, so a fresh read finds 4.
				Assert.Equal(1, set.DeleteMatch(C.Id, 1));
				Assert.Equal(new[] { 2, 3, 4, 5 }, Ids(set));
				Assert.Equal(4, om.GetObjectSet(C).Count);

				// a rollback keeps both the rows and the objects
				om.BeginTransaction();
				Assert.Equal(1, set.DeleteMatch(new Customer { Name = "Eve" }));
				om.Rollback();
				Assert.Equal(new[] { 2, 3, 4, 5 }, Ids(set));
				// set[3] is Eve; after the rollback she is still in the set and not marked
				// deleted.
				Assert.False(set[3].IsDeleted);
				Assert.Equal(4, om.GetObjectSet(C).Count);

				// inside a transaction the deleted objects leave the set at commit
				om.BeginTransaction();
				Assert.Equal(2, set.DeleteMatch(C.Active == false));
				om.Commit();
				// The inactive customers 2 and 4 are gone from both the set and the table, leaving
				// 3 and 5.
				Assert.Equal(new[] { 3, 5 }, Ids(set));
				Assert.Equal(new[] { 3, 5 }, SortedIds(om.GetObjectSet(C)));
			}
			finally
			{
				// a failed step must not leave the tables locked for the next test
				if (om.InTransaction)
					om.Rollback();
			}
		}

		[Fact]
		public void LocalFullTableIsReadOnceThenAnsweredFromMemory()
		{
			ObjectManager om = Db.Fresh();
			om.ExecuteCommand("INSERT INTO \"Categories\" VALUES (1, 'Books'), (2, 'Games')");
			// Clearing first makes the next read load the rows that exist now instead of an
			// earlier cached state.
			om.ClearCache(K);
			Assert.Equal(2, om.GetObjectSet(K).Count);

			// a row inserted behind the cache's back
			om.ExecuteCommand("INSERT INTO \"Categories\" VALUES (3, 'Music')");
			// The row inserted by raw SQL is invisible: the count, the lookup of 3 and the lookups
			// below are all answered from the cached two rows.
			Assert.Equal(2, om.GetObjectSet(K).Count);
			Assert.Null(om.GetObject(K, K.Id == 3));
			Assert.Equal("Games", ((Category)om.GetObject(K.Id, 2)).Title);
			// The cache compares text without regard to case, so "books" finds Books.
			Assert.Single(om.GetObjectSet(K, K.Title == "books"));
			// a condition the cache cannot evaluate goes to the database
			Assert.Single(om.GetObjectSet(K, K.Title.Like("M%")));

			om.ClearCache(K);
			// After ClearCache(K) the next read loads all three rows, Music included.
			Assert.Equal(3, om.GetObjectSet(K).Count);
			Assert.Equal("Music", ((Category)om.GetObject(K, K.Id == 3)).Title);

			om.ExecuteCommand("INSERT INTO \"Categories\" VALUES (4, 'Tools')");
			Assert.Equal(3, om.GetObjectSet(K).Count);
			// ClearCache with no argument also drops K's rows, so Tools appears.
			om.ClearCache();
			Assert.Equal(4, om.GetObjectSet(K).Count);
		}

		private static string Titles(ObjectSet set)
		{
			// Ordering by Id makes the string independent of set order, and each item joins Id and
			// Title, as in 2Games.
			return string.Join(",", set.Cast<Category>().OrderBy(k => k.Id).Select(k => k.Id + k.Title));
		}

		[Fact]
		public void WritesThroughTheLocalCacheReachDatabaseAndCache()
		{
			ObjectManager om = Db.Fresh();
			om.ExecuteCommand("INSERT INTO \"Categories\" VALUES (1, 'Books'), (2, 'Games'), (3, 'Music')");
			om.ClearCache(K);
			Assert.Equal(3, om.GetObjectSet(K).Count);
			try
			{
				Category toys = (Category)om.CreateTableObject(K);
				toys.Id = 4;
				toys.Title = "Toys";
				// Saving a new object through the manager puts it into the database and into the
				// cached set alike, as 4Toys shows below.
				Assert.True(toys.Save());
				om.DeleteMatch(K.Id, 1);
				Assert.Equal("2Games,3Music,4Toys", Titles(om.GetObjectSet(K)));

				om.BeginTransaction();
				om.DeleteMatch(K, K.Id == 2);
				// Only Title is copied from the update object, so category 3 keeps its Id and
				// becomes Vinyl.
				om.UpdateMatch(K, K.Id == 3, new Category { Title = "Vinyl" });
				om.Commit();
				Assert.Equal("3Vinyl,4Toys", Titles(om.GetObjectSet(K)));
				// the database, read past the cache
				Assert.Equal("3Vinyl,4Toys", Titles(om.GetObjectSet(K, K.Title.Like("%"))));
			}
			finally
			{
				if (om.InTransaction)
					om.Rollback();
			}
		}
	}
}
