// Stand-in for the host framework's application API (Agilent.SS.Api): the application base the
// host drives, devices and their waveform memory, payload sources, the instrument file system,
// capabilities, power calibration and the parameter blocks of the waveform settings.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using Agilent.SS.Application;
using Agilent.SS.Framework;

namespace Agilent.SS.Api
{
    public class ApplicationSettings
    {
        public ApplicationSettings()
        {
            Items = new List<Settings>();
        }

        public List<Settings> Items { get; private set; }
    }

    /// <summary>
    /// What the host knows of a plug-in application: its services, settings, licence and hooks.
    /// </summary>
    public abstract class ApplicationBase
    {
        protected ApplicationBase()
        {
            SettingProvider = new ServiceContainer();
            ApplicationSettings = new ApplicationSettings();
            Initialize();
        }

        public ServiceContainer SettingProvider { get; private set; }
        public ApplicationSettings ApplicationSettings { get; private set; }
        public ApplicationInfo ApplicationInfo { get; protected set; }
        public ApplicationLicenseInfo ApplicationLicenseInfo { get; protected set; }
        public bool IsActive { get; private set; }

        public virtual string Version
        {
            get { return GetType().Assembly.GetName().Version.ToString(); }
        }

        protected abstract Settings CreateSettingInstance();

        protected virtual void Initialize()
        {
        }

        public virtual void DoCouplings(MethodContext context)
        {
        }

        public virtual void OnValueChanged(MethodContext context)
        {
        }

        public virtual void DirectedEventReceived(ApplicationBase sender, DirectedEventArgs args)
        {
        }

        protected virtual void ConfigurationCompleted()
        {
        }

        protected virtual void RecallCompleted()
        {
        }

        protected virtual void OnActivated()
        {
        }

        /// <summary>
        /// Applies the change to the peer settings of type T that the host registered, if any.
        /// </summary>
        protected void RaiseDirectedEvent<T>(Action<T> change) where T : class
        {
            T peer = SettingProvider.GetService<T>();
            if (peer != null)
            {
                change(peer);
            }
        }

        /// <summary>
        /// Called by the interceptor after a setting changed: couplings first, then the hooks.
        /// </summary>
        public virtual void SettingChanged(MethodContext context)
        {
            foreach (Settings settings in ApplicationSettings.Items)
            {
                settings.DoCouplings(context);
            }
            DoCouplings(context);
            OnValueChanged(context);
        }

        public void Activate()
        {
            IsActive = true;
            OnActivated();
        }
    }

    public class ApplicationInfo
    {
        public ApplicationInfo(string scpiMnemonic, string name, string scpiName, string model)
        {
            ScpiMnemonic = scpiMnemonic;
            Name = name;
            ScpiName = scpiName;
            Model = model;
        }

        public string ScpiMnemonic { get; private set; }
        public string Name { get; private set; }
        public string ScpiName { get; private set; }
        public string Model { get; private set; }
    }

    public class DirectedEventArgs : EventArgs
    {
    }

    public class DeviceInfo
    {
        public int PhysicalIndex { get; set; }
    }

    /// <summary>
    /// A device of the instrument with its waveform memory.
    /// </summary>
    public class AppDevice
    {
        public AppDevice()
        {
            DeviceInfo = new DeviceInfo();
        }

        public DeviceInfo DeviceInfo { get; private set; }
        public byte[] WaveformMemory { get; private set; }
        public long DownloadedPoints { get; private set; }

        /// <summary>
        /// Reads the payload into waveform memory, four bytes a point, up to the described count.
        /// </summary>
        public void Download(DataSource source)
        {
            byte[] memory = new byte[source.Description.PointCount * 4];
            source.Stream.ReadAtLeast(memory, memory.Length, false);
            if (source.OwnsStream)
            {
                source.Stream.Dispose();
            }
            WaveformMemory = memory;
            DownloadedPoints = source.Description.PointCount;
        }
    }

