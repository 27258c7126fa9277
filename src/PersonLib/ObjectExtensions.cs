/*
 * Reflection-based helpers turn objects, lists and exceptions into text for output. ConvertToCSV
 * is the core: it reads an object's public fields, then its public properties, and joins their
 * values. The list and line-break variants build on it, while ConvertToStringsWithNames adds
 * member names.
 */
using System;
using System.Collections.Generic;

namespace ZentaVia
{
    public static class ObjectExtensions
    {
        public static string GetWholeMessage(this Exception ex)
        {
            // Each level adds one line and recursion follows InnerException, so an outer exception
            // with one inner exception gives two lines, outermost first.
            string result = ex.GetType().ToString() + ": " + ex.Message + "\n";
            if (ex.InnerException != null) result += GetWholeMessage(ex.InnerException);
            return result;
        }

        public static string RemoveLeadingZeros(this string obj)
        {
            // Strips one character per pass: "0070" becomes "70", and "000" ends as the empty
            // string.
            while (!String.IsNullOrEmpty(obj) && obj.StartsWith("0"))
            {
                obj = obj.Substring(1, obj.Length - 1);
            }
            return obj;
        }

        public static string ConvertListToCSV(
          this System.Collections.IEnumerable list, bool OnlyWithValue = false)
        {
            string s = "";
            foreach (var item in list)
            {
                // Each item becomes one CSV line, so a list of three objects yields three
                // newline-terminated lines.
                s += ConvertToCSV(item) + "\n";
            }
            return s;
        }

        public static string ConvertListToString(
                  this System.Collections.IEnumerable list, bool OnlyWithValue = false)
        {
            string s = "";
            foreach (var item in list)
            {
                s += item.ToString() + "\n";
            }
            return s;
        }

        public static string ConvertToCSV(this object obj, bool OnlyWithValue = false)
        {
            Type t = obj.GetType();
            string sResult = "";
            var fields = t.GetFields();
            foreach (var field in fields)
            {
                object value = field.GetValue(obj);
                // With OnlyWithValue set, null and empty values are dropped; otherwise every field
                // is written, with null written as nothing.
                if ((OnlyWithValue == false) ||
                     (value != null && value.ToString() != ""))
                {
                    if (sResult != "") { sResult += ";"; }
                    sResult += value;
                }
            }
            var properties = t.GetProperties();
            foreach (var property in properties)
            {
                // If a property getter throws, or the property is an indexer called without
                // arguments, the exception message is written in place of the value.
                try
                {
                    object value = property.GetValue(obj, null);
                    // Unlike fields, properties also count as empty when their text is only
                    // whitespace.
                    if ((OnlyWithValue == false) ||
                        (value != null && value.ToString().Trim() != ""))
                    {
                        if (sResult != "") { sResult += ";"; }
                        sResult += value;
                    }
                }
                catch (Exception ex)
                {
                    sResult += ex.Message;
                }
            }
            return sResult;
        }

        public static string ConvertToStrings(this object obj, bool OnlyWithValue = false)
        {
            // Every semicolon, including one inside a value, becomes a line break, giving one
            // value per line.
            return ConvertToCSV(obj, OnlyWithValue).Replace(";", "\n");
        }



        /// <summary>
        /// Ausgabe aller Variableninhalte/ Objektwerte
        /// Hinweis: Wenn ein Exception-Fehler auftritt, nimmt er den nächsten Wert
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string ConvertToStringsWithNames(this object obj)
        {
            if (obj == null) return "";
            Type t = obj.GetType();
            string sResult = "";

            System.Reflection.FieldInfo[] fields = t.GetFields();
            foreach (var field in fields)
            {
                if (sResult != "") { sResult += "\n"; }
                object value = field.GetValue(obj);
                // Output looks like "Titel: Hallo\nAutorID: 3", with fields listed before
                // properties.
                sResult += field.Name + ": " + value;
            }

            System.Reflection.PropertyInfo[] properties = t.GetProperties();
            foreach (var property in properties)
            {
                if (sResult != "") { sResult += "\n"; }
                try
                {
                    object value = property.GetValue(obj, null);
                    sResult += property.Name + ": " + value;
                }
                catch (Exception ex)
                {
                    // A failing getter still produces its line, with the exception message after
                    // the property name.
                    sResult += property.Name + ": " + ex.Message;
                }
            }

            return sResult;
        }
    }
}
