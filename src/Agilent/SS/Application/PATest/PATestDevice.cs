/*
 * Drives the PA test DSP for digital predistortion (DPD) and envelope tracking (ET) by sending
 * commands through a PATestAppClient, each batch ending with Apply. ApplyWaveformSettings caches
 * the PATestAppSettings and pushes the full configuration: mode, both DPD tables, ET shaping
 * table, gains, ET offset and fake marker. RuntimeParametersChanged then resends only the part
 * tied to the changed parameter, reading the cached settings, so it depends on
 * ApplyWaveformSettings having run first. GetClient creates the client; until then runtime changes
 * and license checks do nothing. The predistorted peak used to build the shaping table is stored
 * and shown among the status items.
 */
using System;
using System.Collections.Generic;
using Agilent.SS.Api;
using Agilent.SS.Application;
using System.ComponentModel.Design;
using Agilent.SS.Framework;
using Agilent.SignalSolution.Platform.Hardware;
using Agilent.SignalSolution.Platform.Hardware.Feldspar;
using Agilent.SignalSolution.Platform.Common;


namespace Agilent.SS.Application.PATest
{
    public class PATestDevice : WaveformAppDevice
    {
        /// <summary>
        /// Settings cached by ApplyWaveformSettings; it stays null until that method sees
        /// PATestAppSettings, and RuntimeParametersChanged and GetLatestStatus both read it.
        /// </summary>
        PATestAppSettings etdpdSetting;

        private bool _fsFilterLastAppliedState;

        // The following object provides a way to populate a table of status items
        // that the framework queries and displays periodically.

        private List<StatusItem> _statusItems;
        /// <summary>
        /// Peak voltage the last ET shaping table was built from: the third item of the DPD LUT
        /// tuple when that path is used, otherwise the absolute peak voltage from the settings.
        /// </summary>
        private float m_predistortedPeak;
        /// <summary>
        /// Set by GetClient; every command path checks it against null before sending.
        /// </summary>
        private PATestAppClient m_rtClient;

        /// <summary>
        /// Constructor of PATestDevice
        /// </summary>
        public PATestDevice()
        {
            _fsFilterLastAppliedState = true;

            // GetLatestStatus writes these items by list index, so the order here must match the
            // indexes used there.
            _statusItems = new List<StatusItem>(new StatusItem[]
			{
				new StatusItem(0, "DPD"),
                new StatusItem(1, "ET"),
				new StatusItem(2, "IQ Gain"),
                new StatusItem(3, "Peak"),
                new StatusItem(4, "Waveform Length"),
                new StatusItem(5, "Sample Rate"),
                new StatusItem(6, "Predistorted Peak"),
                new StatusItem(7, ""),
			});

            Mapper = PATestAppRegisterMapper.GetInstance();

            // NEW RTApp (SAB-Classic) information
            string applicationName = "PATest";
            string[] bitFiles = new string[] { @"PaTest\Images\EtDpd_sx1.bit", @"PaTest\Images\EtDpd_sx2.bit" };
            string[] tsAppFiles = new string[] { @"PaTest\Images\EtDpdTsApplication_TS1.ldr", @"PaTest\Images\EtDpdTsApplication_TS2.ldr" };
            ApplicationDeviceInfo = new ApplicationDeviceInfo(applicationName, bitFiles, tsAppFiles);
        }

        protected override RAPID_Framework.Client GetClient(IRapidConnection linkPortConnection)
        {            
            // The client is kept in a field so that later runtime changes, license checks and
            // waveform applies can send commands to it.
            m_rtClient = new PATestAppClient(m_fxLinkPortConnection);
            return m_rtClient;
        }

