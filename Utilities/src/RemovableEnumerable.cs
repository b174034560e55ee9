/*
 * Lets a caller remove the current item from a collection while iterating. Enumeration runs over a
 * private copy, so calling an entry's Remove on the real collection doesn't disturb the loop.
 * After a removal, the next entry reuses the same index and first flag.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Utilities
{
	public class RemovableEnumerable<T> : IEnumerable<RemovableEntry<T>>
	{
		private readonly ICollection<T> collection;

		public RemovableEnumerable(ICollection<T> collection)
		{
			if (collection == null)
			{
				throw new ArgumentNullException("collection");
			}

			this.collection = collection;
		}

		public IEnumerator<RemovableEntry<T>> GetEnumerator()
		{
			IList<T> list;

			if (collection is IList<T>)
			{
				list = collection as IList<T>;
			}
			else
			{
				list = new List<T>(collection);
			}

			if (list.Count > 0)
			{
				bool isFirst = true;
				bool isLast = false;

				int index = 0;

				using (var enumerator = new List<T>(list).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						var value = enumerator.Current;

						// Last is measured against the live count, which shrinks on removal. With
						// a, b, c where a is removed, c gets index 1 and the count is 2, so c is
						// marked last.
						isLast = index == collection.Count - 1;

						var entry = new RemovableEntry<T>(isFirst, isLast, value, index++, collection);

						yield return entry;

						if(entry.isRemoved)
						{
							index--;
						}
						else
						{
							isFirst = false;
						}
					}
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	public class RemovableEntry<T> : IndexedEntry<T>
	{
		private ICollection<T> collection;
		internal bool isRemoved = false;

		internal RemovableEntry(bool isFirst, bool isLast, T value, int index, ICollection<T> collection) :
			base(isFirst, isLast, value, index)
		{
			this.collection = collection;
		}

		public void Remove()
		{
			if(!isRemoved)
			{
				collection.Remove(value);
				isRemoved = true;
			}
			else
			{
				throw new Exception("Already removed from dictionary in current iteration");
			}
		}
	}
}
