// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject: calls on UnityPlayer's currentActivity go to the AndroidDevice stand-in.
using System;
using System.Globalization;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal AndroidJavaObject() { }

		public void Call(string methodName, params object[] args) => AndroidDevice.Invoke(methodName, args);
		public ReturnType Call<ReturnType>(string methodName, params object[] args) => Convert<ReturnType>(AndroidDevice.Invoke(methodName, args));
		/// <summary>
		/// Fields other than AndroidJavaObject give default here, while Unity reads the Java field.
		/// </summary>
		public FieldType GetStatic<FieldType>(string fieldName) =>
			typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject() : default;
		public void Dispose() { }

		static T Convert<T>(object o) => o == null ? default : o is T t ? t : (T)System.Convert.ChangeType(o, typeof(T), CultureInfo.InvariantCulture);
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