        // When the user changes the value of a property marked as 'AffectsXXX' use that
        // information here to update the XXX, such as hardware, waveforms, or markers.
        protected override void RuntimeParametersChanged(object settings, string pendingParameter)
        {
            // Without a client no command can be sent, so the change is dropped.
            if (m_rtClient == null)
                return;

            if (settings is Baseband)
            {
                ApplyBasebandSetting();
                return;
            }

            // Every non-baseband change reapplies the baseband settings first, then at most one of
            // the branches below runs.
            ApplyBasebandSetting();

            // With normalized IQ amplitude input only the AM/AM table is sent; otherwise the
            // combined LUT also yields a new predistorted peak, so the shaping table and ET gain
            // are resent too. ET gain is fixed point with 16384 as 1.0, e.g. 1.5 becomes 24576.
            if (pendingParameter == "UpdateDpdAmam" || pendingParameter == "DpdLutAmAm")
            {
                if (etdpdSetting.DpdSettings.ConversionInputType == ConversionInputType.NormalizedIQAmplitude)
                {
                    SendLutTable(isAmam: true, isShapingTable: false, Table: etdpdSetting.DpdSettings.GetLutTableAmAm(etdpdSetting.GetAbsolutePeakVoltage()));
                }
                else
                {
                    Tuple<float[], float[], float> LutTable = etdpdSetting.DpdSettings.GetLutTable(etdpdSetting.GetAbsolutePeakVoltage());
                    SendLutTable(isAmam: true, isShapingTable: false, Table: LutTable.Item1);
                    m_predistortedPeak = LutTable.Item3;
                    SendLutTable(isAmam: false, isShapingTable: true, Table: etdpdSetting.ETSettings.GetShapingTable2(m_predistortedPeak));
                    m_rtClient.SetETGain((int)(etdpdSetting.ETSettings.GetEtGain() * 16384));
                }
                m_rtClient.Apply();
                return;
            }

            // Like the AM/AM branch, but on the combined-LUT path only the AM/PM table (Item2) is
            // sent and the peak is recorded without resending the shaping table.
            if (pendingParameter == "UpdateDpdAmpm" || pendingParameter == "DpdLutAmPm")
            {
                if (etdpdSetting.DpdSettings.ConversionInputType == ConversionInputType.NormalizedIQAmplitude)
                {
                    SendLutTable(isAmam: false, isShapingTable: false, Table: etdpdSetting.DpdSettings.GetLutTableAmPm(etdpdSetting.GetAbsolutePeakVoltage()));
                }
                else
                {
                    Tuple<float[], float[], float> LutTable = etdpdSetting.DpdSettings.GetLutTable(etdpdSetting.GetAbsolutePeakVoltage());
                    SendLutTable(isAmam: false, isShapingTable: false, Table: LutTable.Item2);
                    m_predistortedPeak = LutTable.Item3;
                }

                m_rtClient.Apply();
                return;
            }

            // The shaping table depends on the peak voltage, so it is rebuilt here. With DPD
            // enabled the peak comes from the LUT (the ternary inside always picks Item3 in this
            // branch), otherwise from PAInputAmplitude and Papr.
            if (pendingParameter == "UpdateETTable" || pendingParameter == "PAInputAmplitude" || pendingParameter == "Papr" || pendingParameter == "EtShapingTable")
            {
                if (etdpdSetting.DpdSettings.DpdEnabled)
                {
                    Tuple<float[], float[], float> LutTable = etdpdSetting.DpdSettings.GetLutTable(etdpdSetting.GetAbsolutePeakVoltage());
                    float PredistortedPeak = etdpdSetting.DpdSettings.DpdEnabled ?LutTable.Item3 :etdpdSetting.GetAbsolutePeakVoltage();
                    m_predistortedPeak = PredistortedPeak;
                    SendLutTable(isAmam: false, isShapingTable: true, Table: etdpdSetting.ETSettings.GetShapingTable2(PredistortedPeak));
                    m_rtClient.SetETGain((int)(etdpdSetting.ETSettings.GetEtGain() * 16384));
                }
                else
                {
                    SendLutTable(isAmam: false, isShapingTable: true, Table: etdpdSetting.ETSettings.GetShapingTable2(etdpdSetting.GetAbsolutePeakVoltage()));
                    m_rtClient.SetETGain((int)(etdpdSetting.ETSettings.GetEtGain() * 16384));
                }
                m_rtClient.Apply();
                return;
            }

            // The license check runs after Apply and may send its own mode and Apply on top of
            // these settings.
            if (pendingParameter == "ETEnabled" || pendingParameter == "DpdEnabled")
            {
                m_rtClient.SetEtDpdMode(etdpdSetting.ETSettings.ETEnabled);
                m_rtClient.UsingDpdData(etdpdSetting.DpdSettings.DpdEnabled);
                m_rtClient.Apply();
                CheckLicenseFlag();
                return;
            }

            if (pendingParameter == "StartMarker")
            {
                m_rtClient.SetFakeMarker(etdpdSetting.StartMarker, (uint)etdpdSetting.WaveformLength, (uint)etdpdSetting.MarkerOffset);
                m_rtClient.Apply();
                return;
            }

            // Changing the conversion input type sends nothing and does not fall through to the
            // full reapply below.
            if (pendingParameter == "ConversionInputType")
                return;

            // Any parameter not handled above triggers the full configuration push.
            ApplyWaveformSettings();
        }

