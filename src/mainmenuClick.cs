/*
 * Drives the main-menu slide animations. Each GameObject in arr carries an NGUI TweenPosition that
 * plays forward when a game starts and in reverse when returning to the menu. btn_options is moved
 * separately with LeanTween, and after a start the global background slides sideways. The vertical
 * and horizontal layouts are told apart by GlobalGUIData.verticalInterface. Most targets are built
 * from Screen.height / 2 * the camera's orthographicSize, which the code uses as the top edge (its
 * negation as the bottom). startGameClick(false) schedules startBackTween by name through Invoke,
 * so renaming that method silently breaks the call.
 */
using UnityEngine;

public class mainmenuClick : MonoBehaviour
{
    /// <summary>
    /// Duration in seconds of every LeanTween move of btn_options here and of the background tween
    /// in startBackTweenInt.
    /// </summary>
    public const float DURATION_TWEEN_BACK = 0.2f;
    public GameObject btn_options;
    /// <summary>
    /// Menu elements that must each have a TweenPosition; a missing one throws on
    /// GetComponent(...).to.
    /// </summary>
    public GameObject[] arr;
    public UICamera cameraInt;
	public GameObject spr_globalBg;
	
    /// <summary>
    /// Puts each element at its tween's end point, then sends it back. The element named
    /// "btn_Option" is handled differently: it drops in from above instead of reversing its NGUI
    /// tween.
    /// </summary>
    public void backToMenuClickRestart()
    {
        foreach (var obj in arr)
        {
            TweenPosition t = obj.GetComponent<TweenPosition>();
            // z is forced to 0 whatever the tween or current position holds.
            obj.transform.localPosition = new Vector3(t.to.x, t.to.y, 0);
            if (obj.name != "btn_Option")
            {
                // Reverse is started before ResetToBeginning, and the order matters: NGUI resets
                // relative to the current play direction.
                t.PlayReverse();
                t.ResetToBeginning();
            }
            else
            {
                float h = obj.GetComponent<BoxCollider>().size.y;
                // Screen.height / 2 is integer division, so an odd height truncates (1081 gives
                // 540). The button starts one collider height above the top edge.
                obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + h, obj.transform.localPosition.z);
                // Slides down to the top edge over mainMenuRoot.TIME_ANIM, easing out.
                LeanTween.moveLocal(obj, new Vector3(obj.transform.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize, obj.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad);
            }
        }
    }
    /// <summary>
    /// Snaps the given GameObject to its TweenPosition start point with z = 0. The object must have
    /// a TweenPosition.
    /// </summary>
    void onCompleteFunc(object e)
    {
        (e as GameObject).transform.localPosition = new Vector3((e as GameObject).GetComponent<TweenPosition>().from.x, (e as GameObject).GetComponent<TweenPosition>().from.y, 0);
    }
    /// <summary>
    /// optionsClick false means the options button itself must also move. It is first placed at the
    /// left edge, a quarter of the screen height up, then shortTweenUp moves it.
    /// </summary>
    public void backToMenuClick(bool optionsClick)
    {
        if (!optionsClick)
        {
            // In the vertical layout shortTweenUp(true) overwrites this position with x = 0 at the
            // top edge. Only the horizontal layout keeps this x.
            btn_options.transform.localPosition = new Vector3(-Screen.width / 2f * cameraInt.GetComponent<Camera>().orthographicSize, Screen.height / 4f * cameraInt.GetComponent<Camera>().orthographicSize, 0);
            shortTweenUp(true);
        }
		
        foreach (var obj in arr)
        {
            TweenPosition t = obj.GetComponent<TweenPosition>();
            t.PlayReverse();
        }
    }
    /// <summary>
    /// true pushes btn_options up off the top edge; false brings it back down from above.
    /// </summary>
    public void startOptionAnimation(bool forwardClick)
    {
        if (forwardClick)
        {
            shortTweenUp(true);
        }
        else
        {
            shortTweenDown();
        }
    }
    /// <summary>
    /// Rewrites the NGUI tween end points of btn_options from its current position.
    /// TweenPosition.to and from are fields, so Set changes them in place. A GameObject named
    /// "menu_Options" must exist, or Find returns null and this throws.
    /// </summary>
    void correctBackTween()
    {
        if (GlobalGUI.GlobalGUIData.Instance.verticalInterface)
        {
            // Vertical: the end point is shifted right by the horizontal distance of menu_Options
            // from its parent's origin.
            btn_options.GetComponent<TweenPosition>().to.Set(btn_options.gameObject.transform.localPosition.x + Mathf.Abs(GameObject.Find("menu_Options").transform.localPosition.x),
                                                     btn_options.gameObject.transform.localPosition.y, 0);
        }
        else
        {
            btn_options.GetComponent<TweenPosition>().to.Set(btn_options.gameObject.transform.localPosition.x,
                                                     btn_options.gameObject.transform.localPosition.y, 0);
            // Horizontal: the start point is raised by the absolute start y of menu_Options' own
            // tween.
            btn_options.GetComponent<TweenPosition>().from.Set(btn_options.gameObject.transform.localPosition.x, btn_options.gameObject.transform.localPosition.y +
                                                           Mathf.Abs(GameObject.Find("menu_Options").GetComponent<TweenPosition>().from.y), 0);
        }
    }
    /// <summary>
    /// Public entry that option.showOption calls on btn_options when the panel opens.
    /// </summary>
    public void hackTween()
    {
        correctOptionsTween();
    }
    /// <summary>
    /// Moves btn_options to where it sits while the options panel is open. Vertical: x = 0, and it
    /// rises from the bottom edge by its collider height.
    /// </summary>
    void correctOptionsTween()
    {
        BoxCollider opSize = btn_options.GetComponent<BoxCollider>();
        if (GlobalGUI.GlobalGUIData.Instance.verticalInterface)
        {
            btn_options.gameObject.transform.localPosition = new Vector3(0, btn_options.transform.localPosition.y, btn_options.transform.localPosition.z);
            LeanTween.moveLocal(btn_options.gameObject, new Vector3(0, -Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + opSize.size.y, btn_options.transform.localPosition.z), DURATION_TWEEN_BACK);
        }
        else
        {
            btn_options.gameObject.transform.localPosition = new Vector3(btn_options.transform.localPosition.x, btn_options.transform.localPosition.y, btn_options.transform.localPosition.z);
            // Horizontal: the target drops by the absolute y of menu_Options, then rises by the
            // collider height plus 8 units.
            LeanTween.moveLocal(btn_options.gameObject, new Vector3(btn_options.transform.localPosition.x, btn_options.transform.localPosition.y
                                                                                    - Mathf.Abs(GameObject.Find("menu_Options").transform.localPosition.y)
                                                                                    + opSize.size.y + 8, btn_options.transform.localPosition.z), DURATION_TWEEN_BACK);
        }
    }
    /// <summary>
    /// Starts the button one collider height above the top edge and slides it down to the edge.
    /// </summary>
    void shortTweenDown()
    {
        BoxCollider opSize = btn_options.GetComponent<BoxCollider>();
        if (GlobalGUI.GlobalGUIData.Instance.verticalInterface)
        {
            btn_options.gameObject.transform.localPosition = new Vector3(0, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + opSize.size.y, btn_options.transform.localPosition.z);
            LeanTween.moveLocal(btn_options.gameObject, new Vector3(0, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize, btn_options.transform.localPosition.z), DURATION_TWEEN_BACK);
        }
        else
        {
            btn_options.gameObject.transform.localPosition = new Vector3(btn_options.transform.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + opSize.size.y, btn_options.transform.localPosition.z);
            LeanTween.moveLocal(btn_options.gameObject, new Vector3(btn_options.transform.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize, btn_options.transform.localPosition.z), DURATION_TWEEN_BACK);
        }
    }
    /// <summary>
    /// Reverse of shortTweenDown: slides the button from the top edge up by its collider height.
    /// With needTweenOptionBtn false nothing moves.
    /// </summary>
    void shortTweenUp(bool needTweenOptionBtn)
    {
        if (GlobalGUI.GlobalGUIData.Instance.verticalInterface)
        {
            BoxCollider opSize = btn_options.GetComponent<BoxCollider>();
            if (needTweenOptionBtn)
            {
                // Vertical only: the start point is reset to x = 0 at the top edge. The horizontal
                // branch starts from wherever the button is.
                btn_options.gameObject.transform.localPosition = new Vector3(0, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize, btn_options.transform.localPosition.z);
                LeanTween.moveLocal(btn_options.gameObject, new Vector3(0, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + opSize.size.y, btn_options.transform.localPosition.z), DURATION_TWEEN_BACK);
            }
                                          
        }
        else
        {
            BoxCollider opSize = btn_options.GetComponent<BoxCollider>();
            if (needTweenOptionBtn)
            {
                btn_options.gameObject.transform.localPosition = new Vector3(btn_options.transform.localPosition.x, btn_options.transform.localPosition.y, btn_options.transform.localPosition.z);
                LeanTween.moveLocal(btn_options.gameObject, new Vector3(btn_options.transform.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + opSize.size.y, btn_options.transform.localPosition.z), DURATION_TWEEN_BACK);
            }                         
        }
    }
    /// <summary>
    /// Parameterless wrapper, equal to startGameClick(false).
    /// </summary>
    public void startGameNotOptionsClick()
    {
        startGameClick(false);
    }
    /// <summary>
    /// Plays every arr tween forward. When options triggered the start, btn_options is first placed
    /// for the open panel. Otherwise startBackTween follows 0.8 s later.
    /// </summary>
    public void startGameClick(bool optionsClick, bool needTutorial = false)
    {
        if (!optionsClick)
        {
            // With false, shortTweenUp only reads the collider, so no button moves on this path.
            shortTweenUp(false);
        }
        else
        {
            correctOptionsTween();
        }

        foreach (var obj in arr)
        {
            TweenPosition t = obj.GetComponent<TweenPosition>();
            t.PlayForward();
        }
        if (!optionsClick)
        {
            // Invoke looks the method up by its string name, and the 0.8 s delay is independent of
            // the tweens' own durations.
            Invoke("startBackTween", 0.8f);
        }
    }
    void startBackTweenTutorial()
    {
        startBackTweenInt(true);
    }
    void startBackTween()
    {
        startBackTweenInt();
    }
    /// <summary>
    /// Resets btn_options and slides spr_globalBg to the right. needTutorial true leaves the
    /// button's position as it is and only resets its rotation.
    /// </summary>
    void startBackTweenInt(bool needTutorial = false)
    {
        if (!needTutorial)
        {
            btn_options.transform.localPosition = new Vector3(0,
                                          Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize, 0);
        }
        // Rotation is cleared on both paths.
        btn_options.transform.eulerAngles = new Vector3 (0, 0, 0);

        TweenPosition t = spr_globalBg.GetComponent<TweenPosition>();
        t.duration = DURATION_TWEEN_BACK;

        // UIWidget.width is an int, so width / 2 truncates before scaling. Example: width 2048,
        // scale 1, Screen.width 1920, orthographicSize 1 gives scx = 1024 + 960 = 1984.
        float scx = spr_globalBg.GetComponent<UIWidget>().width / 2 * spr_globalBg.transform.localScale.x
            						+ Screen.width / 2 * cameraInt.GetComponent<Camera>().orthographicSize; 
        // from and to are in local space, the space TweenPosition works in.
        t.from.Set(spr_globalBg.transform.localPosition.x, spr_globalBg.transform.localPosition.y, spr_globalBg.transform.localPosition.z);
        t.to.Set(spr_globalBg.transform.localPosition.x + scx, spr_globalBg.transform.localPosition.y, spr_globalBg.transform.localPosition.z);
        // Resetting before PlayForward makes the tween start at the freshly set from, not at its
        // last sampled point.
        t.ResetToBeginning();
        t.PlayForward();
    }
}
