/*
 * Models a chain of operands joined by operators, such as a + b - c, as two lists in a shared
 * abstract base. ValueNnaryExpression and LogicalNnaryExpression expose only a typed Add, so
 * arithmetic and logical operators are not mixed through their public surface. Both forward to the
 * protected base Add, which casts the operator to NnaryOperator. AddBrackets is fixed at
 * construction and marks whether brackets are wanted around the chain.
 */
using System.Collections.Generic;
namespace Utilities.Expressions
{
    public abstract class NnaryExpression : ValueExpression
    {
        private bool m_addBrackets;

        private IList<ValueExpression> m_operands;

        private IList<NnaryOperator> m_operators;

        public bool AddBrackets
        {
            get { return this.m_addBrackets; }
            private set { this.m_addBrackets = value; }
        }

        public IList<ValueExpression> Operands
        {
            get { return this.m_operands; }
            private set { this.m_operands = value; }
        }

        public IList<NnaryOperator> Operators
        {
            get { return this.m_operators; }
            private set { this.m_operators = value; }
        }

        /// <summary>
        /// Both lists start empty, so an expression with no Add calls has zero operands and zero
        /// operators.
        /// </summary>
        public NnaryExpression(bool addBrackets)
        {
            this.AddBrackets = addBrackets;
            this.Operands = new List<ValueExpression>();
            this.Operators = new List<NnaryOperator>();
        }

        public NnaryExpression()
            : this(false)
        { }

        /// <summary>
        /// Appends an operand with no operator, as for the first item of a chain; the lists fill
        /// independently, so a + b is Add(a) then Add(b, plus), giving two operands and one
        /// operator.
        /// </summary>
        public void Add(ValueExpression oprnd)
        {
            this.Operands.Add(oprnd);
        }

        protected void Add(ValueExpression oprnd, NnaryOperator oprtr)
        {
            this.Operands.Add(oprnd);
            this.Operators.Add(oprtr);
        }
    }

    /// <summary>
    /// EBNF: value-method-binary-operator = '+' | '-' | '*' | '/'
    /// </summary>
    public class ValueNnaryExpression : NnaryExpression
    {
        public ValueNnaryExpression(bool addBrackets)
            : base(addBrackets)
        { }

        public ValueNnaryExpression()
            : base()
        { }

        public void Add(ValueExpression oprnd, ValueNnaryOperator oprtr)
        {
            base.Add(oprnd, (NnaryOperator)oprtr);
        }
    }

    /// <summary>
    /// EBNF logical-method-binary-operator = '&&' | '||'
    /// </summary>
    public class LogicalNnaryExpression : NnaryExpression, LogicalExpression
    {
        public LogicalNnaryExpression(bool addBrackets)
            : base(addBrackets)
        { }

        public LogicalNnaryExpression()
            : base()
        { }

        public void Add(ValueExpression oprnd, LogicalNnaryOperator oprtr)
        {
            base.Add(oprnd, (NnaryOperator)oprtr);
        }
    }
}
