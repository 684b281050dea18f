/*
 * Forces a full collection with a one-time compaction of the large object heap. It runs either on
 * demand or from a background thread that repeats it every given number of minutes, logging the
 * start time and the duration of each run.
 */
using System;
using System.Runtime;
using System.Threading;

namespace PrivoTia.Tools
{
    public static class GCTools
    {
        public static void RunLOHDefragmentationThread(int invokeEachMinutes = 30)
        {
            Thread t = new Thread(RunLOHDefragmentationThread_thread);
            // A background thread does not keep the process alive, so the endless loop below ends
            // when the application does.
            t.IsBackground = true;
            t.Priority = ThreadPriority.AboveNormal;
            t.Name = "LOHDefragmentationThread";
            t.Start(invokeEachMinutes);
        }

        private static void RunLOHDefragmentationThread_thread(object invokeEachMinutes)
        {
            int delay = (int)invokeEachMinutes;
            LogHelper.ThreadLocalTag = "LOH Collector";
            for (;;)
            {
                // The first compaction runs at once, before the first sleep.
                RunLOHDefragmentation();
                Thread.Sleep(delay * 60 * 1000);
            }
        }
        
        public static void RunLOHDefragmentation()
        {
            DateTime ts = DateTime.Now;
            LogHelper.WriteLine("Collecting and defragging LOH... " + ts);
            // CompactOnce applies to the next blocking full collection and then resets, so it is
            // set again before each run.
            GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.WaitForFullGCComplete();
            // The second collection reclaims objects whose finalizers ran during the wait above.
            GC.Collect();
            double elap = (DateTime.Now - ts).TotalSeconds;
            LogHelper.WriteLine("Collecting and defragging LOH... done in " + elap.ToString("0.000") + "sec!");
        }
    }
}
