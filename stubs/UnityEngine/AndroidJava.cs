// Stand-in for the Unity engine's Java bridge (AndroidJavaObject and co.): this machine has no Android device or Java, so calls reach nothing.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string message) : base(message) { }
	}

	public class AndroidJavaObject
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		/// <summary>No device: logs the call and gives nothing back.</summary>
		void NoDevice(string member) { Debug.Log("No Android device: " + m_ClassName + "." + member + " reaches nothing."); }

		public void Call(string methodName, params object[] args) { NoDevice(methodName); }
		public ReturnType Call<ReturnType>(string methodName, params object[] args) { NoDevice(methodName); return default(ReturnType); }
		public void CallStatic(string methodName, params object[] args) { NoDevice(methodName); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { NoDevice(methodName); return default(ReturnType); }
		public FieldType Get<FieldType>(string fieldName) { NoDevice(fieldName); return default(FieldType); }
		public FieldType GetStatic<FieldType>(string fieldName) { NoDevice(fieldName); return default(FieldType); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class AndroidJavaProxy
	{
		readonly string m_JavaInterface;

		public AndroidJavaProxy(string javaInterface) { m_JavaInterface = javaInterface; }
	}
}
