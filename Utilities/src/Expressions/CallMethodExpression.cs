namespace Utilities.Expressions
{
    /// <summary>
    /// Calls a method from within the underlying platform.
    /// 
    /// EBNF: method-call = identifier, {'.', identifier}, '(', list-of-params, ')'
    /// </summary>
    public class CallMethodExpression : LogicalExpression
    {
        /// <summary>
        /// An expression evaluates to an object on whom the method is called;
        /// if this is <code>null</code>, the object on whom the method is called
        /// is represented by the expression resulted in the evaluation of the
        /// previous method call; if no such previous element, static method
        /// invoke it using system-dependent rule, eg., find the object used in
        /// an enclosing class.
        /// 
        /// For example, in the CSharp model, it uses the object used in
        /// enclosing class declaration.
        /// 
        /// (In CSharp, an expression can also be a class expression, which
        /// indicates a static method call.)
        /// </summary>
        private ValueExpression m_invoker;

        /// <summary>
        /// Method name as a plain string, unlike GetPropertyExpression and SetPropertyExpression,
        /// which take a StringExpression.
        /// </summary>
        private string m_name;

        /// <summary>
        /// Holds the array passed through params, so a caller passing an explicit array shares it
        /// with this node.
        /// </summary>
        private ValueExpression[] m_parameters;

        public ValueExpression Invoker
        {
            get { return this.m_invoker; }
            private set { this.m_invoker = value; }
        }

        public string Name
        {
            get { return this.m_name; }
            private set { this.m_name = value; }
        }

        public ValueExpression[] Parameters
        {
            get { return this.m_parameters; }
            private set { this.m_parameters = value; }
        }

        /// <summary>
        /// The invoker may be null; the comment on m_invoker describes how a null invoker is
        /// resolved.
        /// </summary>
        public CallMethodExpression(ValueExpression invoker, string name, params ValueExpression[] parameters)
        {
            this.Invoker = invoker;
            this.Name = name;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Leaves Invoker null, so the call is made on the result of the previous call or on the
        /// enclosing object.
        /// </summary>
        public CallMethodExpression(string name, params ValueExpression[] parameters)
        {
            this.Invoker = null;
            this.Name = name;
            this.Parameters = parameters;
        }

        /// <summary>
        /// Passes an empty array rather than null, so Parameters is never null for a call built
        /// this way.
        /// </summary>
        public CallMethodExpression(string name)
            : this(name, new ValueExpression[] { })
        { }
    }
}
