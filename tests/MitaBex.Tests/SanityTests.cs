using Xunit;

namespace MitaBex.Tests
{
    public class SanityTests
    {
        [Fact]
        public void StringUtilsLoads() => Assert.NotNull(typeof(MitaBex.ThreadSafeFlag));
    }
}
