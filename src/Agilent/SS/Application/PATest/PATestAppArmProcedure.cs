using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Agilent.SignalSolution.Platform.Common;
using Agilent.SS.Api;
using Agilent.SS.Api.Capability;
using Agilent.SS.Application.Procedure;
using Agilent.SS.Framework;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// Procedure invoked when Generator is 'Armed' (typically when a user clicks the Arm icon or peforms a :PLAY in SCPI).
    /// </summary>
    public class PATestAppArmProcedure : BbgArmProcedure
    {
        #region Constructor
        public PATestAppArmProcedure(PATestApplication app)
            : base(app)
        {
        }
        #endregion

        /// <summary>
        /// Runs for each allocated device. Device i is paired with setting i, so both arrays must
        /// share order and length.
        /// </summary>
        protected override void OnPrepareForProcedure(object[] args)
        {
            // Only allows allocated devices to do necessary steps
            if (!Application.IsActive)
            {
                // An inactive application leaves all devices untouched.
                return;
            }
            if (AllocatedDevices == null)
            {
                return;
            }

            int numDevices = AllocatedDevices.Length;
            bool payloadFlag = false;

            // Arm each allocated device that is needed
            for (int i = 0; i < numDevices; i++)
            {

                PATestDevice device = AllocatedDevices[i] as PATestDevice;
                PATestAppSettings setting = AllocatedSettings[i] as PATestAppSettings;

                if (setting != null)
                {
                    // Obtains maximum memory size from memory capability.
                    // The maximum size of payload data should be limited by capability to avoid memory allocation faliure.

                    CapabilityRegistry capabilityRegistry = ServiceProvider.GetService<CapabilityRegistry>();

                    // Default of 2 GiB, used when no memory capability is registered for the
                    // device.
                    long maxMemSize = 2147483648L; // Just in case.
                    if (capabilityRegistry != null)
                    {
                        MemoryCapability memCap = capabilityRegistry.GetHostCapability<MemoryCapability>(device.DeviceInfo.PhysicalIndex);
                        if (memCap != null)
                        {
                            maxMemSize = memCap.MaxSize;
                        }
                    }

                    // A precalculated peak wins over any peak computed from file data below.
                    if (setting.PreCalculatedPeak > 0) setting.Peak = setting.PreCalculatedPeak;

                    if (!String.IsNullOrEmpty(setting.WaveformFileName))
                    {
                        // Sets up waveform file name and payload file name and length.

                        WaitCallback checkLicenseWaitCallback = null;
                        {
                            string instrumentFileName = setting.WaveformFileName;
                            int index = setting.WaveformFileName.IndexOf(':');
                            int index2 = setting.WaveformFileName.IndexOf("WFM1:", StringComparison.OrdinalIgnoreCase);
                            // Index 1 means a drive letter such as "C:", and a missing "WFM1:"
                            // means a plain path. Either way only the file name is kept under
                            // WFM1:, so "C:\w\a.wfm" becomes "WFM1:a.wfm".
                            if (index == 1 || index2 < 0)
                            {
                                instrumentFileName = "WFM1:" + Path.GetFileName(setting.WaveformFileName);
                            }

                            FileSystemBase fileSystem = ServiceProvider.GetService<FileSystemBase>();

                            if (fileSystem != null && fileSystem.Exists(instrumentFileName))
                            {
                                if (instrumentFileName.StartsWith("WFM1:", StringComparison.OrdinalIgnoreCase))
                                {
                                    using (Stream stream = fileSystem.Open(instrumentFileName, System.IO.FileAccess.Read))
                                    {

                                        setting.WaveformLength = (int)(stream.Length / 4);

                                        if (setting.PreCalculatedPeak <= 0)
                                            setting.Peak = CalculatePeak(stream);

                                        // CalculatePeak leaves the stream at its end, so it is
                                        // rewound here.
                                        stream.Position = 0;
                                    }

                                    // The RF chain doesn't go far enough to make voltage on a P-E Module that is digitized
                                    // to the entire dynamic range when the DSP has iq scaling set to 1. Set it here to
                                    // give normal behavior where RFOut amplitude = apparent maximum amplitude in IQ data
                                    if (setting.Peak > 0)
                                        setting.IQGain = 32767.0 / setting.Peak;

                                    // The callback is local to this branch, so it is built once
                                    // for each file that reaches here.
                                    if (checkLicenseWaitCallback == null)
                                    {
                                        // Loads the file on the local instrument and checks that
                                        // it was actually selected. A mismatch or any exception
                                        // marks the licence invalid, and the device always
                                        // re-checks its flag afterwards.
                                        checkLicenseWaitCallback = (state) =>
                                        {
                                            try
                                            {
                                                using (SignalGenerator sg = new SignalGenerator("127.0.0.1"))
                                                {
                                                    sg.Send(string.Format("RAD:ARB:WAV '{0}'", instrumentFileName));

                                                    int length = instrumentFileName.IndexOf(':');
                                                    // Takes the text after the first colon, so
                                                    // "WFM1:a.wfm" is compared as "a.wfm".
                                                    string expectedName = instrumentFileName.Substring(length + 1, instrumentFileName.Length - length - 1);

                                                    string actualName = sg.QuerySelectedFileName();
                                                    if (!string.Equals(expectedName, actualName, StringComparison.OrdinalIgnoreCase))
                                                    {
                                                        PATestAppSettings.s_isLicenseValid = false;
                                                    }

                                                    // Returns the instrument to local control before the
                                                    // connection is disposed.
                                                    sg.Local();
                                                }
                                            }
                                            catch (System.Exception)
                                            {
                                                PATestAppSettings.s_isLicenseValid = false;
                                            }
                                            finally
                                            {
                                                device.CheckLicenseFlag();
                                            }
                                        };
                                    }

                                    // The check runs asynchronously, so the licence test just
                                    // below may still see the value from before this check
                                    // finishes.
                                    ThreadPool.QueueUserWorkItem(checkLicenseWaitCallback);

                                    // Note - DO NOT download the payload here, since Play may need it for SRAM management.
                                    // All payload downloads will be done in Play procedure

                                    // Sets the payload data cache for INTERNAL_FILE source only.

                                    if (PATestAppSettings.s_isLicenseValid)
                                        fileSystem.SetPayload(instrumentFileName, ref payloadFlag);
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no file name, the payload comes from FindFileStream or the embedded
                        // demo and is downloaded immediately.
                        DataSource source = GetPayloadData(setting, maxMemSize);

                        device.Download(source);
                    }
                }
            }
        }

        #region Private Methods
        /// <summary>
        /// Returns 2*sqrt(max((I&gt;&gt;1)^2+(Q&gt;&gt;1)^2)), rounded. Halving first keeps the sum
        /// of squares within int range. For I=Q=32767: 16383^2*2=536805378, whose square root is
        /// about 23169.3, so the result is 46339.
        /// </summary>
        private static int CalculatePeak(Stream stream)
        {
            int value = 0;

            stream.Position = 0;

            // Use maximum buffer size to work through the data
            int length = (int)stream.Length;
            // Read from the file in 100 KB chunks to avoid memory allocation problems
            byte[] buffer = new byte[Math.Min(length, 100 * 1024)];

            int count = 0;
            int remaining = length - count;
            while (remaining > 0)
            {
                if (buffer.Length > remaining)
                {
                    buffer = new byte[remaining];
                }
                // count stays 0, so every chunk fills the buffer from its start and reads continue
                // from the stream's current position.
                stream.Read(buffer, count, buffer.Length);
                remaining -= buffer.Length;

                Sample iSample = new Sample();
                Sample qSample = new Sample();
                // Assumes each chunk is a multiple of 4 bytes; the 100 KB chunk size keeps that
                // true.
                for (int i = 0; i < buffer.Length; i += 4)
                {
                    iSample.HighByte = buffer[i];
                    iSample.LowByte = buffer[i + 1];

                    qSample.HighByte = buffer[i + 2];
                    qSample.LowByte = buffer[i + 3];

                    int temp1 = iSample.Value >> 1;
                    int temp2 = qSample.Value >> 1;

                    int temp = (temp1 * temp1) + (temp2 * temp2);

                    if (value < temp)
                    {
                        value = temp;
                    }
                }
            }
            // Doubling undoes the >>1 scaling applied before squaring.
            double squarerooted = Math.Sqrt(value) * 2;
            return Convert.ToInt32(squarerooted + 0.5);
        }


        /// <summary>
        /// Retrieves the payload data from a named file. If the file name does not exist, uses a demo payload.
        /// </summary>
        ///
        /// <returns>DataSource object that maps to the payload.</returns>
        private DataSource GetPayloadData(PATestAppSettings setting, long maxMemSize)
        {
            DataSource dataSource = null;

            string fileName = setting.WaveformFileName;

            // Check if Playback from Instrument:\User Files.
            if (FileSystemHelper != null)
            {
                // A file found by the helper takes priority over the embedded demo.
                dataSource = FindFileStream(fileName);
            }

            if (dataSource == null)
            {
                // Use an embedded demo data file if datasource provided do not exist
                // provide demo data "demo.wfm" this is the file extrated from NVWFM:Demo.wfm

                fileName = @"Agilent.SS.Application.PATest.Demo.wfm";

                // In this instance, we create the stream that points to the demo data
                Assembly assembly = Assembly.GetExecutingAssembly();

                // The embedded demo resource is read instead, capped at maxMemSize bytes and
                // counted as 4 bytes per point.
                Stream stream = assembly.GetManifestResourceStream(fileName);
                //If the payload length is longer than maximum available memory
                //payload will be tranferred in several steps.
                long length = Math.Min(maxMemSize, stream.Length);
                //total point
                long count = length / 4;
                DataSourceDescription sourceDesc = new DataSourceDescription(fileName, false, count);

                dataSource = new StreamDataSource(stream, sourceDesc, true);
            }

            if (dataSource == null)
            {
                throw new ApplicationException(string.Format("Payload file not found: {0}.", fileName));
            }

            return dataSource;
        }

        private DataSource FindFileStream(string fileName)
        {
            if (fileName == null)
            {
                return null;
            }

            // Tries the name as given first, then the NVWFM form of the name.
            if (FileSystemHelper.Exists(fileName))
            {
                return new StreamDataSource(fileName);
            }

            string name = InstrumentFileHelper.MakeMsusName("NVWFM", fileName);
            if (name != null)
            {
                return new StreamDataSource(name);
            }

            return null;
        }
        #endregion
    }
}
