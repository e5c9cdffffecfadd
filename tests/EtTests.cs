using System;
using Agilent.SS.Application.PATest;
using Xunit;

namespace PATest.Tests
{
    public class EtTests
    {
        [Fact]
        public void ShapingTableGainAndCommonModeThroughTheProxy()
        {
            using (var host = new TestHost())
            {
                ETSettings et = host.Settings.ETSettings;
                et.EtShapingTable = "0,1;1,5";
                et.EtpsGain = 20;
                et.VccOffset = 1;
                et.OutputScaling = 0.5;
                et.Vcm = 0.5;

                // Vcc 1 and 5 less the 1 V offset over a gain of 10 (20 dB) are 0 and 0.4.
                Assert.Equal(new[] { 0, 0, 1, 1f }, et.GetShapingTable2(1), new FloatComparer());
                Assert.Equal(0.4f / 2, et.GetEtGain(), 5);
                Assert.Equal(0.25f, et.GetEtCm(), 5);
                // The 1 V offset over the linear gain 10, at full scale maxVcc 2.
                Assert.Equal(0.05, et.GetEtOffset(), 5);

                et.ConversionInputType = ConversionInputType.AbsoluteRFOutputVoltage;
                // Clipped at peak 0.5: output 0.2 there, which becomes the new full scale.
                Assert.Equal(new[] { 0, 0, 1, 1f }, et.GetShapingTable2(0.5f), new FloatComparer());
                Assert.Equal(0.2f / 2, et.GetEtGain(), 5);
            }
        }

        [Fact]
        public void BlockUploadReadsBothByteOrders()
        {
            using (var host = new TestHost())
            {
                float[] table = { 0, 2, 1, 4 };
                byte[] bytes = new byte[16];
                Buffer.BlockCopy(table, 0, bytes, 0, 16);
                host.Settings.ETSettings.UpdateETTable(bytes);
                Assert.Equal("0,2;1,4", host.Settings.ETSettings.EtShapingTable);

                host.Settings.ByteOrder = ByteOrder.Normal;
                Buffer.BlockCopy(new float[] { 0, 3, 1, 6 }, 0, bytes, 0, 16);
                PATestStaticMethods.SwapBytes(bytes);
                host.Settings.ETSettings.UpdateETTable(bytes);
                Assert.Equal("0,3;1,6", host.Settings.ETSettings.EtShapingTable);
            }
        }

        [Fact]
        public void OffsetCanMakeOutputNegativeAndScalingUsesItsMagnitude()
        {
            var et = new ETSettings();
            float gain = (float)Math.Pow(10, 7 / 20.0);
            // The two table ends less the 2.75 V offset over 7 dB. The low end has the larger
            // magnitude, so it normalizes to -1.
            float low = (0.7f - 2.75f) / gain;
            float high = (3.8f - 2.75f) / gain;
            Assert.Equal(new[] { 0, -1, 1, high / -low }, et.GetShapingTable2(1), new FloatComparer());
            Assert.Equal(-low * 0.924f, et.GetEtGain(), 5);
        }

        [Fact]
        public void BadShapingTableFallsBack()
        {
            // An odd value count falls back to identity.
            var et = new ETSettings { EtShapingTable = "0,1;1" };
            Assert.Equal(new[] { 0, 0, 1, 1f }, et.GetShapingTable2(1));
        }

        [Fact]
        public void AbsoluteConversionKeepsPointsBelowThePeakAndInterpolatesAtIt()
        {
            float[] table = { 0, 0, 1, 2, 2, 6 };
            // Peak 1.5 interpolates to 4 on (1,2)-(2,6), peak 3 extrapolates that slope to 10, and
            // peak 0 collapses the table to zeros.
            Assert.Equal(new[] { 0, 0, 1, 2, 1.5f, 4 }, ETSettings.ConvertFromAbsoluteTable(table, 1.5f));
            Assert.Equal(new[] { 0, 0, 1, 2, 2, 6, 3, 10f }, ETSettings.ConvertFromAbsoluteTable(table, 3));
            Assert.Equal(new[] { 0, 0, 0, 0f }, ETSettings.ConvertFromAbsoluteTable(table, 0));
            // A single point cannot be interpolated.
            Assert.Throws<ArgumentOutOfRangeException>(() => ETSettings.LinearInterpolate(new float[] { 0 }, new float[] { 0 }, 1));
        }
    }
}
