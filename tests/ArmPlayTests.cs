/*
 * Tests the PA test application's arm, play, runtime-change, stop, status and power-calibration
 * paths. Each test drives one TestHost and reads back four things: its settings, the device state,
 * the request log of the simulated DSP and the FPGA register writes. Most tests record the DSP log
 * length before an action and compare only the requests sent after it, by method id and payload
 * words. Arm reads a waveform file into the settings. Play then sends the DSP sequence and
 * downloads the armed payload. Later setting changes send only their own branch of that sequence,
 * and only while playing.
 */
using System;
using System.IO;
using System.Linq;
using Agilent.SS.Api.Calibration;
using Agilent.SS.Api.Capability;
using Agilent.SignalSolution.Platform.Hardware.Feldspar;
using Agilent.SS.Application.PATest;
using Xunit;
using M = Agilent.SS.Application.PATest.PATestAppClient.MethodId;

namespace PATest.Tests
{
    public class ArmPlayTests
    {
        /// <summary>
        /// The DSP methods expected for a complete apply, in order. The two SetDpdLutTable calls
        /// carry the AM/AM table (index 0) and the AM/PM table (index 99), as the play test checks.
        /// </summary>
        private static readonly M[] FullApply =
        {
            M.SetEtDpdMode, M.UsingDpdData, M.SetDpdApplyMode, M.SetDpdLutTable, M.SetDpdLutTable, M.SetEtTable,
            M.SetIQGain, M.SetETGain, M.SetDpdGain, M.SetEtOffset, M.SetFakeMarker, M.Apply,
        };

        /// <summary>
        /// Reads the Demo.wfm resource embedded in the application assembly, so tests can compare
        /// it byte for byte with what was downloaded when no file was armed.
        /// </summary>
        private static byte[] DemoPayload()
        {
            using (Stream demo = typeof(PATestApplication).Assembly.GetManifestResourceStream("Agilent.SS.Application.PATest.Demo.wfm"))
            {
                var bytes = new MemoryStream();
                demo.CopyTo(bytes);
                return bytes.ToArray();
            }
        }

        [Fact]
        public void ArmReadsTheFileSetsThePayloadAndTheFailedFileCheckForcesEtMode()
        {
            using (var host = new TestHost())
            {
                // The six values are I/Q pairs, giving three samples: (16384,0), (0,-8192) and
                // (-16384,0). The largest magnitude, 16384, becomes the peak, and the IQ gain is
                // 32767/16384, about 2.0.
                host.WriteWaveform("tone.wfm", 16384, 0, 0, -8192, -16384, 0);
                host.ArmWithFile("WFM1:tone.wfm");

                Assert.Equal(3, host.Settings.WaveformLength);
                Assert.Equal(16384, host.Settings.Peak);
                Assert.Equal(32767.0 / 16384, host.Settings.IQGain);
                Assert.Equal("WFM1:tone.wfm", host.FileSystem.PayloadName);
                Assert.False(TestHost.LicenseFlag);
                // Since(0) takes the whole DSP log. Arming alone must send exactly SetEtDpdMode
                // with word 1 and then Apply.
                var forced = host.Since(0);
                Assert.Equal(new[] { M.SetEtDpdMode, M.Apply }, TestHost.Methods(forced));
                Assert.Equal(1, forced[0].Words[0]);
            }
        }

        [Fact]
        public void APlainPathKeepsOnlyItsFileNameUnderWfm1()
        {
            using (var host = new TestHost())
            {
                host.WriteWaveform("tone.wfm", 100, 0, 0, 100);
                // Only the file name "tone.wfm" survives from the path. The test expects it to be
                // read from the host folder and named WFM1:tone.wfm, and its two pairs give a
                // length of 2.
                host.ArmWithFile("/elsewhere/tone.wfm");
                Assert.Equal(2, host.Settings.WaveformLength);
                Assert.Equal("WFM1:tone.wfm", host.FileSystem.PayloadName);
            }
        }

