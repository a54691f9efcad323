/*
 * Wraps a Spine SkeletonAnimation and its MeshRenderer, keeping sorting order, alpha, loop and
 * time scale in fields whose setters push each value to the component. Start, and later reset,
 * subscribe to the animation state's Event and Complete callbacks and fill the cached fields from
 * the components' current values. Start then plays Idle on a loop. When an animation completes,
 * HandleComplete returns to looping Idle if the cached Loop flag is off, unless the state's string
 * form matches Idle, Run or Die.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

public class HeroAnimController : MonoBehaviour
{
	public const string ANIM_ATTACK = "Attack";
	public const string ANIM_DIE = "Die";
	public const string ANIM_HIT = "Hit";
	public const string ANIM_IDLE = "Idle";
	public const string ANIM_RUN = "Run";
	public const string ANIM_SKILL = "Skill_";

	public const string EVENT_START_ANIM = "StartAnim";
	public const string EVENT_END_ANIM = "EndAnim";
	public const string EVENT_PLAYSOUND = "PlaySound";
	
	public SkeletonAnimation skeletonAnim;
	public MeshRenderer meshRender;
	
	private int sortingOrder;
	private bool loop;
	private float alpha;
	private float timeScale;
	
	
	public void AnimationName (string animationName, float timeScale = 1, bool loop = false)
	{
		if (skeletonAnim == null)
			return;
		skeletonAnim.skeleton.SetToSetupPose ();

		// Time scales between 0 and 0.1 are raised to 0.1, e.g. 0.05 becomes 0.1; zero and
		// negative values pass unchanged.
		if (timeScale > 0 && timeScale < 0.1f)
			timeScale = 0.1f;
		this.TimeScale = timeScale;
		
		this.Loop = loop;
		this.skeletonAnim.AnimationName = animationName;
		
		// Reapplies the cached alpha after the skeleton was reset to its setup pose.
		this.Alpha = alpha;
	}

	
	/// <summary>
	/// Unlike AnimationName, leaves the time scale and alpha as they are.
	/// </summary>
	public void AnimationNameNew (string animationName, bool loop = false)
	{
		if (skeletonAnim == null)
			return;
		skeletonAnim.skeleton.SetToSetupPose ();
		this.Loop = loop;
		this.skeletonAnim.AnimationName = animationName;
	}
	
	/// <summary>
	/// Loop is cached here as well, since HandleComplete reads it to decide whether to fall back to
	/// Idle.
	/// </summary>
	public void SetAnimation (string animationName, int trackIndex = 0, bool loop = false)
	{
		if (skeletonAnim == null)
			return;
		this.Loop = loop;
		skeletonAnim.state.SetAnimation (trackIndex, animationName, loop);
	}
	
	public void ClearTrack (int trackIndex = 0)
	{
		if (skeletonAnim == null)
			return;
		skeletonAnim.state.ClearTrack (trackIndex);
	}
	
	public void SkeletonDataAsset (int heroId)
	{
		if (skeletonAnim == null)
			return;
	}
	
	public int SortingOrder {
		get {
			return sortingOrder;
		}
		
		set {
			// Each setter in this class is a no-op while its component is missing, so the cached
			// field keeps its old value.
			if (meshRender == null)
				return;
			sortingOrder = value;
			this.meshRender.sortingOrder = sortingOrder;
		}
	}

	public void SetColor (Color color)
	{
		if (skeletonAnim == null)
			return;
		skeletonAnim.skeleton.SetColor (color);
	}

	public Bone getBoneRange ()
	{
		return this.skeletonAnim.skeleton.FindBone ("AttackRange");
	}

	public float Alpha {
		get {
			return alpha;
		}
		set {
			if (skeletonAnim == null)
				return;
			alpha = value;
			this.skeletonAnim.Skeleton.A = alpha;
		}
	}

	public bool Loop {
		get {
			return loop;
		}
		set {
			if (skeletonAnim == null)
				return;
			loop = value;
			this.skeletonAnim.loop = loop;
		}
	}

	public float TimeScale {
		get {
			return timeScale;
		}
		
		set {
			if (skeletonAnim == null)
				return;
			timeScale = value;
			this.skeletonAnim.timeScale = timeScale;
		}
	}

	void HandleEvent (Spine.AnimationState state, int trackIndex, Spine.Event e)
	{
	}

	void HandleComplete (Spine.AnimationState state, int trackIndex, int loopCount)
	{
		if (state.ToString ().Equals (ANIM_IDLE))
			return;

		if (state.ToString ().Equals (ANIM_RUN)) {
			return;
		}

		// A finished Die hides the skeleton through Alpha instead of returning to Idle.
		if (state.ToString ().Equals (ANIM_DIE)) {
			this.Alpha = 0;
			return;
		}

		if (!Loop) {
			AnimationName (ANIM_IDLE, 1, true);
		}
	}

	public void reset ()
	{
		// The handlers are taken off before being added, so they fire once however often this runs.
		skeletonAnim.state.Event -= HandleEvent;
		skeletonAnim.state.Complete -= HandleComplete;
		skeletonAnim.state.Event += HandleEvent;
		skeletonAnim.state.Complete += HandleComplete;

		// Reads the current component values back into the cached fields through the setters.
		SortingOrder = meshRender.sortingOrder;
		Alpha = skeletonAnim.skeleton.A;
		Loop = skeletonAnim.loop;
		TimeScale = skeletonAnim.timeScale;
	}

	void Start ()
	{
		skeletonAnim.state.Event += HandleEvent;
		skeletonAnim.state.Complete += HandleComplete;
		
		SortingOrder = meshRender.sortingOrder;
		Alpha = skeletonAnim.skeleton.A;
		Loop = skeletonAnim.loop;
		TimeScale = skeletonAnim.timeScale;

		AnimationName (ANIM_IDLE, 1, true);
	}

	void Update ()
	{
	}
}
