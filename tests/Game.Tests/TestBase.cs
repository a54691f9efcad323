using System;
using System.IO;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from an empty engine, empty saved settings and the host's scene builders.</summary>
	public abstract class TestBase : IDisposable
	{
		readonly StringWriter log = new StringWriter();
		readonly TextWriter console = Console.Out;

		protected TestBase()
		{
			Engine.Reset();
			PlayerPrefs.DeleteAll();
			UnbiasedTime.Instance.offset = TimeSpan.Zero;
			GGSocial.login = false;
			Scenes.Install();
			Console.SetOut(log);
		}

		/// <summary>What the game printed so far.</summary>
		protected string Log { get { return log.ToString(); } }

		public void Dispose() { Console.SetOut(console); }
	}
}
