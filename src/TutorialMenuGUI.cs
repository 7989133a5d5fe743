/*
 * Runs a two-screen tutorial overlay and fills its four illustration slots. switchMenus loads the
 * tutorial1 to tutorial4 prefabs from Resources, reparents the instances into the slots through
 * setTutorials, slides the overlay in with startShowSlide and sizes the clip panel with setPanel.
 * After that, swipes read in Update or ButtonDotOnClick move the panel between screen 1 and screen
 * 2. startHideSlide tweens the halves apart and deactivates the object. currentScreen and
 * detectSwipe are shared by the swipe, show and hide methods, and isTutorialsInited decides
 * whether switchMenus first removes the previous illustrations.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalGUI;
using UnityEngine;

public class TutorialMenuGUI : MonoBehaviour
{
    #region field Definitions
    public UICamera cameraInt;
    public GameObject btn_Option;
    public GameObject menuHelp;
    public GameObject menu_Options;
    public GameObject panelSlide;
    public GameObject tutorial1;
    public GameObject tutorial2;
    public GameObject tutorial3;
    public GameObject tutorial4;
    /// <summary>
    /// Local x and y for the four slots, indexed 0 to 3 by setTutorials; at least four entries are
    /// required.
    /// </summary>
    public Vector2[] CorrectPosArr;
    private bool detectSwipe;
    /// <summary>
    /// False until the first switchMenus call, so the first call has nothing to destroy.
    /// </summary>
    private bool isTutorialsInited = false;
    private int currentScreen = 1;
    private Vector2 TouchPos = Vector2.one;
    #endregion


    #region method Definitions
    /// <summary>
    /// Closing animation: the overlay's alpha tween is switched off, the four halves tween outward
    /// from y 0 by half the menuHelp collider height, and hideMenu is invoked once the left Down
    /// tween's delay plus duration has passed.
    /// </summary>
    public void startHideSlide()
    {
        menuHelp.GetComponent<TweenAlpha>().enabled = false;

        TweenPosition ChangeTween = menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").FindChild("cont_Down").gameObject.GetComponent<TweenPosition>();

        setAndRunTween(ChangeTween, true);
        setAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").FindChild("cont_Up").gameObject.GetComponent<TweenPosition>(), false);
        setAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").FindChild("cont_Down").gameObject.GetComponent<TweenPosition>(), true);
        setAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").FindChild("cont_Up").gameObject.GetComponent<TweenPosition>(), false);
        Invoke("hideMenu", ChangeTween.delay + ChangeTween.duration);
    }


    public void switchMenus()
    {
        // From the second call on, the illustrations of the last call, each the last child of its
        // slot, are destroyed before setTutorials reparents the new ones into the slots.
        if (isTutorialsInited)
        {
            // Each slot must still hold at least one child on later calls, or GetChild(-1) throws.
            // Destroy takes effect at the end of the frame.
            Destroy(tutorial1.transform.GetChild(tutorial1.transform.childCount - 1).gameObject);
            Destroy(tutorial2.transform.GetChild(tutorial2.transform.childCount - 1).gameObject);
            Destroy(tutorial3.transform.GetChild(tutorial3.transform.childCount - 1).gameObject);
            Destroy(tutorial4.transform.GetChild(tutorial4.transform.childCount - 1).gameObject);
        }
        isTutorialsInited = true;
        List<GameObject> list = new List<GameObject>();
        // Loaded by name from any Resources folder; the instances are then passed to setTutorials
        // in slot order 1 to 4.
        GameObject prefab1 = Resources.Load("tutorial1") as GameObject;
        GameObject prefab2 = Resources.Load("tutorial2") as GameObject;
        GameObject prefab3 = Resources.Load("tutorial3") as GameObject;
        GameObject prefab4 = Resources.Load("tutorial4") as GameObject;
        GameObject instance = Instantiate(prefab1);
        GameObject instance2 = Instantiate(prefab2);
        GameObject instance3 = Instantiate(prefab3);
        GameObject instance4 = Instantiate(prefab4);
        list.Add(instance);
        list.Add(instance2);
        list.Add(instance3);
        list.Add(instance4);
        // setTutorials runs before startShowSlide, so the illustrations are already in their slots
        // when the overlay becomes active.
        setTutorials(ref list);
        startShowSlide();
        setPanel();
    }


    /// <summary>
    /// Aims a tween from y 0 to half the collider height below (down) or above it. A height of 2048
    /// gives -1024 or +1024. It also sets currentScreen back to 1 on every call.
    /// </summary>
    private void setAndRunTween(TweenPosition tp, bool down)
    {
        currentScreen = 1;
        tp.ResetToBeginning();
        tp.from.y = 0;
        if (down)
        {
            tp.to.y = tp.from.y - menuHelp.GetComponent<BoxCollider>().size.y / 2;
        }
        else
        {
            tp.to.y = tp.from.y + menuHelp.GetComponent<BoxCollider>().size.y / 2;
        }
        tp.PlayForward();
    }

    /// <summary>
    /// Tween ends at y 0 and starts half the collider height away, so the halves close in from the
    /// positions a hide left them at; currentScreen is untouched.
    /// </summary>
    private void setStartAndRunTween(TweenPosition tp, bool down)
    {
        tp.ResetToBeginning();

        tp.to.y = 0;
        if (down)
        {
            tp.from.y = tp.to.y - menuHelp.GetComponent<BoxCollider>().size.y / 2;
        }
        else
        {
            tp.from.y = tp.to.y + menuHelp.GetComponent<BoxCollider>().size.y / 2;
        }
        tp.PlayForward();
    }

    /// <summary>
    /// Clip rect is the screen size scaled by orthographicSize, with the option button collider
    /// height taken off the width. For example, 1080 by 1920 at size 1 with a 100 high button gives
    /// 980 by 1920.
    /// </summary>
    public void setPanel()
    {
        UIPanel panel = panelSlide.transform.GetComponent<UIPanel>();
        float panelHeight = (float)Screen.height * cameraInt.GetComponent<Camera>().orthographicSize;
        panel.SetRect(0, 0, ((float)Screen.width * cameraInt.GetComponent<Camera>().orthographicSize - btn_Option.GetComponent<BoxCollider>().size.y), panelHeight);
    }

    /// <summary>
    /// Slide-in entry: menu_Options goes to its local origin, the dots are reset, the swipe panel
    /// goes to its first screen (768 in the vertical layout, otherwise 0) and the four halves tween
    /// in to y 0. showMenu is called without waiting for the tweens.
    /// </summary>
    public void startShowSlide()
    {
        menu_Options.transform.localPosition = Vector3.zero;
        setDotOne();

        GameObject sliding_panel = gameObject.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").gameObject;

        if (GlobalGUIData.Instance.verticalInterface)
        {
            sliding_panel.transform.localPosition = new Vector3(768, sliding_panel.transform.localPosition.y, 0);
        }
        else
        {
            sliding_panel.transform.localPosition = new Vector3(0, sliding_panel.transform.localPosition.y, 0);
        }

        TweenPosition ChangeTween = menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").FindChild("cont_Down").gameObject.GetComponent<TweenPosition>();
        setStartAndRunTween(ChangeTween, true);
        setStartAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").FindChild("cont_Up").gameObject.GetComponent<TweenPosition>(), false);
        setStartAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").FindChild("cont_Down").gameObject.GetComponent<TweenPosition>(), true);
        setStartAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").FindChild("cont_Up").gameObject.GetComponent<TweenPosition>(), false);

        showMenu();
    }

    public void startShow()
    {
        setDotOne();
        GameObject btn_back = menuHelp.transform.FindChild("btn_back").gameObject;
        // The x cancels this object's local x and the local x of menuHelp's parent. The y is the
        // top of the screen in local units less half the button height. Screen.height / 2
        // truncates, so 1921 counts as 960.
        btn_back.transform.localPosition = new Vector3(-this.transform.localPosition.x - this.menuHelp.transform.parent.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize - btn_back.GetComponent<BoxCollider>().size.y / 2);
        showFirstHelp();
        // Enabled at once, although showMenu also sets it after the fade.
        detectSwipe = true;
    }

    /// <summary>
    /// Parents list items 0 to 3 under tutorial1 to tutorial4, placing each at its CorrectPosArr
    /// entry with z 1 and scale 100, then activates it. Fewer than four items or positions throws.
    /// </summary>
    public void setTutorials(ref List<GameObject> list)
    {
        list[0].transform.parent = tutorial1.transform;
        list[0].transform.localPosition = new Vector3(CorrectPosArr[0].x, CorrectPosArr[0].y, 1);
        list[0].SetActive(true);
        list[0].transform.localScale = new Vector3(100, 100, 100);

        list[1].transform.parent = tutorial2.transform;
        list[1].transform.localPosition = new Vector3(CorrectPosArr[1].x, CorrectPosArr[1].y, 1);
        list[1].transform.localScale = new Vector3(100, 100, 100);
        list[1].SetActive(true);

        list[2].transform.parent = tutorial3.transform;
        list[2].transform.localPosition = new Vector3(CorrectPosArr[2].x, CorrectPosArr[2].y, 1);
        list[2].transform.localScale = new Vector3(100, 100, 100);
        list[2].SetActive(true);


        list[3].transform.parent = tutorial4.transform;
        list[3].transform.localPosition = new Vector3(CorrectPosArr[3].x, CorrectPosArr[3].y, 1);
        list[3].transform.localScale = new Vector3(100, 100, 100);
        list[3].SetActive(true);
    }

    /// <summary>
    /// Marks screen two by putting spr_dotSel at x -43 and spr_dot at x 13, at y -850 in the
    /// vertical layout or y -1100 otherwise. Both dots must exist.
    /// </summary>
    private void setDotTwo()
    {
        if (GlobalGUIData.Instance.verticalInterface)
        {
            transform.FindChild("spr_dotSel").transform.localPosition = new Vector3(-43, -850, 0);
            transform.FindChild("spr_dot").transform.localPosition = new Vector3(13, -850, 0);
        }
        else
        {
            transform.FindChild("spr_dotSel").transform.localPosition = new Vector3(-43, -1100, 0);
            transform.FindChild("spr_dot").transform.localPosition = new Vector3(13, -1100, 0);
        }
    }

    /// <summary>
    /// Puts the dots back to the screen one x values, keeps their y, and skips a dot that is
    /// missing.
    /// </summary>
    private void setDotOne()
    {
        Transform currentDot = transform.FindChild("spr_dot");
        if (currentDot != null)
        {
            currentDot.localPosition = new Vector3(-43, currentDot.localPosition.y, 0);
        }
        currentDot = transform.FindChild("spr_dotSel");
        if (currentDot != null)
        {
            currentDot.localPosition = new Vector3(13, currentDot.localPosition.y, 0);
        }
    }

    /// <summary>
    /// Puts the swipe panel on screen one, then fades this object from alpha 0 to 1 after a 1
    /// second delay. showMenu is invoked once delay plus duration has passed.
    /// </summary>
    private void showFirstHelp()
    {
        GameObject sliding_panel = gameObject.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").gameObject;
        sliding_panel.transform.localPosition = new Vector3(GlobalGUIData.Instance.verticalInterface ? 768 : 0, sliding_panel.transform.localPosition.y, 0);
        GetComponent<TweenAlpha>().from = 0;
        GetComponent<TweenAlpha>().to = 1;
        GetComponent<TweenAlpha>().delay = 1;
        GetComponent<TweenAlpha>().PlayForward();
        Invoke("showMenu", GetComponent<TweenAlpha>().delay + GetComponent<TweenAlpha>().duration);
    }

    private void hideMenu()
    {
        gameObject.SetActive(false);
        detectSwipe = false;

    }

    /// <summary>
    /// Only this object is activated here; it is reached directly from startShowSlide and by Invoke
    /// from showFirstHelp.
    /// </summary>
    private void showMenu()
    {
        gameObject.SetActive(true);
        detectSwipe = true;
    }

    /// <summary>
    /// Starts from the panel's current x, so a slide that is still running carries on from where it
    /// is. The target is a quarter of this object's collider width in the vertical layout (3072
    /// gives 768), otherwise 0.
    /// </summary>
    private void swipeToFirstHelp()
    {
        currentScreen = 1;
        setDotOne();
        GameObject sliding_panel = gameObject.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").gameObject;
        TweenPosition tp = sliding_panel.GetComponent<TweenPosition>();
        float currentX = sliding_panel.transform.localPosition.x;

        tp.ResetToBeginning();
        tp.from.x = currentX;
        tp.to.x = gameObject.GetComponent<BoxCollider>().size.x / 4;
        if (!GlobalGUIData.Instance.verticalInterface)
        {
            tp.to.x = 0;
        }
        tp.Play();
        // Re-enabled immediately after Update cleared it, so another swipe can be read while this
        // tween plays.
        detectSwipe = true;
        hidePopUps();
        Invoke("showPopUps", tp.duration + tp.delay);
    }

    public void hidePopUps()
    {

    }

    public void showPopUps()
    {

    }

    /// <summary>
    /// Goes to screen two: minus a quarter of the collider width in the vertical layout, for
    /// example -768 for 3072; otherwise -2400.
    /// </summary>
    private void swipeToSecondHelp()
    {
        currentScreen = 2;
        setDotTwo();
        GameObject sliding_panel = gameObject.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").gameObject;
        TweenPosition tp = sliding_panel.GetComponent<TweenPosition>();
        float currentX = sliding_panel.transform.localPosition.x;

        tp.ResetToBeginning();
        tp.from.x = currentX;
        tp.to.x = -gameObject.GetComponent<BoxCollider>().size.x / 4;
        if (!GlobalGUIData.Instance.verticalInterface)
        {
            tp.to.x = -2400;
        }
        tp.Play();
        detectSwipe = true;

        hidePopUps();
        Invoke("showPopUps", tp.duration + tp.delay);
    }
    #endregion

    #region builtin_Methods


    /// <summary>
    /// Calling setDotTwo and then setDotOne sets the dot y for the layout and leaves the screen one
    /// x values. In the horizontal layout spr_back turns 90 degrees about z and moves to y -500,
    /// the swipe panel goes to x 0, the help blocks go to -1200 and 1200, and btn_Play goes to
    /// 2400. A panel x of -2400 places btn_Play at x 0 in the panel's parent.
    /// </summary>
    private void Start()
    {
        setDotTwo();
        setDotOne();
        if (!GlobalGUIData.Instance.verticalInterface)
        {
            menuHelp.transform.FindChild("spr_back").transform.localRotation = Quaternion.Euler(0, 0, 90);
            menuHelp.transform.FindChild("spr_back").transform.localPosition = new Vector3(0, -500, 0);
            menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").transform.localPosition = new Vector3(0, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").transform.localPosition.y, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").transform.localPosition.z);
            menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").transform.localPosition = new Vector3(-1200, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").transform.localPosition.y, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").transform.localPosition.z);
            menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").transform.localPosition = new Vector3(1200, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").transform.localPosition.y, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").transform.localPosition.z);
            menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("btn_Play").transform.localPosition = new Vector3(2400, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("btn_Play").transform.localPosition.y, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("btn_Play").transform.localPosition.z);
        }
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    private void Update()
    {
        // Swipes count only when the press and release x differ by more than 50 pixels, and only
        // in the direction that leaves the current screen.
        if (!detectSwipe)
        {
            return;
        }

        if (Input.touchCount > 0)
        {
            
            int index = 0;
            if (Input.GetTouch(index).phase == TouchPhase.Began)//touch begins
            {

                TouchPos = Input.GetTouch(index).position;
                return;
            }
            else if (Input.GetTouch(index).phase == TouchPhase.Ended)//touch ends
            {

                // Press at 300 and release at 351 on screen 2 goes back to screen 1; a release at
                // 350 does nothing.
                if (Input.GetTouch(index).position.x > TouchPos.x + 50 && currentScreen == 2 )
                {
                    detectSwipe = false;
                    swipeToFirstHelp();
                }
                // Cannot pass in the same frame as the check above, since one needs the release
                // beyond TouchPos + 50 and the other below TouchPos - 50.
                if (Input.GetTouch(index).position.x < TouchPos.x - 50 && currentScreen == 1 )
                {
                    detectSwipe = false;
                    swipeToSecondHelp();
                }
            }
        }
        else
        {
            
            
            // Mouse fallback, used only while no touch is present. Press and release can arrive in
            // the same frame and are then both handled.
            if (Input.GetMouseButtonDown(0))
            {
                TouchPos = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {

                if (Input.mousePosition.x > TouchPos.x + 50 && currentScreen == 2)
                {
                    detectSwipe = false;
                    swipeToFirstHelp();
                }
                if (Input.mousePosition.x < TouchPos.x - 50 && currentScreen == 1 )
                {
                    detectSwipe = false;
                    swipeToSecondHelp();
                }
            }
        }
    }


    /// <summary>
    /// Toggles the screen; a currentScreen other than 1 or 2 does nothing.
    /// </summary>
    public void ButtonDotOnClick()
    {
        if (currentScreen == 1)
        {
            swipeToSecondHelp();
        }
        else if (currentScreen == 2)
        {
            swipeToFirstHelp();
        }
    }

    #endregion
}
