/*
 * Command-line sample that reads one INI value and prints it. The arguments are the file path, the
 * section and the key, in that order. If the value is missing, it prints the unwound exception
 * chain instead, and the run still ends with exit code 0.
 */
using System;
using PrivoTia.Tools;

namespace PrivoTia.Tools.Example
{
    public static class Program
    {
        // Usage: dotnet run --project example -- FILE SECTION KEY
        public static int Main(string[] args)
        {
            // A wrong argument count exits with 1 before any file is opened.
            if (args.Length != 3)
            {
                Console.WriteLine("Usage: dotnet run --project example -- FILE SECTION KEY");
                return 1;
            }
            try
            {
                Console.WriteLine(new IniFile(args[0]).IniReadValue(args[1], args[2]));
            }
            catch (IniFile.IniValueNotFoundException e)
            {
                Console.WriteLine("Not found:" + e.Unwind());
            }
            // Reached on both the found and the not-found paths, before returning 0.
            GCTools.RunLOHDefragmentation();
            return 0;
        }
    }
}
