/*
 * Runs a two-screen help overlay. startShow or startShowSlide brings it in. A horizontal swipe or
 * ButtonDotOnClick slides the panel between screen 1 and screen 2. startHideSlide sends it away.
 * Showing and hiding both drive four vertical tweens (cont_Up and cont_Down under cont_LeftHelp
 * and cont_RightHelp) between y 0 and half the menuHelp collider height, then switch this object
 * and the CameraPopUp object on or off. currentScreen and detectSwipe are the shared state: Update
 * reads swipes only while detectSwipe is true, and the swipe methods move the page dots to match
 * currentScreen.
 */
using System.Collections.Generic;
using System.Linq;
using GlobalGUI;
using UnityEngine;

public class HelpMenuGUI : MonoBehaviour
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
    /// Local x and y for the four tutorial slots, read by index 0 to 3 in setTutorials, so it needs
    /// at least four entries.
    /// </summary>
    public Vector2[] CorrectPosArr;
    private bool detectSwipe;
    /// <summary>
    /// Found by name on first use and then cached, because GameObject.Find only returns active
    /// objects and startHideSlide deactivates this one.
    /// </summary>
    private GameObject CameraPopUp;
    private int currentScreen = 1;
    private Vector2 TouchPos = Vector2.one;


    #endregion


    #region method Definitions
    /// <summary>
    /// Plays the closing animation. The overlay's TweenAlpha is switched off first, the Down halves
    /// slide down and the Up halves slide up from y 0, CameraPopUp is hidden at once, and hideMenu
    /// runs later.
    /// </summary>
    public void startHideSlide()
    {
        menuHelp.GetComponent<TweenAlpha>().enabled = false;

        TweenPosition ChangeTween = menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").FindChild("cont_Down").gameObject.GetComponent<TweenPosition>();

        setAndRunTween(ChangeTween, true);
        setAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").FindChild("cont_Up").gameObject.GetComponent<TweenPosition>(), false);
        setAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").FindChild("cont_Down").gameObject.GetComponent<TweenPosition>(), true);
        setAndRunTween(menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").FindChild("cont_Up").gameObject.GetComponent<TweenPosition>(), false);
        if (CameraPopUp == null)
        {
            CameraPopUp = GameObject.Find("CameraPopUp");
        }
        CameraPopUp.SetActive(false);
        // The wait comes from the left Down tween alone: delay 0.2 and duration 0.5 deactivate the
        // menu after 0.7 seconds.
        Invoke("hideMenu", ChangeTween.delay + ChangeTween.duration);

    }

    /// <summary>
    /// Aims a tween from y 0 outward by half the menuHelp collider height, downward when down is
    /// true. A collider 1536 high gives to.y -768 or +768. Each call also sets currentScreen back
    /// to 1.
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
    /// Reverse of setAndRunTween: the tween ends at y 0 and starts half the collider height below
    /// or above it, so the halves close in from where a hide left them.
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
    /// Sizes the clip rect of panelSlide. A 1080 by 1920 screen with orthographicSize 1 and an
    /// option button collider 100 high gives a rect 980 wide and 1920 high at 0, 0.
    /// </summary>
    public void setPanel()
    {
        UIPanel panel = panelSlide.transform.GetComponent<UIPanel>();
        // A height in world units: screen pixels times orthographic size.
        float panelHeight = (float)Screen.height * cameraInt.GetComponent<Camera>().orthographicSize;
        panel.SetRect(0, 0, ((float)Screen.width * cameraInt.GetComponent<Camera>().orthographicSize - btn_Option.GetComponent<BoxCollider>().size.y), panelHeight);
    }

    /// <summary>
    /// Slide-in entry. It resets the dots, moves the back button to the coordinates reported by the
    /// option component on btn_Option, puts the swipe panel on its first screen (x 768 in the
    /// vertical layout, otherwise 0) and tweens the four halves in to y 0. showMenu runs
    /// immediately, not after the tweens.
    /// </summary>
    public void startShowSlide()
    {
        setDotOne();
        GameObject btn_back = menuHelp.transform.FindChild("btn_back").gameObject;
        Vector3 btn_back_coords = GameObject.Find("btn_Option").GetComponent<option>().getBtnBackCoords();
        btn_back.transform.localPosition = new Vector3(btn_back_coords.x, btn_back_coords.y, btn_back_coords.z);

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
        // The x cancels this object's local x and the local x of menuHelp's parent. The y is half
        // the screen height in local units minus half the button height. Screen.height / 2 is
        // integer division, so height 1920, orthographicSize 1 and a button 100 high give y 910
        // and z 0.
        btn_back.transform.localPosition = new Vector3(-this.transform.localPosition.x - this.menuHelp.transform.parent.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize - btn_back.GetComponent<BoxCollider>().size.y / 2);
        showFirstHelp();
        // Set before the fade ends, so swipes are read while the overlay is still fading in.
        detectSwipe = true;
    }

    /// <summary>
    /// Moves the four given objects under tutorial1 to tutorial4 in list order, each at its
    /// CorrectPosArr position with z 1, scale 100 and active. The list needs at least four items;
    /// later items are ignored.
    /// </summary>
    public void setTutorials(ref List<GameObject> list)
    {
        list[0].transform.parent = tutorial1.transform;
        list[0].transform.localPosition = new Vector3(CorrectPosArr[0].x, CorrectPosArr[0].y, 1);
        list[0].SetActive(true);
        list[0].transform.localScale = new Vector3(100,100,100);

        list[1].transform.parent = tutorial2.transform;
        list[1].transform.localPosition = new Vector3(CorrectPosArr[1].x, CorrectPosArr[1].y, 1);
        list[1].transform.localScale = new Vector3(100,100,100);
        list[1].SetActive(true);

        list[2].transform.parent = tutorial3.transform;
        list[2].transform.localPosition = new Vector3(CorrectPosArr[2].x, CorrectPosArr[2].y, 1);
        list[2].transform.localScale = new Vector3(100,100,100);
        list[2].SetActive(true);


        list[3].transform.parent = tutorial4.transform;
        list[3].transform.localPosition = new Vector3(CorrectPosArr[3].x, CorrectPosArr[3].y, 1);
        list[3].transform.localScale = new Vector3(100,100,100);
        list[3].SetActive(true);
    }

    /// <summary>
    /// Marks screen two: spr_dotSel goes to x -43 and spr_dot to x 13, both at y -850 in the
    /// vertical layout or y -700 otherwise. There are no null checks here.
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
            transform.FindChild("spr_dotSel").transform.localPosition = new Vector3(-43, -700, 0);
            transform.FindChild("spr_dot").transform.localPosition = new Vector3(13, -700, 0);
        }
    }

    /// <summary>
    /// Swaps the dots back to the screen one x values and keeps their y; a missing dot is skipped.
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
    /// Puts the swipe panel on screen one and fades this object in from alpha 0 to 1 after a 1
    /// second delay. showMenu is invoked after delay plus duration, for example 1 + 0.5 = 1.5
    /// seconds.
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

    private void showMenu()
    {
        if (CameraPopUp == null)
        {
            CameraPopUp = GameObject.Find("CameraPopUp");
        }
        CameraPopUp.SetActive(true);
        gameObject.SetActive(true);
        detectSwipe = true;
    }

    /// <summary>
    /// Tweens the swipe panel from its current x, so an interrupted slide carries on from where it
    /// stopped. In the vertical layout the target is a quarter of this object's collider width
    /// (width 3072 gives 768, the x startShowSlide uses), otherwise 0.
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
        // Set back to true as soon as the tween starts, so the false that Update set lasts only
        // until this call.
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

    private void swipeToSecondHelp()
    {
        currentScreen = 2;
        setDotTwo();
        GameObject sliding_panel = gameObject.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").gameObject;
        TweenPosition tp = sliding_panel.GetComponent<TweenPosition>();
        float currentX = sliding_panel.transform.localPosition.x;

        tp.ResetToBeginning();
        tp.from.x = currentX;
        // Mirror of the screen one target: width 3072 gives -768 in the vertical layout; otherwise
        // the target is -2400.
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
    /// Stops early if either dot is missing. Calling setDotTwo and then setDotOne leaves the dots
    /// at the y for the current layout, with the screen one x values. In the horizontal layout the
    /// swipe panel goes to x 0 and the left and right help blocks to -1200 and 1200, keeping their
    /// y and z.
    /// </summary>
    private void Start()
    {
        if(transform.FindChild("spr_dotSel") == null || transform.FindChild("spr_dot") == null)
        {
            return;
        }
        setDotTwo();
        setDotOne();
        if (!GlobalGUIData.Instance.verticalInterface)
        {
            menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").transform.localPosition = new Vector3(0, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").transform.localPosition.y, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").transform.localPosition.z);
            menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").transform.localPosition = new Vector3(-1200, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").transform.localPosition.y, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_LeftHelp").transform.localPosition.z);
            menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").transform.localPosition = new Vector3(1200, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").transform.localPosition.y, menuHelp.transform.FindChild("cont_Panel").FindChild("cont_SwipePanel").FindChild("cont_RightHelp").transform.localPosition.z);
        }
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    private void Update()
    {
        // A swipe is a press and a release more than 50 pixels apart horizontally. Moving right on
        // screen 2 goes to screen 1, moving left on screen 1 goes to screen 2, and anything
        // shorter does nothing.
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

                // A press at x 300 and a release at x 351 on screen 2 go back to screen 1; a
                // release at 350 does not.
                if (Input.GetTouch(index).position.x > TouchPos.x + 50 && currentScreen == 2)
                {
                    detectSwipe = false;
                    swipeToFirstHelp();
                }
                if (Input.GetTouch(index).position.x < TouchPos.x - 50 && currentScreen == 1)
                {
                    detectSwipe = false;
                    swipeToSecondHelp();
                }
            }
        }
        else
        {


            // Mouse fallback when no touch is present. TouchPos starts at (1, 1), so a release
            // with no recorded press is measured from x 1.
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
                if (Input.mousePosition.x < TouchPos.x - 50 && currentScreen == 1)
                {
                    detectSwipe = false;
                    swipeToSecondHelp();
                }
            }
        }
    }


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
