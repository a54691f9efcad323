using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CardBattleTests : TestBase
	{
		[Fact]
		public void SkillFlightMovesToItsTargetTiltedAndThenHides()
		{
			GameObject arrow = new GameObject("Arrow");
			GGMoving move = arrow.AddComponent<GGMoving>();
			move.initData(Vector3.zero, new Vector3(-2, 2), 0.2f);
			Assert.Equal(-1, arrow.transform.localScale.x);
			Assert.Equal(-45, arrow.transform.localRotation.eulerAngles.z - 360, 3);
			Engine.Step(5);
			Assert.Equal(-1, arrow.transform.position.x, 3);
			Engine.Step(6);
			Assert.Equal(new Vector3(-2, 2), arrow.transform.position);
			Assert.False(arrow.activeSelf);
			move.initData(Vector3.zero, new Vector3(2, -2), 0.2f);
			Assert.Equal(1, arrow.transform.localScale.x);
			Assert.Equal(315, arrow.transform.localRotation.eulerAngles.z, 3);
		}

		[Fact]
		public void HealthBarFollowsItsAnchorAndShowsTheRatio()
		{
			GameObject bar = new GameObject("Health");
			GameObject fill = new GameObject("Fill");
			fill.transform.SetParent(bar.transform);
			HealthBar health = bar.AddComponent<HealthBar>();
			health.processHpUI = fill.AddComponent<SpriteRenderer>();
			health.initData(false);
			Assert.Equal("health1", health.processHpUI.sprite.name);
			bar.SetActive(false);
			health.updateProcessHP(new Vector3(3, 1), 0.25f);
			Assert.True(bar.activeSelf);
			Assert.Equal(new Vector3(3, 1), bar.transform.position);
			Assert.Equal(1, bar.transform.localScale.x);
			Assert.Equal(0.25f, fill.transform.localScale.x);
			health.updateProcessHP(new Vector3(-3, 1), 0.25f);
			Assert.Equal(-1, bar.transform.localScale.x);
			health.updateProcessHP(new Vector3(-3, 1), 0);
			Assert.False(bar.activeSelf);
		}

		[Fact]
		public void OneShotAnimationsFallBackToIdleAndDieHidesTheHero()
		{
			GameObject hero = new GameObject("Hero");
			HeroAnimController anim = hero.AddComponent<HeroAnimController>();
			anim.meshRender = hero.AddComponent<MeshRenderer>();
			SkeletonAnimation skeleton = anim.skeletonAnim = hero.AddComponent<SkeletonAnimation>();
			Engine.Step();
			Assert.Equal("Idle", skeleton.AnimationName);
			anim.AnimationName("Attack", 0.05f);
			Assert.Equal(0.1f, skeleton.timeScale);
			anim.AnimationName("Attack");
			Engine.Step(51);
			Assert.Equal("Idle", skeleton.AnimationName);
			Assert.True(skeleton.loop);
			anim.AnimationNameNew("Run", true);
			Engine.Step(51);
			Assert.Equal("Run", skeleton.AnimationName);
			anim.AnimationNameNew("Die");
			Engine.Step(51);
			Assert.Equal("Die", skeleton.AnimationName);
			Assert.Equal(0, skeleton.skeleton.A);
		}
	}
}
