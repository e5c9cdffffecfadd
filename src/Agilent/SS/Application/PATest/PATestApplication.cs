using System;
using System.ComponentModel.Composition;
using Agilent.SS.Framework;
using Agilent.SS.Api;

namespace Agilent.SS.Application.PATest
{
    /// <summary>
    /// PATest application implementation class
    /// </summary>
    [Export(typeof(ApplicationBase))]
    [ExportMetadata("ScpiMnemonic", c_scpiMnemonic)]
    [ScpiNodeName("PATest[:BBG]")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class PATestApplication : WaveformAppBase
    {
        /// <summary>
        /// SCPI mnemonic name of PATest
        /// </summary>
        public new const string c_scpiMnemonic = "PATest";
        private const string c_pxbScpiName = "PATest";

        public override string Version
        {
            get { return InternalConstants.Version; }
        }

        #region Constructor
        public PATestApplication()
            : base()
        {
            StartupProcedure = new PATestAppStartupProcedure(this);
            ArmProcedure = new PATestAppArmProcedure(this);
            PowerCalProcedure = new PATestAppPowerCalProcedure(this);
            PlayProcedure = new PATestAppPlayProcedure(this);
            StopProcedure = new PATestAppStopProcedure(this);

			// Hides properties whose category starts with "3." from the property grid.
			SettingProvider.AddService(typeof(Framework.PropertyGridFilter), new PropertyGridFilter(pi => !pi.Category.StartsWith("3.", StringComparison.Ordinal)));
        }
        #endregion

        #region Application Overrides

        protected override Settings CreateSettingInstance()
        {
            return new PATestAppSettings();
        }

        protected override AppDevice CreateDevice()
        {
            return new PATestDevice();
        }

        protected override void Initialize()
        {
            ApplicationInfo = new ApplicationInfo(c_scpiMnemonic, "PA Test", c_pxbScpiName, "N7614B");
            ApplicationLicenseInfo = LicenseInfo.Instance;
        }

        #endregion

        #region Publilc methods
        public override void DoCouplings(MethodContext context)
        {
            base.DoCouplings(context);
            // Set after the base couplings run, so this application is never treated as ARB mode.
            IsArb = false;
        }

        public override void OnValueChanged(MethodContext context)
        {
            base.OnValueChanged(context);
        }

        /// <summary>
        /// Process directed event. Override this method to process directed event.
        /// </summary>
        /// <param name="sender">The application which sends the directed event.</param>
        /// <param name="args">Information provided by the sender. For example, it defines the name of sender's property that triggers this event.</param>
        public override void DirectedEventReceived(ApplicationBase sender, DirectedEventArgs args)
        {
            base.DirectedEventReceived(sender, args);
        }
        #endregion

        #region Private Members
        protected override void ConfigurationCompleted()
        {
            base.ConfigurationCompleted();
            IsArb = false;
            //Send a directed event to SignalGenerator application (as sender) to let it change settings so that it will provide the right CW signal for PA measurement.
            this.RaiseDirectedEvent<SignalGeneratorSettings>((sgSettings) =>
            {
                sgSettings.Frequency = 1e9;
                sgSettings.Amplitude = -10;
            });
        }

        protected override void RecallCompleted()
        {
            ResetPayload();
        }

        protected override void OnActivated()
        {
            ResetPayload();
        }

        private void ResetPayload()
        {
            // Marking every setting as changed forces the payload to be prepared again after a
            // recall or activation.
            foreach (Settings setting in ApplicationSettings.Items)
            {
                PATestAppSettings PATestsetting = setting as PATestAppSettings;
                if (PATestsetting != null)
                    PATestsetting.IsPayloadChanged = true;
            }
        }


        #endregion
    }
}