        /// <summary>
        /// Tables longer than 1000 values go out in chunks of at most 1000. DPD chunks are indexed
        /// from 0 for AM/AM and from 99 for AM/PM, and shaping chunks from 0. A table of 1000 or
        /// fewer values is sent in one call at the base index.
        /// </summary>
        public void SendLutTable(bool isAmam, bool isShapingTable, float[] Table)
        {
            if (Table.Length > 1000)
            {
                // Ceiling division: 2500 values give 3 pieces, 2000 give 2.
                int pieces = (Table.Length + 999) / 1000;

                for (int iIndex = 0; iIndex < pieces; iIndex++)
                {
                    int chunkLength = 1000;

                    if (iIndex == pieces - 1)
                    {
                        // The last piece takes the remainder: 2500 gives chunks of 1000, 1000 and
                        // 500.
                        chunkLength = Table.Length % 1000;
                    }

                    // An exact multiple leaves remainder 0, e.g. 2000 % 1000, so the last chunk is
                    // a full 1000.
                    if (chunkLength == 0)
                    {
                        chunkLength = 1000;
                    }

                    float[] TableValue = new float[chunkLength];
                    for (int jIndex = 0; jIndex < chunkLength; jIndex++)
                    {
                        TableValue[jIndex] = Table[jIndex + iIndex * 1000];
                    }

                    if (!isShapingTable)
                    {
                        m_rtClient.SetDpdLutTable((isAmam ? 0 : 99) + iIndex, TableValue);
                    }
                    else
                    {
                        m_rtClient.SetEtTable(iIndex, TableValue);
                    }
                }
                return;
            }


            if (!isShapingTable)
            {
                m_rtClient.SetDpdLutTable((isAmam ? 0 : 99), Table);
            }
            else
            {
                m_rtClient.SetEtTable(0, Table);
            }
        }

        /// <summary>
        ///  if ET or DPD License is unavaliable ,  DPD or ET will be disabled.
        /// </summary>
        internal void CheckLicenseFlag()
        {
            if (m_rtClient == null)
                return;

            if (!PATestAppSettings.s_isLicenseValid)
            {
                // With the static license flag false, the DSP is put in ET mode and applied,
                // whatever mode was set before.
                m_rtClient.SetEtDpdMode(true);
                m_rtClient.Apply();
            }
        }
    
        public override bool CheckBitAlignment()
        {
            bool aligned = base.CheckBitAlignment();
            // Sets the TSRX enable bit after the base check whatever its result, and returns that
            // result unchanged.
            m_registerMap["GASKET_CTRL.TSRX_ENABLE"].Value = 1;
            return aligned;

        }

