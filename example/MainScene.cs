// The main scene's interface in code: the UI Root (main menu, options panel and its menus, quit dialog,
// in-game panels), the summary, the Music and Sound objects, wired as shared/SCENE.md says.
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using B = Example.Build;

namespace Example
{
	/// <summary>
	/// Builds the interface and hands each menu script the objects it drives. The fields cam, opt
	/// and cont are set early in Build and read by the helpers below, so every helper call comes
	/// after those assignments.
	/// </summary>
	public static class MainScene
	{
		/// <summary>
		/// The menu camera, which most menu scripts receive as cameraInt.
		/// </summary>
		static UICamera cam;
		/// <summary>
		/// opt is the option button and cont the container of option buttons. OptBack and Custom
		/// read both.
		/// </summary>
		static GameObject opt, cont;

		public static void Build(bool debug)
		{
			// Built first so GameParts' row prefabs exist before amg.praf and lmg.pref take them.
			GameParts.BuildGame();
			// Decides both the menu's and the summary's vertical layout.
			bool mobile = Application.isMobilePlatform;
			Transform ui = Root("UI Root");
			mainMenuRoot mmr = ui.gameObject.Add<mainMenuRoot>();
			ui.gameObject.Add<btnQuitGUI>();
			// Three interface cameras under one root. Only the first is kept in cam for the other
			// scripts.
			mmr.cameraInt = cam = Cam("Camera", ui);
			mmr.cameraFilterInt = Cam("CameraFilter", ui);
			mmr.cameraFilterPoUpInt = Cam("CameraPopUp", ui);
			mmr.statsJSONfile = B.Text("stats");
			mmr.achievsJSONfile = B.Text("achievements");
			// Play Games' console: each achievement counts valueMax steps.
			foreach (JsonData a in JsonMapper.ToObject(mmr.achievsJSONfile.text)["arrs"]) GooglePlayGames.PlayGamesPlatform.TotalSteps[(string)a["androidID"]] = (int)a["valueMax"];
			mmr.verticalInterfaceInEditor = mobile;
			GameObject bg = mmr.spr_globalBg = B.Sprite(ui, "spr_globalBg").gameObject;
			Tw<TweenPosition>(bg);

			GameObject play = mmr.btn_Play = O("btn_Play", ui, 0, -490);
			opt = mmr.btn_Option = O("btn_Option", ui);
			GameObject ach = mmr.btn_Achievements = O("btn_Achievements", ui, 20, -103);
			GameObject lb = mmr.btn_Leaderboard = Board("btn_Leaderboard", ui, 20, 490);
			// Every main button gets a mainmenuClick sharing this array, the option button and the
			// background.
			GameObject[] arr = { play, opt, ach, lb };
			foreach (GameObject g in arr)
			{
				// The option button gets a 250 by 136 box and the other three 600 by 300.
				g.Box(g == opt ? 250 : 600, g == opt ? 136 : 300);
				// Tw rests from and to at the current position, and this moves to.x 2400 units
				// left for all but the option button. Playing the tween then slides btn_Play from
				// (0, -490) to (-2400, -490), while the option button stays put.
				Tw<TweenPosition>(g).to.x -= g == opt ? 0 : 2400;
				mainmenuClick mc = g.Add<mainmenuClick>();
				mc.btn_options = opt;
				mc.arr = arr;
				mc.cameraInt = cam;
				mc.spr_globalBg = bg;
			}
			Click<startButtonClick>(play, "click");
			// startTutorialClick gets no tap here; the tutorial menu and its play button point to
			// it below.
			startTutorialClick stc = play.Add<startTutorialClick>();
			option op = Click<option>(opt, "optionClick");
			Hover(opt, op, "optionOver", "optionOut");
			ingameOption io = opt.Add<ingameOption>();
			// ingameOption starts disabled and shares the option button's fields with option
			// below.
			io.enabled = false;
			optionState os = opt.Add<optionState>();
			opt.Add<UIWidget>();
			achievmentMenuClickGUI achClick = Click<achievmentMenuClickGUI>(ach, "startClick");
			B.Label(ach.transform, "txt_openAch");
			At(ach.transform, "cont_ToTap");
			B.Sprite(At(ach.transform, "cont_ToLast").transform, "spr_iconOn");
			// At has just made cont_ToLast, so Find returns it.
			B.Label(ach.transform.Find("cont_ToLast"), "txt_descript");
			leaderboardMenuClickGUI lbClick = Click<leaderboardMenuClickGUI>(lb, "startClick");

			GameObject menu = O("menu_Options", ui);
			menu.Box(1536, 2400);
			GameObject back = B.Sprite(menu.transform, "spr_back").gameObject;
			GameObject mback = O("btn_back", menu.transform);
			mback.Box();
			mback.OnClick(op, "backOptionClick");
			B.Label(menu.transform, "txt_test");
			GameObject menus = At(menu.transform, "cont_Menus");
			cont = O("cont_Buttons", menus.transform);
			cont.Add<UIWidget>();
			op.optionJSONfile = B.Text("options");
			io.optionIngameJSONfile = B.Text("options_ingame");
			// Both option scripts share one button container, menu, back sprite and camera, so
			// either list fills the same cont_Buttons.
			op.cont_buttonsFromEditor = io.cont_buttonsFromEditor = cont;
			op.optionsMenu = io.optionsMenu = menu;
			op.btn_options = io.btn_options = opt;
			op.spr_back = io.spr_back = back;
			op.cameraInt = io.cameraInt = cam;
			op.txtVersion = B.Label(menu.transform, "txt_version");
			io.cont_Menus = menus;

			// Achievements and leaderboard slide in together; the slide's end releases the menu lock.
			GameObject three = O("cont_ThreeMenus", ui);
			B.Wire(Tw<TweenPosition>(three).onFinished, achClick, "completeMenuTween");
			// One object serves as the achievements menu for both mainmenuRoot and the click
			// script.
			GameObject ma = mmr.menu_Achevements = achClick.AchievementsMenu = O("menu_Achevements", three.transform);
			achievementsMenuGUI amg = ma.Add<achievementsMenuGUI>();
			GameObject list = O("cont_List", ma.transform);
			list.Add<UIPanel>();
			list.Add<UIScrollView>();
			amg.praf = GameParts.AchievementRow;
			amg.menu_Options = menu;
			amg.topLine_go = O("spr_topLine", ma.transform);
			amg.cameraInt = achClick.cameraInt = lbClick.cameraInt = cam;
			amg.cont_Achievements = ma;
			amg.btn_Achievements = ach;
			amg.spr_back = B.Sprite(ma.transform, "spr_back").gameObject;
			achClick.cont_ThreeMenus = lbClick.cont_ThreeMenus = three;
			// Each menu gets its own btn_back, so a path such as "menu_Achevements/btn_back" picks
			// one.
			achClick.btn_back = MenuBack(ma, three, lb);

			GameObject ml = lbClick.LeaderboardMenu = O("menu_Leaderboard", three.transform);
			leaderboardMenuGUI lmg = ml.Add<leaderboardMenuGUI>();
			lmg.pref = GameParts.LeaderboardRow;
			lmg.cont_slide = O("cont_slide", ml.transform);
			lmg.cont_slide.Add<UIPanel>();
			lmg.cont_slide.Add<UIScrollView>();
			lmg.cont_Leaderboard = ml;
			lmg.btn_Leaderboard = lb;
			lmg.spr_back = B.Sprite(ml.transform, "spr_back").gameObject;
			lmg.cameraInt = cam;
			// The All tab's labels get an empty localisation key.
			lmg.btn_All = Tab(ml, "btn_All", lmg, "allBtnClick", "");
			lmg.btn_facebook = Tab(ml, "btn_facebook", lmg, "facebookBtnClick", "FacebookLeaderBoard");
			Objs(ml.transform, "spr_ListTop spr_ListBottom spr_ListBottomLeft spr_ListBottomRight spr_ListLeft spr_ListRight");
			foreach (string s in new[] { "cont_top_1", "cont_top_2", "cont_down_1", "cont_down_2" })
			{
				// Each of the four containers gets its own element with three labels and three
				// plain objects.
				Transform e = At(ml.transform, s + "/cont_leaderboardElement").transform;
				Labels(e, "txt_num txt_name txt_value");
				Objs(e, "spr_player spr_target target_spr");
			}
			GameObject wheel = B.Sprite(ml.transform, "waitingWheel").gameObject;
			wheel.Add<WaitingForLBDataWheel>();
			wheel.Add<EllipsisControl>();
			lbClick.btn_back = MenuBack(ml, three, lb);

			// Help, stats, credits and tutorial start inactive.
			GameObject help = O("menu_Help", ui, 0, 0, false);
			help.Box(2400, 1536);
			Tw<TweenAlpha>(help);
			// Slides returns the labels in the order left-up, left-down, right-up, right-down.
			// They become label1 to label4 here and reach btnHelpGUI below through HelpTexts.
			UILabel[] texts = Slides(help, help.Add<HelpMenuGUI>());
			// The back button is both stored on optionState and given its own click script.
			btnBackToOptionsFromHelpGUI fh = Click<btnBackToOptionsFromHelpGUI>(os.btn_Help_Back = OptBack(help), "startClick");
			fh.menu_Help = help;
			fh.spr_Back = back;
			fh.btn_Option = opt;
			fh.label1 = texts[0];
			fh.label2 = texts[1];
			fh.label3 = texts[2];
			fh.label4 = texts[3];

			GameObject stats = O("menu_Stats", ui, 0, 0, false);
			TweenAlpha statsFade = Tw<TweenAlpha>(stats);
			// Each of the three lists gets the same six edge pieces.
			foreach (string c in new[] { "singleList_cont", "firstList_cont", "secondList_cont" })
				Objs(At(stats.transform, c).transform, "spr_ListTop spr_ListLeft spr_ListRight spr_ListBottom spr_ListBottomLeft spr_ListBottomRight");
			btnBackToOptionsFromStatsGUI fs = Click<btnBackToOptionsFromStatsGUI>(os.btn_Stats_Back = OptBack(stats), "startClick");
			fs.menu_Stats = stats;
			fs.btn_Option = opt;

			GameObject credits = O("menu_Credits", ui, 0, 0, false);
			credits.Add<UIWidget>();
			GameObject panel = O("Panel", credits.transform);
			panel.Box();
			creditsGUI cp = panel.Add<creditsGUI>();
			cp.cameraInt = cam;
			cp.label = B.Label(panel.transform, "txt_credits", "Credits\nGame design, code, art and sound: the team\nThanks for playing!");
			Tw<TweenPosition>(cp.label.gameObject).duration = 20f;
			cp.label.gameObject.Add<HackFontScript>();
			os.btn_Credits_Back = OptBack(credits);
			// Unlike the help and stats back buttons, whose taps go to the script Click adds, this
			// tap goes to the btnBackToOptionsGUI that OptBack added.
			os.btn_Credits_Back.OnClick(os.btn_Credits_Back.GetComponent<btnBackToOptionsGUI>(), "startClick");

			GameObject tut = O("menu_Tutorial", ui, 0, 0, false);
			tut.Box(2400, 1536);
			Tw<TweenAlpha>(tut);
			B.Sprite(tut.transform, "spr_back");
			TutorialMenuGUI tm = stc.tutorialMenuGUI = tut.Add<TutorialMenuGUI>();
			tm.menu_Options = tut;
			// The tutorial reuses the help layout, and its four labels go to startTutorialClick.
			HelpTexts(stc, Slides(tut, tm));
			// Only btn_Play is new; the panel path already exists from Slides.
			GameObject tplay = At(tut.transform, "cont_Panel/cont_SwipePanel/btn_Play");
			tplay.Box();
			tplay.OnClick(stc, "startGameAfterTutorialClick");

			// One option button a name of the two option lists; each list shows its own.
			var names = new List<string>();
			// Merges both lists in order of first appearance without duplicates. Options
			// ["music","help"] and in-game ["music","quit"] give music, help, quit.
			foreach (string f in new[] { "options", "options_ingame" })
			{
				JsonData a = JsonMapper.ToObject(B.Text(f).text)["arrs"];
				for (int i = 0; i < a.Count; i++)
					if (!names.Contains((string)a[i])) names.Add((string)a[i]);
			}
			foreach (string n in names)
			{
				// One button per name, built inactive.
				GameObject b = O("btn_" + n, cont.transform, 0, 0, false);
				b.Box(1000, 173);
				Tw<TweenPosition>(b);
				tweenButtonGUI tb = b.Add<tweenButtonGUI>();
				tb.cont_Buttons = cont;
				// This script gets the camera's object, whereas the others get the UICamera
				// itself.
				tb.cameraInt = cam.gameObject;
				// A name without a case gets only the box, the tween and tweenButtonGUI.
				switch (n)
				{
					case "music": op.btn_music = b; b.Add<btnMusicOnOffGUI>().toggle = Toggle(b); break;
					case "sound": op.btn_sound = b; b.Add<btnSoundOnOffGUI>().toggle = Toggle(b); break;
					case "fullscreen": b.Add<btnFullscreenOnOffGUI>().toggle = Toggle(b); break;
					case "help":
						btnHelpGUI h = Click<btnHelpGUI>(b, "startFromOptionMenuClick");
						h.cont_Buttons = cont;
						h.menu_Help = help;
						h.spr_Back = back;
						h.btn_Option = opt;
						h.btn_back = mback;
						HelpTexts(h, texts);
						break;
					case "gamestats":
						btnStatsGUI st = Click<btnStatsGUI>(b, "startClick");
						st.btn_Option = opt;
						st.menu_Stats = stats;
						st.menu_Options = menu;
						st.btn_back = mback;
						st.cameraInt = cam;
						st.praf = GameParts.StatsRow;
						// The stats fade's end reaches the stats button script only when some list
						// names gamestats.
						B.Wire(statsFade.onFinished, st, "completeMenuTween");
						Custom(b, stats);
						break;
					case "credits":
						creditsGUI cr = Click<creditsGUI>(b, "startClick");
						cr.menu_Credits = credits;
						cr.btn_Option = opt;
						cr.btn_back = mback;
						Custom(b, credits);
						break;
					case "login":
						Click<facebookLoginGUI>(b, "startClick");
						B.Label(b.transform, "facebook_txt").gameObject.Add<UILocalize>().key = "optMenu_Login";
						break;
					case "restorepurch": Click<btnRestorePurchasesGUI>(b, "startClick"); break;
					case "removeads": Click<btnRemoveAdsGUI>(b, "startClick"); break;
					case "moregames": Click<moreGamesGUI>(b, "startClick"); break;
					case "quit": Click<quitButtonClick>(b, "click").m_btnOption = opt; break;
					case "achievements": b.OnClick(achClick, "startClickFromInGameOption"); break;
					case "leaderboard": b.OnClick(lbClick, "startClickFromInGameOption"); break;
				}
			}

			GameObject alert = O("Alert", ui);
			CustomDialog cd = alert.Add<CustomDialog>();
			cd.parent = alert;
			cd.cameraInt = cam;
			cd.txt_title = B.Label(alert.transform, "txt_title");
			cd.txt_description = B.Label(alert.transform, "txt_description");
			B.Sprite(alert.transform, "spr_back");
			for (int i = 1; i <= 2; i++)
			{
				// i = 1 makes ok_btn at (-300, -200) with stateType 1; i = 2 makes cancel_btn at
				// (300, -200) with stateType 2.
				GameObject b = O(i == 1 ? "ok_btn" : "cancel_btn", alert.transform, i == 1 ? -300 : 300, -200);
				b.Box();
				B.Label(b.transform, "txt_caption");
				CustomDialog d = Click<CustomDialog>(b, "click");
				d.stateType = i;
				d.parent = alert;
			}

			GameObject left = io.panelLeft = O("pnl_Left", ui);
			Labels(left.transform, "txt_Points txt_Multiplier");
			Tw<TweenAlpha>(B.Sprite(left.transform, "spr_multiplierBack").gameObject);
			GameObject right = io.panelRight = O("pnl_Right", ui);
			B.Label(right.transform, "txt_PointsBest");
			B.Sprite(right.transform, "spr_star");
			// The in-game back button: ingameOption turns it on when a game starts.
			GameObject ib = io.btn_back = O("btn_back", ui);
			ib.Box();
			// Both scripts start disabled. This option component is separate from the one on
			// btn_Option.
			ib.Add<option>().enabled = false;
			backButtonClick bbc = Click<backButtonClick>(ib, "click");
			bbc.enabled = false;
			bbc.m_btnOption = opt;

			O("NewTargetRevenge", ui).Add<NewTargetRevenge>();
			AdMobManager ad = O("AdMobManager", ui).Add<AdMobManager>();
			ad.AndroidAdUnitID = "banner";
			// Zero ad units are configured.
			ad.UnitsList = new AdMobUnit[0];

			// The summary is a second root with its own camera and the same scaling.
			Transform sr = Root("SummaryRoot");
			summaryRoot sum = sr.gameObject.Add<summaryRoot>();
			sum.cameraInt = Cam("Camera", sr);
			sum.verticalInterface = mobile;
			Transform over = (sum.pnl_GameOver = O("pnl_GameOver", sr)).transform;
			sum.txt_ScoreT = B.Label(over, "txt_ScoreT", "Score");
			sum.spr_starTop = B.Sprite(over, "spr_starTop").gameObject;
			sum.txt_Score = B.Label(over, "txt_Score");
			sum.txt_BestScoreT = B.Label(over, "txt_BestScoreT", "Best");
			sum.spr_starBottom = B.Sprite(over, "spr_starBottom").gameObject;
			sum.txt_BestScore = B.Label(over, "txt_BestScore");
			sum.txt_NewBest = B.Label(over, "txt_NewBest", "New best!");
			Summary<summ_MenuButton>(over, "btn_Menu");
			sum.pnl_Leaderboard = O("pnl_Leaderboard", sr);
			// The summary's leaderboard uses the same layout as the main menu's and is also given
			// to mainmenuRoot.
			mmr.btn_Leaderboard1 = Board("btn_Leaderboard1", sum.pnl_Leaderboard.transform, 0, 0);
			sum.pnl_PlayAgain = O("pnl_PlayAgain", sr);
			Summary<summ_PlayAgainButton>(sum.pnl_PlayAgain.transform, "btn_PlayAgain");
			Summary<summ_ShareButton>(sum.pnl_PlayAgain.transform, "btn_Share");
			sum.pnl_RemoveAds = O("pnl_RemoveAds", sr);
			Summary<summ_RemoveAdsButton>(sum.pnl_RemoveAds.transform, "btn_RemoveAds");
			Tw<TweenAlpha>(sum.spr_fader = B.Sprite(sr, "spr_fader").gameObject);

			GameObject music = B.Obj("Music");
			// Only Music carries the Sound tag; the object named Sound stays untagged.
			music.tag = "Sound";
			music.Add<AudioSource>().clip = B.Clip("music");
			B.Obj("Sound").Add<AudioSource>().clip = B.Clip("click");
			// rootScript exists only in debug builds of the scene.
			if (debug) B.Obj("rootScript").Add<rootScript>();
		}

