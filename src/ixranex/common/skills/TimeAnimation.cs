namespace ixranex.common.skills
{
	/// <summary>
	/// A skill's timing in blocks: AddPrefab from the cast to the strike, StartEffect from the strike to
	/// the effect landing (a prefab's flight), EndAnimation from the strike to the end of the animation
	/// (-1: none).
	/// </summary>
	public class TimeAnimation
	{
		internal int addPrefab;
		internal int endAnimation;
		internal int startEffect;

		public TimeAnimation(int addPrefab, int endAnimation, int startEffect)
		{
			this.addPrefab = addPrefab;
			this.endAnimation = endAnimation;
			this.startEffect = startEffect;
		}

		public virtual int AddPrefab
		{
			get
			{
				return addPrefab;
			}
		}

		public virtual int EndAnimation
		{
			get
			{
				return endAnimation;
			}
		}

		public virtual int StartEffect
		{
			get
			{
				return startEffect;
			}
		}
	}
}
