/*
 * Describes assigning a value to a named property as data: an optional object expression, the
 * property name and the value expression, all fixed at construction. The two-argument constructor
 * chains to the three-argument one with a null invoker, which the field comment reads as the
 * current object.
 */
namespace Utilities.Expressions
{
    /// <summary>
    /// Sets a property from within the underlying platform.
    /// 
    ///  EBNF: set-property-method = identifier, {'.', identifier}, '=', param-method.
    /// </summary>
    public class SetPropertyExpression : Expression
    {
        /// <summary>
        /// null means this object
        /// </summary>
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

        public ValueExpression Value
        {
            get { return this.m_value; }
            private set { this.m_value = value; }
        }

        public SetPropertyExpression(StringExpression name, ValueExpression value)
            : this(null, name, value)
        { }

        /// <summary>
        /// No argument is validated; a null value is kept as is, in line with the optional
        /// multiplicity noted on m_value.
        /// </summary>
        public SetPropertyExpression(ValueExpression invoker, StringExpression name, ValueExpression value)
        {
            this.Invoker = invoker;
            this.Name = name;
            this.Value = value;
        }
        
        /// <summary>
        /// Multiplicity: optional
        /// </summary>
        private ValueExpression m_value;
    }
}
