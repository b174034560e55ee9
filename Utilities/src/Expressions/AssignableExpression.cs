/*
 * Declares an empty interface extending ValueExpression, adding no members.
 */
namespace Utilities.Expressions
{
	public interface AssignableExpression : ValueExpression
	{
	}
}
