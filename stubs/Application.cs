// Stand-in for the host framework's waveform application layer (Agilent.SS.Application): waveform
// settings, the licence manager, the application and device base classes the host drives, and
// the procedures (startup, arm, play, stop, power cal) it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Agilent.SignalSolution.Platform.Common;
using Agilent.SignalSolution.Platform.Hardware;
using Agilent.SignalSolution.Platform.Hardware.Feldspar;
using Agilent.SS.Api;
using Agilent.SS.Api.Parameters;
using Agilent.SS.Framework;
using Agilent.SS.Framework.DynamicProxy;

namespace Agilent.SS.Application
{
    public class PowerMeter
    {
        public InputRmsSourceEnum InputRmsSource { get; set; }
    }

    public class Baseband : Settings
    {
        public Baseband()
        {
            PowerMeter = new PowerMeter();
        }

        public double SampleRate { get; set; }
        public PowerMeter PowerMeter { get; set; }
    }

    public class AuxPortChannelSettings
    {
    }

    public class WaveformSettings : Settings
    {
        public WaveformSettings()
        {
            Baseband = new Baseband();
            MarkerRouting = new MarkerRoutingParameters();
        }

        public virtual Baseband Baseband { get; set; }
        public virtual IQOutputSyncParameters Sync { get; set; }
        public virtual AwgnParameters Awgn { get; set; }
        public virtual MarkerRoutingParameters MarkerRouting { get; set; }
        public virtual AlcParameters AlcSetup { get; set; }
        public virtual AuxPortChannelSettings AuxPortSetup { get; set; }

        public virtual LegacyAwgnSettings GetLegacyAwgnSettings()
        {
            return new LegacyAwgnSettings();
        }

        public virtual LegacyTriggerSettings GetLegacyTriggerSettings()
        {
            return new LegacyTriggerSettings();
        }
    }

    /// <summary>
    /// Settings of the local signal generator, the peer a directed event changes.
    /// </summary>
    public class SignalGeneratorSettings : Settings
    {
        public double Frequency { get; set; }
        public double Amplitude { get; set; }
    }

    /// <summary>
    /// Stand-in for the licence manager. No licence is installed on this machine and nothing can
    /// install one, so every key pattern counts 0 licences and IsLicensed is false.
    /// </summary>
    public class ApplicationLicenseInfo
    {
        private static readonly string[] s_installedLicenses = new string[0];

        public bool IsLicensed
        {
            get { return GetLicenseCount() > 0; }
        }

        public string EnableOnlyLicenseExpression { get; protected set; }
        public string SubscriptionBasedLicenseExpression { get; protected set; }

        protected virtual int GetLicenseCount()
        {
            return 0;
        }

        protected int GetLicenseCount(string keyPattern)
        {
            Regex key = new Regex(keyPattern);
            return s_installedLicenses.Count(key.IsMatch);
        }
    }

    /// <summary>
    /// A waveform application: the host configures it on a link, then runs its procedures.
    /// </summary>
    public abstract class WaveformAppBase : ApplicationBase
    {
        public const string c_scpiMnemonic = "BBG";

        private AppInterceptor m_interceptor;

        protected WaveformAppBase()
        {
            Devices = new List<WaveformAppDevice>();
            IsArb = true;
        }

        public class BBGWaveformSettings : WaveformSettings
        {
        }

        public ProcedureBase StartupProcedure { get; protected set; }
        public ProcedureBase ArmProcedure { get; protected set; }
        public ProcedureBase PowerCalProcedure { get; protected set; }
        public ProcedureBase PlayProcedure { get; protected set; }
        public ProcedureBase StopProcedure { get; protected set; }
        public bool IsArb { get; protected set; }
        public List<WaveformAppDevice> Devices { get; private set; }

        protected abstract AppDevice CreateDevice();

        /// <summary>
        /// Host side: wraps new settings in their proxy, opens a device bound to them on the link
        /// and runs the startup procedure.
        /// </summary>
        public void Configure(IRapidConnection linkPort)
        {
            m_interceptor = new AppInterceptor(this);
            Settings settings = m_interceptor.CreateProxy(CreateSettingInstance());
            ApplicationSettings.Items.Add(settings);
            WaveformAppDevice device = (WaveformAppDevice)CreateDevice();
            device.WaveformSettings = (WaveformSettings)settings;
            Devices.Add(device);
            device.Open(linkPort);
            StartupProcedure.Execute();
            ConfigurationCompleted();
        }

        public override void SettingChanged(MethodContext context)
        {
            base.SettingChanged(context);
            foreach (WaveformAppDevice device in Devices)
            {
                device.OnSettingsChanged(context.Target, context.PropertyName);
            }
        }

        /// <summary>
        /// The settings object behind the proxy the host handed out; that is what is saved.
        /// </summary>
        private Settings SettingsTarget
        {
            get { return (Settings)((IProxyTargetProvider)ApplicationSettings.Items[0]).GetProxyTarget(); }
        }

        public void Save(Stream stream)
        {
            new XmlSerializer(SettingsTarget.GetType()).Serialize(stream, SettingsTarget);
        }

        public void Recall(Stream stream)
        {
            XmlSerializer serializer = new XmlSerializer(SettingsTarget.GetType());
            Settings settings = m_interceptor.CreateProxy((Settings)serializer.Deserialize(stream));
            ApplicationSettings.Items[0] = settings;
            Devices[0].WaveformSettings = (WaveformSettings)settings;
            RecallCompleted();
        }
    }