        protected override void ApplyWaveformSettings()
        {
            // If the settings are not PATestAppSettings, nothing is written, not even the
            // registers below.
            etdpdSetting = WaveformSettings as PATestAppSettings;

            if (etdpdSetting == null)
            {
                return;
            }

            // The SBX_CTRL writes bracket the client commands: 0 then 1 before them, and 10 after
            // them.
            m_registerMap["SBX_CTRL"].Value = 0;
            m_registerMap["SBX_CTRL"].Value = 1;

            // It should use this in plugin
            if (m_rtClient != null)
            {
                m_rtClient.SetEtDpdMode(etdpdSetting.ETSettings.ETEnabled);
                // Called right after the mode is set, so a missing license switches to ET mode and
                // issues an Apply before the rest of the sequence.
                CheckLicenseFlag();
                m_rtClient.UsingDpdData(etdpdSetting.DpdSettings.DpdEnabled);
                // True selects AM/AM-first ordering, for both the AmAmFirst and AmAmOnly apply
                // modes.
                m_rtClient.SetDpdApplyMode(etdpdSetting.DpdSettings.LutApplyMode == LutApplyMode.AmAmFirst || etdpdSetting.DpdSettings.LutApplyMode == LutApplyMode.AmAmOnly);

                // A single LUT computation supplies the AM/AM table, the AM/PM table and the
                // predistorted peak used below.
                Tuple<float[], float[], float> LutTable = etdpdSetting.DpdSettings.GetLutTable(etdpdSetting.GetAbsolutePeakVoltage());

                SendLutTable(isAmam: true, isShapingTable: false, Table: LutTable.Item1);
                SendLutTable(isAmam: false, isShapingTable: false, Table: LutTable.Item2);

                float PredistortedPeak = etdpdSetting.DpdSettings.DpdEnabled ? LutTable.Item3 : etdpdSetting.GetAbsolutePeakVoltage();
                m_predistortedPeak = PredistortedPeak;
                SendLutTable(isAmam: false, isShapingTable: true, Table: etdpdSetting.ETSettings.GetShapingTable2(PredistortedPeak));
                // Gains are fixed point with 0x4000 (16384) as 1.0, so IQGain 1.0 sends 16384 and
                // the DPD gain is fixed at unity. The ET common-mode value is scaled by 32768,
                // e.g. 0.5 becomes 16384, with the ET offset sent as 0.
                m_rtClient.SetIQGain((int)(0x4000 * etdpdSetting.IQGain));
                m_rtClient.SetETGain((int)(etdpdSetting.ETSettings.GetEtGain() * 16384));
                m_rtClient.SetDpdGain(0x4000);
                m_rtClient.SetEtOffset(0, (int)(etdpdSetting.ETSettings.GetEtCm() * 32768.0f));
                m_rtClient.SetFakeMarker(etdpdSetting.StartMarker, (uint)etdpdSetting.WaveformLength, (uint)etdpdSetting.MarkerOffset);
                m_rtClient.Apply();
            }

            // enable cycleTag preloading again.
            m_registerMap["SBX_CTRL"].Value = 10;
        }

        protected override void SetupFsFilter(bool enabled)
        {
            // The enabled argument is not used: this always sets up one bypassed FIR input stage
            // on I/Q with oversampling 1 and no output filter.
            FeldsparSettings.numInputFilters = 1;
            FeldsparSettings.numOutputFilters = 0;
            FeldsparSettings.inputFilterUsed = true;
            FeldsparSettings.outputFilterUsed = false;

            FeldsparSettings.inputPmodFilterTypes[0] = PmodFilter.FIR;
            FeldsparSettings.outputPmodFilterTypes[0] = PmodFilter.FIR;

            FeldsparSettings.inputFilterFactors[0] = 0;
            FeldsparSettings.outputFilterFactors[0] = 0;

            FeldsparSettings.inputFilterChannels[0] = ChannelOptimizeType.I_Q;
            FeldsparSettings.outputFilterChannels[0] = ChannelOptimizeType.I_Q;

            FeldsparSettings.inputFilterOsrs[0] = 1;
            FeldsparSettings.outputFilterOsrs[0] = 1;

            FeldsparSettings.inputFilterTypes[0] = FilterStageType.Bypass;
            FeldsparSettings.outputFilterTypes[0] = FilterStageType.Bypass;
        }

        /// <summary>
        /// Gets the status items that are to be displayed in the status area of the GUI.
        /// </summary>
        public override IEnumerable<StatusItem> GetLatestStatus()
        {
            // Before settings are cached, the list is returned without updating its texts.
            if (etdpdSetting != null)
            {
                _statusItems[0].Text = etdpdSetting.DpdSettings.DpdEnabled ? "On" : "Off";
                _statusItems[1].Text = etdpdSetting.ETSettings.ETEnabled ? "On" : "Off";
                _statusItems[2].Text = string.Format("{0:f3}", etdpdSetting.IQGain);
                _statusItems[3].Text = string.Format("{0}", etdpdSetting.Peak);
                _statusItems[4].Text = string.Format("{0}", etdpdSetting.WaveformLength);
                _statusItems[5].Text = string.Format("{0}", etdpdSetting.SampleRate);
                // Shows the peak last stored by ApplyWaveformSettings or RuntimeParametersChanged,
                // formatted to three decimals.
                _statusItems[6].Text = string.Format("{0:f3}", m_predistortedPeak);
                _statusItems[7].Text = string.Format("{0}", "");

            }

            return _statusItems;
        }
    }
}
