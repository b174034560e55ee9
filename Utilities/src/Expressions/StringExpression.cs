/*
 * Wraps a raw text as an expression, such as a literal or a keyword-like word.
 */
namespace Utilities.Expressions
{
    /// <summary>
    /// EBNF: string-param = '"', string, '"'
    /// </summary>
    public class StringExpression : LogicalExpression, AssignableExpression
    {
        /// <summary>
        /// Shared static instances for the words null, this, true, false and value, so callers can
        /// reuse one object per word instead of building new ones.
        /// </summary>
        public static StringExpression NULL = new StringExpression("null");
        public static StringExpression THIS = new StringExpression("this");
        public static StringExpression TRUE = new StringExpression("true");
        public static StringExpression FALSE = new StringExpression("false");
        public static StringExpression VALUE = new StringExpression("value");

        private string m_theStringExpression;

        public string TheStringExpression
        {
            get { return this.m_theStringExpression; }
            private set { this.m_theStringExpression = value; }
        }

        public StringExpression(string theStringExpression)
        {
            this.TheStringExpression = theStringExpression;
        }
    }
}
