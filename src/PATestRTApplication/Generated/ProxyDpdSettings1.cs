/*
 * Wraps a DpdSettings target in a DpdSettings subclass so that writes can be routed through an
 * AppInterceptor. Reads and the table-building methods forward to the target without locking, or
 * to this object's own inherited members when no target is given. Each property setter takes a
 * lock and records the new value and the target's current value in a MethodContext built in the
 * constructor. It then either hands that context to the interceptor's ReplaceSet or, with no
 * interceptor, writes the target or base directly. UpdateDpdAmam and UpdateDpdAmpm instead run the
 * update first and call PostMethodInvoke afterwards.
 */
namespace PATestRTApplication.Generated
{
    using System;

    using Agilent.SS.Framework;
    using Agilent.SS.Framework.DynamicProxy;
    using Agilent.SS.Application;
    using Agilent.SS.Application.PATest;

    #region Proxy for Agilent.SS.Application.PATest.DpdSettings


    /// <summary>
    /// <para>Implementation of the proxy class for interface Agilent.SS.Application.PATest.DpdSettings .</para>
    /// </summary>
    public class ProxyDpdSettings1 : DpdSettings, IProxyTargetProvider
    {

        /// <summary>
        /// May be null. Every forwarding member then falls back to the inherited DpdSettings
        /// members, so the proxy uses its own stored state.
        /// </summary>
        private Agilent.SS.Application.PATest.DpdSettings m_target = null;
        /// <summary>
        /// When set, it replaces direct writes in the setters and is also the lock object. All
        /// proxies sharing one interceptor therefore serialize their writes against each other.
        /// </summary>
        private AppInterceptor m_interceptor = null;
        /// <summary>
        /// Stored here and exposed only through the explicit IProxyTargetProvider members.
        /// </summary>
        private bool m_proxyClosed = false;
        bool IProxyTargetProvider.ProxyClosed
        {
            get { return m_proxyClosed; }
            set { m_proxyClosed = value; }
        }
        private object m_proxyContext = null;
        object IProxyTargetProvider.ProxyContext
        {
            get { return m_proxyContext; }
            set { m_proxyContext = value; }
        }
        /// <summary>
        /// One context per intercepted member, built once and reused on every call. Its fields are
        /// overwritten each time, which is why filling and dispatching happen under the same lock.
        /// </summary>
        private MethodContext m_context1_set_DpdEnabled = null;
        private MethodContext m_context3_set_ConversionInputType = null;
        private MethodContext m_context5_set_ByteOrder = null;
        private MethodContext m_context7_set_DpdLutAmAm = null;
        private MethodContext m_context8_UpdateDpdAmam = null;
        private MethodContext m_context10_set_DpdLutAmPm = null;
        private MethodContext m_context11_UpdateDpdAmpm = null;
        private MethodContext m_context13_set_LutApplyMode = null;

