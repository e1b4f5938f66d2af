/*
 * Holds a replaceable date pattern and culture for formatting dates. The defaults are a
 * day-month-year pattern and French culture, which Windows user settings may override.
 */
using System;

namespace CommonVariables.Defines
{
    public class DateFormat 
    {
        private String dateFormat = "dd-MM-yyyy";
        private System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("fr-FR", true);

        public String Format
        {
            get
            {
                return dateFormat;
            }
            set { dateFormat = value; }
        }
        public System.Globalization.CultureInfo CultureInfo
        {
            get { return culture; }
            set { culture = value; }
        }
    }
}
