/*
 * Converts any object to an enum member by its name, and returns the given default when T is not
 * an enum, no name matches or an exception is raised.
 */
using System;
using System.Reflection;

namespace VELLENO.OBNELIOLib.Models
{
    public static class ObjectExtensions
    {
        public static T ToEnum<T>(this object obj, T defaultValue)
        {
            if (!typeof(T).IsEnum)
            {
                return defaultValue;
            }

            try
            {
                // Matching is exact and case-sensitive after trimming: " TOPICK " gives
                // EN_DB_ACT.TOPICK, while "topick" or "1001" gives the default, and a null obj
                // also ends at the default.
                var name = obj.ToString().Trim();
                foreach (var f in typeof(T).GetFields())
                {
                    if (f.Name == name)
                    {
                        return (T)f.GetValue(null);
                    }
                }

                if (defaultValue != null)
                {
                    return defaultValue;
                }

                throw new Exception();
            }
            catch
            {
                return defaultValue;
            }
        }
    }    
}
