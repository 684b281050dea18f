/*
 * Flattens an exception chain into one string by following InnerException links. An outer "A" with
 * inner "B" gives " => A => B", and a null exception gives an empty string.
 */
using System;

namespace PrivoTia.Tools
{
    public static class ExceptionExtensions
    {
        public static string Unwind(this Exception e)
        {
            string res = String.Empty;
            while (e != null)
            {
                res += " => " + e.Message;
                e = e.InnerException;
            }
            return res;
        }
    }
}