		/// <summary>A root of NGUI units, scaled so that its camera's orthographicSize maps them to pixels.</summary>
		static Transform Root(string name)
		{
			Transform t = B.Obj(name).transform;
			// With Screen.height 1080 the scale is 1/540, so a 1080-unit panel spans 2 world
			// units.
			t.localScale = Vector3.one * (2f / Screen.height);
			return t;
		}

		static GameObject O(string name, Transform parent, float x = 0, float y = 0, bool active = true) { return B.Obj(name, parent, x, y, active); }

		/// <summary>The object at path under p, made where missing.</summary>
		static GameObject At(Transform p, string path)
		{
			foreach (string n in path.Split('/')) p = p.Find(n) ?? O(n, p).transform;
			return p.gameObject;
		}

		static void Objs(Transform p, string paths) { foreach (string s in paths.Split(' ')) At(p, s); }

		static void Labels(Transform p, string names) { foreach (string s in names.Split(' ')) B.Label(p, s); }

		static UICamera Cam(string name, Transform p)
		{
			GameObject g = O(name, p);
			g.Add<Camera>();
			return g.Add<UICamera>();
		}

		/// <summary>A tween as the scene holds it: stopped until played, a position tween resting where its object is.</summary>
		static T Tw<T>(GameObject go) where T : UITweener
		{
			T t = go.Add<T>();
			t.enabled = false;
			// An unplayed tween leaves its object in place. Callers shift from or to afterwards,
			// as with the main buttons.
			if (t is TweenPosition p) p.from = p.to = go.transform.localPosition;
			return t;
		}

