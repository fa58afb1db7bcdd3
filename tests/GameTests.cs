/*
 * Runs the example end to end. Each test calls Program.Main on a scene with its commands on
 * redirected standard input, then checks the printed scene names and log lines, parses look lines,
 * or reaches into the objects left behind and steps frames by hand. Application, Input and Time
 * are static, so all tests share one engine, and parallel runs are turned off. The last tests
 * check Triangulate on small polygons.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	// Starts the example on a scene, feeds it the commands and returns what it printed.
	static string Play(string scene, string commands){
		// The console streams are swapped back in finally, so a Main that throws does not leave
		// later tests on this test's reader and writer.
		TextReader oldIn = Console.In;
		TextWriter oldOut = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetIn(new StringReader(commands));
		Console.SetOut(output);
		try {
			// Main returns when the commands run out, and the scene it reached stays loaded in the
			// static engine for the test to inspect.
			Program.Main(new[] { scene });
		}
		finally {
			Console.SetIn(oldIn);
			Console.SetOut(oldOut);
		}
		return output.ToString();
	}

	static int Count(string text, string line){
		// TrimEnd drops the carriage return that Windows line endings leave after splitting on \n.
		return text.Split('\n').Count(l => l.TrimEnd() == line);
	}

	// The x of each look's line for the object, in order.
	static List<float> Xs(string text, string name){
		// The name must be followed at once by a space and a bracket, so match does not also count
		// match head or match2 lines.
		return Regex.Matches(text, "^" + name + @" \[\w+\] \((-?[\d.]+),", RegexOptions.Multiline)
			.Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
	}

	static List<float> Fades(string text){
		return Regex.Matches(text, @"fade ([\d.]+)").Select(m => float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
	}

	[Fact]
	public void Level1LightsOnceShowsThePromptAndCompletesIntoLevel2(){
		string output = Play("level1", "wait 1\nlook\nwait 10\nlook\npress Space\npress Space\ndrag 0 0 4 0 2\nlook\nwait 3.5\n");
		string[] looks = output.Split("time ");
		Assert.DoesNotContain("spaceText", looks[1]);
		Assert.Contains("spaceText", looks[2]);
		// Space is pressed twice, yet there is one lightmatch line, because the match lights only
		// once.
		Assert.Equal(1, Count(output, "lightmatch"));
		Assert.Contains("Main [Untagged] (0.0, 0.0, 0.0) audio playing intro", looks[3]);
		Assert.Contains("theLevel [Untagged] (0.0, 0.0, 0.0) animation playing", looks[3]);
		Assert.Contains("wick light [Untagged] (4.0, 1.5, 0.0) light on", looks[3]);
		Assert.DoesNotContain("yourThing", looks[3]);
		// The drag leaves the match at (4, 0) with its head at (4, 1), inside the wick's 1 by 2
		// box around (4, 1).
		Assert.EndsWith("scene level2", output.TrimEnd());
	}

	[Theory]
	[InlineData(2)] [InlineData(3)] [InlineData(4)] [InlineData(5)]
	[InlineData(6)] [InlineData(7)] [InlineData(8)] [InlineData(9)]
	public void EachMiddleLevelLoadsTheNext(int level){
		string output = Play("level" + level, "press Space\ndrag 0 0 4 0 2\nwait 3.5\n");
		Assert.EndsWith("scene level" + (level + 1), output.TrimEnd());
	}

	[Fact]
	public void Level10CountsTenWicksPutsThemOutAndReturnsToLevel1WithoutBeingLost(){
		// Dragging 10.5 units in 5 seconds moves the head 0.042 units a frame along y = 1, through
		// every 0.5-wide wick from x = 1 to 10.
		string output = Play("level10", "press Space\ndrag 0 0 10.5 0 5\nwait 3\nlook\nwait 3.5\n");
		Assert.Equal(1, Count(output, "complete level 10"));
		Assert.Equal(10, Regex.Matches(output, @"^wick\d+ flameOut .* particles on", RegexOptions.Multiline).Count);
		Assert.DoesNotMatch(@"wick\d+ light .* light on", output);
		Assert.EndsWith("scene level1", output.TrimEnd());
		// The match burns out after the game is complete, which loses nothing.
		Assert.DoesNotContain("level lost", output);
	}

	[Fact]
	public void ALitMatchBurnsDownAndTheLevelIsLostAndReloaded(){
		string output = Play("level1", "press Space\nwait 9\nlook\nwait 2.5\nlook\n");
		string[] looks = output.Split("time ");
		Assert.Contains("match head [Match] (0.0, -0.8, 0.0)", looks[1]);
		Assert.Contains("level lost", looks[1]);
		Assert.True(Fades(looks[2])[0] > 0.5f);
		Assert.Equal(2, Count(output, "scene level1"));
	}

	[Fact]
	public void TheLitMatchFollowsTheMouseAndGoesOutWhenShakenTooFast(){
		string carried = Play("level2", "press Space\ndrag 0 0 -1 -1 1\nlook\n");
		Assert.Contains("match [Untagged] (-1.0, -1.0, 0.0)", carried);
		Assert.DoesNotContain("level lost", carried);

		// 20 units in 50 frames is 0.4 units a frame, fast enough to put the lit match out in
		// either direction.
		Assert.Contains("level lost", Play("level2", "press Space\ndrag 0 0 20 0 1\n"));
		Assert.Contains("level lost", Play("level2", "press Space\ndrag 0 0 -20 0 1\n"));
		// An unlit match pushed as fast is not put out.
		Assert.DoesNotContain("level lost", Play("level6", "hold RightArrow 2.5\n"));
	}

	[Fact]
	public void ShakingDimsTheFlameAndLightInThreeStepsAndRestoresThem(){
		Play("level2", "press Space\n");
		Match match = GameObject.Find("match").GetComponent<Match>();
		float x = 0;
		// Presses on the match's own box at (0, 0), so each later frame delivers OnMouseDrag to
		// it.
		Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, 0)), true);
		Application.Frame();
		// Each pair is the move for this frame and the expected flame size. Moves of 0.06, 0.11
		// and 0.16 give 0.1, 0.25 and 0.5, and a still frame gives 1 again.
		foreach(float[] step in new[] { new[] { 0.06f, 0.1f }, new[] { 0.11f, 0.25f }, new[] { 0.16f, 0.5f }, new[] { 0f, 1f } }){
			x += step[0];
			Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, 0)), true);
			Application.Frame();
			Assert.Equal(step[1], match.flame.startSize, 3);
			// Only the still frame adds the flicker to the light's range of 10 times the size:
			// PingPong of the time over 0.5, plus 0.5.
			float flicker = step[0] == 0 ? Mathf.PingPong(Time.time, .5f) + .5f : 1;
			Assert.Equal(10 * step[1] * flicker, match.flameLight.range, 3);
		}
		Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x + 0.21f, 0)), true);
		// A move of 0.21 puts the match out. The stub removes it at the end of this frame, so it
		// already tests false.
		Application.Frame();
		Input.SetMouse(Input.mousePosition, false);
		Assert.False(match);
	}

	[Fact]
	public void ArrowsAndLettersPushOnlyAMatchThatAllowsMovement(){
		// One second is 50 frames of pushing. Only level 6 sets allowMovement, so level 2's match
		// stays at x 0.
		Assert.True(Xs(Play("level6", "hold RightArrow 1\nlook\n"), "match")[0] > 2);
		Assert.True(Xs(Play("level6", "hold A 1\nlook\n"), "match")[0] < -2);
		Assert.Equal(0, Xs(Play("level2", "hold RightArrow 1\nlook\n"), "match")[0]);
	}

	[Fact]
	public void APassedFlameKeepsTheLevelUntilTheLastMatchIsOut(){
		string output = Play("level2", "press Space\ndrag 0 0 -3 0.4 2\nwait 8.5\nlook\nwait 2\n");
		Assert.Equal(2, Count(output, "lightmatch"));
		// The first match is out by the look, and the level is lost only when the second goes out after it.
		int look = output.IndexOf("time ");
		Assert.DoesNotContain("match head", output.Substring(look));
		Assert.True(output.IndexOf("level lost") > look);
	}

	[Fact]
	public void AnObstacleOrWaterPutsOutTheLitMatch(){
		// The obstacle's 1 by 1 box is at (2, 3), where the drag to (2, 2) puts the head.
		Assert.Contains("level lost", Play("level4", "press Space\ndrag 0 0 2 2 2\n"));
		Assert.Contains("level lost", Play("level3", "press Space\ndrag 0 0 0 -3.5 2\nwait 3\n"));
	}

	[Fact]
	public void TheWandererTravelsLightsTheMatchOnItsWayAndGoesOutAtTheEnd(){
		string output = Play("level5", "press Space\ndrag 0 0 -2 2.4 2\nwait 0.5\nlook\nwait 2.5\nlook\n");
		string[] looks = output.Split("time ");
		Assert.True(Xs(looks[1], "wanderer")[0] > -2);
		Assert.Contains("gonna light it", looks[1]);
		Assert.Contains("extinguish", looks[1]);
		Assert.DoesNotContain("wanderer [wanderer]", looks[2]);
		Assert.Contains("match2 light [Untagged] (1.0, 3.2, 0.0) light on", looks[2]);
	}

	[Fact]
	public void WaterDriftsAlongItsPathAndStartsAgainEveryTenSeconds(){
		// The checks expect 6 units in 10 seconds: after 5 seconds the water is at 0, and 0.2
		// seconds into the next run it is near -3 + 0.12 = -2.88.
		List<float> xs = Xs(Play("level3", "wait 5\nlook\nwait 5.2\nlook\n"), "water");
		Assert.Equal(0, xs[0], 1);
		Assert.Equal(-2.9f, xs[1], 1);
	}

	[Fact]
	public void TricksRotatesPulsesAndChangesColour(){
		string output = Play("level7", "wait 0.5\nlook\nwait 1\nlook\n");
		List<string[]> tricks = Regex.Matches(output, @"^tricks .* colour (.*) scale (.*) rotation (.*)$", RegexOptions.Multiline)
			.Select(m => new[] { m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value }).ToList();
		Assert.NotEqual("(1.0, 1.0, 1.0)", tricks[0][1]);
		Assert.NotEqual("(0.0, 0.0, 0.0)", tricks[0][2]);
		for(int i = 0; i < 3; i++)
			Assert.NotEqual(tricks[0][i], tricks[1][i]);
		Assert.Equal("(90.0, 90.0, 90.0)", tricks[1][2]);

		// Without random colours the colour blends between colorA and colorB.
		Tricks script = GameObject.Find("tricks").GetComponent<Tricks>();
		script.useRandomColors = false;
		Application.Frame();
		Color blend = script.renderer.material.color;
		Application.Frame();
		Assert.NotEqual(blend, script.renderer.material.color);
	}

	[Fact]
	public void ThePlayerAcceleratesSlowsDownAndReportsItsTimeAtTheFinish(){
		string output = Play("player", "hold D 0.1\nwait 1\n");
		Assert.Contains("velocity is (0.5, 0.0, 0.0)", output);
		Assert.EndsWith("velocity is (0.0, 0.0, 0.0)", output.TrimEnd());
		// Holding for two seconds must carry the player to the finish at x 5 in about 1.2 seconds
		// of its run.
		Assert.Contains("reached the finish in 1.2", Play("player", "hold RightArrow 2\n"));
	}

	[Fact]
	public void EachLevelAddsOneFadeOverlayAndFadesIn(){
		string output = Play("level4", "look\nwait 0.5\nlook\nwait 1\nlook\n");
		List<float> fades = Fades(output);
		// The overlay starts opaque at load, is about half way after 0.5 seconds and is clear
		// after 1.5. Its line appears in each of the three looks, one overlay each time.
		Assert.Equal(1, fades[0]);
		Assert.InRange(fades[1], 0.4f, 0.6f);
		Assert.Equal(0, fades[2]);
		Assert.Equal(3, Regex.Matches(output, "^CameraFade ", RegexOptions.Multiline).Count);
	}

	static List<int> Triangles(List<Vector2> contour, out bool done){
		List<int> result = new List<int>();
		done = Triangulate.Process(ref contour, ref result, out bool counterClockwise);
		return result;
	}

	// The triangles' areas add up to the polygon's when they cover it without overlap.
	static float Covered(List<Vector2> contour, List<int> triangles){
		float sum = 0;
		for(int i = 0; i < triangles.Count; i += 3){
			List<Vector2> t = new List<Vector2> { contour[triangles[i]], contour[triangles[i + 1]], contour[triangles[i + 2]] };
			sum += Math.Abs(Triangulate.Area(ref t));
		}
		return sum;
	}

	[Fact]
	public void TriangulateClipsConvexAndConcavePolygonsAndRefusesTooFewPoints(){
		List<Vector2> square = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) };
		List<int> triangles = Triangles(square, out bool done);
		Assert.True(done);
		Assert.Equal(6, triangles.Count);
		Assert.Equal(1, Covered(square, triangles), 4);

		List<Vector2> arrow = new List<Vector2> { new Vector2(0, 0), new Vector2(2, 3), new Vector2(4, 0), new Vector2(2, 1) };
		triangles = Triangles(arrow, out done);
		Assert.True(done);
		Assert.Equal(6, triangles.Count);
		// The arrow dents in at (2, 1), and its shoelace area is |0 - 12 + 4 + 0| / 2 = 4.
		Assert.Equal(Math.Abs(Triangulate.Area(ref arrow)), Covered(arrow, triangles), 4);

		List<Vector2> line = new List<Vector2> { new Vector2(0, 0), new Vector2(1, 0) };
		Assert.Empty(Triangles(line, out done));
		Assert.False(done);
	}
}
