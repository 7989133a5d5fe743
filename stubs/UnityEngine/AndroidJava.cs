// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass: the bridge to Java that only
// an Android phone has. Here there is no Java machine, so making one throws.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args)
		{
			throw new UnityException("AndroidJavaObject " + className + ": there is no Java VM on this device");
		}

		public T Call<T>(string methodName, params object[] args) { throw new UnityException("no Java VM: " + methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { throw new UnityException("no Java VM: " + methodName); }
		public T GetStatic<T>(string fieldName) { throw new UnityException("no Java VM: " + fieldName); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