		static T Click<T>(GameObject go, string method) where T : MonoBehaviour
		{
			T s = go.Add<T>();
			// OnClick reuses an existing UIButton, so a second Click on one object adds a second
			// handler to the same list.
			go.OnClick(s, method);
			return s;
		}

		static void Hover(GameObject go, MonoBehaviour target, string over, string outMethod)
		{
			UIEventTrigger e = go.Add<UIEventTrigger>();
			B.Wire(e.onHoverOver, target, over);
			B.Wire(e.onHoverOut, target, outMethod);
		}

		/// <summary>A leaderboard panel of the main menu or summary: five rows, the player and target backs, the PC list.</summary>
		static GameObject Board(string name, Transform parent, float x, float y)
		{
			GameObject b = O(name, parent, x, y);
			Transform lines = At(b.transform, "cont_lines").transform;
			for (int i = 0; i < 5; i++)
			{
				// Rows stack 100 units apart: row 0 at y 0, row 4 at -400.
				Transform row = O("pref_lineLeaderboard_" + i, lines, 0, -100 * i).transform;
				Labels(row, "txt_num txt_Name txt_Score");
				// The hidden target marker is a child of the row's score label, not of the row.
				O("spr_target", row.Find("txt_Score"), 0, 0, false).Add<UISprite>();
				B.Sprite(row, "sprite_Wait");
			}
			B.Sprite(b.transform, "spr_backPlayer");
			B.Sprite(b.transform, "spr_backTarget");
			// The grid on cont_lines is handed to the board's own LeaderboardMainMenuUI.
			O("MainMenuLeaderboard", b.transform).Add<LeaderboardMainMenuUI>().Grid = lines.gameObject.Add<UIGrid>();
			return b;
		}

