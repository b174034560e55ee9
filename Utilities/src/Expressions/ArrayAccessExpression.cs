/*
 * Expression node indexing an array expression by an index expression; it also implements
 * AssignableExpression, so it can be an assignment target.
 */
using System;

namespace Utilities.Expressions
{
	public class ArrayAccessExpression : ValueExpression, AssignableExpression
	{
		public ValueExpression Array{get; private set;}
		public ValueExpression Index{get; private set;}

		public ArrayAccessExpression(ValueExpression array, ValueExpression index)
		{
			Array = array;
			Index = index;
		}
	}
}
