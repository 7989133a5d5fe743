// The main scene in code: the UI Root (menus, options, dialog, in-game panels), the summary, the
// music and sound objects, and the wiring of shared/SCENE.md. The game's side is GameParts.
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using B = Example.Build;

namespace Example
{
	public static class MainScene
	{
		static UICamera cam;
		static GameObject opt, cont;

		public static void Build(bool debug)
		{
			GameParts.BuildGame();
			bool mobile = Application.isMobilePlatform;
			Transform ui = Root("UI Root");
			mainMenuRoot mmr = ui.gameObject.Add<mainMenuRoot>();
			ui.gameObject.Add<btnQuitGUI>();
			mmr.cameraInt = cam = Cam("Camera", ui);
			mmr.cameraFilterInt = Cam("CameraFilter", ui);
			mmr.cameraFilterPoUpInt = Cam("CameraPopUp", ui);
			mmr.statsJSONfile = B.Text("stats");
			mmr.achievsJSONfile = B.Text("achievements");
			mmr.verticalInterfaceInEditor = mobile;
			GameObject bg = B.Sprite(ui, "spr_globalBg").gameObject;
			Tw<TweenPosition>(bg);
			mmr.spr_globalBg = bg;

			// The main menu's four buttons, each with its slide and mainmenuClick.
			GameObject play = mmr.btn_Play = O("btn_Play", ui, 0, -490);
			opt = mmr.btn_Option = O("btn_Option", ui);
			GameObject ach = mmr.btn_Achievements = O("btn_Achievements", ui, 20, -103);
			GameObject lb = mmr.btn_Leaderboard = Board("btn_Leaderboard", ui, 20, 490);
			GameObject[] arr = { play, opt, ach, lb };
			foreach (GameObject g in arr)
			{
				g.Box(g == opt ? 250 : 600, g == opt ? 136 : 300);
				Tw<TweenPosition>(g).to += new Vector3(g == ach ? 2400 : g == lb ? -2400 : 0, g == play ? -800 : 0, 0);
				mainmenuClick mc = g.Add<mainmenuClick>();
				mc.btn_options = opt;
				mc.arr = arr;
				mc.cameraInt = cam;
				mc.spr_globalBg = bg;
			}
			Click<startButtonClick>(play, "click");
			startTutorialClick stc = play.Add<startTutorialClick>();
			option op = Click<option>(opt, "optionClick");
			Hover(opt, op, "optionOver", "optionOut");
			ingameOption io = opt.Add<ingameOption>();
			io.enabled = false;
			optionState os = opt.Add<optionState>();
			opt.Add<UIWidget>();
			achievmentMenuClickGUI achClick = Click<achievmentMenuClickGUI>(ach, "startClick");
			B.Label(ach.transform, "txt_openAch");
			At(ach.transform, "cont_ToTap");
			B.Sprite(At(ach.transform, "cont_ToLast").transform, "spr_iconOn");
			B.Label(ach.transform.Find("cont_ToLast"), "txt_descript");
			leaderboardMenuClickGUI lbClick = Click<leaderboardMenuClickGUI>(lb, "startClick");

			// The options panel; its buttons come after the menus they open.
			GameObject menu = O("menu_Options", ui);
			menu.Box(1536, 2400);
			UISprite back = B.Sprite(menu.transform, "spr_back");
			back.SetDimensions(1536, 2400);
			GameObject mback = O("btn_back", menu.transform);
			mback.Box(250, 136);
			mback.OnClick(op, "backOptionClick");
			UILabel test = B.Label(menu.transform, "txt_test");
			GameObject menus = At(menu.transform, "cont_Menus");
			cont = O("cont_Buttons", menus.transform);
			cont.Add<UIWidget>().SetDimensions(1300, 1500);
			op.optionJSONfile = B.Text("options");
			io.optionIngameJSONfile = B.Text("options_ingame");
			op.cont_buttonsFromEditor = io.cont_buttonsFromEditor = cont;
			op.optionsMenu = io.optionsMenu = menu;
			op.btn_options = io.btn_options = opt;
			op.spr_back = io.spr_back = back.gameObject;
			op.cameraInt = io.cameraInt = cam;
			op.txtVersion = B.Label(menu.transform, "txt_version");
			io.cont_Menus = menus;

			// Achievements and leaderboard, sliding in together.
			GameObject three = O("cont_ThreeMenus", ui);
			TweenPosition threeTween = Tw<TweenPosition>(three);
			B.Wire(threeTween.onFinished, achClick, "completeMenuTween");
			GameObject ma = mmr.menu_Achevements = O("menu_Achevements", three.transform);
			achievementsMenuGUI amg = ma.Add<achievementsMenuGUI>();
			GameObject list = O("cont_List", ma.transform);
			list.Add<UIPanel>();
			list.Add<UIScrollView>();
			amg.praf = GameParts.AchievementRow;
			amg.menu_Options = menu;
			amg.topLine_go = B.Sprite(ma.transform, "spr_topLine").gameObject;
			amg.cameraInt = achClick.cameraInt = lbClick.cameraInt = cam;
			amg.cont_Achievements = achClick.AchievementsMenu = ma;
			amg.btn_Achievements = ach;
			amg.spr_back = B.Sprite(ma.transform, "spr_back").gameObject;
			achClick.cont_ThreeMenus = lbClick.cont_ThreeMenus = three;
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
			lmg.btn_All = Tab(ml, "btn_All", lmg, "allBtnClick");
			lmg.btn_facebook = Tab(ml, "btn_facebook", lmg, "facebookBtnClick");
			Objs(ml.transform, "spr_ListTop spr_ListBottom spr_ListBottomLeft spr_ListBottomRight spr_ListLeft spr_ListRight");
			foreach (string s in new[] { "cont_top_1", "cont_top_2", "cont_down_1", "cont_down_2" })
			{
				Transform e = At(ml.transform, s + "/cont_leaderboardElement").transform;
				Labels(e, "txt_num txt_name txt_value");
				Objs(e, "spr_player spr_target target_spr");
			}
			GameObject wheel = B.Sprite(ml.transform, "waitingWheel").gameObject;
			wheel.Add<WaitingForLBDataWheel>();
			wheel.Add<EllipsisControl>();
			lbClick.btn_back = MenuBack(ml, three, lb);

			// Help, stats and credits, opened from the option buttons.
			GameObject mh = O("menu_Help", ui, 0, 0, false);
			mh.Box(2400, 1536);
			Tw<TweenAlpha>(mh);
			HelpMenuGUI hm = mh.Add<HelpMenuGUI>();
			UILabel[] helpLabels = Slides(mh, hm);
			GameObject hb = OptBack(mh);
			btnBackToOptionsFromHelpGUI fh = Click<btnBackToOptionsFromHelpGUI>(hb, "startClick");
			fh.menu_Help = mh;
			fh.spr_Back = back.gameObject;
			fh.btn_Option = opt;
			fh.label1 = helpLabels[0];
			fh.label2 = helpLabels[1];
			fh.label3 = helpLabels[2];
			fh.label4 = helpLabels[3];

			GameObject ms = O("menu_Stats", ui, 0, 0, false);
			TweenAlpha statsFade = Tw<TweenAlpha>(ms);
			foreach (string c in new[] { "singleList_cont", "firstList_cont", "secondList_cont" })
				Objs(At(ms.transform, c).transform, "spr_ListTop spr_ListLeft spr_ListRight spr_ListBottom spr_ListBottomLeft spr_ListBottomRight");
			btnBackToOptionsFromStatsGUI fs = Click<btnBackToOptionsFromStatsGUI>(OptBack(ms), "startClick");
			fs.menu_Stats = ms;
			fs.btn_Option = opt;

			GameObject mc2 = O("menu_Credits", ui, 0, 0, false);
			mc2.Add<UIWidget>();
			GameObject panel = O("Panel", mc2.transform);
			panel.Box();
			creditsGUI cp = panel.Add<creditsGUI>();
			cp.cameraInt = cam;
			cp.label = B.Label(panel.transform, "txt_credits", "Credits\n\nDesign, code, art and sound:\nthe game's team\n\nThanks for playing!");
			Tw<TweenPosition>(cp.label.gameObject).duration = 20f;
			cp.label.gameObject.Add<HackFontScript>();
			GameObject cb = OptBack(mc2);
			cb.OnClick(cb.GetComponent<btnBackToOptionsGUI>(), "startClick");
			os.btn_Credits_Back = cb;
			os.btn_Stats_Back = ms.transform.Find("btn_back").gameObject;
			os.btn_Help_Back = hb;

			// The tutorial shown before the first game, started by its own play button.
			GameObject mt = O("menu_Tutorial", ui, 0, 0, false);
			mt.Box(2400, 1536);
			Tw<TweenAlpha>(mt);
			B.Sprite(mt.transform, "spr_back");
			TutorialMenuGUI tm = mt.Add<TutorialMenuGUI>();
			tm.menu_Options = mt;
			HelpTexts(stc, Slides(mt, tm));
			stc.tutorialMenuGUI = tm;
			GameObject tplay = At(mt.transform, "cont_Panel/cont_SwipePanel/btn_Play");
			tplay.Box();
			tplay.OnClick(stc, "startGameAfterTutorialClick");

			// One option button a name of the two option lists; the panel shows those of its list.
			var names = new List<string>();
			foreach (string f in new[] { "options", "options_ingame" })
			{
				JsonData a = JsonMapper.ToObject(B.Text(f).text)["arrs"];
				for (int i = 0; i < a.Count; i++)
					if (!names.Contains((string)a[i])) names.Add((string)a[i]);
			}
			foreach (string n in names)
			{
				GameObject b = O("btn_" + n, cont.transform, 0, 0, false);
				b.Box(1000, 173);
				Tw<TweenPosition>(b);
				tweenButtonGUI tb = b.Add<tweenButtonGUI>();
				tb.cont_Buttons = cont;
				tb.cameraInt = cam.gameObject;
				switch (n)
				{
					case "music": op.btn_music = b; b.Add<btnMusicOnOffGUI>().toggle = Toggle(b); break;
					case "sound": op.btn_sound = b; b.Add<btnSoundOnOffGUI>().toggle = Toggle(b); break;
					case "fullscreen": b.Add<btnFullscreenOnOffGUI>().toggle = Toggle(b); break;
					case "help":
						btnHelpGUI h = Click<btnHelpGUI>(b, "startFromOptionMenuClick");
						h.cont_Buttons = cont;
						h.menu_Help = mh;
						h.spr_Back = back.gameObject;
						h.btn_Option = opt;
						h.btn_back = mback;
						HelpTexts(h, helpLabels);
						break;
					case "gamestats":
						btnStatsGUI st = Click<btnStatsGUI>(b, "startClick");
						st.btn_Option = opt;
						st.menu_Stats = ms;
						st.menu_Options = menu;
						st.btn_back = mback;
						st.cameraInt = cam;
						st.praf = GameParts.StatsRow;
						B.Wire(statsFade.onFinished, st, "completeMenuTween");
						Custom(b, ms);
						break;
					case "credits":
						creditsGUI cr = Click<creditsGUI>(b, "startClick");
						cr.menu_Credits = mc2;
						cr.btn_Option = opt;
						cr.btn_back = mback;
						Custom(b, mc2);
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

			// The quit dialog: the root (stateType 0) and its two answers.
			GameObject alert = O("Alert", ui);
			CustomDialog cd = alert.Add<CustomDialog>();
			cd.parent = alert;
			cd.cameraInt = cam;
			cd.txt_title = B.Label(alert.transform, "txt_title");
			cd.txt_description = B.Label(alert.transform, "txt_description");
			B.Sprite(alert.transform, "spr_back").width = 1200;
			for (int i = 1; i <= 2; i++)
			{
				GameObject b = O(i == 1 ? "ok_btn" : "cancel_btn", alert.transform, i == 1 ? -300 : 300, -200);
				b.Box();
				B.Label(b.transform, "txt_caption");
				CustomDialog d = Click<CustomDialog>(b, "click");
				d.stateType = i;
				d.parent = alert;
			}

			// The in-game score panels and back button.
			GameObject pl = io.panelLeft = O("pnl_Left", ui);
			Labels(pl.transform, "txt_Points txt_Multiplier");
			Tw<TweenAlpha>(B.Sprite(pl.transform, "spr_multiplierBack").gameObject);
			GameObject pr = io.panelRight = mmr.panelRight = O("pnl_Right", ui);
			B.Label(pr.transform, "txt_PointsBest");
			B.Sprite(pr.transform, "spr_star");
			GameObject ib = io.btn_back = O("btn_back", ui);
			ib.Box(250, 136);
			ib.Add<option>().enabled = false;
			backButtonClick bbc = Click<backButtonClick>(ib, "click");
			bbc.enabled = false;
			bbc.m_btnOption = opt;

			O("NewTargetRevenge", ui).Add<NewTargetRevenge>();
			AdMobManager ad = O("AdMobManager", ui).Add<AdMobManager>();
			ad.AndroidAdUnitID = "admob-banner";
			ad.UnitsList = new AdMobUnit[0];

			// The summary after a game.
			Transform sr = Root("SummaryRoot");
			summaryRoot sum = sr.gameObject.Add<summaryRoot>();
			sum.cameraInt = Cam("Camera", sr);
			sum.verticalInterface = mobile;
			Transform go = (sum.pnl_GameOver = O("pnl_GameOver", sr)).transform;
			sum.txt_ScoreT = B.Label(go, "txt_ScoreT", "Score");
			sum.spr_starTop = B.Sprite(go, "spr_starTop").gameObject;
			sum.txt_Score = B.Label(go, "txt_Score");
			sum.txt_BestScoreT = B.Label(go, "txt_BestScoreT", "Best");
			sum.spr_starBottom = B.Sprite(go, "spr_starBottom").gameObject;
			sum.txt_BestScore = B.Label(go, "txt_BestScore");
			sum.txt_NewBest = B.Label(go, "txt_NewBest", "New best!");
			Summary<summ_MenuButton>(go, "btn_Menu", sr);
			sum.pnl_Leaderboard = O("pnl_Leaderboard", sr);
			mmr.btn_Leaderboard1 = Board("btn_Leaderboard1", sum.pnl_Leaderboard.transform, 0, 0);
			sum.pnl_PlayAgain = O("pnl_PlayAgain", sr);
			Summary<summ_PlayAgainButton>(sum.pnl_PlayAgain.transform, "btn_PlayAgain", sr);
			Summary<summ_ShareButton>(sum.pnl_PlayAgain.transform, "btn_Share", sr);
			sum.pnl_RemoveAds = O("pnl_RemoveAds", sr);
			Summary<summ_RemoveAdsButton>(sum.pnl_RemoveAds.transform, "btn_RemoveAds", sr);
			Tw<TweenAlpha>(sum.spr_fader = B.Sprite(sr, "spr_fader").gameObject);

			GameObject music = B.Obj("Music");
			music.tag = "Sound";
			music.Add<AudioSource>().clip = B.Clip("music");
			B.Obj("Sound").Add<AudioSource>().clip = B.Clip("click");
			if (debug) B.Obj("rootScript").Add<rootScript>();
		}

		/// <summary>A root of NGUI units: scaled so that the camera's orthographic size maps them to pixels.</summary>
		static Transform Root(string name)
		{
			Transform t = B.Obj(name).transform;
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

		/// <summary>A tween as the scene holds it: stopped until the code plays it, a position tween resting where its object is.</summary>
		static T Tw<T>(GameObject go) where T : UITweener
		{
			T t = go.Add<T>();
			t.enabled = false;
			if (t is TweenPosition p) p.from = p.to = go.transform.localPosition;
			return t;
		}

		static T Click<T>(GameObject go, string method) where T : MonoBehaviour
		{
			T s = go.Add<T>();
			go.OnClick(s, method);
			return s;
		}

		static void Hover(GameObject go, MonoBehaviour target, string over, string outMethod)
		{
			UIEventTrigger e = go.Add<UIEventTrigger>();
			B.Wire(e.onHoverOver, target, over);
			B.Wire(e.onHoverOut, target, outMethod);
		}

		/// <summary>A main-menu leaderboard panel: five rows, the player and target backs, the PC list.</summary>
		static GameObject Board(string name, Transform parent, float x, float y)
		{
			GameObject b = O(name, parent, x, y);
			Transform lines = At(b.transform, "cont_lines").transform;
			for (int i = 0; i < 5; i++)
			{
				Transform row = O("pref_lineLeaderboard_" + i, lines, 0, -100 * i).transform;
				Labels(row, "txt_num txt_Name txt_Score");
				O("spr_target", row.Find("txt_Score"), 0, 0, false).Add<UISprite>();
				B.Sprite(row, "sprite_Wait");
			}
			B.Sprite(b.transform, "spr_backPlayer");
			B.Sprite(b.transform, "spr_backTarget");
			O("MainMenuLeaderboard", b.transform).Add<LeaderboardMainMenuUI>().Grid = lines.gameObject.Add<UIGrid>();
			return b;
		}

		static GameObject MenuBack(GameObject menu, GameObject three, GameObject lb)
		{
			GameObject b = O("btn_back", menu.transform);
			b.Box(250, 136);
			Tw<TweenPosition>(b);
			backToMMGUI s = Click<backToMMGUI>(b, "startClick");
			s.cont_ThreeMenus = three;
			s.btn_Leaderboard = lb;
			return b;
		}

		static GameObject Tab(GameObject menu, string name, MonoBehaviour target, string method)
		{
			GameObject b = O(name, menu.transform);
			b.Box(400, 100);
			b.OnClick(target, method);
			foreach (string s in new[] { "spr_up", "spr_down" }) B.Label(At(b.transform, s).transform, "Label").gameObject.Add<UILocalize>();
			return b;
		}

		/// <summary>A back button that shows the option buttons again, hiding menu.</summary>
		static GameObject OptBack(GameObject menu)
		{
			GameObject b = O("btn_back", menu.transform);
			b.Box(250, 136);
			btnBackToOptionsGUI s = b.Add<btnBackToOptionsGUI>();
			s.cont_Buttons = cont;
			s.menu_Help = menu;
			s.btn_Option = opt;
			s.IngameMenuJSON = B.Text("options_ingame");
			s.optionsMenuJSON = B.Text("options");
			return b;
		}

		/// <summary>The help pages (help menu and tutorial): two halves a page, each with a text and a demo slot; the dots.</summary>
		static UILabel[] Slides(GameObject m, dynamic g)
		{
			Transform sw = At(m.transform, "cont_Panel/cont_SwipePanel").transform;
			g.panelSlide = sw.parent.gameObject;
			sw.parent.gameObject.Add<UIPanel>();
			Tw<TweenPosition>(sw.gameObject);
			var labels = new UILabel[4];
			var slots = new GameObject[4];
			int i = 0;
			foreach (string side in new[] { "cont_LeftHelp", "cont_RightHelp" })
				foreach (string half in new[] { "cont_Up", "cont_Down" })
				{
					GameObject h = At(sw, side + "/" + half);
					Tw<TweenPosition>(h);
					labels[i] = B.Label(h.transform, "txt_" + half.Substring(5) + "Help" + side[5]);
					slots[i++] = O("cont_Tutorial", h.transform);
				}
			g.tutorial1 = slots[0];
			g.tutorial2 = slots[1];
			g.tutorial3 = slots[2];
			g.tutorial4 = slots[3];
			g.CorrectPosArr = new Vector2[4];
			g.cameraInt = cam;
			g.btn_Option = opt;
			g.menuHelp = m;
			GameObject dot = B.Sprite(m.transform, "spr_dot").gameObject;
			dot.Box(60, 60);
			dot.OnClick((MonoBehaviour)g, "ButtonDotOnClick");
			B.Sprite(m.transform, "spr_dotSel");
			return labels;
		}

		/// <summary>The four help texts: up and down of the first page (left), then of the second (right).</summary>
		static void HelpTexts(dynamic s, UILabel[] l)
		{
			s.txt_UpHelpL = l[0];
			s.txt_DownHelpL = l[1];
			s.txt_UpHelpR = l[2];
			s.txt_DownHelpR = l[3];
		}

		/// <summary>The knob of an on/off button: tapped or dragged, with hover.</summary>
		static GameObject Toggle(GameObject b)
		{
			GameObject t = O("spr_toggle", b.transform, 769, 89);
			t.Add<UISprite>().spriteName = "toggle";
			t.Box(100, 100);
			toggle_modGUI m = Click<toggle_modGUI>(t, "setToggleClick");
			m.cameraInt = cam;
			Hover(t, m, "hoverOver", "hoverOut");
			return t;
		}

		static void Custom(GameObject b, GameObject menu)
		{
			btnCustomButtonGUI c = b.Add<btnCustomButtonGUI>();
			c.cont_Buttons = cont;
			c.menu_Visibling = menu;
		}

		static void Summary<T>(Transform p, string name, Transform root) where T : MonoBehaviour
		{
			GameObject b = O(name, p);
			b.Box();
			((dynamic)b.Add<T>()).m_summaryRoot = root.gameObject;
		}
	}
}
