// Stand-in for UnityEngine.AndroidJavaObject / AndroidJavaClass (Unity engine): calls go to the stand-in Java classes of the HSP plug-in (NE.Hsp.HspJava).
using System;
using NE.Hsp;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_ClassName;
		internal readonly object m_Instance;		// the Java object: for HSP's wrappers, the native object index

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			m_Instance = args.Length > 0 ? args[0] : className;
		}

		internal AndroidJavaObject(string className, object instance, bool isClass)
		{
			m_ClassName = className;
			m_Instance = isClass ? null : instance;
		}

		public void Call(string methodName, params object[] args)
		{
			HspJava.Invoke(m_ClassName, m_Instance, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			return HspNative.As<T>(HspJava.Invoke(m_ClassName, m_Instance, methodName, args));
		}

		public void CallStatic(string methodName, params object[] args)
		{
			HspJava.Invoke(m_ClassName, null, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return HspNative.As<T>(HspJava.Invoke(m_ClassName, null, methodName, args));
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, null, true)
		{
		}
	}
}
