// Stand-in for Unity's Android Java bridge (Unity engine): there is no Android runtime here, so
// every use fails as it does off a device.
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		public AndroidJavaObject(string className, params object[] args) { throw new InvalidOperationException("No Android Java runtime for " + className); }
		public T Call<T>(string methodName, params object[] args) { throw new InvalidOperationException("No Android Java runtime"); }
		public T GetStatic<T>(string fieldName) { throw new InvalidOperationException("No Android Java runtime"); }
		public void CallStatic(string methodName, params object[] args) { throw new InvalidOperationException("No Android Java runtime"); }
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {}
	}
}
