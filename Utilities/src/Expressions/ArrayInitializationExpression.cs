/*
 * Expression node creating an array of ArrayType, either by size or from listed values. A non-null
 * size wins and leaves Parameters null; otherwise Size is null.
 */
using System;

namespace Utilities.Expressions
{
	public class ArrayInitializationExpression : ValueExpression
	{
		public Type ArrayType{get; private set;}
		public ValueExpression Size{get; private set;}
		public ValueExpression[] Parameters{get; private set;}

		public ArrayInitializationExpression(Type arrayType, ValueExpression size, params ValueExpression[] parameters)
		{
			ArrayType = arrayType;

			if(size != null)
			{
				Size = size;
				Parameters = null;
			}
			else
			{
				Size = null;
				Parameters = parameters;
			}
		}
	}
}
