/*
 * Tests how DpdSettings turns AM/AM and AM/PM tables into the normalized LUTs sent to the DSP.
 * Tables given as "x,y;x,y" text are used as normalized input or as absolute RF output voltages.
 * Absolute tables are clipped or extrapolated at the peak voltage. The tests also cover byte-order
 * handling of uploaded float blocks, each LUT apply mode and the identity fallback for unusable
 * tables. FloatComparer compares floats within 1e-5.
 */
using System;
using System.Linq;
using Agilent.SS.Application.PATest;
using Xunit;

namespace PATest.Tests
{
    public class DpdTests
    {
        // -10 dBm into 50 ohm is 0.1 V rms; PAPR 8 dB makes the peak 0.1 * 10^(8/20) V.
        private static readonly float Peak = (float)(0.1 * Math.Pow(10, 0.4));

        /// <summary>
        /// Copies the floats in this machine's memory order. When bigEndian is set, it also runs
        /// the block through SwapBytes, and such blocks are read back only after ByteOrder is
        /// switched to Normal.
        /// </summary>
        private static byte[] Block(float[] values, bool bigEndian)
        {
            byte[] bytes = new byte[values.Length * 4];
            Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
            if (bigEndian)
            {
                PATestStaticMethods.SwapBytes(bytes);
            }
            return bytes;
        }

        [Fact]
        public void TablesThroughTheProxyGiveTheLutForEachInputType()
        {
            using (var host = new TestHost())
            {
                DpdSettings dpd = host.Settings.DpdSettings;
                Assert.Equal(Peak, host.Settings.GetAbsolutePeakVoltage(), 5);

                dpd.DpdLutAmAm = "0,0;0.5,0.6;1,0.9";
                dpd.DpdLutAmPm = "0,0;0.5,9;1,18";
                var normalized = dpd.GetLutTable(Peak);
                // AM/AM outputs are divided by their largest value, 0.9, so 0.6 becomes 0.667 and
                // 0.9 becomes 1. AM/PM degrees are divided by 180, so 9 becomes 0.05 and 18
                // becomes 0.1. Item3 returns the 0.9 AM/AM scale.
                Assert.Equal(new[] { 0, 0, 0.5f, 0.6f / 0.9f, 1, 1 }, normalized.Item1, new FloatComparer());
                Assert.Equal(new[] { 0, 0, 0.5f, 0.05f, 1, 0.1f }, normalized.Item2, new FloatComparer());
                Assert.Equal(0.9f, normalized.Item3);

                dpd.ConversionInputType = ConversionInputType.AbsoluteRFOutputVoltage;
                dpd.DpdLutAmAm = "0,0;0.1,0.12;0.2,0.22;0.3,0.3";
                var absolute = dpd.GetLutTable(host.Settings.GetAbsolutePeakVoltage());
                // The peak, about 0.251 V, lies between 0.2 and 0.3 V, where the slope is
                // (0.3-0.22)/0.1 = 0.8. Inputs are divided by the peak, outputs by the output at
                // the peak, and the last point is clipped to (1, 1).
                float atPeak = 0.22f + (Peak - 0.2f) * 0.8f;
                Assert.Equal(new[] { 0, 0, 0.1f / Peak, 0.12f / atPeak, 0.2f / Peak, 0.22f / atPeak, 1, 1 }, absolute.Item1, new FloatComparer());
                Assert.Equal(atPeak, absolute.Item3, 5);

                // Phases that never rise above 0 still get x scaled to the peak.
                dpd.DpdLutAmPm = "0,-18;1,-36";
                // With a peak of 0.5, the phase there is interpolated to -27 degrees. That gives
                // -18/180 = -0.1 at x = 0 and -27/180 = -0.15 at x = 0.5/0.5 = 1.
                Assert.Equal(new[] { 0, -0.1f, 1, -0.15f }, dpd.GetLutTableAmPm(0.5f), new FloatComparer());
            }
        }

        [Fact]
        public void BlockUploadsReadBothByteOrders()
        {
            using (var host = new TestHost())
            {
                float[] amam = { 0, 0, 0.5f, 0.7f, 1, 1 };
                float[] ampm = { 0, 0, 1, 90 };
                host.Settings.DpdSettings.UpdateDpdAmam(Block(amam, false));
                host.Settings.DpdSettings.UpdateDpdAmpm(Block(ampm, false));
                // With the default byte order, blocks in memory order come back as "x,y;..." text.
                Assert.Equal("0,0;0.5,0.7;1,1", host.Settings.DpdSettings.DpdLutAmAm);
                Assert.Equal("0,0;1,90", host.Settings.DpdSettings.DpdLutAmPm);

                host.Settings.ByteOrder = ByteOrder.Normal;
                host.Settings.DpdSettings.UpdateDpdAmam(Block(new float[] { 0, 0, 1, 0.8f }, true));
                host.Settings.DpdSettings.UpdateDpdAmpm(Block(ampm, true));
                Assert.Equal("0,0;1,0.8", host.Settings.DpdSettings.DpdLutAmAm);
                Assert.Equal("0,0;1,90", host.Settings.DpdSettings.DpdLutAmPm);
            }
        }