		static GameObject MenuBack(GameObject menu, GameObject three, GameObject lb)
		{
			GameObject b = O("btn_back", menu.transform);
			b.Box();
			Tw<TweenPosition>(b);
			backToMMGUI s = Click<backToMMGUI>(b, "startClick");
			s.cont_ThreeMenus = three;
			s.btn_Leaderboard = lb;
			return b;
		}

		static GameObject Tab(GameObject menu, string name, MonoBehaviour target, string method, string key)
		{
			GameObject b = O(name, menu.transform);
			b.Box();
			b.OnClick(target, method);
			// The up and down states each get a label with the same key.
			foreach (string s in new[] { "spr_up", "spr_down" }) B.Label(At(b.transform, s).transform, "Label").gameObject.Add<UILocalize>().key = key;
			return b;
		}

		/// <summary>A back button that shows the option buttons again and hides menu.</summary>
		static GameObject OptBack(GameObject menu)
		{
			GameObject b = O("btn_back", menu.transform);
			b.Box();
			btnBackToOptionsGUI s = b.Add<btnBackToOptionsGUI>();
			s.cont_Buttons = cont;
			// menu_Help takes whichever menu is passed in, for stats and credits as well.
			s.menu_Help = menu;
			s.btn_Option = opt;
			s.IngameMenuJSON = B.Text("options_ingame");
			s.optionsMenuJSON = B.Text("options");
			return b;
		}

