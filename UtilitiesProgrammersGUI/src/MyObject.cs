/*
 * Sample type for the code generator in Program. It has one property of each kind Program tells
 * apart: a primitive int, a nested object, a generic list, an enum and a DateTime.
 */
using System;
using System.Collections.Generic;

namespace UtilitiesProgrammersGUI
{
    public class MyObject
    {
        private int m_MyField;
        private MyChildObject m_MyObjectField;
        private List<long> m_MyListField;
        private MyEnum m_MyEnumField;
        private DateTime m_MyDateTimeField;

        public int MyField { get { return m_MyField; } set { m_MyField = value; } }
        public MyChildObject MyObjectField { get { return m_MyObjectField; } set { m_MyObjectField = value; } }
        public List<long> MyListField { get { return m_MyListField; } set { m_MyListField = value; } }
        public MyEnum MyEnumField { get { return m_MyEnumField; } set { m_MyEnumField = value; } }
        public DateTime MyDateTimeField { get { return m_MyDateTimeField; } set { m_MyDateTimeField = value; } }

        /// <summary>
        /// The list is created here, so a new instance starts with an empty list rather than null.
        /// The other reference field is left null.
        /// </summary>
        public MyObject()
        {
            MyListField = new List<long>();
        }
    }
}