    /// <summary>
    /// A device that plays waveforms: opened on the DSP link, armed, played and stopped by the
    /// host; setting changes reach it only while it plays.
    /// </summary>
    public class WaveformAppDevice : AppDevice
    {
        protected IRapidConnection m_fxLinkPortConnection;
        protected RegisterMapper m_registerMap;

        public WaveformAppDevice()
        {
            FeldsparSettings = new FeldsparSettings();
        }

        public RegisterMapper Mapper
        {
            get { return m_registerMap; }
            protected set { m_registerMap = value; }
        }

        public ApplicationDeviceInfo ApplicationDeviceInfo { get; protected set; }
        public FeldsparSettings FeldsparSettings { get; private set; }
        public WaveformSettings WaveformSettings { get; set; }
        public bool IsArmed { get; internal set; }
        public bool IsPlaying { get; private set; }
        public double AppliedSampleRate { get; private set; }

        public void Open(IRapidConnection linkPortConnection)
        {
            m_fxLinkPortConnection = linkPortConnection;
            GetClient(linkPortConnection);
            CheckBitAlignment();
        }

        public void Play()
        {
            SetupFsFilter(true);
            ApplyWaveformSettings();
            IsPlaying = true;
        }

        public void Stop()
        {
            IsPlaying = false;
        }

        public void OnSettingsChanged(object settings, string name)
        {
            if (IsPlaying)
            {
                RuntimeParametersChanged(settings, name);
            }
        }

        protected virtual RAPID_Framework.Client GetClient(IRapidConnection linkPortConnection)
        {
            return new RAPID_Framework.Client(linkPortConnection);
        }

        protected virtual void RuntimeParametersChanged(object settings, string pendingParameter)
        {
        }

        public virtual bool CheckBitAlignment()
        {
            return true;
        }

        protected virtual void ApplyWaveformSettings()
        {
        }

        protected virtual void SetupFsFilter(bool enabled)
        {
        }

        public virtual IEnumerable<StatusItem> GetLatestStatus()
        {
            return new StatusItem[0];
        }

        protected void ApplyBasebandSetting()
        {
            AppliedSampleRate = WaveformSettings.Baseband.SampleRate;
        }
    }

    /// <summary>
    /// A procedure runs over the application's devices, device i with setting i.
    /// </summary>
    public class ProcedureBase
    {
        public ProcedureBase(WaveformAppBase app)
        {
            Application = app;
        }

        public WaveformAppBase Application { get; private set; }

        protected AppDevice[] AllocatedDevices
        {
            get { return Application.Devices.ToArray(); }
        }

        protected Settings[] AllocatedSettings
        {
            get { return Application.ApplicationSettings.Items.ToArray(); }
        }

        protected IServiceProvider ServiceProvider
        {
            get { return Application.SettingProvider; }
        }

        protected FileSystemBase FileSystemHelper
        {
            get { return ServiceProvider.GetService<FileSystemBase>(); }
        }

        public void Execute(params object[] args)
        {
            OnPrepareForProcedure(args);
            DoTask(args);
        }

        protected virtual void OnPrepareForProcedure(object[] args)
        {
        }

        protected virtual void DoTask(params object[] taskArgs)
        {
        }
    }

    public class StopProcedure : ProcedureBase
    {
        public StopProcedure(WaveformAppBase app)
            : base(app)
        {
        }

        protected override void OnPrepareForProcedure(object[] args)
        {
            foreach (WaveformAppDevice device in AllocatedDevices)
            {
                device.Stop();
            }
        }
    }
}

namespace Agilent.SS.Application.Procedure
{
    public class StartupProcedure : ProcedureBase
    {
        public StartupProcedure(WaveformAppBase app)
            : base(app)
        {
        }
    }

    public class BbgArmProcedure : ProcedureBase
    {
        public BbgArmProcedure(WaveformAppBase app)
            : base(app)
        {
        }

        protected override void DoTask(params object[] taskArgs)
        {
            foreach (WaveformAppDevice device in AllocatedDevices)
            {
                device.IsArmed = true;
            }
        }
    }

    /// <summary>
    /// Arms a device not yet armed, downloads the payload the file system holds, then plays.
    /// </summary>
    public class PlayProcedure : ProcedureBase
    {
        public PlayProcedure(WaveformAppBase app)
            : base(app)
        {
        }

        protected override void DoTask(params object[] taskArgs)
        {
            FileSystemBase fileSystem = FileSystemHelper;
            foreach (WaveformAppDevice device in AllocatedDevices)
            {
                if (!device.IsArmed)
                {
                    Application.ArmProcedure.Execute(taskArgs);
                }
                if (fileSystem != null && fileSystem.PayloadName != null)
                {
                    Stream stream = fileSystem.Open(fileSystem.PayloadName, FileAccess.Read);
                    device.Download(new StreamDataSource(stream, new DataSourceDescription(fileSystem.PayloadName, false, stream.Length / 4), true));
                }
                device.Play();
            }
        }
    }
}

namespace Agilent.SS.Application.PowerCal
{
    public class BbgPowerCalProcedure : ProcedureBase
    {
        public BbgPowerCalProcedure(WaveformAppBase app)
            : base(app)
        {
        }
    }
}
