/*
 * Each check runs a parse inside try/catch and returns false on any exception, so null, empty,
 * malformed or overflowing text such as "2147483648" gives false instead of throwing.
 */
using System;

namespace VELLENO.OBNELIOLib.Models
{
    public static class CLStringExtensions
    {
        public static bool IsNumeric(this string str)
        {
            try
            {
                int.Parse(str);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsFloat(this string str)
        {
            try
            {
                double.Parse(str.Replace(".", ","));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