        [Fact]
        public void MissingFileLeavesTheSettingsAndPayloadAlone()
        {
            using (var host = new TestHost())
            {
                host.Settings.WaveformFileName = "missing.wfm";
                host.App.ArmProcedure.Execute();
                // The defaults, length 76800 and peak -1, stay when the named file does not exist.
                // Nothing is downloaded or sent to the DSP.
                Assert.Equal(76800, host.Settings.WaveformLength);
                Assert.Equal(-1, host.Settings.Peak);
                Assert.Null(host.FileSystem.PayloadName);
                Assert.Null(host.Device.WaveformMemory);
                Assert.Empty(host.Dsp.Requests);
            }
        }

        [Fact]
        public void PeakIsTheLargestMagnitudeEvenPastTheFirstChunk()
        {
            using (var host = new TestHost())
            {
                // 30000 I/Q pairs, all zero except the last, which is (32767, 32767). Its
                // magnitude is sqrt(2)*32767 = 46339.4, truncated to 46339. This shows the peak
                // search reaches the final sample.
                short[] iq = new short[2 * 30000];
                iq[iq.Length - 2] = 32767;
                iq[iq.Length - 1] = 32767;
                host.WriteWaveform("big.wfm", iq);
                host.ArmWithFile("big.wfm");
                Assert.Equal(30000, host.Settings.WaveformLength);
                Assert.Equal(46339, host.Settings.Peak);
            }
        }

        [Fact]
        public void PreCalculatedPeakWinsOverTheFile()
        {
            using (var host = new TestHost())
            {
                host.WriteWaveform("tone.wfm", 16384, 0);
                // A preset peak of 20000 replaces the 16384 found in the file, so the IQ gain
                // becomes 32767/20000.
                host.Settings.PreCalculatedPeak = 20000;
                host.ArmWithFile("tone.wfm");
                Assert.Equal(20000, host.Settings.Peak);
                Assert.Equal(32767.0 / 20000, host.Settings.IQGain);
            }
        }

        [Fact]
        public void ArmWithoutFileDownloadsTheDemoPayload()
        {
            using (var host = new TestHost())
            {
                // No file is set, so arm falls back to the embedded demo waveform of 400 points.
                host.App.ArmProcedure.Execute();
                Assert.True(host.Device.IsArmed);
                Assert.Equal(400, host.Device.DownloadedPoints);
                Assert.Equal(DemoPayload(), host.Device.WaveformMemory);
            }
        }

        [Fact]
        public void MemoryCapabilityCapsTheDemoPayload()
        {
            using (var host = new TestHost())
            {
                // 400 bytes of memory hold only 100 points, which is 4 bytes per I/Q point. Only
                // the first 400 demo bytes end up in waveform memory.
                host.Capabilities.Register(0, new MemoryCapability(400));
                host.App.ArmProcedure.Execute();
                Assert.Equal(100, host.Device.DownloadedPoints);
                Assert.Equal(DemoPayload().Take(400), host.Device.WaveformMemory);
            }
        }

        [Fact]
        public void PlaySendsTheFullSequenceAndDownloadsTheFilePayload()
        {
            // The register mapper comes from GetInstance rather than from the host. Only the
            // writes made after sbxStart are compared, so earlier writes to SBX_CTRL do not count.
            var sbx = PATestAppRegisterMapper.GetInstance()["SBX_CTRL"];
            using (var host = new TestHost())
            {
                host.WriteWaveform("tone.wfm", 16384, 0, 0, 16384);
                host.ArmWithFile("tone.wfm");
                int start = host.Dsp.Requests.Length;
                int sbxStart = sbx.Writes.Count;
                host.App.PlayProcedure.Execute();

                var sent = host.Since(start);
                // The failed file check forces ET mode right after the requested mode.
                Assert.Equal(new[] { M.SetEtDpdMode, M.SetEtDpdMode, M.Apply }.Concat(FullApply.Skip(1)), TestHost.Methods(sent));
                // Word checks by index. [0] is the requested mode 0. [1] is the forced ET mode 1.
                // [4] is the DPD apply mode 1. [5] and [6] are LUT table indices 0 and 99. [7] is
                // ET table index 0. [8] is the IQ gain 32767/16384 scaled by 0x4000, which gives
                // 32767. [9] is the ET gain scaled by 16384. [10] is the DPD gain 0x4000.
                Assert.Equal(0, sent[0].Words[0]);
                Assert.Equal(1, sent[1].Words[0]);
                Assert.Equal(1, sent[4].Words[0]);
                Assert.Equal(0, sent[5].Words[0]);
                Assert.Equal(99, sent[6].Words[0]);
                Assert.Equal(0, sent[7].Words[0]);
                Assert.Equal((int)(0x4000 * 32767.0 / 16384), sent[8].Words[0]);
                Assert.Equal((int)(host.Settings.ETSettings.GetEtGain() * 16384), sent[9].Words[0]);
                Assert.Equal(0x4000, sent[10].Words[0]);
                // SetEtOffset sends (0, 0).
                Assert.Equal(new[] { 0, 0 }, sent[11].Words);
                // SetFakeMarker sends (0, 2, 0). The marker is off, and 2 is the armed waveform
                // length.
                Assert.Equal(new[] { 0, 2, 0 }, sent[12].Words);
                // Play writes SBX_CTRL three times, with 0, 1 and 10, in that order.
                Assert.Equal(new[] { 0, 1, 10 }, sbx.Writes.Skip(sbxStart));

                FeldsparSettings filter = host.Device.FeldsparSettings;
                Assert.Equal(1, filter.numInputFilters);
                Assert.True(filter.inputFilterUsed);
                Assert.False(filter.outputFilterUsed);
                Assert.Equal(FilterStageType.Bypass, filter.inputFilterTypes[0]);

                Assert.True(host.Device.IsPlaying);
                Assert.Equal(2, host.Device.DownloadedPoints);
                Assert.Equal(File.ReadAllBytes(Path.Combine(host.Folder, "tone.wfm")), host.Device.WaveformMemory);
            }
        }

