/*
 * Checks that IdGenerator starts one above its seed, so 5 gives 6 then 7. It also checks that 1000
 * parallel calls yield exactly 8 to 1007, with no gaps or repeats.
 */
using System.Linq;
using System.Threading.Tasks;
using PrivoTia.Tools;
using Xunit;

namespace PrivoTia.Tools.Tests
{
    public class IdGeneratorTests
    {
        [Fact]
        public void GetNextGivesDistinctIdsAfterTheInitialOne()
        {
            var ids = new IdGenerator(5);
            Assert.Equal(6, ids.GetNext());
            Assert.Equal(7, ids.GetNext());

            int[] concurrent = new int[1000];
            Parallel.For(0, concurrent.Length, i => concurrent[i] = ids.GetNext());
            Assert.Equal(Enumerable.Range(8, 1000), concurrent.OrderBy(x => x));
        }
    }
}
