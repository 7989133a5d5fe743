// The OnGUI menus of src/CustomGUI (--scene menus): an object a screen with its script as its first
// MonoBehaviour, the GUITexts the screens find by name, Main_pref (inactive until Start is pressed)
// and the Music object.
using UnityEngine;

namespace Example
{
	using CustomGUI;

	public static class MenusScene
	{
		public static void Build()
		{
			GameObject intro = new GameObject("gameIntroGUI"), main = new GameObject("mainMenuGUI"), start = new GameObject("startGUI"),
				board = new GameObject("leaderBoardGUI"), achievs = new GameObject("achievementsGUI"), player = new GameObject("playerGUI"),
				options = new GameObject("optionsGUI"), help = new GameObject("helpGUI"), stats = new GameObject("gameStatsGUI"),
				credits = new GameObject("creditsGUI");
			intro.Add<gameIntroGUI>().startGUI = start;
			startGUI s = start.Add<startGUI>();
			s.gameIntroGUI = intro;
			s.leaderBoardGUI = board;
			s.achievementsGUI = achievs;
			s.mainMenuGUI = main;
			board.Add<leaderBoardGUI>().startGUI = start;
			achievs.Add<achievementsGUI>().startGUI = start;
			playerGUI p = player.Add<playerGUI>();
			p.guiSkin = new GUISkin();
			p.mainMenuGUI = main;
			p.statsJSONfile = Example.Build.Text("stats");
			p.achievsJSONfile = Example.Build.Text("achievements");
			optionsGUI o = options.Add<optionsGUI>();
			o.mainMenuGUI = main;
			o.helpScreenGUI = help;
			o.statsScreenGUI = stats;
			o.creditsScreenGUI = credits;
			help.Add<helpGUI>().optionsGUI = options;
			stats.Add<gameStatsGUI>().startGUI = options; // the options show it, so its back returns there
			credits.Add<creditsGUI>().optionsGUI = options;
			// The main menu starts last: the screens have found their texts and made their tweens when it hides them.
			mainMenuGUI m = main.Add<mainMenuGUI>();
			m.startGUI = start;
			m.playerGUI = player;
			m.optionsGUI = options;
			Text(null, "GUI Text", "Make poker hands from the deal");
			Text(null, "GUI Text help", "Help");
			Text(null, "GUI Text Status", "Game stats");
			Text(credits.transform, "GUI Text Credits", "Credits");
			new GameObject("Main_pref").SetActive(false);
			GameObject music = new GameObject("Music") { tag = "Sound" };
			m.music = music.Add<AudioSource>();
			m.music.clip = Example.Build.Clip("music");
		}

		static void Text(Transform parent, string name, string text)
		{
			Example.Build.Obj(name, parent).Add<GUIText>().text = text;
		}
	}
}
