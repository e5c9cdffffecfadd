/*
 * Finds the one MEF export whose ScpiMnemonic metadata is "PATest" among the plug-in DLLs beside
 * the executable. It gives that export a file system, a memory capability and a signal-generator
 * peer as services, then configures and activates it on a simulated DSP. Each command-line
 * argument is then run as one step: a licensed procedure, stop, saving or recalling the settings,
 * or an assignment by dotted property path. A failing step prints its message and the next step
 * still runs. At the end the visible settings tree of the first settings item and the first
 * device's status are printed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Agilent.SS.Api;
using Agilent.SS.Api.Calibration;
using Agilent.SS.Api.Capability;
using Agilent.SS.Application;
using Agilent.SS.Framework;
using RAPID_Framework;

namespace PATestHost
{
    /// <summary>
    /// Example host: loads the PATest plug-in through MEF, configures it on a simulated DSP and
    /// runs the steps given on the command line.
    /// </summary>
    internal static class Program
    {
        private static void Main(string[] args)
        {
            using (var catalog = new DirectoryCatalog(AppContext.BaseDirectory, "Agilent.SS.Application.*.dll"))
            using (var container = new CompositionContainer(catalog))
            {
                // Single throws unless exactly one export carries that mnemonic, and the cast
                // throws if that export is not a WaveformAppBase; both end the program before any
                // step runs, since they are outside the per-step try.
                var app = (WaveformAppBase)container.GetExports<ApplicationBase, IDictionary<string, object>>()
                    .Single(e => "PATest".Equals(e.Metadata["ScpiMnemonic"])).Value;

                var peer = new SignalGeneratorSettings();
                var capabilities = new CapabilityRegistry();
                // 64L keeps the product in long: 64 * 1024 * 1024 = 67,108,864, registered for
                // physical device index 0.
                capabilities.Register(0, new MemoryCapability(64L * 1024 * 1024));
                // Relative instrument file names resolve against the current directory, not the
                // executable's folder that the catalog scans.
                app.SettingProvider.AddService(typeof(FileSystemBase), new FileSystemBase(Environment.CurrentDirectory));
                app.SettingProvider.AddService(typeof(CapabilityRegistry), capabilities);
                app.SettingProvider.AddService(typeof(SignalGeneratorSettings), peer);
                // Configure fills ApplicationSettings.Items and Devices, which the steps and the
                // final printout index at 0, so it must come before any step.
                app.Configure(new SimulatedDsp("EtDpd2", "1.0"));
                app.Activate();

                Console.WriteLine("{0} ({1}) version {2}", app.ApplicationInfo.Name, app.ApplicationInfo.ScpiMnemonic, app.Version);
                Console.WriteLine("Licensed: {0}", app.ApplicationLicenseInfo.IsLicensed);
                Console.WriteLine("Signal generator: {0} Hz, {1} dBm", peer.Frequency, peer.Amplitude);

                foreach (string step in args)
                {
                    try
                    {
                        Run(app, step);
                    }
                    catch (Exception e)
                    {
                        // Run's reflection calls wrap whatever the setter or method throws in a
                        // TargetInvocationException; one level is unwrapped so the printed message
                        // is the setting's own.
                        Exception cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                        Console.WriteLine("{0}: {1}", step, cause.Message);
                    }
                }

                Console.WriteLine("Settings:");
                // GetService gives null when no filter was registered; Print then shows every
                // property.
                var filter = app.SettingProvider.GetService<PropertyGridFilter>();
                Print(app, filter, app.ApplicationSettings.Items[0], "  ");
                Console.WriteLine("Status:");
                foreach (StatusItem item in app.Devices[0].GetLatestStatus())
                {
                    Console.WriteLine("  {0}: {1}", item.Name, item.Text);
                }
            }
        }

        private static void Run(WaveformAppBase app, string step)
        {
            switch (step)
            {
                case "arm":
                case "play":
                case "powercal":
                    // Without a licence the three gated steps only print a refusal and return
                    // normally, so Main reports no error; stop is not gated.
                    if (!app.ApplicationLicenseInfo.IsLicensed)
                    {
                        Console.WriteLine("{0}: refused, {1} is not licensed", step, app.ApplicationInfo.Name);
                    }
                    else if (step == "arm")
                    {
                        app.ArmProcedure.Execute();
                    }
                    else if (step == "play")
                    {
                        app.PlayProcedure.Execute();
                    }
                    else
                    {
                        new PowerCalTask(app).Run();
                    }
                    return;
                case "stop":
                    app.StopProcedure.Execute();
                    return;
            }

            // Splits at the first '=', so the value may itself contain '='; for "save=a.xml" the
            // name is "save" and the value is "a.xml".
            int equals = step.IndexOf('=');
            if (equals < 0)
            {
                throw new ArgumentException("unknown step");
            }
            string name = step.Substring(0, equals);
            string value = step.Substring(equals + 1);
            if (name == "save" || name == "recall")
            {
                // File.Create creates or truncates the file; OpenRead throws when the file is
                // missing, and Main prints that message.
                using (Stream stream = name == "save" ? File.Create(value) : File.OpenRead(value))
                {
                    if (name == "save")
                    {
                        app.Save(stream);
                    }
                    else
                    {
                        app.Recall(stream);
                    }
                }
                return;
            }

            // A dotted path goes through the proxies the settings hand out.
            object target = app.ApplicationSettings.Items[0];
            // For "A.B=5" the loop reads property A of the settings item, and B is set on the
            // object it returns; with no dot the loop does not run. A null along the path ends the
            // step with a NullReferenceException.
            string[] path = name.Split('.');
            for (int i = 0; i < path.Length - 1; i++)
            {
                target = Property(target, path[i]).GetValue(target);
            }
            string last = path[path.Length - 1];
            // A value starting with @ names a file whose bytes go to a public method taking one
            // byte[] and named by the last segment, e.g. "A.Load=@t.bin" calls Load with the
            // contents of t.bin on A.
            if (value.StartsWith("@", StringComparison.Ordinal))
            {
                MethodInfo method = target.GetType().GetMethod(last, new[] { typeof(byte[]) });
                if (method == null)
                {
                    throw new ArgumentException("unknown block setting " + name);
                }
                method.Invoke(target, new object[] { File.ReadAllBytes(value.Substring(1)) });
                return;
            }
            PropertyInfo property = Property(target, last);
            // The conversion uses the invariant culture, so decimals take '.' and enums take their
            // names; text the converter rejects throws before SetValue, and the setting keeps its
            // value.
            property.SetValue(target, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value));
        }

        private static PropertyInfo Property(object target, string name)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
            {
                throw new ArgumentException("unknown setting " + name);
            }
            return property;
        }

        /// <summary>
        /// Prints the properties the filter shows; the plug-in's own child settings are printed
        /// beneath with their path.
        /// </summary>
        private static void Print(ApplicationBase app, PropertyGridFilter filter, object settings, string prefix)
        {
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(settings))
            {
                if (filter != null && !filter.IsVisible(property))
                {
                    continue;
                }
                object value = property.GetValue(settings);
                Type type = property.PropertyType;
                // Getters hand out proxies, which the interceptor builds from types in the same
                // assembly as the settings type, so this assembly test still matches the plug-in's
                // own nested settings.
                if (value is Settings && value.GetType().Assembly == app.GetType().Assembly)
                {
                    Print(app, filter, value, prefix + property.Name + ".");
                }
                else if (type == typeof(string) || type.IsPrimitive || type.IsEnum)
                {
                    // Other types, such as classes, non-primitive structs or decimal, are skipped;
                    // a null string prints as empty, because Convert.ToString turns null into an
                    // empty string.
                    Console.WriteLine("{0}{1} = {2}", prefix, property.Name, Convert.ToString(value, CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
