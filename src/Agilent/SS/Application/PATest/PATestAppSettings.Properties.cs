using System;
using System.Xml.Serialization;
using Agilent.SignalSolution.Platform.Common;
using Agilent.SS.Framework;

namespace Agilent.SS.Application.PATest
{
    public partial class PATestAppSettings
    {
        #region Defined categories
        const string catBasic = "1. Basic";
        const string catWaveform = "2. Waveform";
        const string catMarker = "3. Marker";
        const string catEtps = "4. ETPS";
        const string catAdvanced = "5. Advanced";
        #endregion

        // Waveform

        /// <summary>
        /// Waveform type (PAPR and EVM switching)
        /// </summary>
        public virtual WaveformType WaveformType { get; set; }

        /// <summary>
        /// Waveform file name (PAPR and EVM switching)
        /// </summary>
        [ScpiNodeName("FILE")]
        public virtual string WaveformFileName { get; set; }

        /// <summary>
        /// Sample rate of digital output samples
        /// </summary>
        // Remote command: "SRATe"
        [ScpiNodeName("SRATe")]
        public virtual double SampleRate
        {
            // Sample rate lives on Baseband; this property only forwards to it so both stay one
            // value.
            get { return Baseband.SampleRate; }
            set { Baseband.SampleRate = value; }
        }

        /// <summary>
        /// Amplitude of digital baseband to PA input.
        /// The absolute peak voltage on Iout or Qout is displayed.
        /// </summary>
        [ScpiNodeName("PAINput")]
        public virtual double PAInputAmplitude { get; set; }

        /// <summary>
        /// The Papr in user waveform.
        /// </summary>
        // Remote command: "PAPR"
        [ScpiNodeName("PAPR")]
        public virtual double Papr { get; set; }

        /// <summary>
        /// wavefrom gain, drive level coninde with the PA input amplitude.
        /// </summary>
        // Remote command: "GAIN"
        [ScpiNodeName("GAIN")]
        public virtual double IQGain { get; set; }

        /// <summary>
        /// The pre-calculatd waveform Peak value
        /// only works with PAPR and SMIQ waveform
        /// </summary>
        [ScpiNodeName("PREPeak")]
        public virtual int PreCalculatedPeak { get; set; }

        /// <summary>
        /// Peak value for waveform real calculation
        /// </summary>
        // Remote command: "PEAK"
        [XmlIgnore]
        [ScpiNodeName("PEAK")]
        public virtual int Peak { get; set; }

        private int waveformLength = 76800;

        // Marker
        /// <summary>
        /// Length of waveform in samples
        /// </summary>
        // Remote command: "WLEN"
        [ScpiNodeName("WLENgth", Enabled = true)]
        [XmlIgnore]
        public virtual int WaveformLength
        {
            get { return waveformLength; }
            set { waveformLength = value; }
        }

        /// <summary>
        /// Fakemarker enable, insert a marker before waveform applied to PA DPD,
        /// all samples between WaveformLength and Marker offset will be 0
        /// </summary>
        [ScpiNodeName("STARtmarker", Option = ScpiNameOption.UiOnly)]
        public virtual bool StartMarker { get; set; }


        /// <summary>
        /// Length of marker offset.Marker offset is from the end of wavefrom to the start of waveform
        /// </summary>
        // Remote command: "MOFF"
        [ScpiNodeName("MOFFset", Enabled = true, Option = ScpiNameOption.UiOnly)]
        public virtual int MarkerOffset { get; set; }

        [XmlIgnore]
        public virtual bool IsPayloadChanged { get; set; }

        [ScpiNodeName("FORMat:BORDer")]
        public virtual ByteOrder ByteOrder { get; set; }

        [ScpiNodeName("DPD")]
        public virtual DpdSettings DpdSettings { get; set; }

        [ScpiNodeName("ET")]
        public virtual ETSettings ETSettings { get; set; }

        public PATestAppSettings()
        {
            DpdSettings = new DpdSettings();
            ETSettings = new ETSettings();
            // Power meter takes the RMS from the sample scale, so Papr does not feed the power
            // reading.
            Baseband.PowerMeter.InputRmsSource = InputRmsSourceEnum.SAMPLE_SCALE; //Use rms scale directly, no PAPR decoupling.
            MarkerRouting.AlcHoldIndex = 3;
            MarkerRouting.Marker1Name = "ALC Hold";
            Baseband.SampleRate = 7.68e6;
            IsPayloadChanged = true;
            IQGain = 1.0;
            // -1 marks the peak as not yet known; DoCouplings only derives IQGain from a positive
            // Peak.
            PreCalculatedPeak = -1;
            Peak = -1;
            PAInputAmplitude = -10;
            Papr = 8;
            // The app and both table settings start with the same byte order; DoCouplings keeps
            // them in step afterwards.
            ByteOrder = ByteOrder.Swapped;
            DpdSettings.ByteOrder = ByteOrder.Swapped;
            ETSettings.ByteOrder = ByteOrder.Swapped;
        }

        public override void DoCouplings(MethodContext context)
        {
            base.DoCouplings(context);

            // Changing the waveform source marks the payload dirty so it is reloaded; other
            // property changes leave the flag as it was.
            string[] trigger = new string[] { "WaveformType", "WaveformFileName", "FileLocation" };
            if (Array.Exists(trigger, x => context.PropertyName == x))
            {
                IsPayloadChanged = true;
            }

            if (Peak > 0)
            {
                // Peak is a 16-bit sample peak; the gain scales it to full scale, e.g. Peak 16384
                // gives 32767/16384, about 2.0. Zero or the -1 default skips this and keeps the
                // last gain.
                IQGain = 32767.0 / Peak;
            }

            if (this.ETSettings.OutputScaling > 0)
            {
                // maxVcc is the reciprocal of the output scaling, e.g. scaling 0.8 gives 1.25; a
                // non-positive scaling leaves it unchanged.
                this.ETSettings.maxVcc = 1f / (float)this.ETSettings.OutputScaling;
            }

            // The DPD and ET tables always follow the app byte order, so a change made here
            // reaches both child settings on every coupling pass.
            DpdSettings.ByteOrder = ByteOrder;
            ETSettings.ByteOrder = ByteOrder;

            // Baseband couplings run last so they see SampleRate and other values already settled
            // above.
            Baseband.DoCouplings(context);
        }

        // calcuated from PAInputAmplitude and PAPR
        // calculate mean RMS voltage
        // prms = sqrt(10^(pdBm/10)/1000*50.0*2.0)
        // peak voltage = prms * pow(10, PAPR/20.0)
        public virtual float GetAbsolutePeakVoltage()
        {
            // PAPR in dB as a voltage ratio, e.g. 8 dB gives about 2.51, so the defaults yield
            // about 0.251 V peak.
            float peakRatio = (float)System.Math.Pow(10.0, (this.Papr / 20.0));
            // calculate impedance 50.0
            double prms = System.Math.Sqrt(System.Math.Pow(10.0, this.PAInputAmplitude / 10.0) / 1000.0 * 50.0 * 2.0);

            // calculate peak voltage
            float absPeak = (float)(prms * peakRatio);

            return absPeak;
        }
        #region Internal variables
        internal static bool s_isLicenseValid = true;
        #endregion
    }
}
