/*
 * Checks the Spine runtime's scale, shear and path-spacing timelines on a one-bone skeleton, and
 * its JSON reader. Scale and shear keys take three values each (time, x, y), and spacing keys take
 * two (time, value). Keyed values are interpolated linearly, then scaled or offset by the bone
 * data before blending in by alpha.
 */
using System.Collections.Generic;
using System.IO;
using Spine;
using Xunit;

namespace Game.Tests
{
	public class SpineTests : TestBase
	{
		Skeleton skeleton = new Skeleton();
		Bone bone;
		PathConstraint path = new PathConstraint();
		/// <summary>
		/// Keys at time 1 (1, 1) and time 2 (3, 2). At 1.25, x is 1 + 0.25 * 2 = 1.5 and y is 1.25.
		/// Times the data scale of 2, this gives 3 and 2.5.
		/// </summary>
		ScaleTimeline scale = new ScaleTimeline(2) { frames = new float[] { 1, 1, 1, 2, 3, 2 } };
		/// <summary>
		/// At 1.5, shear x is halfway from 0 to 5, which is 2.5. Added to the data shear of 10,
		/// this gives 12.5.
		/// </summary>
		ShearTimeline shear = new ShearTimeline(2) { frames = new float[] { 1, 0, 0, 2, 5, 0 } };
		/// <summary>
		/// At 0.5, spacing is halfway from 4 to 8, which gives 6.
		/// </summary>
		PathConstraintSpacingTimeline spacing = new PathConstraintSpacingTimeline(2) { frames = new float[] { 0, 4, 1, 8 } };

		public SpineTests()
		{
			skeleton.bones.Add(bone = new Bone(new BoneData("arm") { scaleX = 2, scaleY = 2, shearX = 10 }));
			skeleton.pathConstraints.Add(path);
		}

		[Fact]
		public void ScaleShearAndSpacingTimelinesSetTheSkeleton()
		{
			scale.Apply(skeleton, 0, 1.25f, null, 1);
			shear.Apply(skeleton, 0, 1.5f, null, 1);
			spacing.Apply(skeleton, 0, 0.5f, null, 1);
			Assert.Equal(3f, bone.scaleX);
			Assert.Equal(2.5f, bone.scaleY);
			Assert.Equal(12.5f, bone.shearX);
			Assert.Equal(6f, path.spacing);
		}

		[Fact]
		public void BeforeTheFirstKeyNothingChangesPastTheLastItHoldsAndAlphaBlends()
		{
			bone.scaleX = 7;
			// 0.5 lies before the first key at 1, so scaleX keeps its 7 and shearX keeps the
			// data's 10.
			scale.Apply(skeleton, 0, 0.5f, null, 1);
			shear.Apply(skeleton, 0, 0.5f, null, 1);
			Assert.Equal(7f, bone.scaleX);
			Assert.Equal(10f, bone.shearX);

			// Past the last key, the last value holds: shear 5 + 10 = 15 and spacing 8.
			shear.Apply(skeleton, 0, 9, null, 1);
			spacing.Apply(skeleton, 0, 9, null, 1);
			Assert.Equal(15f, bone.shearX);
			Assert.Equal(8f, path.spacing);

			bone.scaleX = 1;
			path.spacing = 0;
			// With alpha 0.5, scale moves halfway from 1 to 3 * 2 = 6, giving 3.5. Spacing moves
			// halfway from 0 to 8, giving 4.
			scale.Apply(skeleton, 0, 9, null, 0.5f);
			spacing.Apply(skeleton, 0, 9, null, 0.5f);
			Assert.Equal(3.5f, bone.scaleX);
			Assert.Equal(4f, path.spacing);
		}

		[Fact]
		public void TheKeysAroundTheTimeAreFound()
		{
			// At 1.5 the middle and last keys bracket the time: 2 + 0.5 * 2 = 3, and times the
			// data scale of 2 this gives 6.
			ScaleTimeline three = new ScaleTimeline(3) { frames = new float[] { 0, 1, 1, 1, 2, 2, 2, 4, 4 } };
			three.Apply(skeleton, 0, 1.5f, null, 1);
			Assert.Equal(6f, bone.scaleX);
		}

		[Fact]
		public void JsonReadsIntoDictionariesListsAndFloats()
		{
			Dictionary<string, object> root = (Dictionary<string, object>)Json.Deserialize(new StringReader(
				"{\"skeleton\": {\"width\": 120.5}, \"bones\": [{\"name\": \"root\", \"length\": 3}], \"flip\": true, \"skin\": null}"));
			// Objects come back as dictionaries and arrays as lists. Numbers come back as floats,
			// even the whole-number length, and null stays null.
			Assert.Equal(120.5f, ((Dictionary<string, object>)root["skeleton"])["width"]);
			Dictionary<string, object> bone = (Dictionary<string, object>)((List<object>)root["bones"])[0];
			Assert.Equal("root", bone["name"]);
			Assert.Equal(3f, bone["length"]);
			Assert.Equal(true, root["flip"]);
			Assert.Null(root["skin"]);
		}
	}
}
