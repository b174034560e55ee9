/*
 * Extension helpers over sequences. They wrap a sequence to give index and first/last flags, or to
 * allow removal during iteration. They join items with commas, using the indexed wrapper so no
 * comma trails the last item. They also give an XOR hash that recurses into nested sequences.
 */
using System.Text;
using System.Collections.Generic;
using System.Collections;

namespace Utilities
{
	public static class EnumerableExtensions
	{
		public static IndexedEnumerable<T> IndexedEnumerable<T>(this IEnumerable<T> source)
		{
			return new IndexedEnumerable<T>(source);
		}

		public static RemovableEnumerable<T> RemovableEnumerable<T>(this ICollection<T> source)
		{
			return new RemovableEnumerable<T>(source);
		}

		public static string ToJoinedString<T>(this IEnumerable<T> extendedObject)
		{
			var result = new StringBuilder();

			foreach(var entry in extendedObject.IndexedEnumerable())
			{
				result.Append(entry.Value);
				if(!entry.IsLast)
				{
					result.Append(",");
				}
			}

			return result.ToString();
		}

		public static int GetAggregatedHashCode(this IEnumerable extndedObject)
		{
			int result = 0;

			foreach(var subObject in extndedObject)
			{
				// Strings are sequences too, so they are hashed char by char. XOR ignores order,
				// so {1,2} and {2,1} hash alike, and two equal items cancel to 0.
				if(subObject is IEnumerable)
				{
					result = result ^ (subObject as IEnumerable).GetAggregatedHashCode();
				}
				else
				{
					result = result ^ (subObject == null ? 0 : subObject.GetHashCode());
				}
			}

			return result;
		}

		public static int GetPropertiesBasedHashCode(this object extendedObject, params object[] properties)
		{
			return properties.GetAggregatedHashCode();
		}
	}
}
