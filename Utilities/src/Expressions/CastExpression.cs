/*
 * Describes a cast as data: a target System.Type and the value to convert, both fixed by the
 * constructor because the property setters are private.
 */
using System;
namespace Utilities.Expressions
{
    /// <summary>
    /// EBNF: cast-expression = '(', identifier, ')', value-expression
    /// </summary>
    public class CastExpression : ValueExpression
    {
        private System.Type m_type;

        private ValueExpression m_value;

        public System.Type Type
        {
            get { return this.m_type; }
            private set { this.m_type = value; }
        }

        public ValueExpression Value
        {
            get { return this.m_value; }
            private set { this.m_value = value; }
        }

        /// <summary>
        /// Neither argument is checked, so a null type or value is stored as given.
        /// </summary>
        public CastExpression(Type type, ValueExpression value)
        {
            this.Type = type;
            this.Value = value;
        }
    }
}
