/// <summary>
/// Spins its sprite about Z while the sprite is enabled; hide and show toggle visibility and so
/// stop and start the spin.
/// </summary>
public class WaitingForLBDataWheel : UnityEngine.MonoBehaviour
{
	
	private UISprite _sprite;
	private float _speed = 100;
	
	// Use this for initialization
	void Start ()
	{
		_sprite = GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Rotation is scaled by frame time, so the speed is 100 degrees per second whatever the
		// frame rate.
		if (_sprite.enabled)
			transform.Rotate(0, 0, UnityEngine.Time.deltaTime * _speed);
	}
	
	public void hide()
	{
		GetComponent<UISprite>().enabled = false;
	}
	
	public void show()
	{
		GetComponent<UISprite>().enabled = true;
	}
}