    public class StatusItem
    {
        public StatusItem(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; private set; }
        public string Name { get; private set; }
        public string Text { get; set; }
    }

    public class DataSourceDescription
    {
        public DataSourceDescription(string name, bool isEncrypted, long pointCount)
        {
            Name = name;
            IsEncrypted = isEncrypted;
            PointCount = pointCount;
        }

        public string Name { get; private set; }
        public bool IsEncrypted { get; private set; }
        public long PointCount { get; private set; }
    }

    public abstract class DataSource
    {
        public DataSourceDescription Description { get; protected set; }
        public Stream Stream { get; protected set; }
        public bool OwnsStream { get; protected set; }
    }

    public class StreamDataSource : DataSource
    {
        public StreamDataSource(Stream stream, DataSourceDescription description, bool ownsStream)
        {
            Stream = stream;
            Description = description;
            OwnsStream = ownsStream;
        }

        public StreamDataSource(string path)
        {
            Stream = File.OpenRead(path);
            Description = new DataSourceDescription(path, false, Stream.Length / 4);
            OwnsStream = true;
        }
    }

    /// <summary>
    /// The instrument file system: every "MSUS:name" (WFM1:, NVWFM:) is the file name under one
    /// folder. It remembers the payload selected for the next play.
    /// </summary>
    public class FileSystemBase
    {
        private readonly string m_folder;

        public FileSystemBase(string folder)
        {
            m_folder = folder;
        }

        public string PayloadName { get; private set; }

        private string GetPath(string name)
        {
            return Path.Combine(m_folder, name.Substring(name.IndexOf(':') + 1));
        }

        public bool Exists(string name)
        {
            return !string.IsNullOrEmpty(name) && File.Exists(GetPath(name));
        }

        public Stream Open(string name, FileAccess access)
        {
            return new FileStream(GetPath(name), FileMode.Open, access);
        }

        public void SetPayload(string name, ref bool changed)
        {
            changed |= !string.Equals(PayloadName, name, StringComparison.OrdinalIgnoreCase);
            PayloadName = name;
        }
    }

    public static class InstrumentFileHelper
    {
        public static string MakeMsusName(string msus, string name)
        {
            return string.IsNullOrEmpty(name) ? null : msus + ":" + name;
        }
    }
}

namespace Agilent.SS.Api.Capability
{
    /// <summary>
    /// Capabilities of the host instrument, registered by physical device index.
    /// </summary>
    public class CapabilityRegistry
    {
        private readonly List<KeyValuePair<int, object>> m_capabilities = new List<KeyValuePair<int, object>>();

        public void Register(int physicalIndex, object capability)
        {
            m_capabilities.Add(new KeyValuePair<int, object>(physicalIndex, capability));
        }

        public T GetHostCapability<T>(int physicalIndex) where T : class
        {
            return m_capabilities.Where(c => c.Key == physicalIndex).Select(c => c.Value).OfType<T>().FirstOrDefault();
        }
    }

    public class MemoryCapability
    {
        public MemoryCapability(long maxSize)
        {
            MaxSize = maxSize;
        }

        public long MaxSize { get; private set; }
    }
}

namespace Agilent.SS.Api.Calibration
{
    /// <summary>
    /// The host's power calibration: runs the application's power-cal procedure.
    /// </summary>
    public class PowerCalTask
    {
        private readonly WaveformAppBase m_app;

        public PowerCalTask(WaveformAppBase app)
        {
            m_app = app;
        }

        public void Run()
        {
            m_app.PowerCalProcedure.Execute();
        }
    }
}

namespace Agilent.SS.Api.Parameters
{
    public class IQOutputSyncParameters
    {
    }

    public class AwgnParameters
    {
    }

    public class MarkerRoutingParameters
    {
        public int AlcHoldIndex { get; set; }
        public string Marker1Name { get; set; }
    }

    public class AlcParameters
    {
    }

    public class LegacyAwgnSettings
    {
    }

    public class LegacyTriggerSettings
    {
    }
}
