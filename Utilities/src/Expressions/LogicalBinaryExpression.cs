/*
 * Holds one logical binary operation as two operand expressions around an operator, all fixed at
 * construction; the operands are typed as ValueExpression, so any value expression can be joined.
 */
namespace Utilities.Expressions
{
    /// <summary>
    /// EBNF: bool-bin-op = 'and' | 'or'
    /// </summary>
    public class LogicalBinaryExpression : LogicalExpression
    {
        private ValueExpression m_operand1;

        private LogicalBinaryOperator m_operator;

        private ValueExpression m_operand2;

        public ValueExpression Operand1
        {
            get { return this.m_operand1; }
            private set { this.m_operand1 = value; ; }
        }

        public LogicalBinaryOperator Operator
        {
            get { return this.m_operator; }
            private set { this.m_operator = value; }
        }

        public ValueExpression Operand2
        {
            get { return this.m_operand2; }
            private set { this.m_operand2 = value; }
        }

        /// <summary>
        /// Keeps the arguments in left-to-right order, Operand1 before Operand2, and checks none of
        /// them for null.
        /// </summary>
        public LogicalBinaryExpression(ValueExpression oprnd1, LogicalBinaryOperator oprtr, ValueExpression oprnd2)
        {
            this.Operand1 = oprnd1;
            this.Operator = oprtr;
            this.Operand2 = oprnd2;
        }
    }
}
