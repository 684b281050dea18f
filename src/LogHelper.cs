using System;

namespace PrivoTia.Tools
{
    public static class LogHelper
    {
        /// <summary>
        /// Kept per thread: each thread starts with none.
        /// </summary>
        [ThreadStatic]
        public static string ThreadLocalTag;

        public static void WriteLine(string line)
        {
            string tag = ThreadLocalTag;
            Console.WriteLine(tag != null ? "[" + tag + "] " + line : line);
        }
    }
}
