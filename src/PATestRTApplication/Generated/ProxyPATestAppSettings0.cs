/*
 * Wraps a PATestAppSettings object so that every property write, and every read of the
 * object-valued settings, can be routed through an AppInterceptor while the proxy still acts as a
 * PATestAppSettings. The constructor stores the target and the interceptor, then builds one
 * reusable MethodContext per intercepted accessor from reflected accessor methods. Each setter
 * locks, loads the new value and the target's current value into its context, and then either
 * hands the context to ReplaceSet or writes the value directly. Scalar getters and the remaining
 * methods skip the interceptor and forward to the target. They fall back to the inherited
 * implementation when there is no target.
 */
namespace PATestRTApplication.Generated {
    
    
    /// <summary>
    /// Generated proxy for the <see cref="PATestAppSettings" /> signal application class
    /// </summary>
    public class ProxyPATestAppSettings0 : Agilent.SS.Application.PATest.PATestAppSettings, Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider {
        
        /// <summary>
        /// Underlying target object of this proxy
        /// </summary>
        private Agilent.SS.Application.PATest.PATestAppSettings m_target;
        
        /// <summary>
        /// The proxy interceptor object
        /// </summary>
        private Agilent.SS.Framework.AppInterceptor m_interceptor;
        
        /// <summary>
        /// Indicates whether proxy has been closed
        /// </summary>
        private bool m_proxyClosed;
        
        /// <summary>
        /// Object context passed in from proxy generator
        /// </summary>
        private object m_proxyContext;
        
        /// <summary>
        /// Method context for set accessor of WaveformType property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context1_set_WaveformType;
        
        /// <summary>
        /// Method context for set accessor of WaveformFileName property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context3_set_WaveformFileName;
        
        /// <summary>
        /// Method context for set accessor of SampleRate property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context5_set_SampleRate;
        
        /// <summary>
        /// Method context for set accessor of PAInputAmplitude property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context7_set_PAInputAmplitude;
        
        /// <summary>
        /// Method context for set accessor of Papr property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context9_set_Papr;
        
        /// <summary>
        /// Method context for set accessor of IQGain property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context11_set_IQGain;
        
        /// <summary>
        /// Method context for set accessor of PreCalculatedPeak property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context13_set_PreCalculatedPeak;
        
        /// <summary>
        /// Method context for set accessor of Peak property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context15_set_Peak;
        
        /// <summary>
        /// Method context for set accessor of WaveformLength property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context17_set_WaveformLength;
        
        /// <summary>
        /// Method context for set accessor of StartMarker property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context19_set_StartMarker;
        
        /// <summary>
        /// Method context for set accessor of MarkerOffset property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context21_set_MarkerOffset;
        
        /// <summary>
        /// Method context for set accessor of IsPayloadChanged property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context23_set_IsPayloadChanged;
        
        /// <summary>
        /// Method context for set accessor of ByteOrder property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context25_set_ByteOrder;
        
        /// <summary>
        /// Method context for get accessor of DpdSettings property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context26_get_DpdSettings;
        
        /// <summary>
        /// Method context for set accessor of DpdSettings property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context27_set_DpdSettings;
        
        /// <summary>
        /// Method context for get accessor of ETSettings property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context28_get_ETSettings;
        
        /// <summary>
        /// Method context for set accessor of ETSettings property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context29_set_ETSettings;
        
        /// <summary>
        /// Method context for get accessor of Baseband property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context32_get_Baseband;
        
        /// <summary>
        /// Method context for set accessor of Baseband property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context33_set_Baseband;
        
        /// <summary>
        /// Method context for get accessor of Sync property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context34_get_Sync;
        
        /// <summary>
        /// Method context for set accessor of Sync property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context35_set_Sync;
        
        /// <summary>
        /// Method context for get accessor of Awgn property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context36_get_Awgn;
        
        /// <summary>
        /// Method context for set accessor of Awgn property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context37_set_Awgn;
        
        /// <summary>
        /// Method context for get accessor of MarkerRouting property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context38_get_MarkerRouting;
        
        /// <summary>
        /// Method context for set accessor of MarkerRouting property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context39_set_MarkerRouting;
        
        /// <summary>
        /// Method context for get accessor of AlcSetup property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context40_get_AlcSetup;
        
        /// <summary>
        /// Method context for set accessor of AlcSetup property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context41_set_AlcSetup;
        
        /// <summary>
        /// Method context for get accessor of AuxPortSetup property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context44_get_AuxPortSetup;
        
        /// <summary>
        /// Method context for set accessor of AuxPortSetup property
        /// </summary>
        private Agilent.SS.Framework.MethodContext m_context45_set_AuxPortSetup;
        
