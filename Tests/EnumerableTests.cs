/*
 * Tests the Utilities extension methods for indexed and removable enumeration, comma joining and
 * XOR-combined hash codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;
using Xunit;

namespace Tests
{
	public class EnumerableTests
	{
		[Fact]
		public void IndexedEnumerableTellsIndexAndEnds()
		{
			var entries = new[] { "a", "b", "c" }.IndexedEnumerable()
				.Select(e => (e.Value, e.Index, e.IsFirst, e.IsLast));
			Assert.Equal(new[] { ("a", 0, true, false), ("b", 1, false, false), ("c", 2, false, true) }, entries);
			Assert.Empty(new string[0].IndexedEnumerable());
			// The lambda never enumerates, so the null check must happen when IndexedEnumerable is
			// called.
			Assert.Throws<ArgumentNullException>(() => ((string[])null).IndexedEnumerable());
		}

		[Fact]
		public void RemovableEnumerableRemovesWhileIterating()
		{
			var numbers = new List<int> { 1, 2, 3, 4 };
			var kept = new List<(int, int, bool, bool)>();
			// Trace: removing 1 leaves [2,3,4], so 2 is at index 0 and first; removing 3 leaves
			// [2,4], so 4 is at index 1 and last.
			foreach (var entry in numbers.RemovableEnumerable())
			{
				if (entry.Value % 2 == 1)
				{
					entry.Remove();
					// A second Remove on the same entry throws exactly Exception.
					Assert.Throws<Exception>(() => entry.Remove());
				}
				else
				{
					kept.Add((entry.Value, entry.Index, entry.IsFirst, entry.IsLast));
				}
			}
			Assert.Equal(new[] { 2, 4 }, numbers);
			Assert.Equal(new[] { (2, 0, true, false), (4, 1, false, true) }, kept);
		}

		[Fact]
		public void ToJoinedStringSeparatesItemsWithCommas()
		{
			Assert.Equal("1,2,3", new[] { 1, 2, 3 }.ToJoinedString());
		}

		[Fact]
		public void HashCodesCombineByXorFoldingNestedEnumerables()
		{
			var items = new object[] { 5, new List<int> { 6, 9 } };
			// Int32 hash codes equal the values, and the nested list is folded element by element:
			// 5^6^9 = 10.
			Assert.Equal(5 ^ 6 ^ 9, items.GetAggregatedHashCode());
			Assert.Equal(5 ^ 6 ^ 9, new object().GetPropertiesBasedHashCode(items));
			// A null argument adds nothing, so 5^9 = 12.
			Assert.Equal(5 ^ 9, new object().GetPropertiesBasedHashCode(5, null, 9));
		}
	}
}