		/// <summary>The pages of help or tutorial (g): each half of each page with its text and demo slot, and the dots.</summary>
		static UILabel[] Slides(GameObject m, dynamic g)
		{
			// g is bound at run time, so it needs every member set below. A missing member throws
			// when its line runs.
			Transform sw = At(m.transform, "cont_Panel/cont_SwipePanel").transform;
			g.panelSlide = sw.parent.gameObject;
			sw.parent.gameObject.Add<UIPanel>();
			Tw<TweenPosition>(sw.gameObject);
			var texts = new UILabel[4];
			var slots = new GameObject[4];
			int i = 0;
			foreach (string side in new[] { "cont_LeftHelp", "cont_RightHelp" })
				foreach (string half in new[] { "cont_Up", "cont_Down" })
				{
					GameObject h = At(sw, side + "/" + half);
					Tw<TweenPosition>(h);
					// "cont_Up".Substring(5) gives "Up" and side[5] gives 'L' or 'R', so the names
					// are txt_UpHelpL, txt_DownHelpL, txt_UpHelpR and txt_DownHelpR.
					texts[i] = B.Label(h.transform, "txt_" + half.Substring(5) + "Help" + side[5]);
					slots[i++] = O("cont_Tutorial", h.transform);
				}
			g.tutorial1 = slots[0];
			g.tutorial2 = slots[1];
			g.tutorial3 = slots[2];
			g.tutorial4 = slots[3];
			// Four zero vectors.
			g.CorrectPosArr = new Vector2[4];
			g.cameraInt = cam;
			g.btn_Option = opt;
			g.menuHelp = m;
			GameObject dot = B.Sprite(m.transform, "spr_dot").gameObject;
			dot.Box();
			// The cast lets the call compile: a dynamic argument would defeat extension method
			// lookup.
			dot.OnClick((MonoBehaviour)g, "ButtonDotOnClick");
			B.Sprite(m.transform, "spr_dotSel");
			return texts;
		}

