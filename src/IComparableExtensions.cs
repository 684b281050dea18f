/*
 * Compares values where either side may be null, across reference and nullable-struct
 * combinations. Null orders before any non-null value, and two nulls compare as equal.
 */
using System;
using System.Linq;

namespace PrivoTia.Tools
{
    public static class IComparableExtensions
    {
        public static int NullSafeCompareTo<T>(this IComparable<T> a, T b)
        {
            return a == null ? (b == null ? 0 : -1) : (b == null ? 1 : a.CompareTo(b));
        }

        public static int NullSafeCompareTo<T>(this IComparable<T> a, T? b) where T : struct
        {
            return a == null ? (b == null ? 0 : -1) : (b == null ? 1 : a.CompareTo(b.Value));
        }

        public static int NullSafeCompareTo<T>(this T? a, IComparable<T> b) where T : struct
        {
            // b is the receiver here, so its result is negated to keep a's point of view: a below
            // b makes b.CompareTo(a) positive, which is returned as negative.
            return a == null ? (b == null ? 0 : -1) : (b == null ? 1 : -b.CompareTo(a.Value));
        }

        public static int NullSafeCompareTo<T>(this T? a, T? b) where T : struct, IComparable<T>
        {
            return a == null ? (b == null ? 0 : -1) : (b == null ? 1 : a.Value.CompareTo(b.Value));
        }

        public static bool ImplementsIComparable(this Type type)
        {
            // True for any closed IComparable<X> the type implements, not only IComparable of the
            // type itself; the non-generic IComparable does not count.
            return type.GetInterfaces().Where(i => i.IsGenericType).Any(i => i.GetGenericTypeDefinition() == typeof(IComparable<>));
        }
    }
}
