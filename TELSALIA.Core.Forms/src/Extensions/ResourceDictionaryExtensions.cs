/*
 * Typed lookups on a Xamarin.Forms resource dictionary. A missing key throws KeyNotFoundException
 * naming the key, unless exception is false, in which case default(T) is returned.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Extensions
{
    public static class ResourceDictionaryExtensions
    {
        /// <summary>
        /// Casts the found value directly, so a value stored under another type throws
        /// InvalidCastException.
        /// </summary>
        public static T GetValue<T>(this ResourceDictionary dict, string key, bool exception = true)
        {
            object value = null;
            if (!dict.TryGetValue(key, out value))
            {
                if (exception == true)
                    throw new KeyNotFoundException(key);
                else return default(T);
            }
            else return (T)value;
        }

        /// <summary>
        /// Unlike GetValue, a found value that is not a T, including a stored null, returns
        /// default(T) instead of throwing. Only a missing key follows the exception flag.
        /// </summary>
        public static T TryGetValue<T>(this ResourceDictionary dict, string key, bool exception = true)
        {
            object value = null;
            if (!dict.TryGetValue(key, out value))
            {
                if (exception == true)
                    throw new KeyNotFoundException(key);
                else return default(T);
            }
            else if (!(value is T))
                return default(T);
            else return (T)value;
        }
    }
}
