/// <summary>
/// A lazily created static singleton, not a MonoBehaviour, like StateGUI and ProfileManager.
/// </summary>
public class Singleton<T> where T : class, new()
{
	private static T _instance = null;
	public static T Instance
	{
		get {
			if(_instance == null)
			{
				_instance = new T();
			}
			return _instance;
		}
	}
}
