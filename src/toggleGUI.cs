/*
 * Stores a bool that Start and setInitToggle each invert twice, so it ends equal to its initial or
 * passed value. Only a direct startToggle or setToggle changes it.
 */
using UnityEngine;

public class toggleGUI : MonoBehaviour {
	
	public bool _toggle;
	public GameObject toggle_go;
	void Start () {
		_toggle = !_toggle;
		startToggle();
	}
	
	public  void setInitToggle(bool toggle)
	{
		_toggle = !toggle;
		startToggle();
	}
	
	public  void setToggle(bool b)
	{
		_toggle = b;
	}
	
	public void startToggle()
	{
		_toggle = !_toggle;
	}
}
