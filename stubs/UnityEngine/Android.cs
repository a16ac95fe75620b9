// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass) and iPhoneUtils: calls are logged and answer nothing; there is no SIM and no billing.
using System;

namespace UnityEngine {
	public class AndroidJavaObject : IDisposable {
		readonly string javaName;

		public AndroidJavaObject (string className, params object[] args) {
			javaName = className;
		}

		// Logs the call; nothing on the Java side answers, so nothing is ever ordered, paid or called back.
		public void Call (string methodName, params object[] args) {
			Engine.Log("android: " + methodName + (args != null && args.Length > 0 ? " " + string.Join(" ", args) : ""));
		}

		public T Call<T> (string methodName, params object[] args) {
			Call(methodName, args);
			return default(T);
		}

		// A Java object field (such as currentActivity) stands as a new AndroidJavaObject; other fields have no value here.
		public T GetStatic<T> (string fieldName) {
			if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T))) {
				return (T)(object)new AndroidJavaObject(javaName + "." + fieldName);
			}
			return default(T);
		}

		public void Dispose () {
		}

		public override string ToString () {
			return javaName;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) {
		}
	}

	public static class iPhoneUtils {
		public static void Vibrate () {
			Engine.Log("vibrate");
		}
	}
}