        /// <summary>
        /// Gives a host that plays without arming, so the DSP log holds only the play sequence. The
        /// caller disposes the host.
        /// </summary>
        private static TestHost Playing()
        {
            var host = new TestHost();
            host.App.PlayProcedure.Execute();
            return host;
        }

        [Theory]
        [InlineData("DpdLutAmAm", false, "SetDpdLutTable Apply")]
        [InlineData("DpdLutAmAm", true, "SetDpdLutTable SetEtTable SetETGain Apply")]
        [InlineData("UpdateDpdAmpm", false, "SetDpdLutTable Apply")]
        [InlineData("UpdateDpdAmpm", true, "SetDpdLutTable Apply")]
        [InlineData("EtShapingTable", false, "SetEtTable SetETGain Apply")]
        [InlineData("Papr", true, "SetEtTable SetETGain Apply")]
        [InlineData("DpdEnabled", false, "SetEtDpdMode UsingDpdData Apply")]
        [InlineData("StartMarker", false, "SetFakeMarker Apply")]
        [InlineData("ConversionInputType", false, "")]
        [InlineData("IQGain", false, "SetEtDpdMode UsingDpdData SetDpdApplyMode SetDpdLutTable SetDpdLutTable SetEtTable SetIQGain SetETGain SetDpdGain SetEtOffset SetFakeMarker Apply")]
        public void EachRuntimeChangeSendsItsBranch(string property, bool absolute, string expected)
        {
            using (var host = Playing())
            {
                PATestAppSettings settings = host.Settings;
                // The absolute-voltage setup is made before start is taken, so the requests those
                // two changes cause are not compared.
                if (absolute)
                {
                    settings.DpdSettings.ConversionInputType = ConversionInputType.AbsoluteRFOutputVoltage;
                    settings.DpdSettings.DpdEnabled = true;
                }
                int start = host.Dsp.Requests.Length;
                switch (property)
                {
                    case "DpdLutAmAm": settings.DpdSettings.DpdLutAmAm = "0,0;0.1,0.2;0.3,0.35"; break;
                    case "UpdateDpdAmpm": settings.DpdSettings.UpdateDpdAmpm(new byte[16]); break;
                    case "EtShapingTable": settings.ETSettings.EtShapingTable = "0,1;1,4"; break;
                    case "Papr": settings.Papr = 9; break;
                    case "DpdEnabled": settings.DpdSettings.DpdEnabled = true; break;
                    case "StartMarker": settings.StartMarker = true; break;
                    case "ConversionInputType": settings.DpdSettings.ConversionInputType = ConversionInputType.AbsoluteRFOutputVoltage; break;
                    default: settings.IQGain = 0.5; break;
                }

                var sent = host.Since(start);
                var methods = expected.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Enum.Parse<M>);
                Assert.Equal(methods, TestHost.Methods(sent));
                if (property == "DpdLutAmAm" || property == "UpdateDpdAmpm")
                {
                    // The AM/AM table goes to LUT index 0 and the AM/PM table to index 99.
                    Assert.Equal(property == "DpdLutAmAm" ? 0 : 99, sent[0].Words[0]);
                }
                if (property == "StartMarker")
                {
                    // Marker on, with the default length 76800 because no file was armed, and 0 as
                    // the last word.
                    Assert.Equal(new[] { 1, 76800, 0 }, sent[0].Words);
                }
            }
        }

