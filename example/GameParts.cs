// The game's part of the main scene: the game camera with MinigameScript, the board, and the prefabs
// the game loads or holds (cards, tasks, tutorials, popups, the name dialog, the menu rows).
using System;
using UnityEngine;

namespace Example
{
	/// <summary>
	/// Builds the game camera and board, then makes the prefabs the game loads or holds. Each
	/// prefab is either registered with Resources or stored in MinigameScript fields and the three
	/// row properties. BuildGame is the only entry point.
	/// </summary>
	public static class GameParts
	{
		/// <summary>
		/// Set in Rows during BuildGame. Null until then, so menus must be built after BuildGame.
		/// </summary>
		public static GameObject AchievementRow { get; private set; }
		public static GameObject StatsRow { get; private set; }
		public static GameObject LeaderboardRow { get; private set; }

		public static void BuildGame()
		{
			// The camera shares a root with the board, where the device looks for the camera that sees the
			// cards (Camera.main wants the tag MainCamera; this one carries GameCamera).
			Transform root = Build.Obj("Game").transform;
			GameObject board = Build.Obj("GamePrefab", root);
			Build.Obj("cards_cont", board.transform);
			GameObject cam = Build.Obj("Main Camera", root);
			cam.tag = "GameCamera";
			cam.transform.localPosition = new Vector3(0f, 0f, -10f);
			cam.Add<Camera>().orthographicSize = 7.68f;
			cam.Add<AudioSource>();
			MinigameScript game = cam.Add<MinigameScript>();
			// Each public AudioClip field gets a clip named after the field with "m_" removed, so
			// a field m_x gets a clip named x.
			foreach (var f in typeof(MinigameScript).GetFields())
				if (f.FieldType == typeof(AudioClip)) f.SetValue(game, Build.Clip(f.Name.Replace("m_", "")));
			game.m_GameContainer = board;
			// The front sprite sits under the board, next to cards_cont.
			game.m_Front = Build.Obj("front", board.transform);
			game.m_Front.Add<SpriteRenderer>();
			Popups(game);
			Card();
			Task();
			Tutorials();
			Rows();
		}

		/// <summary>The object at path under root, made where missing.</summary>
		static GameObject At(Transform root, string path)
		{
			// Each segment reuses a child found by Find or makes a new active one. Paths that
			// share a prefix therefore share parents: "backSpr/mainBack_card" and
			// "backSpr/ck_card" end under one backSpr. Calling At again returns the same object.
			foreach (string n in path.Split('/')) root = root.Find(n) ?? Build.Obj(n, root).transform;
			return root.gameObject;
		}

		static void Each<T>(Transform root, string paths) where T : Component
		{
			// Each space-separated path gets a new T, and missing parents are created on the way.
			foreach (string p in paths.Split(' ')) At(root, p).Add<T>();
		}

		/// <summary>A fade out after a second; the game keeps a popup for its duration plus delay.</summary>
		static void Fade(GameObject go)
		{
			// Opacity goes from 1 to 0 over one second, so with the delay the whole fade spans two
			// seconds.
			TweenAlpha ta = go.Add<TweenAlpha>();
			ta.from = 1f;
			ta.to = 0f;
			ta.duration = 1f;
			ta.delay = 1f;
		}

		static GameObject FadingLabel(string name)
		{
			GameObject go = Build.Obj(name);
			go.Add<UILabel>();
			Fade(go);
			return Engine.MakeAsset(go);
		}

		static void Popups(MinigameScript game)
		{
			GameObject hand = Build.Obj("popup_hand");
			// Only the left text fades; RightText gets no tween.
			Fade(Build.Label(hand.transform, "LeftText").gameObject);
			Build.Label(hand.transform, "RightText");
			game.m_popupPrefab = Engine.MakeAsset(hand);
			game.m_multiplierUpPrefab = FadingLabel("popup_multiplier");
			game.m_loosePrefab = FadingLabel("popup_loose");

			GameObject ach = Build.Obj("popup_achievement");
			AchievementPopUpController apc = ach.Add<AchievementPopUpController>();
			apc.Background = Build.Sprite(ach.transform, "spr_back");
			apc.Icon = Build.Sprite(ach.transform, "spr_icon");
			apc.Title = Build.Label(ach.transform, "txt_title");
			apc.Description = Build.Label(ach.transform, "txt_description");
			apc.TimeToShow = 2f;
			game.AchievementPopUpPrefab = Engine.MakeAsset(ach);

			GameObject dialog = Build.Obj("dialog_name");
			DialogWindowUI dw = dialog.Add<DialogWindowUI>();
			dw.InputField = Build.Obj("input_name", dialog.transform).Add<UIInput>();
			dw.InputField.label = Build.Label(dw.InputField.transform, "Label");
			// Submitting the field and tapping OK both call okBtnClick, so confirming with the
			// keyboard and with the button take the same path.
			Build.Wire(dw.InputField.onSubmit, dw, "okBtnClick");
			GameObject ok = Build.Obj("btn_OK", dialog.transform, 0f, -100f);
			ok.Box();
			ok.OnClick(dw, "okBtnClick");
			game.DialogWindowPrefab = Engine.MakeAsset(dialog);
		}

