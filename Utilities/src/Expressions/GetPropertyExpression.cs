/*
 * Describes reading a named property as data: an optional expression for the object that owns it
 * and the property name as a StringExpression, both fixed at construction.
 */
namespace Utilities.Expressions
{
    /// <summary>
    /// Gets a property from within the underlying platform.
    /// 
    /// EBNF: property-expression = identifier, {'.', identifier}.
    /// </summary>
    public class GetPropertyExpression : ValueExpression
    {
        private ValueExpression m_invoker;

        private StringExpression m_name;

        public ValueExpression Invoker
        {
            get { return this.m_invoker; }
            private set { this.m_invoker = value; }
        }

        public StringExpression Name
        {
            get { return this.m_name; }
            private set { this.m_name = value; }
        }

        public GetPropertyExpression(ValueExpression invoker, StringExpression name)
        {
            this.Invoker = invoker;
            this.Name = name;
        }

        /// <summary>
        /// Stores a null invoker, leaving the owner of the property to be worked out by whatever
        /// consumes the expression.
        /// </summary>
        public GetPropertyExpression(StringExpression name)
            : this(null, name)
        { }
    }
}
