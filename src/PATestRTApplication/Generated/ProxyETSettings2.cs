/*
 * Wraps an ETSettings object so that property writes and table updates pass through an optional
 * shared interceptor, while reads go straight to the wrapped object. The constructor looks up each
 * intercepted member by reflection and keeps one reusable MethodContext per member. Each setter
 * takes a lock and fills its context with the new value and the target's current value. It then
 * hands the context to the interceptor's ReplaceSet or, lacking an interceptor, writes the target
 * or the base class directly. UpdateETTable instead calls the target first and only afterwards
 * notifies the interceptor through PostMethodInvoke, and the remaining members simply forward
 * without locking.
 */
namespace PATestRTApplication.Generated
{ 
	using System;
	using System.Reflection;
	
	// Plugin Assemblies
	using Agilent.SS.Application.PATest;
	

	// Plugin Product Assembly
	using Agilent.SS.Framework;
	
	/// <summary>
	/// Deriving from ETSettings lets the proxy stand wherever an ETSettings is expected.
	/// Implementing IProxyTargetProvider lets framework code reach the interceptor, the wrapped
	/// target, the closed flag and the context slot.
	/// </summary>
	public class ProxyETSettings2 : Agilent.SS.Application.PATest.ETSettings, Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider
	{
		/// <summary>
		/// Wrapped object; when it is null, every forwarding member falls back to the base-class
		/// implementation running on this proxy itself.
		/// </summary>
		private Agilent.SS.Application.PATest.ETSettings m_target = null;
		/// <summary>
		/// Optional; when set it also serves as the lock object, so every proxy sharing one
		/// interceptor serializes its writes against the others.
		/// </summary>
		private Agilent.SS.Framework.AppInterceptor m_interceptor = null;
		/// <summary>
		/// Only stored and returned through IProxyTargetProvider.ProxyClosed; no member of this
		/// class reads it to change what a call does.
		/// </summary>
		private bool m_proxyClosed =  false;
		/// <summary>
		/// Opaque slot exposed through IProxyTargetProvider.ProxyContext and never interpreted
		/// here.
		/// </summary>
		private object m_proxyContext = null;
		/// <summary>
		/// One context per intercepted member, created once in the constructor and reused on every
		/// call. Because of that reuse, each call overwrites Parameter and resets
		/// IsReturnValueModified before the context is passed on.
		/// </summary>
		private Agilent.SS.Framework.MethodContext m_context1_set_ETEnabled = null;
		private Agilent.SS.Framework.MethodContext m_context3_set_EtShapingTable = null;
		private Agilent.SS.Framework.MethodContext m_context5_set_ConversionInputType = null;
		private Agilent.SS.Framework.MethodContext m_context7_set_ByteOrder = null;
		private Agilent.SS.Framework.MethodContext m_context8_UpdateETTable = null;
		private Agilent.SS.Framework.MethodContext m_context10_set_EtpsGain = null;
		private Agilent.SS.Framework.MethodContext m_context12_set_VccOffset = null;
		private Agilent.SS.Framework.MethodContext m_context14_set_Vcm = null;
		private Agilent.SS.Framework.MethodContext m_context16_set_OutputScaling = null;

		/// <summary>
		/// Each context is built around the target exactly as passed, so a proxy created with a
		/// null target carries contexts referring to null, and the members below then fall back to
		/// the base class.
		/// </summary>
		public ProxyETSettings2(Agilent.SS.Application.PATest.ETSettings target, Agilent.SS.Framework.AppInterceptor interceptor)
		{
			m_target = target;
			m_interceptor = interceptor;
			MethodInfo mi;
			// GetMethod matches the accessor name together with the exact parameter type list, so
			// a change to a property's type in ETSettings needs the matching Type array changed
			// here too.
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("set_ETEnabled", new Type[] {typeof(bool)});
			m_context1_set_ETEnabled = new MethodContext(m_target, mi, this);
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("set_EtShapingTable", new Type[] {typeof(string)});
			m_context3_set_EtShapingTable = new MethodContext(m_target, mi, this);
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("set_ConversionInputType", new Type[] {typeof(Agilent.SS.Application.PATest.ConversionInputType)});
			m_context5_set_ConversionInputType = new MethodContext(m_target, mi, this);
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("set_ByteOrder", new Type[] {typeof(Agilent.SS.Application.PATest.ByteOrder)});
			m_context7_set_ByteOrder = new MethodContext(m_target, mi, this);
			// UpdateETTable is an ordinary method, so it is looked up by its own name rather than
			// by a set_ accessor name.
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("UpdateETTable", new Type[] {typeof(byte[])});
			m_context8_UpdateETTable = new MethodContext(m_target, mi, this);
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("set_EtpsGain", new Type[] {typeof(double)});
			m_context10_set_EtpsGain = new MethodContext(m_target, mi, this);
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("set_VccOffset", new Type[] {typeof(double)});
			m_context12_set_VccOffset = new MethodContext(m_target, mi, this);
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("set_Vcm", new Type[] {typeof(double)});
			m_context14_set_Vcm = new MethodContext(m_target, mi, this);
			mi = typeof(Agilent.SS.Application.PATest.ETSettings).GetMethod("set_OutputScaling", new Type[] {typeof(double)});
			m_context16_set_OutputScaling = new MethodContext(m_target, mi, this);

		}
		
