// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject). There is no activity:
// GetStatic returns null, so nothing is ever called on Java.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args) { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
		public T GetStatic<T>(string fieldName) { return default(T); }
	}
}
