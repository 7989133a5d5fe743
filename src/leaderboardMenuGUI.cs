/*
 * Drives the leaderboard screen. showMenu lays out the list frame and clip panel for the vertical
 * or horizontal interface, and 1.15 seconds later waitAndPrepareList fetches the locally stored
 * entries, either all players or the Facebook-only set depending on fbOnly, and builds one prefab
 * row per entry under cont_slide. The All and Facebook buttons toggle fbOnly, swap their up/down
 * sprites and rebuild the list. After each rebuild, and every other frame in Update, checkList
 * looks for the rows of the current player and of the stored target name. When one of them has
 * scrolled past the top or bottom edge, checkList copies its text into a fixed overlay row so it
 * stays visible.
 */
using UnityEngine;
using System.Collections.Generic;
using GlobalGUI;
using System;
using Profile;

public class leaderboardMenuGUI : MonoBehaviour
{
	public GameObject UIRoot_go;
	public GameObject menu_Options;
	public GameObject pref;
	public GameObject cont_slide;
	/// <summary>
	/// Set to this component's own object in prepareList. checkList reaches cont_top_1/2 and
	/// cont_down_1/2 through it, so it must be assigned before checkList runs.
	/// </summary>
	GameObject menu_Leaderboard;
	public GameObject cont_Leaderboard;
	public GameObject btn_Leaderboard;

	public GameObject spr_back;

	public GameObject btn_All;
	public GameObject btn_facebook;

	public UICamera cameraInt;

	/// <summary>
	/// Nick used to find the current player's row. createAndSortList sets it from the Facebook name
	/// when fbOnly is set and from the profile name otherwise, and every later checkList reads it.
	/// </summary>
	string playerName;
	/// <summary>
	/// Nick of the highlighted target row, read from the PlayerPrefs key "targetName" in
	/// createAndSortList.
	/// </summary>
	string targetName;
	/// <summary>
	/// Frame counter that showMenu resets. Update runs the overlay checks only when it is even,
	/// which means every other frame.
	/// </summary>
	int counterUpdate;
	/// <summary>
	/// True while the Facebook-only list is shown. It picks which data getLeaderboardDataLocal
	/// returns and which profile name counts as the player.
	/// </summary>
	bool fbOnly;

