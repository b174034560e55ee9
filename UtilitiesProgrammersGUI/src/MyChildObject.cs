/*
 * Nested sample type with one string property, read by reflection in Program.
 */
namespace UtilitiesProgrammersGUI
{
    public class MyChildObject
    {
        private string m_MyChildField;

        public string MyChildField { get { return m_MyChildField; } set { m_MyChildField = value; } }
    }
}
