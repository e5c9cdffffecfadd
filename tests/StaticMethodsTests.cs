using System;
using Agilent.SS.Application.PATest;
using Xunit;

namespace PATest.Tests
{
    public class StaticMethodsTests
    {
        [Theory]
        [InlineData("|-1.5e2", -150f)]
        [InlineData("2.5e-1", 0.25f)]
        [InlineData("1e+2", 100f)]
        public void ParseFloatSkipsLeadingTextAndReadsSignFractionExponent(string text, float expected)
        {
            // Compared to five decimal places, because float parsing is not exact.
            Assert.Equal(expected, PATestStaticMethods.ParseFloat(text), 5);
        }

        [Fact]
        public void ParseFloatExponentPastTableThrows()
        {
            // Exponent 39 lies beyond the exponent table, so parsing fails with an index error.
            Assert.Throws<IndexOutOfRangeException>(() => PATestStaticMethods.ParseFloat("1e39"));
        }

        [Fact]
        public void StringToFloatsAndBackKeepsPairs()
        {
            float[] values = PATestStaticMethods.StringToFloats("0,0.7;1,3.8");
            Assert.Equal(new[] { 0f, 0.7f, 1f, 3.8f }, values);
            Assert.Equal("0,0.7;1,3.8", PATestStaticMethods.FloatsToString(values, 2));
            Assert.Empty(PATestStaticMethods.StringToFloats(""));
            Assert.Empty(PATestStaticMethods.StringToFloats(",;"));
            Assert.Throws<ArgumentOutOfRangeException>(() => PATestStaticMethods.StringToFloats("1", -1));
        }

        [Fact]
        public void FloatsToStringDropsValuesPastWholeSteps()
        {
            Assert.Equal("1,2;3,4", PATestStaticMethods.FloatsToString(new float[] { 1, 2, 3, 4, 5 }, 2));
            // Step 0 gives every value its own group.
            Assert.Equal("1;2", PATestStaticMethods.FloatsToString(new float[] { 1, 2 }, 0));
            Assert.Equal(string.Empty, PATestStaticMethods.FloatsToString(null, 2));
            // A single value fills no whole step of two, so the result is empty.
            Assert.Equal(string.Empty, PATestStaticMethods.FloatsToString(new float[] { 5 }, 2));
        }

        [Fact]
        public void SwapBytesReversesEachWholeGroupOfFour()
        {
            byte[] bytes = { 0, 1, 2, 3, 4, 5 };
            PATestStaticMethods.SwapBytes(bytes);
            // Bytes 4 and 5 make no whole group of four, so they stay in place.
            Assert.Equal(new byte[] { 3, 2, 1, 0, 4, 5 }, bytes);

            float[] floats = { 1f };
            PATestStaticMethods.SwapBytes(floats);
            // Two swaps restore the value, so the check holds on either byte order.
            PATestStaticMethods.SwapBytes(floats);
            Assert.Equal(1f, floats[0]);
            Assert.Throws<ArgumentNullException>(() => PATestStaticMethods.SwapBytes((byte[])null));
        }
    }
}
