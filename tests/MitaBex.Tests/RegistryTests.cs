/*
 * Checks that Registry splits a backslash path into key and value name alike whether the name is
 * passed separately, joined to the path, or given as an enum. It also checks that an empty key
 * path reaches values set without a backslash.
 */
using System;
using Xunit;

namespace MitaBex.Tests
{
    public class RegistryTests
    {
        enum Key { PointSize }

        public RegistryTests()
        {
            // xUnit builds a new instance per test, so this runs before every test.
            Registry.SetApplicationName("MitaBex.Tests");
        }

        [Fact]
        public void PathFormsSplitAlikeOnGetAndSet()
        {
            // A fresh name per run keeps values left by earlier runs from satisfying the asserts.
            var sig = "Sig" + Guid.NewGuid().ToString("N");
            Registry.SetValue("LaserProfiler\\" + sig, new byte[] { 1, 2, 3 });
            Assert.Equal(new byte[] { 1, 2, 3 }, Registry.GetByteArrayValue("LaserProfiler", sig, null));
            Assert.Equal(new byte[] { 1, 2, 3 }, Registry.GetByteArrayValue("LaserProfiler\\" + sig, null));

            Registry.SetValue("Scanner\\" + sig, "PacketSize", 1500);
            Assert.Equal(1500, Registry.GetIntValue("Scanner\\" + sig + "\\PacketSize", 9000));

            Registry.SetValue("GLView\\" + sig, Key.PointSize, 2.5f);
            Assert.Equal(2.5f, (float)Registry.GetDoubleValue("GLView\\" + sig, Key.PointSize, 2));
            // A missing value falls back to the default given.
            Assert.Equal(7.0, Registry.GetDoubleValue("GLView\\" + sig, "Missing", 7));

            Registry.SetValue("Flag" + sig, true);
            Assert.True(Registry.GetBoolValue("", "Flag" + sig, false));
        }
    }
}
