using System.IO;
using Agilent.SS.Application.PATest;
using PATestRTApplication.Generated;
using Xunit;

namespace PATest.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void CouplingsRunThroughTheProxies()
        {
            using (var host = new TestHost())
            {
                PATestAppSettings settings = host.Settings;

                // Setting Peak recomputes IQGain through the proxy.
                settings.Peak = 16384;
                Assert.Equal(32767.0 / 16384, settings.IQGain);

                Assert.Equal(1 / 1.0822511f, settings.ETSettings.GetEtGain(), 5);
                settings.ETSettings.OutputScaling = 0.8;
                Assert.Equal(0.8f, settings.ETSettings.GetEtGain(), 5);

                // The app's byte order is pushed to both children.
                settings.ByteOrder = ByteOrder.Normal;
                Assert.Equal(ByteOrder.Normal, settings.DpdSettings.ByteOrder);
                Assert.Equal(ByteOrder.Normal, settings.ETSettings.ByteOrder);

                settings.SampleRate = 10e6;
                Assert.Equal(10e6, settings.Baseband.SampleRate);
            }
        }

        [Fact]
        public void ProxyWithoutInterceptorWritesTheTargetItReads()
        {
            // With a null interceptor, writes reach the wrapped object and nothing else is
            // coupled.
            var settings = new ProxyPATestAppSettings0(new PATestAppSettings(), null);
            var dpd = new ProxyDpdSettings1(new DpdSettings(), null);
            var et = new ProxyETSettings2(new ETSettings(), null);
            settings.Papr = 9;
            dpd.DpdEnabled = true;
            et.EtpsGain = 6;
            Assert.Equal(9, settings.Papr);
            Assert.True(dpd.DpdEnabled);
            Assert.Equal(6, et.EtpsGain);
        }

        [Fact]
        public void CouplingsKeepTheLastGainForUnknownPeakAndChildrenOnTheAppByteOrder()
        {
            using (var host = new TestHost())
            {
                PATestAppSettings settings = host.Settings;
                settings.IQGain = 1.5;
                // A zero peak keeps the last gain instead of dividing by zero.
                settings.Peak = 0;
                Assert.Equal(1.5, settings.IQGain);

                settings.DpdSettings.ByteOrder = ByteOrder.Normal;
                // A child's own byte order is overridden back to the app's.
                Assert.Equal(ByteOrder.Swapped, settings.DpdSettings.ByteOrder);

                settings.ETSettings.OutputScaling = 0;
                Assert.Equal(0f, settings.ETSettings.GetEtGain());
            }
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OnlyTheWaveformSourceMarksThePayloadChanged(bool changed)
        {
            using (var host = new TestHost())
            {
                PATestAppSettings settings = host.Settings;
                // The flag is cleared first so that only the change under test can set it.
                settings.IsPayloadChanged = false;
                if (changed)
                {
                    settings.WaveformFileName = "tone.wfm";
                }
                else
                {
                    settings.Papr = 9;
                }
                Assert.Equal(changed, settings.IsPayloadChanged);
            }
        }

        [Fact]
        public void SaveAndRecallBringTheSetupBackAndMarkThePayloadChanged()
        {
            using (var host = new TestHost())
            {
                PATestAppSettings settings = host.Settings;
                settings.Papr = 9;
                settings.SampleRate = 10e6;
                settings.ByteOrder = ByteOrder.Normal;
                settings.DpdSettings.DpdLutAmAm = "0,0;0.5,0.6;1,0.9";
                settings.ETSettings.EtpsGain = 6;
                settings.ETSettings.OutputScaling = 0.8;

                var saved = new MemoryStream();
                host.App.Save(saved);
                settings.Papr = 10;
                settings.DpdSettings.DpdLutAmAm = "0,0;1,1";
                // The stream has to be rewound before recall reads it.
                saved.Position = 0;
                host.App.Recall(saved);

                PATestAppSettings recalled = host.Settings;
                // Recall builds a new settings object, and the device must hold that new one.
                Assert.NotSame(settings, recalled);
                Assert.Same(recalled, host.Device.WaveformSettings);
                Assert.Equal(9, recalled.Papr);
                Assert.Equal(10e6, recalled.SampleRate);
                Assert.Equal(ByteOrder.Normal, recalled.DpdSettings.ByteOrder);
                Assert.Equal("0,0;0.5,0.6;1,0.9", recalled.DpdSettings.DpdLutAmAm);
                Assert.Equal(6, recalled.ETSettings.EtpsGain);
                Assert.Equal(0.8f, recalled.ETSettings.GetEtGain(), 5);
                Assert.True(recalled.IsPayloadChanged);

                recalled.IsPayloadChanged = false;
                // Activation marks the payload changed again.
                host.App.Activate();
                Assert.True(recalled.IsPayloadChanged);
            }
        }
    }
}
