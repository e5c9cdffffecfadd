// Stand-in for the host framework's settings and proxy layer (Agilent.SS.Framework): settings base,
// SCPI metadata, method contexts and the interceptor that drives the generated settings proxies.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Agilent.SS.Api;
using Agilent.SS.Framework.DynamicProxy;

namespace Agilent.SS.Framework
{
    public enum SettingFlags
    {
        None = 0,
    }

    [Flags]
    public enum ScpiNameOption
    {
        None = 0,
        UiOnly = 1,
        NonQuery = 2,
    }

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class ScpiNodeNameAttribute : Attribute
    {
        public ScpiNodeNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public bool Enabled { get; set; }
        public ScpiNameOption Option { get; set; }
        public int MaxStringLength { get; set; }
    }

    /// <summary>
    /// Base of every settings object; couplings run on the target after each change.
    /// </summary>
    public class Settings
    {
        public virtual void DoCouplings(MethodContext context)
        {
        }

        public virtual void Initialize(MethodContext context)
        {
        }

        protected virtual SettingFlags GetSettingFlag(PropertyInfo property)
        {
            return SettingFlags.None;
        }
    }

    /// <summary>
    /// One intercepted accessor or method: the object that stores the value, the method and the
    /// proxy the call came through.
    /// </summary>
    public class MethodContext
    {
        public MethodContext(object target, MethodInfo method, object proxy)
        {
            Target = target;
            Method = method;
            Proxy = proxy;
        }

        public object Target { get; private set; }
        public MethodInfo Method { get; private set; }
        public object Proxy { get; private set; }
        public object[] Parameter { get; set; }
        public object OldValue { get; set; }
        public bool IsReturnValueModified { get; set; }

        public string PropertyName
        {
            get
            {
                string name = Method.Name;
                return name.StartsWith("set_", StringComparison.Ordinal) || name.StartsWith("get_", StringComparison.Ordinal) ? name.Substring(4) : name;
            }
        }
    }

    /// <summary>
    /// Wraps settings in the generated proxies of their assembly and reports every change to the
    /// application.
    /// </summary>
    public class AppInterceptor
    {
        private readonly ApplicationBase m_app;
        private readonly Dictionary<object, object> m_proxies = new Dictionary<object, object>();

        public AppInterceptor(ApplicationBase app)
        {
            m_app = app;
        }

        public Settings CreateProxy(Settings target)
        {
            Type targetType = target.GetType();
            foreach (Type type in targetType.Assembly.GetTypes())
            {
                if (type.BaseType == targetType && typeof(IProxyTargetProvider).IsAssignableFrom(type))
                {
                    return (Settings)Activator.CreateInstance(type, target, this);
                }
            }
            return target;
        }

        public void ReplaceSet(MethodContext context)
        {
            context.Method.Invoke(context.Target, context.Parameter);
            m_app.SettingChanged(context);
        }

        public object ReplaceGet(MethodContext context)
        {
            object value = context.Method.Invoke(context.Target, null);
            Settings settings = value as Settings;
            if (settings == null)
            {
                return value;
            }
            lock (m_proxies)
            {
                object proxy;
                if (!m_proxies.TryGetValue(settings, out proxy))
                {
                    proxy = CreateProxy(settings);
                    m_proxies.Add(settings, proxy);
                }
                return proxy;
            }
        }

        public void PostMethodInvoke(MethodContext context)
        {
            m_app.SettingChanged(context);
        }
    }

    /// <summary>
    /// Decides which setting properties the host's property grid shows.
    /// </summary>
    public class PropertyGridFilter
    {
        private readonly Predicate<PropertyDescriptor> m_isVisible;

        public PropertyGridFilter(Predicate<PropertyDescriptor> isVisible)
        {
            m_isVisible = isVisible;
        }

        public bool IsVisible(PropertyDescriptor property)
        {
            return m_isVisible(property);
        }
    }

    public static class ServiceProviderExtensions
    {
        public static T GetService<T>(this IServiceProvider provider)
        {
            return (T)provider.GetService(typeof(T));
        }
    }
}

namespace Agilent.SS.Framework.DynamicProxy
{
    public interface IProxyTargetProvider
    {
        bool ProxyClosed { get; set; }
        object ProxyContext { get; set; }
        object GetInterceptor();
        object GetProxyTarget();
    }

    /// <summary>
    /// Marks a settings method whose proxy tells the interceptor after the call has run.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class PostCallAttribute : Attribute
    {
    }
}

namespace Agilent.Cdf.Api.UI
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ScpiNameAttribute : Attribute
    {
        public ScpiNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
