using ixranex.dependence;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using weldarel.database;

namespace Host
{
	/// <summary>"BattleScene": the camera, "Script" with BattleScene and its card buttons, mana text, drag area and loading panel,
	/// and "CanvasPopup/Panel"; registers the prefabs it loads: a unit per hero of the table, the health bar and
	/// the skill prefabs.</summary>
	public static class BattleSceneBuilder
	{
		public static void Build()
		{
			Resource.loadResource();
			Database.loadDB();
			foreach (int id in Resource.mapHero.Keys) Resources.Register("Prefabs/Unit/Unit" + id, unit("Unit" + id));
			foreach (string name in Database.dictPrefabID.Values)
			{
				GameObject skill = Engine.Prefab(name);
				skill.AddComponent<Animator>();
				Resources.Register("Prefabs/BattleScene/Skill/" + name, skill);
			}
			GameObject bar = Engine.UIPrefab("HealthBar");
			GameObject fill = Scenes.Child(bar, "Process");
			bar.AddComponent<HealthBar>().processHpUI = fill.AddComponent<SpriteRenderer>();
			bar.SetActive(false);
			Resources.Register("Prefabs/BattleScene/HealthBar", bar);

			Scenes.Child(new GameObject("CanvasPopup"), "Panel");
			Scenes.MainCamera();
			GameObject canvas = new GameObject("Canvas");
			BattleScene scene = new GameObject("Script").AddComponent<BattleScene>();
			scene.btnUnit = new GameObject[4];
			for (int i = 0; i < scene.btnUnit.Length; i++)
			{
				GameObject btn = new GameObject("Card" + i, typeof(RectTransform));
				btn.transform.SetParent(canvas.transform, false);
				Scenes.Child(btn, "Mana").AddComponent<Text>();
				btn.AddComponent<Image>();
				int slot = i;
				btn.AddComponent<Button>().onClick.AddListener(() => scene.selectUnit(slot));
				((RectTransform)btn.transform).anchoredPosition = new Vector2(-150 + 100 * i, 0);
				scene.btnUnit[i] = btn;
			}
			scene.txtPoint = Scenes.Child(canvas, "Mana").AddComponent<Text>();
			scene.areaDrag = Scenes.Child(canvas, "AreaDrag");
			scene.areaDrag.AddComponent<AreaDragBattle>();
			scene.areaDrag.SetActive(false);
			scene.loadingBattle = Scenes.Child(canvas, "LoadingBattle").AddComponent<LoadingBattle>();
		}

		/// <summary>A fighter: its Spine skeleton and renderer, its two colliders, the anchors of its health bar
		/// and of its shots.</summary>
		static GameObject unit(string name)
		{
			GameObject go = Engine.Prefab(name);
			GameObject body = Scenes.Child(go, "Body"), range = Scenes.Child(go, "RangeAtk");
			Scenes.Child(go, "PosHPBar").transform.localPosition = new Vector3(0, 1.2f);
			Scenes.Child(go, "Range").transform.localPosition = new Vector3(0.4f, 0.6f);
			body.AddComponent<PolygonCollider2D>();
			range.AddComponent<PolygonCollider2D>();
			HeroAnimController anim = go.AddComponent<HeroAnimController>();
			anim.meshRender = go.AddComponent<MeshRenderer>();
			anim.skeletonAnim = go.AddComponent<SkeletonAnimation>();
			go.AddComponent<UnitController>();
			return go;
		}
	}
}