	public void showMenu (bool tweenOptionBtn = true)
	{
		// The selected tab is the one whose spr_up child is active. The menu always opens on the
		// All list, which matches the fbOnly = false set at the end of this method.
		btn_facebook.transform.FindChild("spr_up").gameObject.SetActive(false);
		btn_facebook.transform.FindChild("spr_down").gameObject.SetActive(true);
		btn_All.transform.FindChild("spr_up").gameObject.SetActive(true);
		btn_All.transform.FindChild("spr_down").gameObject.SetActive(false);

		if(tweenOptionBtn)
			btn_Leaderboard.GetComponent<mainmenuClick>().startOptionAnimation(true);

		counterUpdate = 0;

		// Places the leaderboard container from the screen size scaled by the camera's
		// orthographic size: x is one full screen width, and y is half the screen height plus 45.
		cont_Leaderboard.gameObject.transform.localPosition = new Vector3(Screen.width *  1 * cameraInt.GetComponent<Camera>().orthographicSize, Screen.height * cameraInt.GetComponent<Camera>().orthographicSize / 2 + 45, 0);

		BoxCollider btn_back_bc_go = gameObject.transform.FindChild("btn_back").gameObject.GetComponent<BoxCollider>();
		// The back button's x first cancels this object's own x. It then adds half a screen width
		// (scaled) and subtracts half the collider width, so the collider's right edge lands on
		// that line. Its y drops by half the collider height.
		gameObject.transform.FindChild("btn_back").gameObject.transform.localPosition = new Vector3(-gameObject.transform.localPosition.x + Screen.width / 2 * cameraInt.GetComponent<Camera>().orthographicSize - btn_back_bc_go.size.x / 2, - btn_back_bc_go.size.y / 2, 0);


		if (GlobalGUIData.Instance.verticalInterface)
		{
			cont_slide.transform.localPosition = new Vector3(cont_slide.transform.localPosition.x, -329, 0);

			// In the vertical layout, the bottom frame pieces sit 17 rows of 100 units below
			// spr_ListTop, plus 16. For example, with spr_ListTop at y 0 they land at -1684.
			transform.FindChild("spr_ListBottom").localPosition = new Vector3(142, transform.FindChild("spr_ListTop").localPosition.y - 17 * 100 + 16, 0);
			transform.FindChild("spr_ListBottomLeft").localPosition = new Vector3(124.5f, transform.FindChild("spr_ListTop").localPosition.y - 17 * 100 + 16, 0);
			transform.FindChild("spr_ListBottomRight").localPosition = new Vector3(1392.5f, transform.FindChild("spr_ListTop").localPosition.y - 17 * 100 + 16, 0);

			transform.FindChild("spr_ListLeft").transform.localScale = new Vector3(1, Mathf.Max(0, 22.31f), 0);
			transform.FindChild("spr_ListRight").transform.localScale = new Vector3(1, Mathf.Max(0, 22.34f), 0);

			UIPanel panel = cont_slide.transform.GetComponent<UIPanel>();
			panel.clipOffset = new Vector2(panel.clipOffset.x, 0);
		}
		else
		{
			cont_slide.transform.localPosition = new Vector3(cont_slide.transform.localPosition.x, -345, 0);

			int rowCount = 0;

			float aboveY;
			// Finds the first of up to 10 rows whose y falls below the screen bottom; rowCount becomes
			// the visible row count, with 9 used if none overflow.
			for (int i=1; i<= 10; i++)
			{
				aboveY = Screen.height / 2 * cameraInt.GetComponent<Camera>().orthographicSize + transform.FindChild("spr_ListTop").localPosition.y - (i - 1) * 100 - cont_Leaderboard.transform.localPosition.y - 200;
				if (Screen.height * cameraInt.GetComponent<Camera>().orthographicSize < -(aboveY))
				{
					rowCount = i;
					break;
				}
			}
			if (rowCount == 0)
				rowCount = 9;

			aboveY = transform.FindChild("spr_ListTop").localPosition.y - ((rowCount - 1) * 100);

			// The horizontal frame is always drawn for 10 rows whatever rowCount is. Only the clip
			// rectangle set below shrinks to the rows that fit on screen.
			transform.FindChild("spr_ListBottom").localPosition = new Vector3(142, transform.FindChild("spr_ListTop").localPosition.y - 10 * 100 + 16, 0);
			transform.FindChild("spr_ListBottomLeft").localPosition = new Vector3(124.5f, transform.FindChild("spr_ListTop").localPosition.y - 10 * 100 + 16, 0);
			transform.FindChild("spr_ListBottomRight").localPosition = new Vector3(1392.5f, transform.FindChild("spr_ListTop").localPosition.y - 10 * 100 + 16, 0);

			transform.FindChild("spr_ListLeft").transform.localScale = new Vector3(1, Mathf.Max(0, 12.97f), 0);
			transform.FindChild("spr_ListRight").transform.localScale = new Vector3(1, Mathf.Max(0, 12.97f), 0);

			UIPanel panel = cont_slide.transform.GetComponent<UIPanel>();
			// Example: rowCount = 9 gives -(10 * 100) / 2 = -500 as the clip center and 9 * 100 - 20 =
			// 880 as its height.
			float positionResetY = -((rowCount + 1) * 100) / 2;

			panel.clipOffset = new Vector2(panel.clipOffset.x, 60);
			panel.SetRect(765, positionResetY, 1272, rowCount * 100 - 20);
		}

		float cont_downListY = transform.FindChild("spr_ListBottom").localPosition.y;

		// The two bottom overlay rows are stacked 100 and 200 units above the list bottom, on the
		// last two row slots. getFirstDownLineY and getSecondDownLineY measure from these
		// positions, so they must be placed before any checkList call.
		transform.FindChild("cont_down_1").transform.localPosition = new Vector3(transform.FindChild("cont_down_1").transform.localPosition.x,cont_downListY + 100,0);
		transform.FindChild("cont_down_2").transform.localPosition = new Vector3(transform.FindChild("cont_down_2").transform.localPosition.x,cont_downListY + 200,0);

		if (GlobalGUIData.Instance.verticalInterface)
		{
			spr_back.transform.localPosition = new Vector3(-Screen.width / 2 * cameraInt.GetComponent<Camera>().orthographicSize - 4, -cont_Leaderboard.transform.localPosition.y, 0);
		}

		// waitAndPrepareList builds the list 1.15 seconds later and reads fbOnly at that moment.
		// Until then cleanList leaves the container empty, and on a mobile platform with network
		// access the waiting wheel shows. A tab click before the delay rebuilds early, and the
		// invoked call still rebuilds once more.
		Invoke("waitAndPrepareList", 1.15f);	

		cleanList();

		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			Debug.Log("!NetworkReachability.NotReachable");

			if (Application.isMobilePlatform)
			{
				transform.FindChild("waitingWheel").GetComponent<UISprite>().enabled = true;
			}
		}

