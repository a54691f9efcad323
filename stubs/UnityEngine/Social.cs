// Stand-in for the engine's social API (Social, UnityEngine.SocialPlatforms): Social.localUser is the local
// user of the active platform, which a platform plugin sets. Not the engine.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser { void Authenticate(Action<bool> callback); }
	public interface ISocialPlatform { ILocalUser localUser { get; } }
}

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}
