/*
 * Describes object creation as data: the System.Type to instantiate and the argument expressions,
 * both fixed at construction because the setters are private.
 */
using System;
namespace Utilities.Expressions
{
    /// <summary>
    /// EBNF: constructor = "new", identifier, "(", list-of-params, ")"
    /// </summary>
    public class ConstructorExpression : ValueExpression
    {
        private System.Type m_type;

        private ValueExpression[] m_parameters;

        public System.Type Type
        {
            get { return this.m_type; }
            private set { this.m_type = value; }
        }

        public ValueExpression[] Parameters
        {
            get { return this.m_parameters; }
            private set { this.m_parameters = value; }
        }

        /// <summary>
        /// Through the params array, a call with only a type stores an empty array rather than
        /// null, while passing null explicitly stores null.
        /// </summary>
        public ConstructorExpression(System.Type type, params ValueExpression[] parameters)
        {
            this.Type = type;
            this.Parameters = parameters;
        }
    }
}