		fbOnly = false;
	}

	// BUTTONS CLICK
	public void allBtnClick()
	{
		// Does nothing when the All list is already shown. Otherwise it switches back, swaps the
		// tab sprites and rebuilds at once from local data.
		if (fbOnly == true)
		{
			fbOnly = false;

			btn_facebook.transform.FindChild("spr_up").gameObject.SetActive(false);
			btn_facebook.transform.FindChild("spr_down").gameObject.SetActive(true);
			btn_All.transform.FindChild("spr_up").gameObject.SetActive(true);
			btn_All.transform.FindChild("spr_down").gameObject.SetActive(false);

			waitAndPrepareList();
		}
	}

	public void facebookBtnClick()
	{
		// If the Facebook list isn't shown yet, switches to it right away when the profile is
		// already logged in. Otherwise it passes afterFBDataLoaded_cb to facebookLogIn.
		if (fbOnly == false)
		{
			if(ProfileManager.Instance.currentProfile().isfacebookLogIn)
			{
				afterFBDataLoaded_cb();
			}
			else
			{
				ProfileManager.Instance.facebookLogIn(afterFBDataLoaded_cb);
			}
		}

		// Called on every click, even when the Facebook list is already shown. In the logged-in
		// case it runs after the list has already been rebuilt.
		ProfileManager.Instance.loadFBDataAfterLogin();
	}

	void afterFBDataLoaded_cb()
	{
		// Shared finish for both Facebook paths: sets Facebook mode, marks the Facebook tab
		// selected and rebuilds from local data.
		fbOnly = true;

		btn_facebook.transform.FindChild("spr_up").gameObject.SetActive(true);
		btn_facebook.transform.FindChild("spr_down").gameObject.SetActive(false);
		btn_All.transform.FindChild("spr_up").gameObject.SetActive(false);
		btn_All.transform.FindChild("spr_down").gameObject.SetActive(true);

		waitAndPrepareList();
	}

	void waitAndPrepareList()
	{
		// Used both as showMenu's delayed call and directly by the tab handlers. It always
		// rebuilds with whatever fbOnly holds at call time.
		transform.FindChild("waitingWheel").GetComponent<UISprite>().enabled = false;
		List<LeaderboardElement> leaderboardData = ProfileManager.Instance.currentProfile().getLeaderboardDataLocal(fbOnly);
		prepareList(leaderboardData);
	}

	void prepareList (List<LeaderboardElement> list)
	{
		// Order matters here. Rows must exist before checkList searches them, and the top check
		// runs before the bottom one. Both checks rely on menu_Leaderboard being set first.
		menu_Leaderboard = gameObject;
		cleanList();
		createAndSortList(list);
		checkList(true);
		checkList(false);
	}

	void cleanList()
	{
		// Destroy removes objects only at the end of the frame, so childCount doesn't shrink
		// during this loop and each index still reaches a child.
		for (int i = 0; i < cont_slide.transform.childCount; i++)
		{
			Destroy(cont_slide.transform.GetChild(i).gameObject);
		}
	}

	public void testOnValue()
	{
	}

	void createAndSortList(List<LeaderboardElement> list)
	{
		// Builds one row per entry in the order given; entries are not reordered here. The names
		// are set before the null check, so they are in effect even when the list is null and no
		// rows are built.
		bool isPlayerInList = false;

		if(fbOnly)
			playerName = ProfileManager.Instance.currentProfile().fbName;
		else
			playerName = ProfileManager.Instance.currentProfile().name;

		targetName = PlayerPrefs.GetString("targetName");

		GameObject newListElem = null;

		if (list == null)
			return;


		if (GlobalGUIData.Instance.verticalInterface)
		{
			// 17 rows fit the vertical layout and 10 the horizontal one, so only longer lists are
			// scrollable.
			cont_slide.GetComponent<UIScrollView>().enabled = list.Count > 17;
		}
		else
		{
			cont_slide.GetComponent<UIScrollView>().enabled = list.Count > 10;
		}

		foreach (LeaderboardElement element in list)
		{
			if(element.UserNick == playerName)
				isPlayerInList = true;
		}
		// If no entry carries the player's nick, a zero-score entry with that nick is appended to
		// the list that was passed in, so the player always has a row. Its rank of 0 is shown as "
		// -".
		if (!isPlayerInList)
		{
			LeaderboardElement element = new LeaderboardElement ();
			element.scoreValue = 0;
			element.UserNick = playerName;
			list.Add (element);
		}

		for (int i = 0; i < list.Count; i++)
		{
			newListElem = Instantiate(pref, new Vector3(), Quaternion.identity) as GameObject;

			newListElem.transform.parent = cont_slide.transform;

			GameObject cont_num = newListElem.transform.FindChild("txt_num").gameObject;

			string num = " -";
			if (list[i].scoreRank != 0)
				num = list[i].scoreRank.ToString();

			cont_num.GetComponent<UILabel>().text = num;

			GameObject cont_name = newListElem.transform.FindChild("txt_name").gameObject;
			cont_name.GetComponent<UILabel>().text = list[i].UserNick;

			GameObject cont_value = newListElem.transform.FindChild("txt_value").gameObject;
			cont_value.GetComponent<UILabel>().text = list[i].scoreValue.ToString();

			newListElem.SetActive(true);

			newListElem.GetComponent<UIWidget>().depth = 40;
			// The 1272 x 100 collider centered at (636, -50) covers the band from the row's origin
			// down 100 units.
			newListElem.GetComponent<BoxCollider>().size = new Vector3(1272, 100, 0);
			newListElem.GetComponent<BoxCollider>().center  = new Vector3(636,-50,0);

			newListElem.transform.localScale = Vector3.one;

			// Each row sits 100 units below the previous one; for example, row 3 is at local y
			// -300.
			newListElem.transform.localPosition = new Vector3(121, -i * 100, 0);

			newListElem.transform.FindChild("spr_target").gameObject.SetActive(false);
			newListElem.transform.FindChild("target_spr").gameObject.SetActive(false);
			newListElem.transform.FindChild("spr_player").gameObject.SetActive(false);

			// When one nick matches both the player and the target, the player highlight wins.
			if (playerName == list[i].UserNick)
			{
				newListElem.transform.FindChild("spr_player").gameObject.SetActive(true);
			}
			else if (targetName == list[i].UserNick)
			{
				newListElem.transform.FindChild("spr_target").gameObject.SetActive(true);
				newListElem.transform.FindChild("target_spr").gameObject.SetActive(true);
			}
			else
			{
				newListElem.transform.FindChild("spr_player").gameObject.SetActive(false);
				newListElem.transform.FindChild("spr_target").gameObject.SetActive(false);
				newListElem.transform.FindChild("target_spr").gameObject.SetActive(false);
			}
		}
	}

	void checkList(bool isUpSlide)
	{
		// Runs two checkListInt passes for one edge. At the top, the target is checked first
		// against cont_top_1's line. If the target has scrolled out, the player is then checked
		// against cont_top_2's line and shown in cont_top_2; otherwise the player reuses the first
		// line and cont_top_1. The bottom edge works the same way with the player first, in
		// cont_down_2, and the target second, in cont_down_1.
		bool isPlayerFind = !isUpSlide;

		// Both overlay rows for this edge are hidden first, so only rows found in this pass
		// reappear.
		if (isUpSlide)
		{
			menu_Leaderboard.transform.FindChild("cont_top_1").gameObject.SetActive(false);
			menu_Leaderboard.transform.FindChild("cont_top_2").gameObject.SetActive(false);
		}
		else
		{
			menu_Leaderboard.transform.FindChild("cont_down_1").gameObject.SetActive(false);
			menu_Leaderboard.transform.FindChild("cont_down_2").gameObject.SetActive(false);
		}

		bool res;
		float positionY;
		GameObject needElem;

		if (isUpSlide)
		{
			positionY = getFirstTopLineY();
			needElem = menu_Leaderboard.transform.FindChild("cont_top_1").gameObject;
		}
		else
		{
			positionY = getFirstDownLineY();
			needElem = menu_Leaderboard.transform.FindChild("cont_down_2").gameObject;
		}

		res = checkListInt(isUpSlide, isPlayerFind, positionY, needElem);

		if (res)
		{
			if (isUpSlide)
			{
				positionY = getSecondTopLineY();
				needElem = menu_Leaderboard.transform.FindChild("cont_top_2").gameObject;
			}
			else
			{
				positionY = getSecondDownLineY();
				needElem = menu_Leaderboard.transform.FindChild("cont_down_1").gameObject;
			}
		}
		isPlayerFind = !isPlayerFind;

		checkListInt(isUpSlide, isPlayerFind, positionY, needElem);
	}

	float getFirstTopLineY()
	{
		return transform.FindChild("cont_top_1").transform.position.y;
	}

	float getSecondTopLineY()
	{
		return transform.FindChild("cont_top_2").transform.position.y;
	}

	float getFirstDownLineY()
	{
		// Returns the world y of the point 100 local units below cont_down_1 by moving the object,
		// reading its position and restoring it. After showMenu's layout, a list bottom at -1684
		// puts cont_down_1 at -1584 and this line back at -1684.
		float oldY = transform.FindChild("cont_down_1").transform.localPosition.y;

		transform.FindChild("cont_down_1").transform.localPosition = new Vector3(transform.FindChild("cont_down_1").transform.localPosition.x, oldY - 100, 0);
		float res = transform.FindChild("cont_down_1").transform.position.y;

		transform.FindChild("cont_down_1").transform.localPosition = new Vector3(transform.FindChild("cont_down_1").transform.localPosition.x, oldY, 0);

		return res;
	}

	float getSecondDownLineY()
	{
		// Same trick, 100 units above cont_down_2. With cont_down_2 at -1484, the line is at local
		// -1384.
		float oldY = transform.FindChild("cont_down_2").transform.localPosition.y;

		transform.FindChild("cont_down_2").transform.localPosition = new Vector3(transform.FindChild("cont_down_2").transform.localPosition.x, oldY + 100, 0);
		float res = transform.FindChild("cont_down_2").transform.position.y;

		transform.FindChild("cont_down_2").transform.localPosition = new Vector3(transform.FindChild("cont_down_2").transform.localPosition.x, oldY, 0);

		return res;
	}

	bool checkListInt(bool isUpSlide, bool isPlayer, float topLineY, GameObject cont_underlist)
	{
		// Looks only at the first row whose name label equals the player's or target's nick. At
		// the top edge, a row whose world y is above topLineY is hidden and copied into
		// cont_underlist; otherwise it is shown again. At the bottom edge, a row below the line is
		// copied but stays active. The method returns true only when a row was copied, which
		// checkList uses to move the second check to the next line.
		string userNick;
		bool res = false;
		GameObject foundElem = null;


		if (isPlayer)
			userNick = playerName;
		else
			userNick = targetName;


		for (int i = 0; i < cont_slide.transform.childCount; i++)
		{
			Transform child = cont_slide.transform.GetChild(i);
			GameObject name_txt = child.FindChild("txt_name").gameObject;

			if (name_txt.GetComponent<UILabel>().text == userNick)
			{
				if (isUpSlide)
				{
					if (cont_slide.transform.GetChild(i).position.y > topLineY)
					{
						foundElem = cont_slide.transform.GetChild(i).gameObject;

						foundElem.SetActive(false);

						res = true;

						break;
					}
					else
						cont_slide.transform.GetChild(i).gameObject.SetActive(true);

					break;
				}
				else
				{
					float pos = cont_slide.transform.GetChild(i).position.y;

					if (pos < topLineY)
					{
						foundElem = cont_slide.transform.GetChild(i).gameObject;
						res = true;
						break;
					}
					else
						cont_slide.transform.GetChild(i).gameObject.SetActive(true);
					break;
				}
			}
		}

		if (res)
		{
			// Copies the found row's rank, name and score into the overlay's
			// cont_leaderboardElement. The markers are then set to match whether this pass was for
			// the player or the target.
			cont_underlist.transform.FindChild("cont_leaderboardElement").transform.FindChild("txt_num").GetComponent<UILabel>().text = foundElem.transform.FindChild("txt_num").GetComponent<UILabel>().text;
			cont_underlist.transform.FindChild("cont_leaderboardElement").transform.FindChild("txt_name").GetComponent<UILabel>().text = foundElem.transform.FindChild("txt_name").GetComponent<UILabel>().text;
			cont_underlist.transform.FindChild("cont_leaderboardElement").transform.FindChild("txt_value").GetComponent<UILabel>().text = foundElem.transform.FindChild("txt_value").GetComponent<UILabel>().text;

			if (!cont_underlist.activeSelf)
			{
				cont_underlist.SetActive(true);
				cont_underlist.transform.FindChild("cont_leaderboardElement").gameObject.SetActive(true);
			}

			GameObject newLelem = cont_underlist.transform.FindChild("cont_leaderboardElement").gameObject;

			if (isPlayer)
			{
				newLelem.transform.FindChild("spr_player").gameObject.SetActive(true);
				newLelem.transform.FindChild("spr_target").gameObject.SetActive(false);
				newLelem.transform.FindChild("target_spr").gameObject.SetActive(false);
			}
			else
			{
				newLelem.transform.FindChild("spr_player").gameObject.SetActive(false);
				newLelem.transform.FindChild("spr_target").gameObject.SetActive(true);
				newLelem.transform.FindChild("target_spr").gameObject.SetActive(true);
			}
		}

		return res;
	}

    void Start()
    {
        // Sets the All tab's localization keys for its selected and grayed sprites, then sizes and
        // places the spr_back background for the current layout.
        btn_All.transform.FindChild("spr_up/Label").GetComponent<UILocalize>().key = "GoogleLeaderBoard";
        btn_All.transform.FindChild("spr_down/Label").GetComponent<UILocalize>().key = "GoogleLeaderBoard_gray";

        if (GlobalGUIData.Instance.verticalInterface == true)
        {
            spr_back.transform.localPosition = new Vector3(-(Screen.width / 2 * cameraInt.GetComponent<Camera>().orthographicSize) - 2, -cont_Leaderboard.transform.localPosition.y, 0);
        }
        else
        {
            // In the horizontal layout the background is rotated a quarter turn, so its width and
            // height come from the camera's pixel height and width. scrHeight / scrWidth is
            // integer division. For example, 1920 x 1080 pixels at orthographic size 1 gives a
            // ratio of 1, a y offset of -20 and a final width of 1080 + 25 = 1105.
            spr_back.transform.localRotation = Quaternion.Euler(0, 0, -90);

            int scrWidth = (int)(cameraInt.GetComponent<Camera>().pixelHeight * cameraInt.GetComponent<Camera>().orthographicSize);
            int scrHeight = (int)(cameraInt.GetComponent<Camera>().pixelWidth * cameraInt.GetComponent<Camera>().orthographicSize);

            spr_back.transform.localPosition = new Vector3(0, -(int)(scrHeight / scrWidth * cameraInt.GetComponent<Camera>().orthographicSize * 10 * 2), 0);
            scrWidth += (int)(scrHeight / scrWidth * cameraInt.GetComponent<Camera>().orthographicSize * 10 * 2.5f);

            spr_back.GetComponent<UISprite>().SetDimensions(scrWidth, scrHeight);
        }
    }

	void Update ()
	{
		// Repeats both edge checks every other frame while rows exist, so the overlays follow the
		// list as it scrolls.
		if (counterUpdate % 2 == 0)
		{
			if (cont_slide.transform.childCount > 0)
			{
				checkList(true);
				checkList(false);
			}
		}
		counterUpdate++;
	}
}
