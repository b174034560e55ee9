/*
 * Represents one operator applied to one operand, with a bracket flag, all fixed at construction.
 * ValueUnaryExpression fixes brackets off and casts a value operator to UnaryOperator. Every
 * NotExpression uses UnaryOperator.NOT and takes a LogicalExpression operand.
 */
namespace Utilities.Expressions
{
    /// <summary>
    /// EBNF: unary-exp = unary-op, value-method
    /// </summary>
    public class UnaryExpression : ValueExpression
    {
        private ValueExpression m_operand;

        private UnaryOperator m_operator;

        private bool m_addBrackets;

        public ValueExpression Operand
        {
            get { return this.m_operand; }
            private set { this.m_operand = value; }
        }

        public UnaryOperator Operator
        {
            get { return this.m_operator; }
            private set { this.m_operator = value; }
        }

        public bool AddBrackets
        {
            get { return this.m_addBrackets; }
            private set { this.m_addBrackets = value; }
        }

        /// <summary>
        /// No argument is checked, so a null operand is stored as given.
        /// </summary>
        public UnaryExpression(UnaryOperator oprtr, ValueExpression oprnd, bool addBrackets)
        {
            this.Operator = oprtr;
            this.Operand = oprnd;
            this.AddBrackets = addBrackets;
        }
    }
    
    /// <summary>
    /// EBNF: value-method-unary-operator = '+' | '-'
    /// </summary>
    public class ValueUnaryExpression : UnaryExpression
    {
        /// <summary>
        /// The cast requires ValueUnaryOperator values to match the UnaryOperator values of the
        /// same names; brackets are always off.
        /// </summary>
        public ValueUnaryExpression(ValueUnaryOperator oprtr, ValueExpression oprnd)
            : base((UnaryOperator)oprtr, oprnd, false)
        { }
    }

    /// <summary>
    /// EBNF: bool-unary-operator = '!'
    /// </summary>
    public class NotExpression : UnaryExpression, LogicalExpression
    {
        /// <summary>
        /// Brackets default to on, so NotExpression(x) asks for brackets around x, unlike
        /// ValueUnaryExpression, where they are always off.
        /// </summary>
        public NotExpression(LogicalExpression oprnd)
            : base(UnaryOperator.NOT, oprnd, true)
        { }

        /// <summary>
        /// Same as the one-argument form, but with the bracket flag chosen by the caller.
        /// </summary>
        public NotExpression(LogicalExpression oprnd, bool addBrackets)
            : base(UnaryOperator.NOT, oprnd, addBrackets)
        { }
    }
}
