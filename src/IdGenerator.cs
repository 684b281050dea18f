/*
 * Hands out increasing int ids to several threads without locking, with an atomic increment; the
 * first call returns initialId + 1.
 */
using System.Threading;

namespace PrivoTia.Tools
{
    public class IdGenerator
    {
        private int lastUsedId;

        public IdGenerator(int initialId)
        {
            this.lastUsedId = initialId;
        }

        public int GetNext()
        {
            return Interlocked.Increment(ref lastUsedId);
        }
    }
}
