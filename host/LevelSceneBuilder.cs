/*
 * Builds the level-select scene as a tree of plain objects and registers the UI prefabs that the
 * map and troop screens instantiate. Build makes the canvas and the script root inactive, hangs
 * the map, the upgrade panel and the buttons under them, and activates both only at the end. The
 * components added meanwhile therefore wake with every reference already assigned. Popup and Label
 * are shared with TestSceneBuilder's troop panel. RegisterPrefabs is run from Scenes.Install
 * before any scene is built, so its prefabs exist for every scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>"LevelScene": the 1136 x 640 canvas with the 2272 x 1280 map of 61 level nodes (hidden until
	/// revealed), the upgrade panel (unit list and PopupUpLevelHero), settings, the popup canvas and "Script"
	/// with LevelScene; and the prefabs the map loads.</summary>
	public static class LevelSceneBuilder
	{
		public static void Build()
		{
			GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
			GameObject script = new GameObject("Script");
			// Both roots stay inactive while built, so CanvasAdjust and LevelScene do not wake
			// before their fields are set.
			canvas.SetActive(false);
			script.SetActive(false);
			((RectTransform)canvas.transform).sizeDelta = new Vector2(1136, 640);
			canvas.AddComponent<CanvasAdjust>().canvasScaler = canvas.AddComponent<CanvasScaler>();

			LevelScene scene = script.AddComponent<LevelScene>();
			scene.content = (RectTransform)Scenes.UI(canvas, "Map").transform;
			scene.content.sizeDelta = new Vector2(2272, 1280);
			// The nodes sit in a grid of 10 columns. For example, i = 23 is column 3, row 2, at
			// (150 + 660, 100 + 360) = (810, 460). The last, i = 60, is column 0, row 6, at (150,
			// 1180), still inside the 2272 x 1280 map.
			for (int i = 0; i < 61; i++)
			{
				// Node names start at 1, Level1 to Level61, while i starts at 0.
				GameObject node = Scenes.UI(scene.content.gameObject, "Level" + (i + 1));
				node.transform.localPosition = new Vector3(150 + (i % 10) * 220, 100 + (i / 10) * 180);
				LevelItem item = node.AddComponent<LevelItem>();
				item.icon = Scenes.UI(node, "Icon").AddComponent<Image>();
				item.labelLevel = Scenes.UI(node, "Label").AddComponent<Text>();
				item.star = new GameObject[3];
				// Each node has three stars, each with a Fill child, and both are hidden.
				for (int s = 0; s < 3; s++)
				{
					item.star[s] = Scenes.UI(node, "Star" + s);
					Scenes.UI(item.star[s], "Fill").SetActive(false);
					item.star[s].SetActive(false);
				}
				node.SetActive(false);
			}

			scene.contentUpgrade = Scenes.UI(canvas, "Upgrade");
			// The unit list is the object Upgrade/Units/Content.
			scene.contentUnit = (RectTransform)Scenes.UI(Scenes.UI(scene.contentUpgrade, "Units"), "Content").transform;
			// The popup hangs under the upgrade panel, so hiding the panel hides the popup too.
			Popup(scene.contentUpgrade);
			scene.contentUpgrade.SetActive(false);

			scene.popupSetting = Scenes.UI(canvas, "Setting");
			scene.popupSetting.SetActive(false);
			scene.btnUpgrade = Scenes.UI(canvas, "BtnUpgrade");
			scene.btnUpgrade.SetActive(false);
			scene.btnMoregame = Scenes.UI(canvas, "BtnMoregame");
			scene.btnMoregame.SetActive(false);

			// The popup canvas is a root of its own, not a child of the main canvas.
			Scenes.UI(new GameObject("CanvasPopup", typeof(RectTransform)), "Panel");
			// Activation comes last, after every field is assigned.
			canvas.SetActive(true);
			script.SetActive(true);
		}

		/// <summary>The unit popup under parent (TestScene's troop panel has one too).</summary>
		public static PopupUpLevelHero Popup(GameObject parent)
		{
			GameObject popup = Scenes.UI(parent, "PopupUpLevelHero");
			PopupUpLevelHero p = popup.AddComponent<PopupUpLevelHero>();
			p.icon = Scenes.UI(popup, "Icon").AddComponent<Image>();
			p.labelName = Label(popup, "Name"); p.labelType = Label(popup, "Type"); p.labelTarget = Label(popup, "Target");
			p.labelHealth = Label(popup, "Health"); p.labelDamage = Label(popup, "Damage"); p.labelArea = Label(popup, "Area");
			p.labelMoveSpeed = Label(popup, "MoveSpeed"); p.labelRange = Label(popup, "Range"); p.labelDesc = Label(popup, "Desc");
			p.btnUnlock = Scenes.UI(popup, "BtnUnlock");
			p.labelPrice = Scenes.UI(p.btnUnlock, "Price").AddComponent<Text>();
			p.labelUpgrade = Label(popup, "Upgrade");
			// The button's Image goes on the Upgrade row, which is the label's parent, not on the
			// label itself.
			p.btnUpgrade = p.labelUpgrade.transform.parent.gameObject.AddComponent<Image>();
			p.labelStar = Label(popup, "Star"); p.labelNote = Label(popup, "Note");
			return p;
		}

		/// <summary>A popup row: its label is the row's child, as the popup hides rows by the label's parent.</summary>
		static Text Label(GameObject parent, string row)
		{
			// This makes an object named row under parent, with a Value child that carries the
			// Text.
			return Scenes.UI(Scenes.UI(parent, row), "Value").AddComponent<Text>();
		}

		/// <summary>The map's prefabs; the unit item is TestScene's too.</summary>
		public static void RegisterPrefabs()
		{
			GameObject unit = Engine.UIPrefab("UnitItem");
			Image icon = Scenes.UI(unit, "Icon").AddComponent<Image>(), focus = Scenes.UI(unit, "Focus").AddComponent<Image>(), imgLock = Scenes.UI(unit, "Lock").AddComponent<Image>();
			// Focus and lock start hidden.
			focus.gameObject.SetActive(false);
			imgLock.gameObject.SetActive(false);
			Text point = Scenes.UI(unit, "Point").AddComponent<Text>(), labelLv = Scenes.UI(unit, "Level").AddComponent<Text>();
			UnitSelect select = unit.AddComponent<UnitSelect>();
			select.icon = icon; select.focus = focus; select.imgLock = imgLock; select.point = point; select.labelLv = labelLv;
			Resources.Register("Prefabs/LevelScene/UnitItem", unit);

			GameObject rate = Engine.UIPrefab("PanelRate");
			rate.AddComponent<PanelRate>();
			Resources.Register("Prefabs/Panel/PanelRate", rate);

			GameObject unlock = Engine.UIPrefab("Unlock");
			Image hero = Scenes.UI(unlock, "Icon").AddComponent<Image>();
			Text label = Scenes.UI(unlock, "Label").AddComponent<Text>();
			UnlockUnit u = unlock.AddComponent<UnlockUnit>();
			u.iconHero = hero; u.txtLabel = label;
			Resources.Register("Images/Icon/Unlock", unlock);

			GameObject tut = Engine.UIPrefab("TutUpgrade");
			tut.AddComponent<TutorialScript>();
			Resources.Register("Prefabs/Tutorial/TutUpgrade", tut);
		}
	}
}
