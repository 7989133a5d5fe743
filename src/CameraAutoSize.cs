/*
 * Fits the camera viewport and the UI canvas scaling to the screen and to the player's full-screen
 * and aspect-ratio settings. Update compares the current screen mode and size with the values
 * ResetAspectRatio last stored and raises the resolution-changed event on any difference.
 * ResetAspectRatio picks full-screen or windowed mode, writes it and the chosen size to the
 * profile, applies it, and then either letterboxes the camera to 4:3 through SetAutoSize or uses
 * the full viewport.
 */
using UnityEngine;

public class CameraAutoSize : MonoBehaviour {

    private bool _isFullScreen;
    private float _screenWidth;
    private float _screenHeight;
    private Rect _fullRect = new Rect(0, 0, 1, 1);
    private Camera _camera;
    private GameObject _uiCanvas;
    private float _presetAspectRatio;

	void Start () {
        // The component turns itself off at start, so Update only polls once something enables it
        // again.
        this.enabled = false;
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Update is called once per frame
    void Update () {
        // A missing canvas counts as a change too, so the event repeats every frame until
        // ResetAspectRatio finds "/UICanvas" and stores the screen size.
        if (_isFullScreen != Screen.fullScreen || _screenWidth != Screen.width || _screenHeight != Screen.height || _uiCanvas == null)
        {
            EventData eventData = new EventData("OnScreenResolutionChanged");
            Singleton<GameManager>.Instance.EventManager.CallOnScreenResolutionChangedEvent(eventData);
        }
    }

    void ResetAspectRatio(EventData eventData)
    {

        if (_camera == null)
            return;

        _uiCanvas = GameObject.Find("/UICanvas");
        if (_uiCanvas == null) 
            return;

        UnityEngine.UI.CanvasScaler uiScaler = _uiCanvas.GetComponent<UnityEngine.UI.CanvasScaler>();
        if (uiScaler == null)
            return;

        Profile.ProfileData profile = Profile.ProfileManager.Instance.currentProfile(); 

        _isFullScreen = true;
        // A "fromuser" key means the player's saved choice wins (1 is full screen, any other value
        // is windowed); otherwise the current screen mode is kept.
        if (eventData.Data.ContainsKey("fromuser")) {
            _isFullScreen = (profile.Fullscreen == 1) ? true : false;
        }
        else
        {
            _isFullScreen = Screen.fullScreen;
        }
        // The profile keeps 1 for full screen and 2 for windowed.
        profile.Fullscreen = (_isFullScreen == true) ? 1 : 2;
        if (_isFullScreen) {
            // Full screen uses the last entry of Screen.resolutions.
            profile.screenWidth = Screen.resolutions[Screen.resolutions.Length - 1].width;
            profile.screenHeight = Screen.resolutions[Screen.resolutions.Length - 1].height;
            
            Screen.SetResolution(profile.screenWidth, profile.screenHeight, _isFullScreen);
            Singleton<GameManager>.Instance.EventManager.CallOnScreenResolutionChangedEvent(new EventData("OnScreenResolutionChangedEvent"));

        } else {
            profile.screenWidth = (int)UIConsts.DESIGN_RESOLUTION.x;
            profile.screenHeight = (int)UIConsts.DESIGN_RESOLUTION.y;
			Screen.SetResolution(profile.screenWidth, profile.screenHeight, _isFullScreen);
            Singleton<GameManager>.Instance.EventManager.CallOnScreenResolutionChangedEvent(new EventData("OnScreenResolutionChangedEvent"));
        }

        // These become the baseline that Update compares against.
        _screenWidth = Screen.width;
        _screenHeight = Screen.height;

        if (profile.AspectRatio) {
            uiScaler.uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
            uiScaler.referenceResolution = UIConsts.DESIGN_RESOLUTION;
            uiScaler.screenMatchMode = UnityEngine.UI.CanvasScaler.ScreenMatchMode.Expand;

            SetAutoSize();
        } else {
            uiScaler.uiScaleMode = UnityEngine.UI.CanvasScaler.ScaleMode.ScaleWithScreenSize;
            uiScaler.screenMatchMode = UnityEngine.UI.CanvasScaler.ScreenMatchMode.MatchWidthOrHeight;
            uiScaler.matchWidthOrHeight = 1;

            _camera.rect = _fullRect;
            _camera.aspect = _presetAspectRatio;
        }
        // Orthographic size is half the design height in world units at 100 pixels per unit; for
        // example a 768-pixel-high design gives 3.84.
        _camera.orthographicSize = UIConsts.DESIGN_RESOLUTION.y / 2 / 100f;
    }

    private void SetAutoSize()
    {
        float _design_ratio = 4f / 3f;
        float _game_ratio = 1.0f * Screen.width / Screen.height;

        // Ratio of the screen shape to 4:3; for example 1024x1024 gives 1/1.333 = 0.75.
        float _normalized_width = _game_ratio / _design_ratio;
        // Below 1 the screen is narrower than 4:3, so the viewport keeps full width and gets
        // height 0.75 with y 0.125, centring bars above and below.
        if (_normalized_width < 1f)
        {
            var _rect = _camera.rect;
            _rect.width = 1f;
            _rect.height = _normalized_width;
            _rect.x = 0;
            _rect.y = (1f - _normalized_width) / 2;

            _camera.rect = _rect;
        }
        else {
            // For 1920x1080 the ratio is 1.778/1.333 = 1.333, so the viewport gets width 0.75 at x
            // 0.125, with bars at the sides.
            float _normalized_height = 1.0f / _normalized_width;
            var _rect = _camera.rect;
            _rect.width = _normalized_height;
            _rect.height = 1f;
            _rect.x = (1f - _normalized_height) / 2;
            _rect.y = 0;

            _camera.rect = _rect;
        }
        _camera.orthographicSize = UIConsts.DESIGN_RESOLUTION.y / 2 / 100f;

    }
}
