/*
 * Tests that GCTools' large object heap compaction writes a start line and a timed finish line to
 * the console, both when called directly and on its own thread. CaptureLines swaps Console.Out for
 * a buffer while an action runs. It then polls until a check supplied by the caller passes on the
 * output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    // Both tests redirect the console, so they stay in one class and run one after the other.
    public class GCToolsTests
    {
        private static string[] CaptureLines(Action action, Func<string, bool> done)
        {
            var output = new StringWriter();
            TextWriter original = Console.Out;
            // The synchronized wrapper is needed because a background thread may write while the
            // test thread reads the buffer.
            Console.SetOut(TextWriter.Synchronized(output));
            try
            {
                action();
                var watch = Stopwatch.StartNew();
                // Polls every 50 ms for up to 30 seconds; if the check never passes, the lines
                // gathered so far are returned and the asserts fail.
                while (!done(output.ToString()) && watch.Elapsed < TimeSpan.FromSeconds(30))
                    Thread.Sleep(50);
            }
            finally
            {
                // Restoring in finally keeps later tests writing to the real console even if the
                // action throws.
                Console.SetOut(original);
            }
            return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void RunLOHDefragmentationLogsTwoLines()
        {
            // The direct call finishes before it returns, so no waiting is needed.
            string[] lines = CaptureLines(() => GCTools.RunLOHDefragmentation(), _ => true);
            Assert.Equal(2, lines.Length);
            Assert.StartsWith("Collecting and defragging LOH... ", lines[0]);
            Assert.Matches(@"^Collecting and defragging LOH\.\.\. done in \d+\.\d{3}sec!$", lines[1]);
        }

        [Fact]
        public void DefragmentationThreadTagsItsLines()
        {
            // Waits for "done in" because the thread writes its second line later; the expected
            // prefix has the "[tag] " form that LogHelper.WriteLine adds.
            string[] lines = CaptureLines(() => GCTools.RunLOHDefragmentationThread(), text => text.Contains("done in"));
            Assert.Equal(2, lines.Length);
            Assert.All(lines, line => Assert.StartsWith("[LOH Collector] Collecting and defragging LOH... ", line));
        }
    }
}