        [Fact]
        public void AbsoluteTableIsClippedAtThePeakOrExtrapolatedPastItsEnd()
        {
            float[] table = { 0, 0, 0.1f, 0.12f, 0.2f, 0.22f, 0.3f, 0.3f };
            // At 0.15 the slope between 0.1 and 0.2 is 1, so the clipped point is (0.15, 0.17). At
            // 0.4, past the table's end, the last slope of 0.8 gives 0.3 + 0.1*0.8 = 0.38, and
            // (0.4, 0.38) replaces (0.3, 0.3). A single pair is returned unchanged.
            Assert.Equal(new[] { 0, 0, 0.1f, 0.12f, 0.15f, 0.17f }, DpdSettings.ConvertFromAbsoluteTable(table, 0.15f), new FloatComparer());
            Assert.Equal(new[] { 0, 0, 0.1f, 0.12f, 0.2f, 0.22f, 0.4f, 0.38f }, DpdSettings.ConvertFromAbsoluteTable(table, 0.4f), new FloatComparer());
            Assert.Equal(new[] { 0, 0.5f }, DpdSettings.ConvertFromAbsoluteTable(new[] { 0, 0.5f }, 0.4f));
        }

        [Theory]
        [InlineData(LutApplyMode.AmAmFirst)]
        [InlineData(LutApplyMode.AmPmFirst)]
        [InlineData(LutApplyMode.AmAmOnly)]
        [InlineData(LutApplyMode.AmPmOnly)]
        public void EachApplyModeUsesItsTables(LutApplyMode mode)
        {
            var dpd = new DpdSettings { ConversionInputType = ConversionInputType.AbsoluteRFOutputVoltage, LutApplyMode = mode };
            dpd.DpdLutAmAm = "0,0;2,1;4,4";
            dpd.DpdLutAmPm = "0,0;2,36;4,72";
            var lut = dpd.GetLutTable(1);

            bool amamApplied = mode != LutApplyMode.AmPmOnly;
            bool ampmApplied = mode != LutApplyMode.AmAmOnly;
            Assert.Equal(new[] { 0, 0, 1, 1f }, lut.Item1, new FloatComparer());
            // At a peak of 1, the AM/AM output is 0.5, halfway along 0 to 2 mapping to 0 to 1.
            // Modes without AM/AM keep a scale of 1.
            Assert.Equal(amamApplied ? 0.5f : 1f, lut.Item3);
            // AM/AM first looks AM/PM up at the AM/AM output 0.5 (9 degrees), not at the peak
            // (18 degrees).
            float phase = !ampmApplied ? 0 : mode == LutApplyMode.AmAmFirst ? 0.05f : 0.1f;
            Assert.Equal(new[] { 0, 0, 1, phase }, lut.Item2, new FloatComparer());
        }

        [Theory]
        [InlineData("0,0;0.5")]
        [InlineData("0,0;0.5,0")]
        public void BadTablesFallBackToIdentity(string amam)
        {
            // One table has an unpaired value and the other has all outputs zero. Both give the
            // identity AM/AM (0,0;1,1) and a flat zero AM/PM.
            var dpd = new DpdSettings { DpdLutAmAm = amam, DpdLutAmPm = amam };
            Assert.Equal(new[] { 0, 0, 1, 1f }, dpd.GetLutTableAmAm(1));
            Assert.Equal(new[] { 0, 0, 1, 0f }, dpd.GetLutTableAmPm(1));
        }

        [Fact]
        public void NormalizeClampsNegativesAndScalesOnlyAmAmOutput()
        {
            // Negative points are clamped to (0,0). x is divided by its largest value, 2. AM/AM
            // outputs are divided by their largest value, 4. AM/PM phases are only divided by 180,
            // so 90 becomes 0.5.
            Assert.Equal(new[] { 0, 0, 0.5f, 0.5f, 1, 1 }, DpdSettings.NormalizeDpdLut(new[] { -1, -3, 1, 2f, 2, 4 }, true));
            Assert.Equal(new[] { 0, 0, 1, 0.5f }, DpdSettings.NormalizeDpdLut(new[] { 0, 0, 2, 90f }, false));
        }
    }

    internal sealed class FloatComparer : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float x, float y)
        {
            return Math.Abs(x - y) < 1e-5;
        }

        /// <summary>
        /// A constant hash leaves every comparison to Equals, so values within the tolerance are
        /// never told apart by their hashes.
        /// </summary>
        public int GetHashCode(float value)
        {
            return 0;
        }
    }
}
