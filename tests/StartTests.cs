using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using Agilent.SS.Api;
using Agilent.SS.Application.PATest;
using Agilent.SS.Framework;
using Xunit;

namespace PATest.Tests
{
    public class StartTests
    {
        [Fact]
        public void MefExportLoadsAndStarts()
        {
            // Loads the app assembly from the test output folder and picks the export by its
            // ScpiMnemonic metadata.
            using (var catalog = new DirectoryCatalog(AppContext.BaseDirectory, "Agilent.SS.Application.PATest.dll"))
            using (var container = new CompositionContainer(catalog))
            {
                var export = container.GetExports<ApplicationBase, IDictionary<string, object>>()
                    .Single(e => (string)e.Metadata["ScpiMnemonic"] == "PATest");
                var app = Assert.IsType<PATestApplication>(export.Value);
                // Starts the instance created by composition, not a new one.
                using (var host = new TestHost(app))
                {
                    Assert.Equal("PATest", app.ApplicationInfo.ScpiMnemonic);
                    Assert.Equal("PA Test", app.ApplicationInfo.Name);
                    Assert.Equal("2.0.1.0", app.Version);
                    Assert.IsType<PATestAppStartupProcedure>(app.StartupProcedure);
                    Assert.IsType<PATestAppArmProcedure>(app.ArmProcedure);
                    Assert.IsType<PATestAppPowerCalProcedure>(app.PowerCalProcedure);
                    Assert.IsType<PATestAppPlayProcedure>(app.PlayProcedure);
                    Assert.IsType<PATestAppStopProcedure>(app.StopProcedure);
                    Assert.True(app.IsActive);
                    Assert.False(app.IsArb);

                    var filter = (PropertyGridFilter)app.SettingProvider.GetService(typeof(PropertyGridFilter));
                    // The marker category is hidden and the basic one is shown.
                    Assert.False(filter.IsVisible(Property("3. Marker")));
                    Assert.True(filter.IsVisible(Property("1. Basic")));
                }
            }
        }

        [Fact]
        public void LicenceManagerFindsNoLicenceForTheAppKey()
        {
            using (var host = new TestHost())
            {
                Assert.Equal("LicenseInfo", host.App.ApplicationLicenseInfo.GetType().Name);
                Assert.False(host.App.ApplicationLicenseInfo.IsLicensed);
            }
        }

        [Fact]
        public void ExampleHostRefusesArmPlayAndPowerCal()
        {
            // Main is private and static, so it is invoked through reflection.
            MethodInfo main = Assembly.Load("PATestHost").GetType("PATestHost.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                main.Invoke(null, new object[] { new[] { "arm", "play", "powercal" } });
            }
            finally
            {
                // Console output is restored even if Main throws, so later tests still write to
                // the real console.
                Console.SetOut(console);
            }
            Assert.Contains("Licensed: False", output.ToString());
            foreach (string step in new[] { "arm", "play", "powercal" })
            {
                Assert.Contains(step + ": refused, PA Test is not licensed", output.ToString());
            }
        }

        [Fact]
        public void ConfigurationTunesTheSignalGeneratorPeer()
        {
            using (var host = new TestHost())
            {
                // The same -10 dBm that the DPD tests turn into their peak voltage.
                Assert.Equal(1e9, host.Peer.Frequency);
                Assert.Equal(-10, host.Peer.Amplitude);
            }
        }

        [Fact]
        public void OpeningTheDeviceEnablesTheTsRxGasket()
        {
            // The mapper is shared, so writes are counted before the host opens the device.
            var gasket = PATestAppRegisterMapper.GetInstance()["GASKET_CTRL.TSRX_ENABLE"];
            int before = gasket.Writes.Count;
            using (var host = new TestHost())
            {
                Assert.Equal(new[] { 1 }, gasket.Writes.Skip(before));
            }
        }

        /// <summary>
        /// Only the category varies, so the filter is tested on category alone.
        /// </summary>
        private static PropertyDescriptor Property(string category)
        {
            return TypeDescriptor.CreateProperty(typeof(PATestAppSettings), "MarkerOffset", typeof(int), new CategoryAttribute(category));
        }
    }
}
