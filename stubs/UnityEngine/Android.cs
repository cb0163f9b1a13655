// Stand-in for the Unity engine's Android bridge. AndroidJavaClass finds the C# class whose full
// name is the Java class name (the platform's Java side stands in stubs/) and calls its members by
// name; UnityPlayer.UnitySendMessage delivers SendMessage to an object on the next frame.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		internal object target;
		internal Type type;

		internal AndroidJavaObject() { }

		object Invoke(string methodName, object[] args)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
			MethodInfo m = type.GetMethods(flags).FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length);
			if (m == null) throw new Exception("java.lang.NoSuchMethodError: no method with name='" + methodName + "' in class " + type.FullName);
			try { return m.Invoke(m.IsStatic ? null : target, args); }
			catch (TargetInvocationException e) { throw e.InnerException; }
		}

		static T Result<T>(object value)
		{
			if (typeof(T) == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
				return (T)(object)new AndroidJavaObject { target = value, type = value.GetType() };
			return (T)value;
		}

		public void Call(string methodName, params object[] args) { Invoke(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args)); }
		public T CallStatic<T>(string methodName, params object[] args) { return Result<T>(Invoke(methodName, args)); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			type = Player.FindType(className);
			if (type == null) throw new Exception("java.lang.ClassNotFoundException: " + className);
		}
	}
}

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static void UnitySendMessage(string gameObject, string methodName, string message)
		{
			Player.messages.Add(() => {
				GameObject go = GameObject.Find(gameObject);
				if (go == null) Debug.LogWarning("UnitySendMessage: object " + gameObject + " not found");
				else go.SendMessage(methodName, message);
			});
		}
	}
}
