using System;
using System.IO;
using Agilent.SS.Api;
using Agilent.SS.Api.Capability;
using Agilent.SS.Application;
using Agilent.SS.Application.PATest;
using RAPID_Framework;

namespace PATest.Tests
{
    /// <summary>
    /// The host's part for a test: services registered, the app configured on a SimulatedDsp and
    /// activated; the instrument folder is removed afterwards.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        public readonly SimulatedDsp Dsp = new SimulatedDsp("EtDpd2", "1.0");
        public readonly SignalGeneratorSettings Peer = new SignalGeneratorSettings();
        public readonly CapabilityRegistry Capabilities = new CapabilityRegistry();
        public readonly string Folder = Directory.CreateTempSubdirectory("patest").FullName;
        public readonly PATestApplication App;

        public TestHost(PATestApplication app = null)
        {
            App = app ?? new PATestApplication();
            App.SettingProvider.AddService(typeof(FileSystemBase), new FileSystemBase(Folder));
            App.SettingProvider.AddService(typeof(CapabilityRegistry), Capabilities);
            App.SettingProvider.AddService(typeof(SignalGeneratorSettings), Peer);
            App.Configure(Dsp);
            App.Activate();
        }

        public PATestAppSettings Settings
        {
            get { return (PATestAppSettings)App.ApplicationSettings.Items[0]; }
        }

        public PATestDevice Device
        {
            get { return (PATestDevice)App.Devices[0]; }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
