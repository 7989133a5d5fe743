/*
 * Base MonoBehaviour for minigames that sits on the scene camera. It turns mouse input into
 * world-space callbacks for subclasses, sizes the orthographic camera, slides the game container
 * in and out, and shows score, multiplier, achievement and loss popups on the NGUI UI root. Start
 * here is empty, so subclasses call StartBase and PrepareCamera themselves and assign m_uiScript;
 * the score, multiplier and popup methods read m_summaryRoot, m_UiRootObj, m_camera and
 * m_uiScript. Game flow is held in the static m_state, which every instance shares. A round ends
 * through PlayLooseAnim, which waits for any multiplier popup, shows the loss text, may ask for a
 * leaderboard name, and then records the score and opens the summary.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class MinigameBase : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares it; it selects the portrait branch in PrepareCamera and the
	/// 24 versus 15.36 slide distance in the appear and disappear methods.
	/// </summary>
	public static bool m_isVertical = false;
	public GameObject m_popupPrefab = null;
	public GameObject m_multiplierUpPrefab = null;
	public GameObject m_loosePrefab = null;
	public GameObject m_achievementPrefab = null;
	public GameObject AchievementPopUpPrefab;
	public GameObject DialogWindowPrefab;

	/// <summary>
	/// Not assigned in this class; SetPoints, SetBestPoints and SetMultiplier dereference it, so a
	/// subclass sets it before calling them.
	/// </summary>
	protected ingameOption m_uiScript = null;
	protected summaryRoot m_summaryRoot = null;
	protected GameObject m_UiRootObj = null;

	/// <summary>
	/// Held as a long, but PlayLooseAnim casts it to int for the top-10 check, the summary and the
	/// profile best.
	/// </summary>
	protected long m_points = 0;
	protected int m_multiplyer = 1;
	protected float m_popupDelay = 0.2f;

	protected Vector2 m_boardCenter;

	protected Vector2 m_downScreenPos;
	protected Vector2 m_downGamePos;
	protected bool m_leftDown = false;
	protected bool m_rightDown = false;
	protected Camera m_camera = null;

	public GameObject m_Front = null;
	public GameObject m_GameContainer = null;

	public AudioClip m_looseSound = null;
	public AudioClip m_multiplierSound = null;
	public AudioClip m_slideSound = null;
	public AudioClip m_AcievSound = null;

    public AudioClip SoundShowOption;
    public AudioClip SoundHideOption;
    public AudioClip soundClick;

    /// <summary>
    /// Set by PlayLooseAnim and passed to both SaveSummary and ShowSummary on the summary root.
    /// </summary>
    private float ShowSummaryTime;

    /// <summary>
    /// True while WaitAndShowMultiplierAnim has its popup up; WaitAndShowLooseAnim polls it so the
    /// loss text does not overlap the multiplier text.
    /// </summary>
    private bool ShowMultiplierPopUp = false;
	/// <summary>
	/// Particle prefabs keyed by the name given to LoadParticle; CreateParticle instantiates from
	/// this map.
	/// </summary>
	private Dictionary<string, ParticleSystem> m_Particles = new Dictionary<string, ParticleSystem> ();
	/// <summary>
	/// Popup width limit in game-camera world units; each popup method converts it to UI-camera
	/// units before clamping or scaling.
	/// </summary>
	protected float m_textMaxWidth = 12.0f;
	protected int m_achievementsDimansion = 1400;

	public enum MG_State
	{
		Normal,
		Options,
		Win,
		Loose,
		Disabled
	};

	/// <summary>
	/// Starts as Disabled, which IsPaused reports as paused until something sets Normal.
	/// </summary>
	public static MG_State m_state = MG_State.Disabled;

	void Start () {

	}

	/// <summary>
	/// Caches the summary root, hidden until ShowSummary, and the NGUI UI root that every popup and
	/// slide method uses. Both objects must exist under exactly these names, or the GetComponent
	/// call on the null result throws.
	/// </summary>
	protected void StartBase()
	{
		m_summaryRoot = GameObject.Find("SummaryRoot").GetComponent<summaryRoot>();
		m_summaryRoot.gameObject.SetActive(false);
		m_UiRootObj = GameObject.Find("UI Root");
	}
	
	/// <summary>
	/// Static entry point that resumes play, then finds the object named Main Camera and calls
	/// ContinueAfterOptions on its MinigameBase, so the running minigame must sit on that object.
	/// </summary>
	public static void FromOptionsToGame()
	{
		m_state = MG_State.Normal;
		GameObject.Find("Main Camera").transform.GetComponent<MinigameBase>().ContinueAfterOptions();

	}

	public static string GetText(string key)
	{
		return TextManager.GetText(key);
	}

	public static void InitLocalization(string loc)
	{
		TextManager.LoadLanguage("en");
	}

	/// <summary>
	/// Fires the leaderboard start-load event first. It then either raises the profile best to
	/// score or, when score does not beat it (equal included), reloads the leaderboard. Either way
	/// it ends by saving the summary panel with ShowSummaryTime.
	/// </summary>
	public void setNewPlayerScores(int score)
	{
        Singleton<GameManager>.Instance.EventManager.CallOnLeaderboardStartLoadEvent(new EventData("OnLeaderboardStartLoadEvent"));
       
       	if (score > Profile.ProfileManager.Instance.currentProfile().Score) {
               Profile.ProfileManager.Instance.currentProfile().Score = score;
		}
        else {
            Profile.ProfileManager.Instance.currentProfile().LoadLeaderboard();
        }
		
        MakeSummaryPanel();
	}

	/// <summary>
	/// Shows points as the current score, and also as the best when they exceed the stored profile
	/// best; the stored best itself changes only later, in setNewPlayerScores. Example: best 500
	/// and points 620 show 620 in both fields.
	/// </summary>
	protected void SetPoints(long points)
	{
		m_points = points;
		m_uiScript.SetPoints(points);
		long best = Profile.ProfileManager.Instance.currentProfile().Score;
		if (best < m_points)
		{
			m_uiScript.SetBestPoints(points);
		}

	}

	public void SetBestPoints(long points)
	{
		m_uiScript.SetBestPoints(points);
	}

	protected virtual void LeftMouseDown()
	{
		m_leftDown = true;
	}
	
	public bool isSummaryScreen()
	{
		return m_state == MG_State.Loose;
	}
	
	
	protected virtual void LeftMouseUp()
	{
		m_leftDown = false;
	}

	protected virtual void RightMouseDown()
	{
		m_rightDown = true;
	}
	
	protected virtual void RightMouseUp()
	{
		m_rightDown = false;
	}
	
	/// <summary>
	/// The base version stores the position so UpdateInput can compare against it next frame. An
	/// override that skips base keeps the old value and is then called on every frame where the
	/// pointer differs from it.
	/// </summary>
	protected virtual void OnMouseMove(Vector2 newPos)
	{
		m_downGamePos = newPos;
	}

	/// <summary>
	/// Converts the mouse through the Camera on this same object, so the script must sit on the
	/// game camera.
	/// </summary>
	protected virtual void UpdateInput()
	{
		m_downScreenPos = (Vector2)Input.mousePosition;
		Vector2 newPos = (Vector2)GetComponent<Camera>().ScreenToWorldPoint((Vector3)m_downScreenPos);
		if (newPos != m_downGamePos)
		{
			OnMouseMove(newPos);
		}
		
		// One press and then one release are handled per frame, in this order, so a press and a
		// release landing in the same frame are both handled.
		if (Input.GetMouseButtonDown(0))
		{
			LeftMouseDown();
		}
		else if(Input.GetMouseButtonDown(1))
		{
			RightMouseDown();
		}
		if(Input.GetMouseButtonUp(0))
		{
			LeftMouseUp();
		}
		else if(Input.GetMouseButtonUp(1))
		{
			RightMouseUp();
		}
	}

	void Update () {
		UpdateInput();
	}

	public virtual void LoadLevel(int level)
	{
	}

	public virtual void SaveLevel(int level)
	{
	}

	/// <summary>
	/// Places the container one slide distance above its rest position and tweens it to local y 0
	/// over 0.5 s. 24 is twice the portrait orthographic size of 12 from PrepareCamera, and 15.36
	/// is twice the landscape size of 7.68, the tallest visible height in each mode. Nothing moves
	/// unless the UI root's mainMenuRoot has verticalContainer set.
	/// </summary>
	public virtual void GameAppearing()
	{
		float showTime = 0.5f;
		float startPos = 24.0f;
		if (!m_isVertical)
		{
			startPos = 15.36f; // 7.68 * 2
		}
		if (m_UiRootObj.GetComponent<mainMenuRoot>().verticalContainer)
		{		
			PlaySound(m_slideSound);
			m_GameContainer.transform.localPosition = new Vector3(0f, startPos, 0f);
			LeanTween.moveLocalY(m_GameContainer, 0f, showTime);
		}
	}

	/// <summary>
	/// Mirror of GameAppearing: tweens the container from where it is up to the slide distance,
	/// behind the same verticalContainer guard.
	/// </summary>
	public virtual void GameDissapearing()
	{
		float showTime = 0.5f;
		float endPos = 24.0f;
		if (!m_isVertical)
		{
			endPos = 15.36f; // 7.68 * 2
		}
		if (m_UiRootObj.GetComponent<mainMenuRoot>().verticalContainer)
		{
			PlaySound(m_slideSound);
			LeanTween.moveLocalY(m_GameContainer, endPos, showTime);
		}
	}

	/// <summary>
	/// Instant versions, with no sound or tween, for snapping the container in or out.
	/// </summary>
	public virtual void GameAppearingForced()
	{
		if (m_UiRootObj.GetComponent<mainMenuRoot>().verticalContainer)
		{
			m_GameContainer.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
	}

	public virtual void GameDissapearingForced()
	{
		float endPos = 24.0f;
		if (!m_isVertical)
		{
			endPos = 15.36f;
		}
		if (m_UiRootObj.GetComponent<mainMenuRoot>().verticalContainer)
		{
			m_GameContainer.transform.localPosition = new Vector3(0f, endPos, 0f);
		}
	}

    /// <summary>
    /// Activates the summary root first, since StartBase and ResetMinigame leave it inactive.
    /// </summary>
    public void ShowSummary()
    {
        m_summaryRoot.gameObject.SetActive(true);
        m_summaryRoot.ShowSummary(ShowSummaryTime);
    }

	public void MakeSummaryPanel()
	{
        m_summaryRoot.SaveSummary(ShowSummaryTime);
	}

	protected virtual void ContinueAfterOptions()
	{

	}

	/// <summary>
	/// True for Options, Win, Loose and Disabled alike, not only Options.
	/// </summary>
	public bool IsPaused()
	{
		return (m_state != MG_State.Normal);
	}

	protected virtual void LoadParticles()
	{
		
	}

	/// <summary>
	/// A missing resource is logged and not stored, so a later CreateParticle with that name throws
	/// KeyNotFoundException; Dictionary.Add throws if the same name is loaded twice.
	/// </summary>
	protected void LoadParticle(string name, string path)
	{
		ParticleSystem pSystem = Resources.Load<ParticleSystem>(path);
		if (pSystem != null)
		{
			m_Particles.Add(name, pSystem);
		}
		else
		{
			Debug.Log("<color=red>Fatal error:</color> particle " + path + " not found!");
		}
	}

	/// <summary>
	/// The instance is put on the Particles sorting layer and scheduled for destruction after its
	/// duration, so callers should not keep it past that.
	/// </summary>
	protected ParticleSystem CreateParticle(string name, Vector3 pos)
	{
		ParticleSystem newPS = Instantiate(m_Particles[name], pos, Quaternion.identity) as ParticleSystem;
		newPS.GetComponent<Renderer>().sortingLayerName = "Particles";
		Destroy(newPS.gameObject, newPS.duration);
		return newPS;
	}

	protected IEnumerator WaitAndShowAchievement(float adelay, string id)
	{
		yield return new WaitForSeconds(adelay);
		yield return new WaitForSeconds(0.1f);
	}

	/// <summary>
	/// Each helper here copies the position, scale or angle, changes the named components and
	/// assigns the result back, because Transform hands these vectors out by value. The Local
	/// variants work in parent space instead of world space.
	/// </summary>
	public static void SetXYZ(GameObject obj, float x, float y, float z)
	{
		obj.transform.position = new Vector3(x, y, z);
	}

	public static void SetX(GameObject obj, float x)
	{
		Vector3 newPos = obj.transform.position;
		newPos.x = x;
		obj.transform.position = newPos;
	}

	public static void SetY(GameObject obj, float y)
	{
		Vector3 newPos = obj.transform.position;
		newPos.y = y;
		obj.transform.position = newPos;
	}

	public static void SetZ(GameObject obj, float z)
	{
		Vector3 newPos = obj.transform.position;
		newPos.z = z;
		obj.transform.position = newPos;
	}

	public static void SetXY(GameObject obj, float x, float y)
	{
		Vector3 newPos = obj.transform.position;
		newPos.x = x;
		newPos.y = y;
		obj.transform.position = newPos;
	}

	public static void SetXYLocal(GameObject obj, float x, float y)
	{
		Vector3 newPos = obj.transform.localPosition;
		newPos.x = x;
		newPos.y = y;
		obj.transform.localPosition = newPos;
	}

	public static void SetXY(GameObject obj, Vector2 pos)
	{
		Vector3 newPos = obj.transform.position;
		newPos.x = pos.x;
		newPos.y = pos.y;
		obj.transform.position = newPos;
	}

	public static void SetXYLocal(GameObject obj, Vector2 pos)
	{
		Vector3 newPos = obj.transform.localPosition;
		newPos.x = pos.x;
		newPos.y = pos.y;
		obj.transform.localPosition = newPos;
	}

	public static void SetXLocal(GameObject obj, float x)
	{
		Vector3 newPos = obj.transform.localPosition;
		newPos.x = x;
		obj.transform.localPosition = newPos;
	}

	public static void SetYLocal(GameObject obj, float y)
	{
		Vector3 newPos = obj.transform.localPosition;
		newPos.y = y;
		obj.transform.localPosition = newPos;
	}

	public static void SetZLocal(GameObject obj, float z)
	{
		Vector3 newPos = obj.transform.localPosition;
		newPos.z = z;
		obj.transform.localPosition = newPos;
	}

	/// <summary>
	/// Does nothing when the object has no SpriteRenderer.
	/// </summary>
	public static void SetAlpha(GameObject obj, float a)
	{
		SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
		if (sr) {
			Color tempColor = sr.color;
	    	tempColor.a = a;
	    	sr.color = tempColor;
		}
	}

	public static void SetScaleXY(GameObject obj, Vector2 sscale)
	{
		Vector3 newScale = obj.transform.localScale;
		newScale.x = sscale.x;
		newScale.y = sscale.y;
		obj.transform.localScale = newScale;
	}

	public static void Shuffle<T>(IList<T> list)
	{
		// Each slot swaps with itself or a later index, so every order is equally likely. An empty
		// or single-item list is left unchanged.
		for (int i = 0; i < list.Count; i++)
		{
			T temp = list[i];
			int randomIndex = UnityEngine.Random.Range(i, list.Count);
			list[i] = list[randomIndex];
			list[randomIndex] = temp;
		}
	}

	/// <summary>
	/// Sets only the z Euler angle and keeps x and y, which is the in-plane rotation for 2D
	/// sprites.
	/// </summary>
	public static void SetRotation(GameObject obj, float angle)
	{
		Vector3 euler = obj.transform.eulerAngles;
		euler.z = angle;
		obj.transform.eulerAngles = euler;
	}

	/// <summary>
	/// Adds value to the stored progress and returns true only on the call that reaches valueMax;
	/// calls for an achievement that is already done return false at once. Example: max 3, current
	/// 2, value 1 gives 3, which is not below 3, so it is marked done, the sound plays and true is
	/// returned. The id must exist in the profile's list or the lookup throws.
	/// </summary>
	protected bool UpdateAchievement(string id, int value, int delayIndex)
	{
		Dictionary<string, Profile.AchievementElement> achieveList = Profile.ProfileManager.Instance.currentProfile().getAchievementsList ();

		Profile.AchievementElement ach = achieveList [id];

		if(ach.isAchDone)
			return false;

		ach.name = id;
		ach.valueCurrent += value;
		achieveList [id] = ach;


		if (ach.valueCurrent < ach.valueMax) {
			// Below the target, the Google Play achievement is stepped by one and the result
			// callback is ignored.
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(ach.androidID, 1, (bool success)=>{});
			return false;
		}
		Profile.ProfileManager.Instance.currentProfile ().UpdabeBtnAchievements (ach.name); // mark it as done in the menu
		ach.isAchDone = true;
		achieveList [id] = ach;	
		PlaySound (m_AcievSound);
		// delayIndex staggers several unlocks by 0.25 s each.
		StartCoroutine (WaitAndShowAchievement (delayIndex * 0.25f, id));

		// The on-screen popup is made only off mobile and parented to the UI root with its local
		// layout kept; its title and description come from TextManager under id and id plus
		// _descr.
		if (!Application.isMobilePlatform) {
			GameObject achPopupObj = (GameObject)GameObject.Instantiate(AchievementPopUpPrefab, Vector3.zero, Quaternion.identity);
			achPopupObj.transform.SetParent(m_UiRootObj.transform, false);			
			
			AchievementPopUpController achivementPopUp = achPopupObj.GetComponent<AchievementPopUpController>();
			achivementPopUp.Icon.spriteName = ach.imageName;
			achivementPopUp.Title.text = TextManager.GetText(id);
			achivementPopUp.Description.text = TextManager.GetText(id + "_descr");
		}
		return true;
	}

	/// <summary>
	/// Adds value to the named stat and saves the whole list; the id must already exist.
	/// </summary>
	protected void ComulateStats(string id, float value)
	{
		Dictionary<string, float> statsList = Profile.ProfileManager.Instance.currentProfile().getStatsList ();
		float val = statsList[id];
		val += value;
		statsList[id] = val;
		Profile.ProfileManager.Instance.currentProfile().SaveStatsList ();
	}

	/// <summary>
	/// Keeps the larger of the stored value and value: 10 stays 10 for 7 and becomes 12 for 12. The
	/// list is saved either way.
	/// </summary>
	protected void MaximizeStats(string id, float value)
	{
		Dictionary<string, float> statsList = Profile.ProfileManager.Instance.currentProfile().getStatsList ();
		float val = statsList[id];
		if (val < value) {
			val = value;
			statsList[id] = val;
		}
		Profile.ProfileManager.Instance.currentProfile().SaveStatsList ();
	}

    /// <summary>
    /// Resets the option button's tweens through the object named btn_Option and hides the summary
    /// for a new round.
    /// </summary>
    public virtual void ResetMinigame()
    {
        GameObject.Find("btn_Option").GetComponent<ingameOption>().prepareIngameTweensOption();
        m_summaryRoot.gameObject.SetActive(false);
    }

	/// <summary>
	/// Fades m_Front to opaque here, and to transparent in HideFront, over atime seconds.
	/// </summary>
	protected void ShowFront(float atime)
	{
		LeanTween.alpha (m_Front, 1.0f, atime);
	}

	protected void HideFront(float atime)
	{
		LeanTween.alpha (m_Front, 0.0f, atime);
	}

    	/// <summary>
    	/// Ortho size is half the visible height. Portrait has an ideal aspect of 0.64: a wider
    	/// screen fixes the visible width at 15.36 (1536x2048, aspect 0.75, gives 7.68 / 0.75 =
    	/// 10.24), while a narrower one fixes the height at 24 (1080x1920 gets 12). Landscape has
    	/// an ideal of 1.5625: 1920x1080 (1.78) gives 12 / 1.78 ≈ 6.75, so the width is 24;
    	/// narrower screens get 7.68.
    	/// </summary>
    	protected void PrepareCamera()
		{
			m_camera = gameObject.GetComponent<Camera>();
			
			float aspect_ideal_h = 2400.0f;
			float aspect_ideal_w = 1536.0f;
			float aspect = (float) Screen.width / (float) Screen.height;
			float aspect_ideal = 0.0f;
			
			m_camera.aspect = aspect;
			
			float orthographicSize = 0.0f;
			
			if (m_isVertical) {
				aspect_ideal = aspect_ideal_w / aspect_ideal_h;
				
				Debug.Log(" aspecr ideal V = " + aspect_ideal + "w = " + 1536 + "   h = " + 2400);
				
				if (aspect >= aspect_ideal) {
					orthographicSize = 7.68f / aspect;
				} else {
					orthographicSize = 12.0f;
				}
				
			} else {
				aspect_ideal = aspect_ideal_h / aspect_ideal_w;
				
				if (aspect >= aspect_ideal) {
					orthographicSize = 12.0f / aspect;
				} else {
					orthographicSize = 7.68f;
				}
			}
			
			m_camera.orthographicSize = orthographicSize;
		}

	/// <summary>
	/// Plays nothing while the sound manager reports sound off. It needs an AudioSource on this
	/// object, and PlayOneShot lets clips overlap.
	/// </summary>
	public void PlaySound(AudioClip clip)
	{
		if (Sound.SoundManager.Instance.isPlayingSound())
		{
			GetComponent<AudioSource>().PlayOneShot(clip);
		}
	}

    public void PlaySoundShowOption()
    {
        PlaySound(SoundShowOption);
    }

    public void PlaySoundHideOption()
    {
        PlaySound(SoundHideOption);
    }

    public void PlaySoundClick()
    {
        PlaySound(soundClick);
    }

    /// <summary>
    /// Puts obj and every descendant on the layer; each child is set here and again in its own
    /// call.
    /// </summary>
    protected void ChangeLayersRecursively(GameObject obj, int layer)
	{
		obj.layer = layer;     
		foreach(Transform child in obj.transform)
		{
			child.gameObject.layer = layer;
			ChangeLayersRecursively(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Resolves the layer name once, before walking the children.
	/// </summary>
	protected void ChangeLayersRecursively(GameObject obj, string layerName)
	{
		int layer = LayerMask.NameToLayer(layerName);
		foreach(Transform child in obj.transform)
		{
			child.gameObject.layer = layer;
			ChangeLayersRecursively(child.gameObject, layer);
		}
	}

	/// <summary>
	/// Transform variant: sets the node and all its descendants, looking the layer name up again at
	/// each node.
	/// </summary>
	public void ChangeLayersRecursively(Transform trans, string name)
    {
		trans.gameObject.layer = LayerMask.NameToLayer(name);
		foreach (Transform child in trans)
		{
			child.gameObject.layer = LayerMask.NameToLayer(name);
			ChangeLayersRecursively(child, name);
		}
	}

	
	/// <summary>
	/// Flips the multiplier background's TweenAlpha five times each way, waiting one tween duration
	/// between steps, and ends on a forward Play. A 0.2 s tween gives nine waits, 1.8 s, before the
	/// last Play. It requires pnl_Left with a child named spr_multiplierBack.
	/// </summary>
	public IEnumerator BlinkMultiplierCoroutine()
	{
		GameObject obj = GameObject.Find("pnl_Left").transform.Find("spr_multiplierBack").gameObject;
		TweenAlpha ta = obj.GetComponent<TweenAlpha>();
		float blinkSpeed = ta.duration;
		ta.PlayReverse();
		yield return new WaitForSeconds(blinkSpeed);
		ta.Play();
		yield return new WaitForSeconds(blinkSpeed);
		ta.PlayReverse();
		yield return new WaitForSeconds(blinkSpeed);
		ta.Play();
		yield return new WaitForSeconds(blinkSpeed);
		ta.PlayReverse();
		yield return new WaitForSeconds(blinkSpeed);
		ta.Play();
		yield return new WaitForSeconds(blinkSpeed);
		ta.PlayReverse();
		yield return new WaitForSeconds(blinkSpeed);
		ta.Play();
		yield return new WaitForSeconds(blinkSpeed);
		ta.PlayReverse();
		yield return new WaitForSeconds(blinkSpeed);
		ta.Play();
	}
	
	
	/// <summary>
	/// Shows one text on the right label, with the left label hidden. startPos goes from
	/// game-camera world space to screen space and then into the UI camera's world space; half of
	/// m_textMaxWidth goes the same way to give the clamp bound min_max_x.
	/// </summary>
	protected IEnumerator WaitAndShowPopup(Vector3 startPos, float adelay, string atext)
	{
		yield return new WaitForSeconds(adelay);

		GameObject popupObj = NGUITools.AddChild(m_UiRootObj, m_popupPrefab);
		
		GameObject leftText = popupObj.transform.Find("LeftText").gameObject;
		leftText.SetActive(false);
		GameObject rightText = popupObj.transform.Find("RightText").gameObject;
		UILabel rightLabel = rightText.GetComponent<UILabel>();
		rightLabel.text = atext;
		
		Vector2 realPos = (Vector2)(m_camera.GetComponent<Camera>().WorldToScreenPoint(startPos));
		realPos = (Vector2)(m_UiRootObj.GetComponent<mainMenuRoot>().cameraInt.GetComponent<Camera>().ScreenToWorldPoint((Vector3)(realPos)));
		
		float min_max_x = m_textMaxWidth/2;
		Vector2 screenPoint = m_camera.GetComponent<Camera>().WorldToScreenPoint(new Vector2(min_max_x, min_max_x));
		min_max_x = m_UiRootObj.GetComponent<mainMenuRoot>().cameraInt.GetComponent<Camera>().ScreenToWorldPoint((Vector3)(screenPoint)).x;

		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(popupObj.transform);
		float halfWidth = bounds.size.x / 2;
		// Example: bound 1.0, half width 0.3, x 0.9. Since 0.9 + 0.3 exceeds 1.0, x becomes 0.7
		// and the right edge sits on the bound.
		bool needmoveright = realPos.x - halfWidth < -min_max_x;
		bool needmoveleft = realPos.x + halfWidth > min_max_x;
		
		if (needmoveright)
		{
			realPos.x = -min_max_x + halfWidth;
		}
		else if (needmoveleft)
		{
			realPos.x = min_max_x - halfWidth;
		}

		// A popup wider than m_textMaxWidth, taken to NGUI units as the clamp is, is shrunk to fit
		// and centred, overriding the clamp above.
		if (bounds.size.x > 2 * min_max_x)
		{
			float scale = 2 * min_max_x / bounds.size.x;
			popupObj.transform.localScale = new Vector3(scale, scale, 1.0f);
			realPos.x = 0;
		}
		popupObj.transform.position = (Vector3)realPos;
		
		// The lifetime is read from the LeftText tween's duration plus delay; the popup drifts up
		// 400 local units over 3 s and is destroyed once that lifetime has passed.
		TweenAlpha ta = leftText.GetComponent<TweenAlpha>();
		float destroyDelay = ta.duration + ta.delay;
		
		LeanTween.moveLocalY(popupObj, popupObj.transform.localPosition.y + 400, 3.0f);
		yield return new WaitForSeconds(destroyDelay);				
		NGUITools.DestroyImmediate(popupObj);
	}
	
	/// <summary>
	/// Two-text variant that lays out both labels with a 6-unit spacing before the same clamp.
	/// Example: left width 100 and right width 40 give dx 30, so left x = -50 + 30 - 6 = -26 and
	/// right x = 20 + 30 + 6 = 56.
	/// </summary>
	protected IEnumerator WaitAndShowPopup(Vector3 startPos, float adelay, string atext1, string atext2)
	{
		yield return new WaitForSeconds(adelay);
		
		GameObject popupObj = NGUITools.AddChild(m_UiRootObj, m_popupPrefab);	
		
		GameObject leftText = popupObj.transform.Find("LeftText").gameObject;
		UILabel leftLabel = leftText.GetComponent<UILabel>();
		leftLabel.text = atext1;	
		
		GameObject rightText = popupObj.transform.Find("RightText").gameObject;
		UILabel rightLabel = rightText.GetComponent<UILabel>();
		rightLabel.text = atext2;
		
		Vector2 realPos = (Vector2)(m_camera.GetComponent<Camera>().WorldToScreenPoint(startPos));
		realPos = (Vector2)(m_UiRootObj.GetComponent<mainMenuRoot>().cameraInt.GetComponent<Camera>().ScreenToWorldPoint((Vector3)(realPos)));
		
		float spaceWidth = 6.0f;
		
		float widthLeftHalf = leftLabel.width / 2;
		float widthRightHalf = rightLabel.width / 2;
		
		float dx = widthLeftHalf - widthRightHalf;

		Vector3 leftPos = leftText.transform.localPosition;		
		leftPos.x = -widthLeftHalf + dx - spaceWidth;
		leftText.transform.localPosition = leftPos;
		
		Vector3 rightPos = rightText.transform.localPosition;
		rightPos.x = widthRightHalf + dx + spaceWidth;
		rightText.transform.localPosition = rightPos;
		
		float min_max_x = m_textMaxWidth/2;
		Vector2 screenPoint = m_camera.GetComponent<Camera>().WorldToScreenPoint(new Vector2(min_max_x, min_max_x));
		min_max_x = m_UiRootObj.GetComponent<mainMenuRoot>().cameraInt.GetComponent<Camera>().ScreenToWorldPoint((Vector3)(screenPoint)).x;

		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(popupObj.transform);
		float halfWidth = bounds.size.x / 2;
		bool needmoveright = realPos.x - halfWidth < -min_max_x;
		bool needmoveleft = realPos.x + halfWidth > min_max_x;
		
		if (needmoveright)
		{
			realPos.x = -min_max_x + halfWidth;
		}
		else if (needmoveleft)
		{
			realPos.x = min_max_x - halfWidth;
		}

		// This size check compares the width with m_textMaxWidth itself rather than the converted
		// bound, and centres the popup when it scales.
		if (bounds.size.x > m_textMaxWidth)
		{
			float scale = m_textMaxWidth/bounds.size.x;
			popupObj.transform.localScale = new Vector3(scale, scale, 1.0f);
			realPos.x = 0;
		}
		popupObj.transform.position = (Vector3)realPos;

		TweenAlpha ta = leftText.GetComponent<TweenAlpha>();
		float destroyDelay = ta.duration + ta.delay;
		
		LeanTween.moveLocalY(popupObj, popupObj.transform.localPosition.y + 400, 3.0f);
		yield return new WaitForSeconds(destroyDelay);				
		NGUITools.DestroyImmediate(popupObj);
	}

	/// <summary>
	/// Stores and displays the multiplier; with blink set, it also runs the background blink and
	/// the MultiplierUp popup at the same time.
	/// </summary>
	protected void SetMultiplier(int multi, bool blink)
	{
		m_multiplyer = multi;
		m_uiScript.SetMultiplier (multi);
		if (blink)
		{
			StartCoroutine(BlinkMultiplierCoroutine());
			StartCoroutine (WaitAndShowMultiplierAnim ());
		}
	}

	/// <summary>
	/// Holds ShowMultiplierPopUp true for its whole run, which holds back WaitAndShowLooseAnim. The
	/// popup is placed at the world origin and shrunk only when it is wider than the full converted
	/// m_textMaxWidth; it is removed after its own TweenAlpha duration plus delay.
	/// </summary>
	protected IEnumerator WaitAndShowMultiplierAnim()
	{
		ShowMultiplierPopUp = true;
		yield return new WaitForSeconds(0.1f);
		
		PlaySound(m_multiplierSound);

		GameObject popupObj = NGUITools.AddChild(m_UiRootObj, m_multiplierUpPrefab);
		
		UILabel label = popupObj.GetComponent<UILabel>();
		label.text = TextManager.GetText("MultiplierUp");
		
		
		Vector2 realPos = (Vector2) new Vector3(0f, 0f, 0f);
		popupObj.transform.position = (Vector3)realPos;
		
		float min_max_x = m_textMaxWidth;
		Vector2 screenPoint = m_camera.GetComponent<Camera>().WorldToScreenPoint(new Vector2(min_max_x, min_max_x));
		min_max_x = m_UiRootObj.GetComponent<mainMenuRoot>().cameraInt.GetComponent<Camera>().ScreenToWorldPoint((Vector3)(screenPoint)).x;
		
		float aWidth = NGUIMath.CalculateAbsoluteWidgetBounds(popupObj.transform).size.x;
		if (aWidth > min_max_x)
		{
			float newScale = min_max_x/aWidth;
			popupObj.transform.localScale = new Vector3(newScale, newScale, 1.0f);
		}
		
		
		TweenAlpha ta = popupObj.GetComponent<TweenAlpha>();
		float destroyDelay = ta.duration + ta.delay;
		
		yield return new WaitForSeconds(destroyDelay);
		NGUITools.DestroyImmediate(popupObj);
		ShowMultiplierPopUp = false;
	}
	
	/// <summary>
	/// Entry point for ending a round; the time stored here is the one the summary later uses.
	/// </summary>
	public void PlayLooseAnim(float showSumTime)
	{
        ShowSummaryTime = showSumTime;
		StartCoroutine (WaitAndShowLooseAnim ());
	}

	protected IEnumerator WaitAndShowLooseAnim()
	{
		// Polls every 0.1 s until no multiplier popup is up, then waits 0.1 s more.
		while (ShowMultiplierPopUp)
		{
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.1f);

		PlaySound(m_looseSound);

		GameObject popupObj = NGUITools.AddChild(m_UiRootObj, m_loosePrefab);
		
		UILabel label = popupObj.GetComponent<UILabel>();
		label.text = TextManager.GetText("LooseText");
		
		
		Vector2 realPos = (Vector2) new Vector3(0f, 0f, 0f);
		popupObj.transform.position = (Vector3)realPos;
		
		float min_max_x = m_textMaxWidth;
		Vector2 screenPoint = m_camera.GetComponent<Camera>().WorldToScreenPoint(new Vector2(min_max_x, min_max_x));
		min_max_x = m_UiRootObj.GetComponent<mainMenuRoot>().cameraInt.GetComponent<Camera>().ScreenToWorldPoint((Vector3)(screenPoint)).x;
		
		float aWidth = NGUIMath.CalculateAbsoluteWidgetBounds(popupObj.transform).size.x;
		if (aWidth > min_max_x)
		{
			float newScale = min_max_x/aWidth;
			popupObj.transform.localScale = new Vector3(newScale, newScale, 1.0f);
		}
		
		
		TweenAlpha ta = popupObj.GetComponent<TweenAlpha>();
		float destroyDelay = ta.duration + ta.delay;
		
		yield return new WaitForSeconds(destroyDelay);
		NGUITools.DestroyImmediate(popupObj);

        // Off mobile, a score in the leaderboard's top 10 opens the name dialog, prefilled with
        // the profile name. The loop ends once the dialog object is destroyed, which Unity's null
        // comparison reports, and only then are zero entries removed.
        if (!Application.isMobilePlatform && Singleton<GameManager>.Instance.LeaderboardManager.ScoreInTop10((int)m_points))
        {
            GameObject dialog = (GameObject)GameObject.Instantiate(DialogWindowPrefab, Vector3.zero, Quaternion.identity);
            dialog.transform.SetParent(m_UiRootObj.transform, false);
            DialogWindowUI dialogScript = dialog.GetComponent<DialogWindowUI>();
            dialogScript.InputField.value = Profile.ProfileManager.Instance.currentProfile().name;
            dialogScript.Show();
            while (dialog != null)
            {
                yield return new WaitForEndOfFrame();
            }

            Singleton<GameManager>.Instance.LeaderboardManager.RemoveZeros();
        }

    	// The summary compares the score with the old best before the profile best is updated.
    	m_summaryRoot.SetScore((int)m_points);
    	setNewPlayerScores((int)m_points);
    	// ShowSummary is invoked with zero delay rather than called directly; it activates the
    	// summary that setNewPlayerScores saved.
    	Invoke ("ShowSummary", 0);

        // Announces the leaderboard change and asks for ads to be hidden once the summary is
        // queued.
        Singleton<GameManager>.Instance.EventManager.CallOnLeaderboardChangeEvent(new EventData("OnLeaderboardChangeEvent"));
        Singleton<GameManager>.Instance.EventManager.CallOnHideAdsEvent(new EventData("OnHideAdsEvent"));
        
    }
}
