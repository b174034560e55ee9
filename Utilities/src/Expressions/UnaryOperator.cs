/*
 * Union of value unary operators (100-104) and logical NOT (200), keeping their numbers so casts
 * line up.
 */
namespace Utilities.Expressions
{
	public enum UnaryOperator
	{
		INC_PRE = (int)ValueUnaryOperator.INC_PRE,
		INC_POS = (int)ValueUnaryOperator.INC_POS,
		DEC_PRE = (int)ValueUnaryOperator.DEC_PRE,
		DEC_POS = (int)ValueUnaryOperator.DEC_POS,
		COMPLEMENT = (int)ValueUnaryOperator.COMPLEMENT,
		NOT = (int)LogicalUnaryOperator.NOT,
	}
}