        [Fact]
        public void BasebandChangeOnlyAppliesTheSampleRate()
        {
            using (var host = Playing())
            {
                host.Settings.Baseband.SampleRate = 5e6;
                // The baseband change is delivered by calling OnSettingsChanged directly. The
                // whole DSP log must still equal FullApply, which shows that play without arm sent
                // only that sequence and the sample-rate change sent nothing.
                host.Device.OnSettingsChanged(host.Settings.Baseband, "SampleRate");
                Assert.Equal(5e6, host.Device.AppliedSampleRate);
                Assert.Equal(FullApply, TestHost.Methods(host.Dsp.Requests));
            }
        }

        [Fact]
        public void TablesOver1000ValuesGoInChunks()
        {
            using (var host = Playing())
            {
                // Builds n pairs "1,1;2,2;...", so a table carries 2n values. SetETGain and Apply
                // are filtered out, leaving (method, table index, value count). 2400 AM/AM values
                // go as 1000+1000+400 at indices 0-2. 2000 AM/PM values go as 1000+1000 at indices
                // 99-100. 1200 ET values go as 1000+200 at indices 0-1.
                Func<int, string> table = pairs => string.Join(";", Enumerable.Range(1, pairs).Select(p => p + "," + p));
                int start = host.Dsp.Requests.Length;
                host.Settings.DpdSettings.DpdLutAmAm = table(1200);
                host.Settings.DpdSettings.DpdLutAmPm = table(1000);
                host.Settings.ETSettings.EtShapingTable = table(600);

                var chunks = host.Since(start).Where(r => r.MethodId != (int)M.Apply && r.MethodId != (int)M.SetETGain)
                    .Select(r => ((M)r.MethodId, r.Words[0], r.Words[1]));
                Assert.Equal(new[]
                {
                    (M.SetDpdLutTable, 0, 1000), (M.SetDpdLutTable, 1, 1000), (M.SetDpdLutTable, 2, 400),
                    (M.SetDpdLutTable, 99, 1000), (M.SetDpdLutTable, 100, 1000),
                    (M.SetEtTable, 0, 1000), (M.SetEtTable, 1, 200),
                }, chunks);
            }
        }

        [Fact]
        public void StoppedDevicesSendNothingOnChanges()
        {
            using (var host = Playing())
            {
                // Once stopped, neither a PAPR change nor a DPD change may reach the DSP.
                host.App.StopProcedure.Execute();
                Assert.False(host.Device.IsPlaying);
                int start = host.Dsp.Requests.Length;
                host.Settings.Papr = 10;
                host.Settings.DpdSettings.DpdEnabled = true;
                Assert.Empty(host.Since(start));
            }
        }

        [Fact]
        public void StatusShowsWhatWasPlayed()
        {
            using (var host = Playing())
            {
                host.Settings.DpdSettings.DpdEnabled = true;
                var texts = host.Device.GetLatestStatus().Select(s => s.Text);
                // The status texts are compared in order. Since nothing was armed, they include
                // the default peak -1 and length 76800.
                Assert.Equal(new[] { "On", "Off", "1.000", "-1", "76800", "7680000", "0.251", "" }, texts);
            }
        }

        [Fact]
        public void PowerCalRunsTheAppPreparationAlone()
        {
            using (var host = new TestHost())
            {
                // The power-calibration task must leave the device stopped, download no waveform
                // and send no DSP request.
                new PowerCalTask(host.App).Run();
                Assert.False(host.Device.IsPlaying);
                Assert.Null(host.Device.WaveformMemory);
                Assert.Empty(host.Dsp.Requests);
            }
        }
    }
}