		/// <summary>The help texts of the first page (left, up and down), then of the second (right).</summary>
		static void HelpTexts(dynamic s, UILabel[] l)
		{
			// The indexes follow the order in which Slides filled the array.
			s.txt_UpHelpL = l[0];
			s.txt_DownHelpL = l[1];
			s.txt_UpHelpR = l[2];
			s.txt_DownHelpR = l[3];
		}

		/// <summary>The knob of an on/off option: tapped, or dragged while hovered.</summary>
		static GameObject Toggle(GameObject b)
		{
			GameObject t = B.Sprite(b.transform, "spr_toggle").gameObject;
			t.Box();
			// A tap sets the knob; hover in and out go to the same script.
			toggle_modGUI m = Click<toggle_modGUI>(t, "setToggleClick");
			m.cameraInt = cam;
			Hover(t, m, "hoverOver", "hoverOut");
			return t;
		}

		static void Custom(GameObject b, GameObject menu)
		{
			btnCustomButtonGUI c = b.Add<btnCustomButtonGUI>();
			c.cont_Buttons = cont;
			// The button shows menu in place of the option buttons in cont.
			c.menu_Visibling = menu;
		}

		/// <summary>A summary button; its OnClick is NGUI's message, its m_summaryRoot the summary.</summary>
		static void Summary<T>(Transform p, string name) where T : MonoBehaviour
		{
			GameObject b = O(name, p);
			b.Box();
			((dynamic)b.Add<T>()).m_summaryRoot = p.root.gameObject;
		}
	}
}
