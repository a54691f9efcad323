using UnityEngine;
using Spine.Unity;

/// <summary>
/// Tower whose prison skeletons get the same "Lvl" plus level skin as the tower itself, so level 2
/// uses "Lvl2".
/// </summary>
public class TowerPrison : Tower {
	public SkeletonAnimation[] lstPrison;

	public override void setLevel (int level) {
		base.setLevel (level);
		for (int i = 0; i < lstPrison.Length; i ++) {
			lstPrison[i].skeleton.SetSkin("Lvl" + level);
			lstPrison[i].initialSkinName = "Lvl" + level;
		}
	}
}
