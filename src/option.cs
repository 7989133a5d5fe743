/*
 * Runs the options panel. prepareTweensOption reads option names from a JSON TextAsset and drops
 * the ones that don't fit the platform. It then lays out the matching children of
 * cont_buttonsFromEditor: a single list in the vertical layout, or two columns plus an optional
 * bottom button in the horizontal one. showOption and hideOption slide optionsMenu and btn_options
 * with LeanTween under StateGUI's tween lock, which onCompleteFunc releases when a tween finishes.
 * Update lets the first touch drag the panel if it began over the option button, then opens or
 * closes it by the screen half where it ended. In-game requests are passed to the ingameOption
 * component instead.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Sound;

public class option : MonoBehaviour
{
    public TextAsset optionJSONfile;
    public GameObject cont_buttonsFromEditor;
    public GameObject optionsMenu;
    public GameObject btn_options;
    public GameObject spr_Black;
    public GameObject btn_music;
    public GameObject btn_sound;
    public GameObject spr_back;
    public UICamera cameraInt;
    public UILabel txtVersion;

    List<GameObject> cont_buttons;
    List<string> listOps;
    /// <summary>
    /// showOption sets this false; hideOption, prepareTweensOption and a drag that ends low set it
    /// true. While it is false, showOption closes the panel instead.
    /// </summary>
    public static bool isEnabledButton = true;
    /// <summary>
    /// True while a touch drag of the panel is in progress. Only Update's Began case sets it.
    /// </summary>
    bool nowMoving = false;
    /// <summary>
    /// Set by optionOver and optionOut. A touch starts a drag only while this is true.
    /// </summary>
    bool isHhover = false;
    /// <summary>
    /// Distance from the touch's start point to the top edge, in local units. It keeps its last
    /// value when a touch begins in the lower half.
    /// </summary>
    float intYShift;
    GameObject _mainCamera;
    MinigameBase _minigameBase;
    MinigameScript _minigameScript;

    /// <summary>
    /// Caches the components Update and the show/hide sounds rely on. A GameObject named "Main
    /// Camera" must exist, or the next line throws.
    /// </summary>
    void Start()
    {
        txtVersion.text = "ver. " + Application.version;
		_mainCamera = GameObject.Find("Main Camera");
		_minigameScript = _mainCamera.GetComponent<MinigameScript>();
		_minigameBase = _mainCamera.GetComponent<MinigameBase>();
    }
    public void SetIngame()
    {
        ingameOption.setNotIngame();
    }
    public void completeTween()
    {
        StateGUI.Instance.completeTween();
    }
    /// <summary>
    /// Slides the panel away and the option button back to the top edge. Nothing happens while in
    /// game or while StateGUI reports a running tween.
    /// </summary>
    public void hideOption()
    {
		if (ingameOption.getIsIngame() || StateGUI.Instance.getStateTween()) 
		{
			return;
		}

		_minigameScript.PlaySoundHideOption();

        // The lock is released by onCompleteFunc, which the optionsMenu tween below calls when it
        // ends.
        StateGUI.Instance.lockTween("hideOption");
        isEnabledButton = true;
        GetComponent<optionState>().resetState();
        // Bottom edge of spr_back (its position minus half its scaled height), less half the
        // screen height.
        float y = -spr_back.GetComponent<UIWidget>().height / 2 * spr_back.transform.localScale.y + spr_back.transform.localPosition.y
            - Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize;
        // Shrinks the collider back from the 4000-wide size showOption gives it.
        btn_options.GetComponent<BoxCollider>().size = new Vector3(250, 136, 0);
        if (GlobalGUI.GlobalGUIData.Instance.verticalInterface)
        {
            LeanTween.moveLocal(optionsMenu, new Vector3(optionsMenu.gameObject.transform.localPosition.x, -y,
                                                                    optionsMenu.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce().setOnComplete(onCompleteFunc);
            LeanTween.moveLocal(btn_options, new Vector3(btn_options.gameObject.transform.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize,
                                                                   btn_options.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce();
        }
        else
        {
            // The collider height is cast to int, so size / 2 truncates. 901 gives 450.
            int size = (int)optionsMenu.GetComponent<BoxCollider>().size.y;
            // Parks the menu above the top edge, offset by half its height.
            float optionsMenuY = Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + size / 2;
            LeanTween.moveLocal(optionsMenu, new Vector3(optionsMenu.gameObject.transform.localPosition.x, optionsMenuY,
                                                             optionsMenu.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce().setOnComplete(onCompleteFunc);
            LeanTween.moveLocal(btn_options, new Vector3(btn_options.gameObject.transform.localPosition.x, Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize,
                                                            btn_options.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce();
        }
        GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow = true;

        // Fires after the tweens are started, not when they finish.
        Singleton<GameManager>.Instance.EventManager.CallOnHideEvent(new EventData("OnHideOptionEvent"));
    }
    /// <summary>
    /// Builds the button layout from the JSON list "arrs". Each name maps to a child called "btn_"
    /// + name, and a missing child throws on .gameObject. shiftX only moves the vertical-layout
    /// buttons sideways.
    /// </summary>
    public void prepareTweensOption(float shiftX)
    {
        isEnabledButton = true;
        JsonData jsonOption = JsonMapper.ToObject(optionJSONfile.text);

        listOps = new List<string>();

        for (int i = 0; i < jsonOption["arrs"].Count; i++)
        {
            // "login" is kept only on mobile platforms; "fullscreen" only off them.
            if (jsonOption["arrs"][i].ToString() == "login" && !Application.isMobilePlatform)
            {
                continue;
            }
            if (jsonOption["arrs"][i].ToString() == "fullscreen" && Application.isMobilePlatform)
            {
                continue;
            }
            listOps.Add(jsonOption["arrs"][i].ToString());
        }
        // Only logs unrecognised names; they stay in listOps and are still looked up as buttons.
        isCorrectList();
        int shiftDown;
        if (GlobalGUI.GlobalGUIData.Instance.verticalInterface)
        {
            shiftDown = (int)(btn_options.GetComponent<BoxCollider>().size.y);
            BoxCollider system_OptionCollider = optionsMenu.GetComponent<BoxCollider>();
            optionsMenu.transform.localPosition = new Vector3(0, system_OptionCollider.size.y, 0);
            optionsMenu.SetActive(true);

            float intYshift = 137f;
            float hM = 173;
            float mainmenuheight = 1829;
            // With a 136-high option button, (1829 - 173 - 136) / (n - 1) = 1520 / 4 = 380 for
            // five entries. With one entry the divisor is zero and the result is infinite.
            float betweenST = (mainmenuheight - hM - shiftDown) / (listOps.Count - 1);
            cont_buttons = new List<GameObject>();
            UIWidget allBtnsW = cont_buttonsFromEditor.GetComponent<UIWidget>();
            for (int i = 0; i < listOps.Count; i++)
            {
                cont_buttons.Add(cont_buttonsFromEditor.transform.FindChild("btn_" + listOps[i]).gameObject);
                cont_buttons[i].SetActive(true);
                // The delay grows with the index: with four entries, i = 1 gives 0.2 + 0.2 / 5 =
                // 0.24. Odd indices get the flag.
                cont_buttons[i].GetComponent<tweenButtonGUI>().setTweenParams(0.2f + 0.2f * i / (listOps.Count + 1), i % 2 != 0);
                // Keeping index 0 apart avoids infinity times zero, which is NaN, when only one
                // entry exists.
                if (i == 0)
                {
                    cont_buttons[i].transform.localPosition = new Vector3(allBtnsW.width / 2 - 500 + shiftX, intYshift - hM, cont_buttons[i].transform.localPosition.z);
                }
                else
                {
                    // Continuing the 380 example: y = 137 - 173 - 380 * i gives -36, -416, -796
                    // and so on.
                    cont_buttons[i].transform.localPosition = new Vector3(allBtnsW.width / 2 - 500 + shiftX, intYshift - hM - (betweenST) * i, cont_buttons[i].transform.localPosition.z);
                }
            }
            // Places spr_back so its bottom sits one unit below the screen's bottom edge.
            spr_back.transform.localPosition = new Vector3(0, -Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize +
                                                          spr_back.GetComponent<UIWidget>().height / 2 * spr_back.transform.localScale.y - 1);

        }
        else
        {
            BoxCollider system_OptionCollider = optionsMenu.GetComponent<BoxCollider>();
            optionsMenu.transform.localPosition = new Vector3(optionsMenu.transform.localPosition.x, base.gameObject.transform.localPosition.y + system_OptionCollider.size.y / (2F), 0);
            optionsMenu.SetActive(true);

            // An odd count leaves one button that cannot pair up; it goes alone at the bottom.
            bool exOdd = true;

            if (listOps.Count % 2 == 0)
            {
                exOdd = false;
            }

            // Every child is checked against the whole list, before the last entry is removed.
            for (int i = 0; i < cont_buttonsFromEditor.transform.childCount; i++)
            {
                // Substring(4) strips the first four characters of the child's name, the length of
                // "btn_". A child name shorter than that throws.
                if (!listOps.Exists(x => x == (cont_buttonsFromEditor.transform.GetChild(i).name).Substring(4)))
                {
                    // Unused buttons are parked at x = -501 and hidden.
                    cont_buttonsFromEditor.transform.GetChild(i).localPosition = new Vector3(-501,
                                                                    0, cont_buttonsFromEditor.transform.GetChild(i).localPosition.z);
                    cont_buttonsFromEditor.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
            if (exOdd)
            {
                showLastButton(listOps[listOps.Count - 1]);
                // Removed after positioning so the two columns below share the remaining, even
                // count.
                listOps.RemoveAt(listOps.Count - 1);
            }
            List<GameObject> column = new List<GameObject>();
            // The inner i++ plus the loop's own make i take 0, 2, 4 and so on, so this column gets
            // the even indices. The second loop yields 1, 3, 5 and so on. Example [music, sound,
            // help, credits, quit]: quit goes to the bottom, music and help go left, sound and
            // credits go right.
            for (int i = -1; i < listOps.Count; i++)
            {
                i++;
                if (i < listOps.Count)
                {
                    column.Add(cont_buttonsFromEditor.transform.FindChild("btn_" + listOps[i]).gameObject);
                    column[column.Count - 1].GetComponent<tweenButtonGUI>().setTweenParams(0.3f * i / (listOps.Count + 1), i % 2 == 0);
                }
            }
            float hM = 173;
            // Column span 1095, reduced by one button height (to 922) when the bottom slot is
            // used.
            float betweenST = 1147 - 52;
            if (exOdd)
            {
                betweenST -= hM;
            }
            setColumButtons(ref column, 139, 255, hM, betweenST, exOdd);
            // Reusing the list is fine because setColumButtons keeps no reference to it.
            column.Clear();

            for (int i = 0; i < listOps.Count; i++)
            {
                i++;
                if (i < listOps.Count)
                {
                    column.Add(cont_buttonsFromEditor.transform.FindChild("btn_" + listOps[i]).gameObject);
                    column[column.Count - 1].GetComponent<tweenButtonGUI>().setTweenParams(0.3f * i / (listOps.Count + 1), i % 2 == 0);
                }
            }
            setColumButtons(ref column, 1161, 255, hM, betweenST, exOdd);
        }
    }
    /// <summary>
    /// Opens the panel, or closes it if isEnabledButton is already false. The early return matches
    /// hideOption's.
    /// </summary>
    public void showOption()
    {
		if (ingameOption.getIsIngame() || StateGUI.Instance.getStateTween()) 
		{
			return;
		}

        if (!isEnabledButton)
        {
            hideOption();
            return;
        }

		_minigameScript.PlaySoundShowOption();
        
        StateGUI.Instance.lockTween("showOption");
        isEnabledButton = false;
        // Read before the next lines widen the collider.
        int allOptBtnsHeight = (int)btn_options.GetComponent<BoxCollider>().size.y;


        int optMenuHeight = (int)optionsMenu.GetComponent<BoxCollider>().size.y;
        // Widening happens before hackTween runs mainmenuClick.correctOptionsTween, which reads
        // this collider's height.
        btn_options.GetComponent<BoxCollider>().size = new Vector3(4000, 136, 0);
        btn_options.GetComponent<mainmenuClick>().hackTween();
        // Update saves and restores this state around showOption so a drag keeps its previous
        // state.
        GetComponent<optionState>().setState(stateType.state_option);
        BoxCollider bkgSize = GetComponent<BoxCollider>();

        if (GlobalGUI.GlobalGUIData.Instance.verticalInterface)
        {
            UIWidget cont_buttonsFromEditorW = optionsMenu.transform.FindChild("cont_Menus").
                                                    FindChild("cont_Buttons").gameObject.GetComponent<UIWidget>();
            // Centres cont_Buttons horizontally by shifting it left half its width.
            optionsMenu.transform.FindChild("cont_Menus").
                FindChild("cont_Buttons").transform.localPosition = new Vector3(-cont_buttonsFromEditorW.width / 2,
                                                                                optionsMenu.transform.FindChild("cont_Menus").
                                                                 FindChild("cont_Buttons").transform.localPosition.y, 0);
            BoxCollider mainBackCollider = optionsMenu.transform.FindChild("btn_back").gameObject.GetComponent<BoxCollider>();
            // Top-left corner, pushed 2 units outward and down by the option button height,
            // rounded to whole units.
            optionsMenu.transform.FindChild("btn_back").gameObject.transform.localPosition = new Vector3(Mathf.RoundToInt(-Screen.width / 2 * cameraInt.GetComponent<Camera>().orthographicSize - 2),
                Mathf.RoundToInt(Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize - allOptBtnsHeight + 2), mainBackCollider.transform.localPosition.z);
            LeanTween.moveLocal(optionsMenu, new Vector3(optionsMenu.gameObject.transform.localPosition.x, bkgSize.size.y,
                                                         optionsMenu.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce();
            // The btn_options tween, not the menu tween, releases the lock here through
            // onCompleteFunc.
            LeanTween.moveLocal(btn_options, new Vector3(btn_options.gameObject.transform.localPosition.x, -Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize +
                                                          bkgSize.size.y, btn_options.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce().setOnComplete(onCompleteFunc);
            // btn_back is positioned and then hidden.
            mainBackCollider.gameObject.SetActive(false);
        }
        else
        {
            BoxCollider mainBackCollider = optionsMenu.transform.FindChild("btn_back").gameObject.GetComponent<BoxCollider>();
            // Example: Screen.height 1080, orthographicSize 1, menu height 900 and own collider
            // height 136 give -540 + 450 + 136 = 46.
            float optMenuyPos = -Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + optMenuHeight / 2 +
                bkgSize.size.y;

            GetComponent<TweenPosition>().from.Set(base.gameObject.transform.localPosition.x, base.gameObject.transform.localPosition.y, 0);
            // Sets this object's own NGUI tween to end lower by the menu's distance from its
            // parent's origin plus btn_back's collider height.
            GetComponent<TweenPosition>().to.Set(base.gameObject.transform.localPosition.x,
                                                 base.gameObject.transform.localPosition.y - Mathf.Abs(optionsMenu.gameObject.transform.localPosition.y) - mainBackCollider.size.y, 0);

            // With the numbers above, y = round(540 - 46 + 2) = 496.
            optionsMenu.transform.FindChild("btn_back").gameObject.transform.localPosition = new Vector3(Mathf.RoundToInt(-Screen.width / 2 * cameraInt.GetComponent<Camera>().orthographicSize - 2),
                                              Mathf.RoundToInt(Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize - optMenuyPos + 2), mainBackCollider.transform.localPosition.z);

            LeanTween.moveLocal(optionsMenu, new Vector3(optionsMenu.gameObject.transform.localPosition.x, optMenuyPos, optionsMenu.gameObject.transform.localPosition.z)
                                           , mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce();
            LeanTween.moveLocal(btn_options, new Vector3(btn_options.gameObject.transform.localPosition.x, -Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize +
                                                          bkgSize.size.y, btn_options.gameObject.transform.localPosition.z), mainMenuRoot.TIME_ANIM).setEase(LeanTweenType.easeOutQuad).setLoopOnce().
                                                                                                                                                            setOnComplete(onCompleteFunc);
            mainBackCollider.gameObject.SetActive(false);
        }

        // Brings the music and sound toggles in line with the SoundManager state each time the
        // panel opens.
        btn_music.transform.FindChild("spr_toggle").GetComponent<toggle_modGUI>().setToggle(SoundManager.Instance.isPlayingMusic());
        btn_sound.GetComponent<btnSoundOnOffGUI>().setSoundToggle(SoundManager.Instance.isPlayingSound());

        GameObject.Find("UI Root").GetComponent<mainMenuRoot>().isMainMenuActiveNow = false;

        Singleton<GameManager>.Instance.EventManager.CallOnShowOptionEvent(new EventData("OnShowOptionEvent"));
    }
    /// <summary>
    /// LeanTween completion callback: releases StateGUI's lock and clears the drag and hover flags.
    /// </summary>
    void onCompleteFunc(object obj)
    {
        StateGUI.Instance.completeTween();
        isHhover = false;
        nowMoving = false;
    }
    public Vector3 getBtnBackCoords()
    {
        return optionsMenu.transform.FindChild("btn_back").gameObject.transform.localPosition;
    }
    /// <summary>
    /// Calls startGameClick(true) on the mainmenuClick found on this same GameObject.
    /// </summary>
    void waitAndTweenButtons()
    {
        GetComponent<mainmenuClick>().startGameClick(true);
    }
    /// <summary>
    /// Stacks one column down from -(startY + buttonHeight). With the bottom slot in use, the gap
    /// is allHeight / count: two buttons at 922 give y = -428 and -889.
    /// </summary>
    void setColumButtons(ref List<GameObject> goArr, float startX, float startY, float buttonHeight, float allHeight, bool bottomButton)
    {
        for (int i = 0; i < goArr.Count; i++)
        {
            goArr[i].SetActive(true);
            if (bottomButton)
            {
                goArr[i].transform.localPosition = new Vector3(startX,
                                                               -startY - buttonHeight - (allHeight) / goArr.Count * i,
                                                               goArr[i].transform.localPosition.z);
            }
            else
            {
                if (i == 0)
                {
                    goArr[i].transform.localPosition = new Vector3(startX, -startY - buttonHeight, goArr[i].transform.localPosition.z);
                }
                else
                {
                    // Without the bottom slot the last button lands at -startY - allHeight: two
                    // buttons at 1095 give -428 and -1350. Index 0 is separate so a single button
                    // avoids dividing by zero.
                    goArr[i].transform.localPosition = new Vector3(startX, -startY - buttonHeight - (allHeight - buttonHeight) / (goArr.Count - 1) * i,
                                                                   goArr[i].transform.localPosition.z);
                }
            }
        }
    }
    /// <summary>
    /// Called before the last entry is removed, so listOps.Count still includes it. Count 5 gives a
    /// delay of 0.3 * 4 / 6 = 0.2 and flag false.
    /// </summary>
    void showLastButton(string nameButton)
    {
        GameObject lastButton = cont_buttonsFromEditor.transform.FindChild("btn_" + nameButton).gameObject;
        lastButton.SetActive(true);
        // Fixed slot below the two columns; it does not depend on the screen size.
        lastButton.transform.localPosition = new Vector3(650, -1377, 0);
        lastButton.GetComponent<tweenButtonGUI>().setTweenParams(0.3f * (listOps.Count - 1) / (listOps.Count + 1), listOps.Count % 2 == 0);
    }

    /// <summary>
    /// Checks each name against the known set, and each unknown one logs a message. The list itself
    /// is not changed.
    /// </summary>
    void isCorrectList()
    {
        bool badOp = false;
        for (int i = 0; i < listOps.Count; i++)
        {
            badOp = true;

            switch (listOps[i])
            {
                case "music":
                    badOp = false;
                    break;

                case "sound":
                    badOp = false;
                    break;
                case "help":
                    badOp = false;
                    break;
                case "restorepurch":
                    badOp = false;
                    break;
                case "login":
                    badOp = false;
                    break;
                case "gamestats":
                    badOp = false;
                    break;
                case "credits":
                    badOp = false;
                    break;
                case "removeads":
                    badOp = false;
                    break;
                case "moregames":
                    badOp = false;
                    break;
                case "fullscreen":
                    badOp = false;
                    break;
                case "quit":
                    badOp = false;
                    break;
            }
            if (badOp)
            {
                Debug.Log("not recognized element options menu");
            }
        }
    }
    public void optionOver()
    {
        isHhover = true;
    }
    public void optionOut()
    {
        isHhover = false;
    }
    /// <summary>
    /// Flags are cleared even when hideOption returns early.
    /// </summary>
    public void backOptionClick()
    {
        hideOption();
        isHhover = false;
        nowMoving = false;
    }
    /// <summary>
    /// The lock is released before showOption, which returns early while StateGUI.getStateTween()
    /// is true. A touch that began over the button has already locked it in Update.
    /// </summary>
    public void optionClick()
    {
        nowMoving = false;
        StateGUI.Instance.completeTween();
        if (ingameOption.getIsIngame())
        {
            GetComponent<ingameOption>().showIngameOption(false);
            isHhover = false;
        }
        else
        {
            showOption();
        }
    }
    /// <summary>
    /// Only the first touch is read, and positions come from Input.mousePosition. Nothing runs on
    /// the summary screen.
    /// </summary>
    void Update()
    {
		if (_mainCamera != null && _minigameBase.isSummaryScreen()) {
			return;
		}
        if (Input.touchCount > 0)
        {
            switch (Input.touches[0].phase)
            {
                case TouchPhase.Began:
                    if (isHhover)
                    {
                        StateGUI.Instance.lockTween("showOption");
                        nowMoving = true;
                        // Only a touch in the upper half records a new offset.
                        if (Input.mousePosition.y > Screen.height / 2)
                        {
                            // Example: height 1080, orthographicSize 1, touch at y 1000 gives
                            // intYShift = 80.
                            intYShift = (Screen.height - Input.mousePosition.y) * cameraInt.GetComponent<Camera>().orthographicSize;
                        }
                    }
                    break;
                case TouchPhase.Moved:
                    if (nowMoving)
                    {
                        float allOpBtnHeight = btn_options.GetComponent<BoxCollider>().size.y;
                        // Converts screen y to centred units: y 900 gives (900 - 540) * 1 = 360,
                        // plus the 80 offset gives 440.
                        float newYCoord = (Input.mousePosition.y - Screen.height / 2) * cameraInt.GetComponent<Camera>().orthographicSize;

                        // Clamps between the bottom edge plus the button height and the top edge.
                        // With a 136-high button, that range is -404 to 540.
                        base.transform.localPosition = new Vector3(base.transform.localPosition.x, Mathf.Max(-Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + allOpBtnHeight
                                                                   , Mathf.Min(Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize
                                                                               , (newYCoord + intYShift))), base.transform.localPosition.z);
                        float optionsMenuCollHeight = optionsMenu.GetComponent<BoxCollider>().size.y;
                        // The menu follows, offset by spr_back's y and half the menu's collider
                        // height.
                        float optMenuyPos = base.transform.localPosition.y - spr_back.transform.localPosition.y
                                                        + optionsMenuCollHeight / 2 - 0;
                        optionsMenu.transform.localPosition = new Vector3(optionsMenu.transform.localPosition.x, optMenuyPos, optionsMenu.transform.localPosition.z);
                    }
                    break;
                case TouchPhase.Ended:
                    if (nowMoving)
                    {
                        StateGUI.Instance.completeTween();
                        if (Input.mousePosition.y < Screen.height / 2)
                        {
                            // Setting this true first stops showOption from taking its
                            // toggle-to-hide branch.
                            isEnabledButton = true;
                            if (ingameOption.getIsIngame())
                            {
                                stateType t = GetComponent<optionState>().getsState();
                                GetComponent<ingameOption>().showIngameOption(true, false);
                                // Restores the state that showIngameOption or showOption
                                // overwrote.
                                GetComponent<optionState>().setState(t);
                            }
                            else
                            {
                                stateType t = GetComponent<optionState>().getsState();
                                showOption();
                                GetComponent<optionState>().setState(t);
                            }
                        }
                        else
                        {
                            // Ending in the upper half closes the panel.
                            if (ingameOption.getIsIngame())
                            {
                                GetComponent<ingameOption>().hideIngameOption();
                            }
                            else
                            {
                                hideOption();
                            }
                        }
                        isHhover = false;
                        nowMoving = false;
                    }
                    break;
            }
        }
    }
}
