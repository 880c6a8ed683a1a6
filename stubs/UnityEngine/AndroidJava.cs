// Stand-in for the Unity engine's Java bridge (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy), a device: a Java class name resolves to the stand-in C# class of that same
// full name under stubs/Android/; an unknown name throws, as on a device without it.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal readonly object value;
		internal AndroidJavaObject(object value) { this.value = value; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		readonly Type type;

		public AndroidJavaClass(string className) : base(null)
		{
			type = typeof(AndroidJavaClass).Assembly.GetType(className) ?? throw new Exception("java.lang.ClassNotFoundException: " + className);
		}

		public T GetStatic<T>(string fieldName)
		{
			object v = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static).GetValue(null);
			return v is T t ? t : (T)(object)new AndroidJavaObject(v);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static).First(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			m.Invoke(null, args);
		}
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }

		// Calls the subclass's method of that name, as the Java side would.
		public virtual object Invoke(string methodName, object[] args)
		{
			return GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, args);
		}
	}
}
