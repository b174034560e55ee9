/*
 * Expression node that reads or assigns a named field of an invoker expression. The one-argument
 * constructor leaves Invoker null.
 */
namespace Utilities.Expressions
{
	public class FieldAccessExpression : ValueExpression, AssignableExpression
	{
		public ValueExpression Invoker{get; private set;}
		public StringExpression Field{get; private set;}

		public FieldAccessExpression(ValueExpression invoker, StringExpression field)
		{
			Invoker = invoker;
			Field = field;
		}
		public FieldAccessExpression(StringExpression field) : this(null, field){}
	}
}
