/*
 * Wraps a sequence so each item comes with its zero-based index and first/last flags. The
 * enumerator reads one element ahead: after taking the current value it calls MoveNext, and a
 * false result marks that value as last. This way the source is walked once and no count is
 * needed. An empty source yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Utilities
{
	public class IndexedEnumerable<T> : IEnumerable<IndexedEntry<T>>
	{
		private readonly IEnumerable<T> enumerable;

		public IndexedEnumerable(IEnumerable<T> enumerable)
		{
			if(enumerable == null)
			{
				throw new ArgumentNullException("enumerable");
			}

			this.enumerable = enumerable;
		}

		public IEnumerator<IndexedEntry<T>> GetEnumerator()
		{
			bool isFirst = true;
			bool isLast = false;

			int index = 0;

			using (var enumerator = enumerable.GetEnumerator())
			{
				if (enumerator.MoveNext())
				{
					while (!isLast)
					{
						var value = enumerator.Current;

						// For a, b: a is taken and MoveNext finds b, so a is not last. Then b is
						// taken and MoveNext fails, so b is last and the loop stops.
						isLast = !enumerator.MoveNext();

						yield return new IndexedEntry<T>(isFirst, isLast, value, index++);

						isFirst = false;
					}
				}
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}

	public class IndexedEntry<T>
	{
		protected readonly bool isFirst;
		protected readonly bool isLast;

		protected readonly T value;
		protected readonly int index;

		public T Value
		{
			get
			{
				return value;
			}
		}

		public bool IsFirst
		{
			get
			{
				return isFirst;
			}
		}

		public bool IsLast
		{
			get
			{
				return isLast;
			}
		}

		public int Index
		{
			get
			{
				return index;
			}
		}

		internal IndexedEntry(bool isFirst, bool isLast, T value,int index)
		{
			this.isFirst = isFirst;
			this.isLast = isLast;
			this.value = value;
			this.index = index;
		}
	}
}