        public ProxyDpdSettings1(Agilent.SS.Application.PATest.DpdSettings target, AppInterceptor interceptor)
        {
            m_target = target;
            m_interceptor = interceptor;
            System.Reflection.MethodInfo minfo;
            // Property setters are looked up by their accessor names, set_<Property>, with the
            // exact parameter type. A rename or type change in DpdSettings must be matched here,
            // or GetMethod returns null and that null goes into the context.
            minfo = typeof(Agilent.SS.Application.PATest.DpdSettings).GetMethod("set_DpdEnabled", new Type[] { typeof(System.Boolean) });
            // Contexts are built even when m_target is null, and they then carry the null target.
            m_context1_set_DpdEnabled = new MethodContext(m_target, minfo, this);
            minfo = typeof(Agilent.SS.Application.PATest.DpdSettings).GetMethod("set_ConversionInputType", new Type[] { typeof(Agilent.SS.Application.PATest.ConversionInputType) });
            m_context3_set_ConversionInputType = new MethodContext(m_target, minfo, this);
            minfo = typeof(Agilent.SS.Application.PATest.DpdSettings).GetMethod("set_ByteOrder", new Type[] { typeof(Agilent.SS.Application.PATest.ByteOrder) });
            m_context5_set_ByteOrder = new MethodContext(m_target, minfo, this);
            minfo = typeof(Agilent.SS.Application.PATest.DpdSettings).GetMethod("set_DpdLutAmAm", new Type[] { typeof(System.String) });
            m_context7_set_DpdLutAmAm = new MethodContext(m_target, minfo, this);
            minfo = typeof(Agilent.SS.Application.PATest.DpdSettings).GetMethod("UpdateDpdAmam", new Type[] { typeof(System.Byte[]) });
            m_context8_UpdateDpdAmam = new MethodContext(m_target, minfo, this);
            minfo = typeof(Agilent.SS.Application.PATest.DpdSettings).GetMethod("set_DpdLutAmPm", new Type[] { typeof(System.String) });
            m_context10_set_DpdLutAmPm = new MethodContext(m_target, minfo, this);
            minfo = typeof(Agilent.SS.Application.PATest.DpdSettings).GetMethod("UpdateDpdAmpm", new Type[] { typeof(System.Byte[]) });
            m_context11_UpdateDpdAmpm = new MethodContext(m_target, minfo, this);
            minfo = typeof(Agilent.SS.Application.PATest.DpdSettings).GetMethod("set_LutApplyMode", new Type[] { typeof(Agilent.SS.Application.PATest.LutApplyMode) });
            m_context13_set_LutApplyMode = new MethodContext(m_target, minfo, this);
        }
        public override bool DpdEnabled
        {
            
            get {
            // The initial value is always replaced by one of the two branches below.
            bool t = false;
            if (m_target != null)
            {
            t = (m_target.DpdEnabled);
            }
            else
            {
            t = (base.DpdEnabled);
            }
            return t;
            }
            
            set {
            // Locks on the interceptor when there is one, otherwise on this proxy. This keeps
            // another write that uses the same context from interleaving with the context update
            // and dispatch below.
            object syncObj = (this);
            if (m_interceptor != null)
            {
            syncObj = (m_interceptor);
            }
            lock (syncObj)
            {
            if (m_context1_set_DpdEnabled != null)
            {
            // The flag is reset and the new value wrapped on every call, because the context
            // object is shared across calls.
            m_context1_set_DpdEnabled.IsReturnValueModified = false;
            m_context1_set_DpdEnabled.Parameter = new object[] { value };
            }
            if (m_target != null)
            {
            if (m_context1_set_DpdEnabled != null)
            {
            // OldValue is read from the target before anything is written. With no target it is
            // not refreshed and keeps whatever the previous call left in it.
            m_context1_set_DpdEnabled.OldValue = (m_target.DpdEnabled);
            }
            }
            if (m_interceptor != null)
            {
            // This branch does not write the value itself; any write is left to ReplaceSet with
            // the prepared context.
            m_interceptor.ReplaceSet(m_context1_set_DpdEnabled);
            }
            else if (m_target != null)
            {
            // Without an interceptor, the target is written directly and the prepared context is
            // not passed anywhere.
            m_target.DpdEnabled = value;
            }
            else
            {
            // With no interceptor and no target, the value goes to this proxy's own base storage.
            base.DpdEnabled = value;
            }
            }
            }
        }
        public override Agilent.SS.Application.PATest.ConversionInputType ConversionInputType
        {
            
            get {
            Agilent.SS.Application.PATest.ConversionInputType t = Agilent.SS.Application.PATest.ConversionInputType.NormalizedIQAmplitude;
            if (m_target != null)
            {
            t = (m_target.ConversionInputType);
            }
            else
            {
            t = (base.ConversionInputType);
            }
            return t;
            }
            
            set {
            // Same order as every setter here: lock, fill the context, take the old value, then go
            // to the interceptor, the target or base.
            object syncObj = (this);
            if (m_interceptor != null)
            {
            syncObj = (m_interceptor);
            }
            lock (syncObj)
            {
            if (m_context3_set_ConversionInputType != null)
            {
            m_context3_set_ConversionInputType.IsReturnValueModified = false;
            m_context3_set_ConversionInputType.Parameter = new object[] { value };
            }
            if (m_target != null)
            {
            if (m_context3_set_ConversionInputType != null)
            {
            // The target's ConversionInputType decides whether the GetLutTable methods clip the
            // tables at the peak, so OldValue holds the input type in force before the change.
            m_context3_set_ConversionInputType.OldValue = (m_target.ConversionInputType);
            }
            }
            if (m_interceptor != null)
            {
            m_interceptor.ReplaceSet(m_context3_set_ConversionInputType);
            }
            else if (m_target != null)
            {
            m_target.ConversionInputType = value;
            }
            else
            {
            base.ConversionInputType = value;
            }
            }
            }
        }
        public override Agilent.SS.Application.PATest.ByteOrder ByteOrder
        {
            
            get {
            Agilent.SS.Application.PATest.ByteOrder t = Agilent.SS.Application.PATest.ByteOrder.Normal;
            if (m_target != null)
            {
            t = (m_target.ByteOrder);
            }
            else
            {
            t = (base.ByteOrder);
            }
            return t;
            }
            
            set {
            object syncObj = (this);
            if (m_interceptor != null)
            {
            syncObj = (m_interceptor);
            }
            lock (syncObj)
            {
            if (m_context5_set_ByteOrder != null)
            {
            m_context5_set_ByteOrder.IsReturnValueModified = false;
            m_context5_set_ByteOrder.Parameter = new object[] { value };
            }
            if (m_target != null)
            {
            if (m_context5_set_ByteOrder != null)
            {
            m_context5_set_ByteOrder.OldValue = (m_target.ByteOrder);
            }
            }
            if (m_interceptor != null)
            {
            m_interceptor.ReplaceSet(m_context5_set_ByteOrder);
            }
            else if (m_target != null)
            {
            // The ByteOrder written here is consulted by the target on its next UpdateDpdAmam or
            // UpdateDpdAmpm call.
            m_target.ByteOrder = value;
            }
            else
            {
            base.ByteOrder = value;
            }
            }
            }
        }
        public override System.String DpdLutAmAm
        {
            
            get {
            System.String t = null;
            if (m_target != null)
            {
            t = (m_target.DpdLutAmAm);
            }
            else
            {
            t = (base.DpdLutAmAm);
            }
            return t;
            }
            
            set {
            object syncObj = (this);
            if (m_interceptor != null)
            {
            syncObj = (m_interceptor);
            }
            lock (syncObj)
            {
            if (m_context7_set_DpdLutAmAm != null)
            {
            m_context7_set_DpdLutAmAm.IsReturnValueModified = false;
            m_context7_set_DpdLutAmAm.Parameter = new object[] { value };
            }
            if (m_target != null)
            {
            if (m_context7_set_DpdLutAmAm != null)
            {
            // OldValue is the target's current text form of the AM/AM table, rebuilt by its getter
            // through FloatsToString on each read.
            m_context7_set_DpdLutAmAm.OldValue = (m_target.DpdLutAmAm);
            }
            }
            if (m_interceptor != null)
            {
            m_interceptor.ReplaceSet(m_context7_set_DpdLutAmAm);
            }
            else if (m_target != null)
            {
            // Writing the text replaces the target's whole AM/AM array.
            m_target.DpdLutAmAm = value;
            }
            else
            {
            base.DpdLutAmAm = value;
            }
            }
            }
        }
        public override System.String DpdLutAmPm
        {
            
            get {
            System.String t = null;
            if (m_target != null)
            {
            t = (m_target.DpdLutAmPm);
            }
            else
            {
            t = (base.DpdLutAmPm);
            }
            return t;
            }
            
            set {
            object syncObj = (this);
            if (m_interceptor != null)
            {
            syncObj = (m_interceptor);
            }
            lock (syncObj)
            {
            if (m_context10_set_DpdLutAmPm != null)
            {
            m_context10_set_DpdLutAmPm.IsReturnValueModified = false;
            m_context10_set_DpdLutAmPm.Parameter = new object[] { value };
            }
            if (m_target != null)
            {
            if (m_context10_set_DpdLutAmPm != null)
            {
            m_context10_set_DpdLutAmPm.OldValue = (m_target.DpdLutAmPm);
            }
            }
            if (m_interceptor != null)
            {
            m_interceptor.ReplaceSet(m_context10_set_DpdLutAmPm);
            }
            else if (m_target != null)
            {
            m_target.DpdLutAmPm = value;
            }
            else
            {
            base.DpdLutAmPm = value;
            }
            }
            }
        }
        public override Agilent.SS.Application.PATest.LutApplyMode LutApplyMode
        {
            
            get {
            Agilent.SS.Application.PATest.LutApplyMode t = Agilent.SS.Application.PATest.LutApplyMode.AmAmFirst;
            if (m_target != null)
            {
            t = (m_target.LutApplyMode);
            }
            else
            {
            t = (base.LutApplyMode);
            }
            return t;
            }
            
            set {
            object syncObj = (this);
            if (m_interceptor != null)
            {
            syncObj = (m_interceptor);
            }
            lock (syncObj)
            {
            if (m_context13_set_LutApplyMode != null)
            {
            m_context13_set_LutApplyMode.IsReturnValueModified = false;
            m_context13_set_LutApplyMode.Parameter = new object[] { value };
            }
            if (m_target != null)
            {
            if (m_context13_set_LutApplyMode != null)
            {
            m_context13_set_LutApplyMode.OldValue = (m_target.LutApplyMode);
            }
            }
            if (m_interceptor != null)
            {
            m_interceptor.ReplaceSet(m_context13_set_LutApplyMode);
            }
            else if (m_target != null)
            {
            // A direct write changes the branch taken by the target's next GetLutTable call.
            m_target.LutApplyMode = value;
            }
            else
            {
            base.LutApplyMode = value;
            }
            }
            }
        }
        /// <summary>
        /// Returns the interceptor and the target as plain objects, for code that knows only
        /// IProxyTargetProvider.
        /// </summary>
        object IProxyTargetProvider.GetInterceptor()
        {
            return m_interceptor;
        }
        object IProxyTargetProvider.GetProxyTarget()
        {
            return m_target;
        }
        /// <summary>
        /// No ReplaceSet here. The update always runs on the target or base, and the interceptor
        /// hears about it only afterwards through PostMethodInvoke, matching the PostCall attribute
        /// on DpdSettings.UpdateDpdAmam.
        /// </summary>
        public override void UpdateDpdAmam(System.Byte[] byteBuffer)
        {
            object syncObj = (this);
            if (m_interceptor != null)
            {
            syncObj = (m_interceptor);
            }
            lock (syncObj)
            {
            if (m_context8_UpdateDpdAmam != null)
            {
            m_context8_UpdateDpdAmam.IsReturnValueModified = false;
            // Parameter holds the same array reference that is passed on, not a copy.
            m_context8_UpdateDpdAmam.Parameter = new object[] { byteBuffer };
            }
            if (m_target != null)
            {
            // The update runs inside the target, so the target's own ByteOrder decides whether the
            // bytes are swapped, not the proxy's inherited value.
            m_target.UpdateDpdAmam(byteBuffer);
            }
            else
            {
            base.UpdateDpdAmam(byteBuffer);
            }
            if (m_interceptor != null)
            {
            // Called only after the update returns. If the update throws, the lock is released and
            // PostMethodInvoke is skipped.
            m_interceptor.PostMethodInvoke(m_context8_UpdateDpdAmam);
            }
            }
        }
        public override void UpdateDpdAmpm(System.Byte[] byteBuffer)
        {
            object syncObj = (this);
            if (m_interceptor != null)
            {
            syncObj = (m_interceptor);
            }
            lock (syncObj)
            {
            if (m_context11_UpdateDpdAmpm != null)
            {
            m_context11_UpdateDpdAmpm.IsReturnValueModified = false;
            // The shared context is again overwritten under the lock before the update runs.
            m_context11_UpdateDpdAmpm.Parameter = new object[] { byteBuffer };
            }
            if (m_target != null)
            {
            // Updates the target's AM/PM table; whenever a target exists, the proxy's own
            // inherited table is left untouched.
            m_target.UpdateDpdAmpm(byteBuffer);
            }
            else
            {
            base.UpdateDpdAmpm(byteBuffer);
            }
            if (m_interceptor != null)
            {
            m_interceptor.PostMethodInvoke(m_context11_UpdateDpdAmpm);
            }
            }
        }
        /// <summary>
        /// Table queries take no lock and bypass the interceptor, so they can run while another
        /// thread is inside a setter.
        /// </summary>
        public override float[] GetLutTableAmAm(float absolutePeakVoltage)
        {
            float[] t = null;
            if (m_target != null)
            {
            t = (m_target.GetLutTableAmAm(absolutePeakVoltage));
            }
            else
            {
            t = (base.GetLutTableAmAm(absolutePeakVoltage));
            }
            return t;
        }
        public override float[] GetLutTableAmPm(float absolutePeakVoltage)
        {
            float[] t = null;
            if (m_target != null)
            {
            t = (m_target.GetLutTableAmPm(absolutePeakVoltage));
            }
            else
            {
            t = (base.GetLutTableAmPm(absolutePeakVoltage));
            }
            return t;
        }
        public override Tuple<System.Single[], System.Single[], System.Single> GetLutTable(float absolutePeakVoltage)
        {
            Tuple<System.Single[], System.Single[], System.Single> t = null;
            if (m_target != null)
            {
            // The returned tuple is built from the target's stored tables, ConversionInputType and
            // LutApplyMode, not from values stored in the proxy's base.
            t = (m_target.GetLutTable(absolutePeakVoltage));
            }
            else
            {
            t = (base.GetLutTable(absolutePeakVoltage));
            }
            return t;
        }
        /// <summary>
        /// Initialize and DoCouplings are forwarded unchanged, with no lock and no interceptor
        /// involvement.
        /// </summary>
        public override void Initialize(MethodContext context)
        {
            if (m_target != null)
            {
            m_target.Initialize(context);
            }
            else
            {
            base.Initialize(context);
            }
        }
        public override void DoCouplings(MethodContext context)
        {
            if (m_target != null)
            {
            m_target.DoCouplings(context);
            }
            else
            {
            base.DoCouplings(context);
            }
        }
        public override string ToString()
        {
            string t = null;
            if (m_target != null)
            {
            // The cast to object only selects the target's ToString, so the proxy reports itself
            // as its target.
            t = ((object)m_target).ToString();
            }
            else
            {
            t = (base.ToString());
            }
            return t;
        }
    }

    #endregion Proxy for Agilent.SS.Application.PATest.DpdSettings

}