		/// <summary>
		/// Plain storage; setting it to true does not stop any later call on this proxy.
		/// </summary>
		bool Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider.ProxyClosed
		{
			get
			{
				return m_proxyClosed;
			}
			set
			{
				m_proxyClosed = value;
			}
		}
			
		object Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider.ProxyContext
		{
			get
			{
				return m_proxyContext;
			}
			set
			{
				m_proxyContext = value;
			}
		}

		/// <summary>
		/// Reads are neither locked nor intercepted; they come from the target, or from the base
		/// class when there is no target.
		/// </summary>
		public override bool ETEnabled
		{
			get
			{
				bool __value__ = default(bool);
				if ( m_target != null ) 
				{
					;
					__value__ = m_target.ETEnabled;
				}
				else 
				{
					__value__ = base.ETEnabled;
				}
				return __value__;
			}

			set
			{
			
				// Locking on the interceptor when one exists serializes writes across all proxies
				// that share it; otherwise only writes to this proxy are serialized.
				object lockObject = this;
			
				if (m_interceptor != null) 
				{
					lockObject = m_interceptor;
				}
				
				// Enter sits outside the try so that the finally block calls Exit only once the
				// lock is actually held.
				System.Threading.Monitor.Enter(lockObject);
				try
				{

				if (m_context1_set_ETEnabled != null ) 
				{
					// The shared context is cleared and given a fresh one-element argument array,
					// with the value boxed, so nothing from the previous call leaks into this one.
					m_context1_set_ETEnabled.IsReturnValueModified = false;
					m_context1_set_ETEnabled.Parameter = new object [] {value};
				}

	                
				if (m_target != null && m_context1_set_ETEnabled !=null ) 
				{
					// Captured before the write is delegated, so the interceptor sees the
					// pre-change value: if the target holds false and true is assigned, Parameter
					// is {true} and OldValue is false. With no target, OldValue keeps whatever an
					// earlier call left in it.
					m_context1_set_ETEnabled.OldValue = m_target.ETEnabled;
				}
				
				if ( m_interceptor != null) 
				{
					// With an interceptor present this setter performs no direct write to the
					// target; what happens to the value is left to ReplaceSet and the context it
					// receives.
					m_interceptor.ReplaceSet(m_context1_set_ETEnabled);						
				}
				else if (m_target != null) 
				{
					m_target.ETEnabled = value;
				}
				else 
				{
					// Without an interceptor or a target the value goes to the base class.
					base.ETEnabled = value;
				}
	            
				} // try
				finally
				{
					// Runs even when ReplaceSet or the target throws, so the lock is released on
					// every path out of the setter.
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}
		
		/// <summary>
		/// Same lock, capture and delegate sequence as ETEnabled; a null string is passed on as the
		/// single Parameter element and as OldValue without any check.
		/// </summary>
		public override string EtShapingTable
		{
			get
			{
				string __value__ = default(string);
				if ( m_target != null ) 
				{
					;
					__value__ = m_target.EtShapingTable;
				}
				else 
				{
					__value__ = base.EtShapingTable;
				}
				return __value__;
			}

			set
			{
			
				object lockObject = this;
			
				if (m_interceptor != null) 
				{
					lockObject = m_interceptor;
				}
				
				System.Threading.Monitor.Enter(lockObject);
				try
				{

				if (m_context3_set_EtShapingTable != null ) 
				{
					m_context3_set_EtShapingTable.IsReturnValueModified = false;
					m_context3_set_EtShapingTable.Parameter = new object [] {value};
				}

	                
				if (m_target != null && m_context3_set_EtShapingTable !=null ) 
				{
					m_context3_set_EtShapingTable.OldValue = m_target.EtShapingTable;
				}
				
				if ( m_interceptor != null) 
				{
					m_interceptor.ReplaceSet(m_context3_set_EtShapingTable);						
				}
				else if (m_target != null) 
				{
					m_target.EtShapingTable = value;
				}
				else 
				{
					base.EtShapingTable = value;
				}
	            
				} // try
				finally
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}
		
		/// <summary>
		/// Reads the enum value from the target or base class without locking.
		/// </summary>
		public override Agilent.SS.Application.PATest.ConversionInputType ConversionInputType
		{
			get
			{
				Agilent.SS.Application.PATest.ConversionInputType __value__ = default(Agilent.SS.Application.PATest.ConversionInputType);
				if ( m_target != null ) 
				{
					;
					__value__ = m_target.ConversionInputType;
				}
				else 
				{
					__value__ = base.ConversionInputType;
				}
				return __value__;
			}

			set
			{
			
				object lockObject = this;
			
				if (m_interceptor != null) 
				{
					lockObject = m_interceptor;
				}
				
				System.Threading.Monitor.Enter(lockObject);
				try
				{

				if (m_context5_set_ConversionInputType != null ) 
				{
					m_context5_set_ConversionInputType.IsReturnValueModified = false;
					m_context5_set_ConversionInputType.Parameter = new object [] {value};
				}

	                
				if (m_target != null && m_context5_set_ConversionInputType !=null ) 
				{
					// The target's current enum value is boxed into OldValue before the
					// interceptor or target sees the new one.
					m_context5_set_ConversionInputType.OldValue = m_target.ConversionInputType;
				}
				
				if ( m_interceptor != null) 
				{
					m_interceptor.ReplaceSet(m_context5_set_ConversionInputType);						
				}
				else if (m_target != null) 
				{
					m_target.ConversionInputType = value;
				}
				else 
				{
					base.ConversionInputType = value;
				}
	            
				} // try
				finally
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}
		
		/// <summary>
		/// Same pattern as the other properties; both the new and the old enum values travel boxed
		/// inside the context.
		/// </summary>
		public override Agilent.SS.Application.PATest.ByteOrder ByteOrder
		{
			get
			{
				Agilent.SS.Application.PATest.ByteOrder __value__ = default(Agilent.SS.Application.PATest.ByteOrder);
				if ( m_target != null ) 
				{
					;
					__value__ = m_target.ByteOrder;
				}
				else 
				{
					__value__ = base.ByteOrder;
				}
				return __value__;
			}

			set
			{
			
				object lockObject = this;
			
				if (m_interceptor != null) 
				{
					lockObject = m_interceptor;
				}
				
				System.Threading.Monitor.Enter(lockObject);
				try
				{

				if (m_context7_set_ByteOrder != null ) 
				{
					m_context7_set_ByteOrder.IsReturnValueModified = false;
					m_context7_set_ByteOrder.Parameter = new object [] {value};
				}

	                
				if (m_target != null && m_context7_set_ByteOrder !=null ) 
				{
					m_context7_set_ByteOrder.OldValue = m_target.ByteOrder;
				}
				
				if ( m_interceptor != null) 
				{
					m_interceptor.ReplaceSet(m_context7_set_ByteOrder);						
				}
				else if (m_target != null) 
				{
					m_target.ByteOrder = value;
				}
				else 
				{
					base.ByteOrder = value;
				}
	            
				} // try
				finally
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}

		/// <summary>
		/// Unlike the setters, the call reaches the target or base class before the interceptor is
		/// involved, and no OldValue is recorded. The interceptor is told afterwards, under the
		/// same lock.
		/// </summary>
		public override void UpdateETTable(byte[] byteBuffer)
		{
			object lockObject = this;
			
			if (m_interceptor != null) 
			{
				lockObject = m_interceptor;
			}
				
			System.Threading.Monitor.Enter(lockObject);
			try
			{

				if (m_context8_UpdateETTable != null ) 
				{
					m_context8_UpdateETTable.IsReturnValueModified = false;
					// The array holds the caller's buffer reference, not a copy, so changes the
					// caller makes to byteBuffer later are visible through the context.
					m_context8_UpdateETTable.Parameter = new object [] {byteBuffer};
				}

				if ( m_target != null) 
				{
					;
					m_target.UpdateETTable(byteBuffer);
				}
				else 
				{
					base.UpdateETTable(byteBuffer);
				}
	            				
				// Reached only if the target call returned normally; if it throws,
				// PostMethodInvoke is skipped and the finally block still releases the lock.
				if (m_interceptor != null) 
				{
					m_interceptor.PostMethodInvoke(m_context8_UpdateETTable);
				}
			}
			finally 
			{
				System.Threading.Monitor.Exit(lockObject);			
			}
		}
		
		/// <summary>
		/// Example of a write: the target holds 1.0 and 2.5 is assigned, so Parameter becomes
		/// {2.5}, OldValue becomes 1.0, and ReplaceSet receives the context instead of the target
		/// being written.
		/// </summary>
		public override double EtpsGain
		{
			get
			{
				double __value__ = default(double);
				if ( m_target != null ) 
				{
					;
					__value__ = m_target.EtpsGain;
				}
				else 
				{
					__value__ = base.EtpsGain;
				}
				return __value__;
			}

			set
			{
			
				object lockObject = this;
			
				if (m_interceptor != null) 
				{
					lockObject = m_interceptor;
				}
				
				System.Threading.Monitor.Enter(lockObject);
				try
				{

				if (m_context10_set_EtpsGain != null ) 
				{
					m_context10_set_EtpsGain.IsReturnValueModified = false;
					m_context10_set_EtpsGain.Parameter = new object [] {value};
				}

	                
				if (m_target != null && m_context10_set_EtpsGain !=null ) 
				{
					m_context10_set_EtpsGain.OldValue = m_target.EtpsGain;
				}
				
				if ( m_interceptor != null) 
				{
					m_interceptor.ReplaceSet(m_context10_set_EtpsGain);						
				}
				else if (m_target != null) 
				{
					m_target.EtpsGain = value;
				}
				else 
				{
					base.EtpsGain = value;
				}
	            
				} // try
				finally
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}
		
		/// <summary>
		/// Follows the same read-through getter and locked, intercepted setter as EtpsGain.
		/// </summary>
		public override double VccOffset
		{
			get
			{
				double __value__ = default(double);
				if ( m_target != null ) 
				{
					;
					__value__ = m_target.VccOffset;
				}
				else 
				{
					__value__ = base.VccOffset;
				}
				return __value__;
			}

			set
			{
			
				object lockObject = this;
			
				if (m_interceptor != null) 
				{
					lockObject = m_interceptor;
				}
				
				System.Threading.Monitor.Enter(lockObject);
				try
				{

				if (m_context12_set_VccOffset != null ) 
				{
					m_context12_set_VccOffset.IsReturnValueModified = false;
					m_context12_set_VccOffset.Parameter = new object [] {value};
				}

	                
				// The old offset is read from the target inside the lock, so it cannot change
				// between capture and delegation through another setter sharing the lock.
				if (m_target != null && m_context12_set_VccOffset !=null ) 
				{
					m_context12_set_VccOffset.OldValue = m_target.VccOffset;
				}
				
				if ( m_interceptor != null) 
				{
					m_interceptor.ReplaceSet(m_context12_set_VccOffset);						
				}
				else if (m_target != null) 
				{
					m_target.VccOffset = value;
				}
				else 
				{
					base.VccOffset = value;
				}
	            
				} // try
				finally
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}
		
		/// <summary>
		/// Same getter and setter sequence as the other double properties.
		/// </summary>
		public override double Vcm
		{
			get
			{
				double __value__ = default(double);
				if ( m_target != null ) 
				{
					;
					__value__ = m_target.Vcm;
				}
				else 
				{
					__value__ = base.Vcm;
				}
				return __value__;
			}

			set
			{
			
				object lockObject = this;
			
				if (m_interceptor != null) 
				{
					lockObject = m_interceptor;
				}
				
				System.Threading.Monitor.Enter(lockObject);
				try
				{

				if (m_context14_set_Vcm != null ) 
				{
					m_context14_set_Vcm.IsReturnValueModified = false;
					m_context14_set_Vcm.Parameter = new object [] {value};
				}

	                
				if (m_target != null && m_context14_set_Vcm !=null ) 
				{
					m_context14_set_Vcm.OldValue = m_target.Vcm;
				}
				
				if ( m_interceptor != null) 
				{
					m_interceptor.ReplaceSet(m_context14_set_Vcm);						
				}
				else if (m_target != null) 
				{
					m_target.Vcm = value;
				}
				else 
				{
					base.Vcm = value;
				}
	            
				} // try
				finally
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}
		
		/// <summary>
		/// Same getter and setter sequence; the double is boxed into Parameter and OldValue.
		/// </summary>
		public override double OutputScaling
		{
			get
			{
				double __value__ = default(double);
				if ( m_target != null ) 
				{
					;
					__value__ = m_target.OutputScaling;
				}
				else 
				{
					__value__ = base.OutputScaling;
				}
				return __value__;
			}

			set
			{
			
				object lockObject = this;
			
				if (m_interceptor != null) 
				{
					lockObject = m_interceptor;
				}
				
				System.Threading.Monitor.Enter(lockObject);
				try
				{

				if (m_context16_set_OutputScaling != null ) 
				{
					m_context16_set_OutputScaling.IsReturnValueModified = false;
					m_context16_set_OutputScaling.Parameter = new object [] {value};
				}

	                
				if (m_target != null && m_context16_set_OutputScaling !=null ) 
				{
					m_context16_set_OutputScaling.OldValue = m_target.OutputScaling;
				}
				
				if ( m_interceptor != null) 
				{
					m_interceptor.ReplaceSet(m_context16_set_OutputScaling);						
				}
				else if (m_target != null) 
				{
					m_target.OutputScaling = value;
				}
				else 
				{
					base.OutputScaling = value;
				}
	            
				} // try
				finally
				{
					System.Threading.Monitor.Exit(lockObject);
				}
			}
		}
		
		/// <summary>
		/// Returns the interceptor typed as object; the result is null when the proxy was built
		/// without one.
		/// </summary>
		object Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider.GetInterceptor()
		{
			return m_interceptor;
		}
		
		/// <summary>
		/// Hands out the wrapped instance, whose calls then bypass this proxy's locking and
		/// interception.
		/// </summary>
		object Agilent.SS.Framework.DynamicProxy.IProxyTargetProvider.GetProxyTarget()
		{
			return m_target;
		}

		/// <summary>
		/// Forwarded without locking and without any context of its own; the caller's context is
		/// passed straight through.
		/// </summary>
		public override void Initialize(Agilent.SS.Framework.MethodContext context )
		{
			if ( m_target != null)
				m_target.Initialize(context);
			else 
				base.Initialize(context);
		}
		
		/// <summary>
		/// Same plain forwarding as Initialize, again with no lock or interception.
		/// </summary>
		public override void DoCouplings(Agilent.SS.Framework.MethodContext context )
		{
			if ( m_target != null)
				m_target.DoCouplings(context);
			else 
				base.DoCouplings(context);
		}
		
		/// <summary>
		/// Reports the wrapped object's text when a target exists, so the proxy describes the
		/// target instead of giving the base-class text.
		/// </summary>
		public override string ToString()
		{
			string __value__ = default(string);
			if ( m_target != null)
				__value__ =  m_target.ToString();
			else 
				__value__ = base.ToString();
			return __value__;
		}
		
		/// <summary>
		/// The query methods from here on are plain pass-throughs with no lock or interception, and
		/// results come back exactly as the target or base class returns them.
		/// </summary>
		public override float GetEtCm()
		{
			float __value__ = default(float);
			if ( m_target != null) 
			{
				;
				__value__ = m_target.GetEtCm();
			}
			else 
			{
				__value__ = base.GetEtCm();
			}
			return __value__;
		}
		
		public override float[] GetShapingTable()
		{
			float[] __value__ = default(float[]);
			if ( m_target != null) 
			{
				;
				// The returned array is the target's own result; the proxy neither copies nor
				// checks it.
				__value__ = m_target.GetShapingTable();
			}
			else 
			{
				__value__ = base.GetShapingTable();
			}
			return __value__;
		}
		
		/// <summary>
		/// absolutePeakVoltage is passed on unchanged, and the proxy applies no range check of its
		/// own.
		/// </summary>
		public override float[] GetShapingTable2(float absolutePeakVoltage)
		{
			float[] __value__ = default(float[]);
			if ( m_target != null) 
			{
				;
				__value__ = m_target.GetShapingTable2(absolutePeakVoltage);
			}
			else 
			{
				__value__ = base.GetShapingTable2(absolutePeakVoltage);
			}
			return __value__;
		}
		
		public override float GetEtGain()
		{
			float __value__ = default(float);
			if ( m_target != null) 
			{
				;
				__value__ = m_target.GetEtGain();
			}
			else 
			{
				__value__ = base.GetEtGain();
			}
			return __value__;
		}
		
		/// <summary>
		/// Keeps the base signature returning double, while GetEtGain and GetEtCm return float.
		/// </summary>
		public override double GetEtOffset()
		{
			double __value__ = default(double);
			if ( m_target != null) 
			{
				;
				__value__ = m_target.GetEtOffset();
			}
			else 
			{
				__value__ = base.GetEtOffset();
			}
			return __value__;
		}

	}
}
