/*
 * Checks that each CallFunc constructor form (list, array or single-value callback) and CallFuncD
 * pass their data to the callback when execute runs, and that each one then reports isDone; a
 * CallFunc given null data skips its callback but still ends done.
 */
using System.Collections.Generic;
using weldarel;
using Xunit;

namespace Game.Tests
{
	public class ActionTests : TestBase
	{
		[Fact]
		public void CallFuncAndCallFuncDRunTheirCallbackWithTheirDataAndMarkThemselvesDone()
		{
			List<object> got = new List<object>();
			GGAction[] actions = {
				new CallFunc(new CallFunc.CallBack(d => got.Add(d[0])), new List<object> { "list" }),
				new CallFunc(new CallFunc.CallBack1(d => got.Add(d[1])), new object[] { 0, "array" }),
				new CallFunc(new CallFunc.CallBack2(d => got.Add(d)), "one"),
				new CallFuncD((d, p) => got.Add(d + "+" + p), "data", "param"),
			};
			foreach (GGAction a in actions) a.execute();
			// Results arrive in execution order: d[0] of the list, d[1] of the array, the single
			// value itself, then data and param joined.
			Assert.Equal(new object[] { "list", "array", "one", "data+param" }, got);
			Assert.All(actions, a => Assert.True(a.isDone));
		}

		[Fact]
		public void CallFuncWithNullDataSkipsTheCallButIsDone()
		{
			bool called = false;
			CallFunc f = new CallFunc(new CallFunc.CallBack2(d => called = true), null);
			f.execute();
			Assert.False(called);
			Assert.True(f.isDone);
		}
	}
}
