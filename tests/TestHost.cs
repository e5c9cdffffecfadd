using System;
using System.Buffers.Binary;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Agilent.SS.Api;
using Agilent.SS.Api.Capability;
using Agilent.SS.Application;
using Agilent.SS.Application.PATest;
using RAPID_Framework;
using Xunit;

// The licence flag and the register map are process-wide: tests that arm, play or count
// register writes must not run beside each other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PATest.Tests
{
    /// <summary>
    /// The host's part for a test: services registered, the app configured on a SimulatedDsp and
    /// activated. Dispose restores the licence flag and removes the instrument folder.
    /// </summary>
    internal sealed class TestHost : IDisposable
    {
        private static readonly FieldInfo s_licenseFlag = typeof(PATestAppSettings).GetField("s_isLicenseValid", BindingFlags.Static | BindingFlags.NonPublic);

        public readonly SimulatedDsp Dsp = new SimulatedDsp("EtDpd2", "1.0");
        public readonly SignalGeneratorSettings Peer = new SignalGeneratorSettings();
        public readonly CapabilityRegistry Capabilities = new CapabilityRegistry();
        public readonly string Folder = Directory.CreateTempSubdirectory("patest").FullName;
        public readonly FileSystemBase FileSystem;
        public readonly PATestApplication App;

        public TestHost(PATestApplication app = null)
        {
            FileSystem = new FileSystemBase(Folder);
            App = app ?? new PATestApplication();
            App.SettingProvider.AddService(typeof(FileSystemBase), FileSystem);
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

        public static bool LicenseFlag
        {
            get { return (bool)s_licenseFlag.GetValue(null); }
        }

        /// <summary>
        /// The requests the DSP got from index start on.
        /// </summary>
        public DspRequest[] Since(int start)
        {
            return Dsp.Requests.Skip(start).ToArray();
        }

        public static PATestAppClient.MethodId[] Methods(DspRequest[] requests)
        {
            return requests.Select(r => (PATestAppClient.MethodId)r.MethodId).ToArray();
        }

        /// <summary>
        /// Writes I/Q pairs as 16-bit big-endian samples into the instrument folder.
        /// </summary>
        public void WriteWaveform(string name, params short[] iq)
        {
            byte[] data = new byte[iq.Length * 2];
            for (int i = 0; i < iq.Length; i++)
            {
                BinaryPrimitives.WriteInt16BigEndian(data.AsSpan(2 * i), iq[i]);
            }
            File.WriteAllBytes(Path.Combine(Folder, name), data);
        }

        /// <summary>
        /// Arms with a waveform file and waits for the licence callback, which the thread pool runs
        /// and which here always forces ET mode and Apply on the DSP. The pool's threads are held
        /// until the arm returns, so the callback, queued behind them, cannot drop the flag before
        /// the arm's own check.
        /// </summary>
        public void ArmWithFile(string fileName)
        {
            int start = Dsp.Requests.Length;
            Settings.WaveformFileName = fileName;
            var hold = new ManualResetEventSlim();
            for (int i = ThreadPool.ThreadCount + 4 * Environment.ProcessorCount; i >= 0; i--)
            {
                ThreadPool.QueueUserWorkItem(_ => hold.Wait());
            }
            App.ArmProcedure.Execute();
            hold.Set();
            Stopwatch waited = Stopwatch.StartNew();
            while (Dsp.Requests.Length < start + 2)
            {
                Assert.True(waited.Elapsed < TimeSpan.FromSeconds(10), "the licence callback did not reach the DSP");
                Thread.Sleep(5);
            }
        }

        public void Dispose()
        {
            s_licenseFlag.SetValue(null, true);
            Directory.Delete(Folder, true);
        }
    }
}