        /// <summary>
        /// Initializes the proxy
        /// </summary>
        public ProxyPATestAppSettings0(Agilent.SS.Application.PATest.PATestAppSettings target, Agilent.SS.Framework.AppInterceptor interceptor) {
            // m_target must be assigned before the contexts below are built, because each
            // MethodContext is created with m_target. Moving this line after them would give every
            // context a null target. A null target is accepted; the accessors then read and write
            // the proxy's inherited state instead.
            m_target = target;
            // A null interceptor is also accepted. It makes every setter write directly and every
            // object-valued getter return the inherited value. It also makes setters lock on the
            // proxy itself instead of on a shared object.
            m_interceptor = interceptor;
            // Initialize cached method contexts
            System.Reflection.MethodInfo m_2 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_WaveformType", new System.Type[] {
                        typeof(Agilent.SS.Application.PATest.WaveformType)});
            // GetMethod matches both the accessor name and the exact parameter types, so
            // set_WaveformType resolves to the setter that takes a WaveformType. The context is
            // created once here and reused on every later write, so no reflection happens per
            // call. The third argument gives the context this proxy as well as the target.
            this.m_context1_set_WaveformType = new Agilent.SS.Framework.MethodContext(m_target, m_2, this);
            // Only the setters of the scalar, string and enum properties get contexts. Their
            // getters are never sent to the interceptor, so they need none.
            System.Reflection.MethodInfo m_4 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_WaveformFileName", new System.Type[] {
                        typeof(string)});
            this.m_context3_set_WaveformFileName = new Agilent.SS.Framework.MethodContext(m_target, m_4, this);
            // The double, int and bool setters below are looked up the same way. Each Type array
            // must match the property's declared type exactly, or GetMethod finds no accessor
            // under that signature.
            System.Reflection.MethodInfo m_6 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_SampleRate", new System.Type[] {
                        typeof(double)});
            this.m_context5_set_SampleRate = new Agilent.SS.Framework.MethodContext(m_target, m_6, this);
            System.Reflection.MethodInfo m_8 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_PAInputAmplitude", new System.Type[] {
                        typeof(double)});
            this.m_context7_set_PAInputAmplitude = new Agilent.SS.Framework.MethodContext(m_target, m_8, this);
            System.Reflection.MethodInfo m_10 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_Papr", new System.Type[] {
                        typeof(double)});
            this.m_context9_set_Papr = new Agilent.SS.Framework.MethodContext(m_target, m_10, this);
            System.Reflection.MethodInfo m_12 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_IQGain", new System.Type[] {
                        typeof(double)});
            this.m_context11_set_IQGain = new Agilent.SS.Framework.MethodContext(m_target, m_12, this);
            System.Reflection.MethodInfo m_14 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_PreCalculatedPeak", new System.Type[] {
                        typeof(int)});
            this.m_context13_set_PreCalculatedPeak = new Agilent.SS.Framework.MethodContext(m_target, m_14, this);
            System.Reflection.MethodInfo m_16 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_Peak", new System.Type[] {
                        typeof(int)});
            this.m_context15_set_Peak = new Agilent.SS.Framework.MethodContext(m_target, m_16, this);
            System.Reflection.MethodInfo m_18 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_WaveformLength", new System.Type[] {
                        typeof(int)});
            this.m_context17_set_WaveformLength = new Agilent.SS.Framework.MethodContext(m_target, m_18, this);
            System.Reflection.MethodInfo m_20 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_StartMarker", new System.Type[] {
                        typeof(bool)});
            this.m_context19_set_StartMarker = new Agilent.SS.Framework.MethodContext(m_target, m_20, this);
            System.Reflection.MethodInfo m_22 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_MarkerOffset", new System.Type[] {
                        typeof(int)});
            this.m_context21_set_MarkerOffset = new Agilent.SS.Framework.MethodContext(m_target, m_22, this);
            System.Reflection.MethodInfo m_24 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_IsPayloadChanged", new System.Type[] {
                        typeof(bool)});
            this.m_context23_set_IsPayloadChanged = new Agilent.SS.Framework.MethodContext(m_target, m_24, this);
            System.Reflection.MethodInfo m_26 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_ByteOrder", new System.Type[] {
                        typeof(Agilent.SS.Application.PATest.ByteOrder)});
            this.m_context25_set_ByteOrder = new Agilent.SS.Framework.MethodContext(m_target, m_26, this);
            // Getters are reflected with an empty Type array, which matches a parameterless get_
            // accessor. From here on, each object-valued property gets both a get context and a
            // set context, because its getter also goes through the interceptor.
            System.Reflection.MethodInfo m_28 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("get_DpdSettings", new System.Type[0]);
            this.m_context26_get_DpdSettings = new Agilent.SS.Framework.MethodContext(m_target, m_28, this);
            System.Reflection.MethodInfo m_30 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_DpdSettings", new System.Type[] {
                        typeof(Agilent.SS.Application.PATest.DpdSettings)});
            this.m_context27_set_DpdSettings = new Agilent.SS.Framework.MethodContext(m_target, m_30, this);
            // The ETSettings getter and setter contexts follow the same pairing as DpdSettings.
            // Both are looked up on PATestAppSettings.
            System.Reflection.MethodInfo m_32 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("get_ETSettings", new System.Type[0]);
            this.m_context28_get_ETSettings = new Agilent.SS.Framework.MethodContext(m_target, m_32, this);
            System.Reflection.MethodInfo m_35 = typeof(Agilent.SS.Application.PATest.PATestAppSettings).GetMethod("set_ETSettings", new System.Type[] {
                        typeof(Agilent.SS.Application.PATest.ETSettings)});
            this.m_context29_set_ETSettings = new Agilent.SS.Framework.MethodContext(m_target, m_35, this);
            // The Baseband, Sync, Awgn, MarkerRouting, AlcSetup and AuxPortSetup accessors are
            // looked up on WaveformSettings rather than PATestAppSettings. These contexts
            // therefore carry accessors reflected from WaveformSettings, while still being bound
            // to the PATestAppSettings target held in m_target.
            System.Reflection.MethodInfo m_38 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("get_Baseband", new System.Type[0]);
            this.m_context32_get_Baseband = new Agilent.SS.Framework.MethodContext(m_target, m_38, this);
            System.Reflection.MethodInfo m_40 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("set_Baseband", new System.Type[] {
                        typeof(Agilent.SS.Application.Baseband)});
            this.m_context33_set_Baseband = new Agilent.SS.Framework.MethodContext(m_target, m_40, this);
            System.Reflection.MethodInfo m_42 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("get_Sync", new System.Type[0]);
            this.m_context34_get_Sync = new Agilent.SS.Framework.MethodContext(m_target, m_42, this);
            System.Reflection.MethodInfo m_45 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("set_Sync", new System.Type[] {
                        typeof(Agilent.SS.Api.Parameters.IQOutputSyncParameters)});
            this.m_context35_set_Sync = new Agilent.SS.Framework.MethodContext(m_target, m_45, this);
            System.Reflection.MethodInfo m_48 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("get_Awgn", new System.Type[0]);
            this.m_context36_get_Awgn = new Agilent.SS.Framework.MethodContext(m_target, m_48, this);
            System.Reflection.MethodInfo m_51 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("set_Awgn", new System.Type[] {
                        typeof(Agilent.SS.Api.Parameters.AwgnParameters)});
            this.m_context37_set_Awgn = new Agilent.SS.Framework.MethodContext(m_target, m_51, this);
            System.Reflection.MethodInfo m_54 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("get_MarkerRouting", new System.Type[0]);
            this.m_context38_get_MarkerRouting = new Agilent.SS.Framework.MethodContext(m_target, m_54, this);
            System.Reflection.MethodInfo m_57 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("set_MarkerRouting", new System.Type[] {
                        typeof(Agilent.SS.Api.Parameters.MarkerRoutingParameters)});
            this.m_context39_set_MarkerRouting = new Agilent.SS.Framework.MethodContext(m_target, m_57, this);
            System.Reflection.MethodInfo m_60 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("get_AlcSetup", new System.Type[0]);
            this.m_context40_get_AlcSetup = new Agilent.SS.Framework.MethodContext(m_target, m_60, this);
            System.Reflection.MethodInfo m_63 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("set_AlcSetup", new System.Type[] {
                        typeof(Agilent.SS.Api.Parameters.AlcParameters)});
            this.m_context41_set_AlcSetup = new Agilent.SS.Framework.MethodContext(m_target, m_63, this);
            System.Reflection.MethodInfo m_66 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("get_AuxPortSetup", new System.Type[0]);
            this.m_context44_get_AuxPortSetup = new Agilent.SS.Framework.MethodContext(m_target, m_66, this);
            System.Reflection.MethodInfo m_69 = typeof(Agilent.SS.Application.WaveformSettings).GetMethod("set_AuxPortSetup", new System.Type[] {
                        typeof(Agilent.SS.Application.AuxPortChannelSettings)});
            // This is the last context. Until something sets them through IProxyTargetProvider,
            // ProxyClosed keeps its default of false and ProxyContext its default of null.
            this.m_context45_set_AuxPortSetup = new Agilent.SS.Framework.MethodContext(m_target, m_69, this);
        }
        
        /// <summary>
        /// Indicates whether proxy has been closed
        /// </summary>
        bool Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider.ProxyClosed {
            // ProxyClosed is a plain stored flag. Nothing else in this class reads it, so setting
            // it to true does not by itself stop the proxy from forwarding or intercepting.
            get {
                return m_proxyClosed;
            }
            set {
                // As an explicit interface implementation, this accessor can only be reached
                // through an IProxyTargetProvider reference, not through the proxy's own type.
                m_proxyClosed = value;
            }
        }
        
        /// <summary>
        /// Object context passed in from proxy generator
        /// </summary>
        object Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider.ProxyContext {
            // ProxyContext returns whatever object was last stored. The proxy never inspects or
            // uses it.
            get {
                return m_proxyContext;
            }
            set {
                // Any earlier context is overwritten without checks, and null is accepted.
                m_proxyContext = value;
            }
        }
        
        /// <summary>
        /// Waveform type
        /// </summary>
        public override Agilent.SS.Application.PATest.WaveformType WaveformType {
            // Scalar getters skip the interceptor and take no lock. The value comes straight from
            // the target when one exists, otherwise from the inherited property, so ReplaceGet
            // never sees reads of WaveformType.
            get {
                Agilent.SS.Application.PATest.WaveformType propertyResult = Agilent.SS.Application.PATest.WaveformType.SignalStudioWaveform;
                if ((m_target != null)) {
                    propertyResult = m_target.WaveformType;
                } else {
                    propertyResult = base.WaveformType;
                }
                return propertyResult;
            }
            // Every setter first picks its lock object. With an interceptor it is the interceptor,
            // so setters on all proxies that hold the same interceptor run one at a time. Without
            // one, the lock is this proxy alone.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                // Enter is called before the try, so the finally calls Exit only after the lock is
                // held. Monitor locks are reentrant, so if ReplaceSet writes another property of
                // this proxy on the same thread, it re-enters instead of deadlocking.
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    // The same context object serves every write to this property. Its flag and
                    // argument array are reset on each call before the interceptor reads them, so
                    // state from the previous write does not leak into this one.
                    if ((m_context1_set_WaveformType != null)) {
                        m_context1_set_WaveformType.IsReturnValueModified = false;
                        // The new value is boxed into a one-element array. An interceptor reading
                        // Parameter[0] gets a boxed WaveformType.
                        m_context1_set_WaveformType.Parameter = new object[] {
                                value};
                    }
                    // OldValue is taken from the target before anything is written, so ReplaceSet
                    // sees the value that is about to be replaced. With no target this step is
                    // skipped: OldValue keeps whatever the context already held, and the inherited
                    // value is never used as OldValue.
                    if (((m_target != null) 
                                && (m_context1_set_WaveformType != null))) {
                        m_context1_set_WaveformType.OldValue = m_target.WaveformType;
                    }
                    // With an interceptor, the write and any coupled changes are left entirely to
                    // ReplaceSet. With no interceptor the value is written to the target, or to the
                    // proxy's own base storage when there is no target either.
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context1_set_WaveformType);
                    } else if ((m_target != null)) {
                        m_target.WaveformType = value;
                    } else {
                        base.WaveformType = value;
                    }
                }
                finally {
                    // Exit runs even when ReplaceSet or the target's setter throws, so a failed
                    // write never leaves the lock held for other setters.
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Path and name of waveform file
        /// </summary>
        public override string WaveformFileName {
            // WaveformFileName reads use the same target-first fallback as WaveformType. There is
            // no interception and no lock, so a read can run while another thread is inside a
            // setter.
            get {
                string propertyResult = null;
                if ((m_target != null)) {
                    propertyResult = m_target.WaveformFileName;
                } else {
                    propertyResult = base.WaveformFileName;
                }
                return propertyResult;
            }
            // Example with a target and no interceptor: setting "a.bin" while the target holds
            // "b.bin" leaves Parameter as {"a.bin"} and OldValue as "b.bin", then assigns the
            // target. The proxy's inherited field is left unchanged.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context3_set_WaveformFileName != null)) {
                        m_context3_set_WaveformFileName.IsReturnValueModified = false;
                        // A null file name is stored as a null element, so Parameter still has
                        // length one.
                        m_context3_set_WaveformFileName.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context3_set_WaveformFileName != null))) {
                        m_context3_set_WaveformFileName.OldValue = m_target.WaveformFileName;
                    }
                    if ((m_interceptor != null)) {
                        // ReplaceSet receives only the context, so the interceptor takes the new
                        // value from Parameter and the previous one from OldValue.
                        m_interceptor.ReplaceSet(m_context3_set_WaveformFileName);
                    } else if ((m_target != null)) {
                        m_target.WaveformFileName = value;
                    } else {
                        // This branch runs only when there is neither an interceptor nor a target.
                        // The write goes into the proxy's own inherited state, which the getter
                        // above reads back.
                        base.WaveformFileName = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Sample rate in Hz
        /// </summary>
        public override double SampleRate {
            // With a target, the getter returns the target's rate. With no target it returns the
            // inherited value, so two proxies built without targets each keep their own rate.
            get {
                double propertyResult = 0;
                if ((m_target != null)) {
                    propertyResult = m_target.SampleRate;
                } else {
                    propertyResult = base.SampleRate;
                }
                return propertyResult;
            }
            // Example with an interceptor and a target holding 2000000: setting 1000000 stores
            // Parameter {1000000.0} and OldValue 2000000.0, then only ReplaceSet runs. Whether the
            // target ever changes is up to the interceptor.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context5_set_SampleRate != null)) {
                        m_context5_set_SampleRate.IsReturnValueModified = false;
                        // The double is boxed as a double, so an interceptor must unbox
                        // Parameter[0] as double. Unboxing it directly as float or int throws
                        // InvalidCastException.
                        m_context5_set_SampleRate.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context5_set_SampleRate != null))) {
                        // OldValue is also a boxed double here, taken through the target's own
                        // getter.
                        m_context5_set_SampleRate.OldValue = m_target.SampleRate;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context5_set_SampleRate);
                    } else if ((m_target != null)) {
                        m_target.SampleRate = value;
                    } else {
                        base.SampleRate = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// PA input amplitude
        /// </summary>
        public override double PAInputAmplitude {
            // A value passed to ReplaceSet shows up in this getter only after the interceptor
            // actually applies it to the target or the inherited property. Before that, the getter
            // still returns the old amplitude.
            get {
                double propertyResult = 0;
                if ((m_target != null)) {
                    propertyResult = m_target.PAInputAmplitude;
                } else {
                    propertyResult = base.PAInputAmplitude;
                }
                return propertyResult;
            }
            // The scalar setters share one sequence: pick the lock, reset and fill the context,
            // capture the target's old value, then delegate. This is why they all lock on the same
            // object and present the interceptor with the same context layout.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context7_set_PAInputAmplitude != null)) {
                        m_context7_set_PAInputAmplitude.IsReturnValueModified = false;
                        m_context7_set_PAInputAmplitude.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context7_set_PAInputAmplitude != null))) {
                        // Reading the old value calls the target's getter while the lock is held,
                        // so any side effect of that getter also runs under the lock.
                        m_context7_set_PAInputAmplitude.OldValue = m_target.PAInputAmplitude;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context7_set_PAInputAmplitude);
                    } else if ((m_target != null)) {
                        m_target.PAInputAmplitude = value;
                    } else {
                        base.PAInputAmplitude = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Papr-dB
        /// </summary>
        public override double Papr {
            // Papr has no clamping or conversion in the proxy. The getter returns exactly what the
            // target or the inherited property holds.
            get {
                double propertyResult = 0;
                if ((m_target != null)) {
                    propertyResult = m_target.Papr;
                } else {
                    propertyResult = base.Papr;
                }
                return propertyResult;
            }
            // Example with neither interceptor nor target: setting 10.5 fills Parameter {10.5},
            // skips OldValue, then writes the inherited Papr. A following read returns 10.5 from
            // that same inherited property.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context9_set_Papr != null)) {
                        m_context9_set_Papr.IsReturnValueModified = false;
                        m_context9_set_Papr.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context9_set_Papr != null))) {
                        m_context9_set_Papr.OldValue = m_target.Papr;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context9_set_Papr);
                    } else if ((m_target != null)) {
                        m_target.Papr = value;
                    } else {
                        base.Papr = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// IQ Gain
        /// </summary>
        public override double IQGain {
            // IQGain reads do not wait for the lock, so a read that overlaps a write may return
            // the value from before or after it.
            get {
                double propertyResult = 0;
                if ((m_target != null)) {
                    propertyResult = m_target.IQGain;
                } else {
                    propertyResult = base.IQGain;
                }
                return propertyResult;
            }
            // The lock is held for the whole call to ReplaceSet. Any slow work the interceptor
            // does blocks setters on every proxy that shares it until it returns.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context11_set_IQGain != null)) {
                        m_context11_set_IQGain.IsReturnValueModified = false;
                        m_context11_set_IQGain.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context11_set_IQGain != null))) {
                        // With a target, the gain it holds before the change becomes OldValue.
                        // Without a target, OldValue is not refreshed by this call.
                        m_context11_set_IQGain.OldValue = m_target.IQGain;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context11_set_IQGain);
                    } else if ((m_target != null)) {
                        m_target.IQGain = value;
                    } else {
                        base.IQGain = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// The calculated peak of current waveform
        /// </summary>
        public override int PreCalculatedPeak {
            // PreCalculatedPeak is read like the other scalars, from the target first and the
            // inherited property otherwise.
            get {
                int propertyResult = 0;
                if ((m_target != null)) {
                    propertyResult = m_target.PreCalculatedPeak;
                } else {
                    propertyResult = base.PreCalculatedPeak;
                }
                return propertyResult;
            }
            // Writing PreCalculatedPeak uses its own context and lock path. Peak is not touched by
            // the proxy when this value changes.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context13_set_PreCalculatedPeak != null)) {
                        m_context13_set_PreCalculatedPeak.IsReturnValueModified = false;
                        // The int is boxed as int, so an interceptor must unbox Parameter[0] as
                        // int. Unboxing it directly as long throws InvalidCastException.
                        m_context13_set_PreCalculatedPeak.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context13_set_PreCalculatedPeak != null))) {
                        m_context13_set_PreCalculatedPeak.OldValue = m_target.PreCalculatedPeak;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context13_set_PreCalculatedPeak);
                    } else if ((m_target != null)) {
                        m_target.PreCalculatedPeak = value;
                    } else {
                        base.PreCalculatedPeak = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// The real peak
        /// </summary>
        public override int Peak {
            // Peak has a separate getter path from PreCalculatedPeak, and neither value is derived
            // from the other inside the proxy.
            get {
                int propertyResult = 0;
                if ((m_target != null)) {
                    propertyResult = m_target.Peak;
                } else {
                    propertyResult = base.Peak;
                }
                return propertyResult;
            }
            // Peak and PreCalculatedPeak have separate contexts, so writing one does not touch the
            // other's Parameter or OldValue.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context15_set_Peak != null)) {
                        m_context15_set_Peak.IsReturnValueModified = false;
                        m_context15_set_Peak.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context15_set_Peak != null))) {
                        // OldValue holds the target's Peak as it was before this write, boxed as
                        // int.
                        m_context15_set_Peak.OldValue = m_target.Peak;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context15_set_Peak);
                    } else if ((m_target != null)) {
                        m_target.Peak = value;
                    } else {
                        base.Peak = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Length of waveform
        /// </summary>
        public override int WaveformLength {
            // Length reads come from the target, or from inherited state when no target was given
            // to the constructor.
            get {
                int propertyResult = 0;
                if ((m_target != null)) {
                    propertyResult = m_target.WaveformLength;
                } else {
                    propertyResult = base.WaveformLength;
                }
                return propertyResult;
            }
            // Example with a target and no interceptor: if the target's length is 1024 and the new
            // value is 2048, OldValue becomes 1024 and then the target's length is set to 2048.
            // With an interceptor, the same OldValue and Parameter reach ReplaceSet instead.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context17_set_WaveformLength != null)) {
                        m_context17_set_WaveformLength.IsReturnValueModified = false;
                        m_context17_set_WaveformLength.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context17_set_WaveformLength != null))) {
                        // The old length is read from the target before ReplaceSet runs, so it
                        // cannot reflect changes the interceptor is about to make.
                        m_context17_set_WaveformLength.OldValue = m_target.WaveformLength;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context17_set_WaveformLength);
                    } else if ((m_target != null)) {
                        m_target.WaveformLength = value;
                    } else {
                        base.WaveformLength = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// define start marker is ON or OFF
        /// </summary>
        public override bool StartMarker {
            // StartMarker is read without interception. The returned value comes from either the
            // target or the inherited property.
            get {
                bool propertyResult = false;
                if ((m_target != null)) {
                    propertyResult = m_target.StartMarker;
                } else {
                    propertyResult = base.StartMarker;
                }
                return propertyResult;
            }
            // Boolean writes follow the same lock and context steps as the numeric setters.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context19_set_StartMarker != null)) {
                        m_context19_set_StartMarker.IsReturnValueModified = false;
                        // The flag is boxed as bool in a one-element array.
                        m_context19_set_StartMarker.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context19_set_StartMarker != null))) {
                        m_context19_set_StartMarker.OldValue = m_target.StartMarker;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context19_set_StartMarker);
                    } else if ((m_target != null)) {
                        m_target.StartMarker = value;
                    } else {
                        base.StartMarker = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Offset of marker
        /// </summary>
        public override int MarkerOffset {
            // MarkerOffset reads do not consult any marker state in the proxy; they only forward.
            get {
                int propertyResult = 0;
                if ((m_target != null)) {
                    propertyResult = m_target.MarkerOffset;
                } else {
                    propertyResult = base.MarkerOffset;
                }
                return propertyResult;
            }
            // Example: with an interceptor and a target whose offset is 0, writing 16 hands
            // ReplaceSet Parameter {16} and OldValue 0. The proxy itself writes nothing.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context21_set_MarkerOffset != null)) {
                        m_context21_set_MarkerOffset.IsReturnValueModified = false;
                        m_context21_set_MarkerOffset.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context21_set_MarkerOffset != null))) {
                        m_context21_set_MarkerOffset.OldValue = m_target.MarkerOffset;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context21_set_MarkerOffset);
                    } else if ((m_target != null)) {
                        m_target.MarkerOffset = value;
                    } else {
                        base.MarkerOffset = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// True when waveform payload changed, for PA test it always be true by default
        /// </summary>
        public override bool IsPayloadChanged {
            // The getter reports whatever the target or the inherited property holds. The proxy
            // adds no default of its own.
            get {
                bool propertyResult = false;
                if ((m_target != null)) {
                    propertyResult = m_target.IsPayloadChanged;
                } else {
                    propertyResult = base.IsPayloadChanged;
                }
                return propertyResult;
            }
            // Writing the value the property already has still goes through the full path,
            // including ReplaceSet. The proxy never compares OldValue with the new value to skip a
            // write.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context23_set_IsPayloadChanged != null)) {
                        m_context23_set_IsPayloadChanged.IsReturnValueModified = false;
                        m_context23_set_IsPayloadChanged.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context23_set_IsPayloadChanged != null))) {
                        m_context23_set_IsPayloadChanged.OldValue = m_target.IsPayloadChanged;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context23_set_IsPayloadChanged);
                    } else if ((m_target != null)) {
                        m_target.IsPayloadChanged = value;
                    } else {
                        base.IsPayloadChanged = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Byte Order
        /// </summary>
        public override Agilent.SS.Application.PATest.ByteOrder ByteOrder {
            // ByteOrder reads forward like the other enum property, WaveformType, with no
            // interception.
            get {
                Agilent.SS.Application.PATest.ByteOrder propertyResult = Agilent.SS.Application.PATest.ByteOrder.Normal;
                if ((m_target != null)) {
                    propertyResult = m_target.ByteOrder;
                } else {
                    propertyResult = base.ByteOrder;
                }
                return propertyResult;
            }
            // ByteOrder writes use the same lock object as every other setter on this proxy, so
            // they cannot interleave with a WaveformType or SampleRate write.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context25_set_ByteOrder != null)) {
                        m_context25_set_ByteOrder.IsReturnValueModified = false;
                        m_context25_set_ByteOrder.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context25_set_ByteOrder != null))) {
                        m_context25_set_ByteOrder.OldValue = m_target.ByteOrder;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context25_set_ByteOrder);
                    } else if ((m_target != null)) {
                        m_target.ByteOrder = value;
                    } else {
                        base.ByteOrder = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// DPD Settings
        /// </summary>
        public override Agilent.SS.Application.PATest.DpdSettings DpdSettings {
            // Unlike the scalar getters, the object-valued getters call ReplaceGet whenever an
            // interceptor exists, and return the object it gives back. Without an interceptor they
            // return the inherited value even when a target is set, so the target's DpdSettings is
            // not read here.
            get {
                Agilent.SS.Application.PATest.DpdSettings propertyResult = null;
                if ((m_context26_get_DpdSettings != null)) {
                    // Only the flag is reset before ReplaceGet. A getter context has no Parameter
                    // filled in, and no lock is taken around the read.
                    m_context26_get_DpdSettings.IsReturnValueModified = false;
                }
                if ((m_interceptor != null)) {
                    // The result of ReplaceGet is cast to DpdSettings. An object of any other type
                    // throws InvalidCastException, while null passes through as null.
                    propertyResult = ((Agilent.SS.Application.PATest.DpdSettings)(m_interceptor.ReplaceGet(m_context26_get_DpdSettings)));
                } else {
                    propertyResult = base.DpdSettings;
                }
                return propertyResult;
            }
            // The setter records the target's current DpdSettings as OldValue. With no
            // interceptor, though, it writes the inherited property rather than the target.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context27_set_DpdSettings != null)) {
                        m_context27_set_DpdSettings.IsReturnValueModified = false;
                        m_context27_set_DpdSettings.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context27_set_DpdSettings != null))) {
                        m_context27_set_DpdSettings.OldValue = m_target.DpdSettings;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context27_set_DpdSettings);
                    } else {
                        // With no interceptor, the write always goes to the inherited property,
                        // whether or not a target exists. The getter above reads from the same
                        // place, so a direct write and a later read agree.
                        base.DpdSettings = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Enveloped Tracking Table Settings
        /// </summary>
        public override Agilent.SS.Application.PATest.ETSettings ETSettings {
            // ETSettings reads use the same interception rule as DpdSettings: ReplaceGet with an
            // interceptor, the inherited value without one.
            get {
                Agilent.SS.Application.PATest.ETSettings propertyResult = null;
                if ((m_context28_get_ETSettings != null)) {
                    m_context28_get_ETSettings.IsReturnValueModified = false;
                }
                if ((m_interceptor != null)) {
                    // A null from ReplaceGet is returned as null, and a non-ETSettings object
                    // throws InvalidCastException at this cast.
                    propertyResult = ((Agilent.SS.Application.PATest.ETSettings)(m_interceptor.ReplaceGet(m_context28_get_ETSettings)));
                } else {
                    propertyResult = base.ETSettings;
                }
                return propertyResult;
            }
            // The ETSettings setter takes the shared lock, just as the scalar setters do.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context29_set_ETSettings != null)) {
                        m_context29_set_ETSettings.IsReturnValueModified = false;
                        m_context29_set_ETSettings.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context29_set_ETSettings != null))) {
                        m_context29_set_ETSettings.OldValue = m_target.ETSettings;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context29_set_ETSettings);
                    } else {
                        // This reached only without an interceptor. The target's ETSettings is
                        // left as it was, even though OldValue was read from it.
                        base.ETSettings = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Baseband settings
        /// </summary>
        public override Agilent.SS.Application.Baseband Baseband {
            // Baseband reads use a context built from the WaveformSettings accessor, but the path
            // is the same: ReplaceGet with an interceptor, the inherited Baseband otherwise.
            get {
                Agilent.SS.Application.Baseband propertyResult = null;
                if ((m_context32_get_Baseband != null)) {
                    m_context32_get_Baseband.IsReturnValueModified = false;
                }
                if ((m_interceptor != null)) {
                    // The interceptor's result is cast to Baseband, so ReplaceGet must return a
                    // Baseband or null.
                    propertyResult = ((Agilent.SS.Application.Baseband)(m_interceptor.ReplaceGet(m_context32_get_Baseband)));
                } else {
                    propertyResult = base.Baseband;
                }
                return propertyResult;
            }
            // OldValue for Baseband comes from the target's getter. Without a target it is left
            // unchanged by this call.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context33_set_Baseband != null)) {
                        m_context33_set_Baseband.IsReturnValueModified = false;
                        m_context33_set_Baseband.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context33_set_Baseband != null))) {
                        m_context33_set_Baseband.OldValue = m_target.Baseband;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context33_set_Baseband);
                    } else {
                        // Without an interceptor the Baseband object is stored in the inherited
                        // property, not on the target.
                        base.Baseband = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// A sync marker lasts the duration of baseband
        /// </summary>
        public override Agilent.SS.Api.Parameters.IQOutputSyncParameters Sync {
            // Sync reads bypass the target entirely when there is no interceptor and return the
            // inherited IQOutputSyncParameters.
            get {
                Agilent.SS.Api.Parameters.IQOutputSyncParameters propertyResult = null;
                if ((m_context34_get_Sync != null)) {
                    m_context34_get_Sync.IsReturnValueModified = false;
                }
                if ((m_interceptor != null)) {
                    // The cast requires ReplaceGet to return IQOutputSyncParameters or null.
                    propertyResult = ((Agilent.SS.Api.Parameters.IQOutputSyncParameters)(m_interceptor.ReplaceGet(m_context34_get_Sync)));
                } else {
                    propertyResult = base.Sync;
                }
                return propertyResult;
            }
            // Example with a target and no interceptor: setting a new sync object records the
            // target's current one as OldValue, then stores the new one only in the inherited
            // property. The target's Sync is not changed.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context35_set_Sync != null)) {
                        m_context35_set_Sync.IsReturnValueModified = false;
                        m_context35_set_Sync.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context35_set_Sync != null))) {
                        m_context35_set_Sync.OldValue = m_target.Sync;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context35_set_Sync);
                    } else {
                        // This store is what the Sync getter returns while no interceptor is
                        // present.
                        base.Sync = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// AWGN output settings
        /// </summary>
        public override Agilent.SS.Api.Parameters.AwgnParameters Awgn {
            // Awgn reads use a getter context distinct from the setter's context, so resetting
            // this flag does not disturb a setter's Parameter or OldValue.
            get {
                Agilent.SS.Api.Parameters.AwgnParameters propertyResult = null;
                if ((m_context36_get_Awgn != null)) {
                    m_context36_get_Awgn.IsReturnValueModified = false;
                }
                if ((m_interceptor != null)) {
                    // Returns the AwgnParameters object ReplaceGet gives back. An object of
                    // another type throws InvalidCastException here.
                    propertyResult = ((Agilent.SS.Api.Parameters.AwgnParameters)(m_interceptor.ReplaceGet(m_context36_get_Awgn)));
                } else {
                    propertyResult = base.Awgn;
                }
                return propertyResult;
            }
            // The Awgn setter fills its own context and locks on the interceptor when present,
            // like every other setter.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context37_set_Awgn != null)) {
                        m_context37_set_Awgn.IsReturnValueModified = false;
                        m_context37_set_Awgn.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context37_set_Awgn != null))) {
                        m_context37_set_Awgn.OldValue = m_target.Awgn;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context37_set_Awgn);
                    } else {
                        // Reached only without an interceptor. It writes the inherited Awgn,
                        // whatever m_target is.
                        base.Awgn = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Marker Routing for outgoing waveform
        /// </summary>
        public override Agilent.SS.Api.Parameters.MarkerRoutingParameters MarkerRouting {
            // MarkerRouting reads return the interceptor's object when there is one, and the
            // inherited value otherwise. The target is not consulted in either case.
            get {
                Agilent.SS.Api.Parameters.MarkerRoutingParameters propertyResult = null;
                if ((m_context38_get_MarkerRouting != null)) {
                    m_context38_get_MarkerRouting.IsReturnValueModified = false;
                }
                if ((m_interceptor != null)) {
                    // The cast to MarkerRoutingParameters fails with InvalidCastException if the
                    // interceptor returns another type.
                    propertyResult = ((Agilent.SS.Api.Parameters.MarkerRoutingParameters)(m_interceptor.ReplaceGet(m_context38_get_MarkerRouting)));
                } else {
                    propertyResult = base.MarkerRouting;
                }
                return propertyResult;
            }
            // Example with an interceptor: setting a routing object puts it in Parameter[0] and
            // the target's current routing in OldValue, and ReplaceSet decides what is stored.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context39_set_MarkerRouting != null)) {
                        m_context39_set_MarkerRouting.IsReturnValueModified = false;
                        m_context39_set_MarkerRouting.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context39_set_MarkerRouting != null))) {
                        m_context39_set_MarkerRouting.OldValue = m_target.MarkerRouting;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context39_set_MarkerRouting);
                    } else {
                        base.MarkerRouting = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// ALC
        /// </summary>
        public override Agilent.SS.Api.Parameters.AlcParameters AlcSetup {
            // AlcSetup reads follow the same getter rule as the other object-valued settings.
            get {
                Agilent.SS.Api.Parameters.AlcParameters propertyResult = null;
                if ((m_context40_get_AlcSetup != null)) {
                    m_context40_get_AlcSetup.IsReturnValueModified = false;
                }
                if ((m_interceptor != null)) {
                    // The interceptor's result must be AlcParameters or null for this cast to
                    // succeed.
                    propertyResult = ((Agilent.SS.Api.Parameters.AlcParameters)(m_interceptor.ReplaceGet(m_context40_get_AlcSetup)));
                } else {
                    propertyResult = base.AlcSetup;
                }
                return propertyResult;
            }
            // OldValue is read from the target while the lock is held, before ReplaceSet or the
            // direct write runs.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context41_set_AlcSetup != null)) {
                        m_context41_set_AlcSetup.IsReturnValueModified = false;
                        m_context41_set_AlcSetup.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context41_set_AlcSetup != null))) {
                        m_context41_set_AlcSetup.OldValue = m_target.AlcSetup;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context41_set_AlcSetup);
                    } else {
                        base.AlcSetup = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Auxiliary port for waveform form
        /// </summary>
        public override Agilent.SS.Application.AuxPortChannelSettings AuxPortSetup {
            // AuxPortSetup is the last object-valued property. Its read goes through ReplaceGet or
            // returns the inherited value.
            get {
                Agilent.SS.Application.AuxPortChannelSettings propertyResult = null;
                if ((m_context44_get_AuxPortSetup != null)) {
                    m_context44_get_AuxPortSetup.IsReturnValueModified = false;
                }
                if ((m_interceptor != null)) {
                    // ReplaceGet's result is cast to AuxPortChannelSettings, so any other type
                    // throws InvalidCastException.
                    propertyResult = ((Agilent.SS.Application.AuxPortChannelSettings)(m_interceptor.ReplaceGet(m_context44_get_AuxPortSetup)));
                } else {
                    propertyResult = base.AuxPortSetup;
                }
                return propertyResult;
            }
            // The AuxPortSetup setter shares the same lock object as every other setter, so it is
            // serialized with them.
            set {
                object interceptorLock = this;
                if ((m_interceptor != null)) {
                    interceptorLock = m_interceptor;
                }
                System.Threading.Monitor.Enter(interceptorLock);
                try {
                    if ((m_context45_set_AuxPortSetup != null)) {
                        m_context45_set_AuxPortSetup.IsReturnValueModified = false;
                        m_context45_set_AuxPortSetup.Parameter = new object[] {
                                value};
                    }
                    if (((m_target != null) 
                                && (m_context45_set_AuxPortSetup != null))) {
                        m_context45_set_AuxPortSetup.OldValue = m_target.AuxPortSetup;
                    }
                    if ((m_interceptor != null)) {
                        m_interceptor.ReplaceSet(m_context45_set_AuxPortSetup);
                    } else {
                        // Without an interceptor, the new value lands in the inherited property,
                        // where the getter above reads it.
                        base.AuxPortSetup = value;
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(interceptorLock);
                }
            }
        }
        
        /// <summary>
        /// Gets interceptor
        /// </summary>
        object Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider.GetInterceptor() {
            // Returned as object through the interface, so callers cast it back to AppInterceptor.
            // A null result means this proxy's setters write directly.
            return m_interceptor;
        }
        
        /// <summary>
        /// Gets target
        /// </summary>
        object Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider.GetProxyTarget() {
            // Returns the wrapped target, or null when the proxy keeps its values in inherited
            // state.
            return m_target;
        }
        
        /// <summary>
        /// Evaluates the coupling rules for the specified method context
        /// </summary>
        public override void DoCouplings(Agilent.SS.Framework.MethodContext context) {
            // With a target, the coupling rules run on the target, and the early return skips the
            // inherited implementation. Only a proxy built without a target evaluates the rules on
            // itself.
            if ((m_target != null)) {
                m_target.DoCouplings(context);
                return;
            }
            base.DoCouplings(context);
        }
        
        /// <summary>
        /// Gets the absolute full scale peak voltage for the waveform
        /// </summary>
        public override float GetAbsolutePeakVoltage() {
            // Not intercepted and not locked. The value is computed by the target, or by the
            // inherited implementation when there is no target.
            float returnValue = 0;
            if ((m_target != null)) {
                returnValue = m_target.GetAbsolutePeakVoltage();
            } else {
                returnValue = base.GetAbsolutePeakVoltage();
            }
            return returnValue;
        }
        
        /// <summary>
        /// Gets the legacy AWGN parameters
        /// </summary>
        public override Agilent.SS.Api.Parameters.LegacyAwgnSettings GetLegacyAwgnSettings() {
            // Forwarded without interception. Whatever the chosen source returns, including null,
            // is passed back unchanged.
            Agilent.SS.Api.Parameters.LegacyAwgnSettings returnValue = null;
            if ((m_target != null)) {
                returnValue = m_target.GetLegacyAwgnSettings();
            } else {
                returnValue = base.GetLegacyAwgnSettings();
            }
            return returnValue;
        }
        
        /// <summary>
        /// Gets the legacy trigger settings.
        /// </summary>
        public override Agilent.SS.Api.Parameters.LegacyTriggerSettings GetLegacyTriggerSettings() {
            // Forwards the same way as GetLegacyAwgnSettings: target first, inherited
            // implementation otherwise.
            Agilent.SS.Api.Parameters.LegacyTriggerSettings returnValue = null;
            if ((m_target != null)) {
                returnValue = m_target.GetLegacyTriggerSettings();
            } else {
                returnValue = base.GetLegacyTriggerSettings();
            }
            return returnValue;
        }
        
        /// <summary>
        /// Initializes the Settings Coupling and Restrictions
        /// </summary>
        public override void Initialize(Agilent.SS.Framework.MethodContext context) {
            // Uses the same early-return forwarding as DoCouplings. The target is initialized with
            // the given context, and the inherited Initialize runs only when there is no target.
            if ((m_target != null)) {
                m_target.Initialize(context);
                return;
            }
            base.Initialize(context);
        }
        
        /// <summary>
        /// The proxy reports the target's text, so a proxy and its target print the same string.
        /// With no target it falls back to the inherited ToString.
        /// </summary>
        public override string ToString() {
            string returnValue = null;
            if ((m_target != null)) {
                returnValue = m_target.ToString();
            } else {
                returnValue = base.ToString();
            }
            return returnValue;
        }
    }
}