		static void Card()
		{
			GameObject card = Build.Obj("Card");
			card.Add<CardScript>();
			// The 2D collider is what a tap on a card hits.
			card.Add<BoxCollider2D>().size = new Vector2(2.4f, 3.3f);
			Build.Obj("back", card.transform).Add<SpriteRenderer>();
			// Makes 52 inactive face children (4 suits by 13 ranks), named suit then rank, e.g.
			// "x10" or "cq".
			foreach (string suit in new[] { "x", "c", "p", "b" })
				foreach (string rank in "2 3 4 5 6 7 8 9 10 j q k a".Split(' ')) Build.Obj(suit + rank, card.transform, 0f, 0f, false);
			Resources.Register("Prefabs/Card", card);
		}

		static void Task()
		{
			GameObject task = Build.Obj("task");
			Each<UILabel>(task.transform, "title_txt number_txt");
			Build.Sprite(task.transform, "tickgreen", "tickgreen");
			Resources.Register("Prefabs/task", task);
		}

		static void Tutorials()
		{
			// Tutorial i + 1 gets kinds[i], so tutorial1 holds Tutorial1 and tutorial4 holds
			// Tutorial4.
			Type[] kinds = { typeof(Tutorial1), typeof(Tutorial2), typeof(Tutorial3), typeof(Tutorial4) };
			for (int i = 0; i < 4; i++)
			{
				GameObject t = Build.Obj("tutorial" + (i + 1));
				t.AddComponent(kinds[i]);
				Transform c = Build.Obj("container", t.transform).transform;
				// Creates each named slot, sharing parents such as backSpr and twopairs_task.
				foreach (string p in ("hand b2_card b3_card ba_card bk_card c2_card ca_card ck_card p10_card p2_card p3_card p6_card pa_card x2_card xa_card "
					+ "backSpr/mainBack_card backSpr/ck_card backSpr2/mainBack_card backSpr2/cq_card backSpr3/mainBack_card backSpr3/ca_card "
					+ "backSpr4/mainBack_card backSpr4/x5_card twopairs_task/tickgreen fourofkinds_task/tickgreen "
					+ "flush_task straight_task threeofkind_task fullhouse_task straightflush_task royalstraight_task royalflush_task").Split(' ')) At(c, p);
				// These four popup labels are the only UILabels under the container when the next
				// line runs. The description label is added after it, so the description does not
				// fade.
				Each<UILabel>(c, "popUp/LeftText popUp/RightText popUp2/LeftText popUp2/RightText");
				foreach (UILabel l in c.GetComponentsInChildren<UILabel>()) Fade(l.gameObject);
				Build.Label(c, "description_txt");
				Resources.Register("tutorial" + (i + 1), t);
			}
		}

		static void Rows()
		{
			GameObject ach = Build.Obj("row_achievement");
			// The collider gives each achievement row a 1200 by 300 tap area.
			ach.Box(1200f, 300f);
			Each<UILabel>(ach.transform, "txt_title txt_description");
			Each<UISprite>(ach.transform, "cont_Icon/spr_iconOn cont_Icon/spr_iconOff cont_tick/spr_tickOn cont_tick/spr_tickOff spr_grey");
			AchievementRow = Engine.MakeAsset(ach);

			GameObject stats = Build.Obj("row_stats");
			Each<UILabel>(stats.transform, "txt_name txt_value");
			Build.Sprite(stats.transform, "spr_line");
			StatsRow = Engine.MakeAsset(stats);

			GameObject lb = Build.Obj("row_leaderboard");
			lb.Add<UIWidget>();
			lb.Box(1272f, 100f);
			Each<UILabel>(lb.transform, "txt_num txt_name txt_value");
			// Each tutorial is registered under its bare name "tutorial1" to "tutorial4", not
			// under Prefabs.
			Each<UISprite>(lb.transform, "spr_player spr_target target_spr");
			LeaderboardRow = Engine.MakeAsset(lb);
		}
	}
}
