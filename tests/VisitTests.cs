/*
 * Plays visitor scripts from the start screen through authors, exhibitions and a loaded building.
 * It then checks printed positions and texts, the GeneralFunctions tables, and the transforms of
 * the player, cameras, lights and orbiter. Some cases run Play twice and compare the state left by
 * each run.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Exhibition;

// Jobs 1-5 and 20-25: what a visitor does.
public class VisitTests
{
	[Fact]
	public void SignInShowsTheRegisteredNameFromThePageAndFromTheMobileField()
	{
		// user1 from the default page shows first; getTheUsernameFromMobile with user2 typed
		// replaces it.
		string output = Play("frame\ntree UsernameText\ntype UsernameField user2\npress UserCheck getTheUsernameFromMobile UsernameFieldText\n"
			+ "frame\ntree UsernameText\npress UserCheck setSMS2user\ntree SmsBox\n");
		Assert.Contains("Text \"user1\"", output);
		Assert.Contains("Text \"user2\"", output);
		Assert.Equal("user2", GeneralFunctions.username);
		Assert.Contains("SmsBox pos", output);
		Assert.Contains("You Are Not Registered.", output);
	}

	[Fact]
	public void AuthorsListHasAButtonPerAuthor()
	{
		string output = Play(Authors + "tree AuthorsPanel\n");
		// Author buttons are stacked 35 apart, starting at -35.
		Assert.Contains("user1 pos (0.0, -35.0, 0.0)", output);
		Assert.Contains("Text \"Anna Papadaki\"", output);
		Assert.Contains("user2 pos (0.0, -70.0, 0.0)", output);
		Assert.Contains("Text \"Nikos Markou\"", output);
	}

	[Fact]
	public void AuthorButtonListsThatAuthorsExhibitions()
	{
		string output = Play(Exhibitions + "tree ExhibitionsPanel\n");
		Assert.Contains("c1 pos (0.0, -35.0, 0.0)", output);
		Assert.Contains("c2 pos (0.0, -70.0, 0.0)", output);
		Assert.Contains("Text \"Island Light\"", output);
		Assert.DoesNotContain("c3 pos", output);
		// Row 1 of loadExhibition is the second listed exhibition, c2, with its title, id and
		// description in columns 1 to 3.
		Assert.Equal(new[] { "2", "Island Light", "c2", "Paintings of the Aegean over two floors" },
			Enumerable.Range(0, 4).Select(j => GeneralFunctions.loadExhibition[1, j]));
	}

	[Fact]
	public void ExhibitionButtonShowsItsDescription()
	{
		string output = Play(Exhibitions + "press c2 loadExhibitionDescription\ntree ExhDescContent\ntree ExhNameField\n");
		Assert.Contains("Text \"Paintings of the Aegean over two floors\"", output);
		Assert.Contains("InputField \"Island Light\"", output);
		Assert.Equal("c2", GeneralFunctions.exhibitionId2Load);
	}

	[Fact]
	public void LoadingBuildsTheExhibitionAndTheNextLoadReplacesIt()
	{
		// The loading slider is full at 6 of 6 and inactive again after wait 3.
		string output = Play(LoadedC1 + "tree c1\ntree LoadingSlider\ntree FloorSigns\nwait 3\ntree LoadingSlider\n");
		Assert.Contains("wallA_0 tag DynamicWalls pos (0.0, 2.5, 10.0) rot (0.0, 0.0, 0.0) scale (4.0, 3.0, 0.2)", output);
		Assert.Contains("wallC_5 tag DynamicWalls pos (4.5, 2.5, 11.0) rot (0.0, 315.0, 0.0) scale (2.0, 3.0, 0.2)", output);
		Assert.Contains("kionas_2 tag DynamicWalls pos (-3.0, 2.5, 8.0)", output);
		Assert.Contains("model_3 tag Dynamic3DObj pos (2.5, 2.0, 8.0) rot (0.0, 30.0, 0.0)", output);
		Assert.Contains("MeshFilter 8 vertices, 12 triangles", output);
		Assert.Contains("texture p1.png 16x12", output);
		Assert.Contains("position [inactive]", output);
		Assert.Equal("c1", GameObject.Find("wallB_4").transform.parent.name);
		Assert.Equal(new[] { "c1", "wallC_5", "null", "WallC" }, Row(5).Take(4));
		Assert.Contains("LoadingSlider pos", output);
		Assert.Contains("Slider 6/6", output);
		Assert.Contains("LoadingSlider [inactive]", output);
		Assert.Contains("Floor1Sign pos", output);
		Assert.Contains("Floor2Sign pos", output);
		Assert.Contains("Floor3Sign [inactive]", output);
		// With a decimal comma as the current culture, the wall still loads at 4.5, 2.5, 11.0 with
		// yaw 315.
		Assert.Contains("wallC_5 tag DynamicWalls pos (4.5, 2.5, 11.0) rot (0.0, 315.0, 0.0)", Play(LoadedC1 + "tree wallC_5\n", culture: CommaCulture()));

		// Loading c2 after c1 removes c1's objects and clears their rows, and c2's floors switch
		// the active signs to 1 and 3.
		output = Play(LoadedC1 + "press c2 loadExhibitionDescription\npress c2 loadTheFinalExhibition\nframe 3\ntree FloorSigns\n");
		Assert.Null(GameObject.Find("wallC_5"));
		Assert.Null(GeneralFunctions.objects[5, 0]);
		Assert.Equal("c2", GameObject.Find("painting_1").transform.parent.name);
		Assert.Contains("Floor1Sign pos", output);
		Assert.Contains("Floor2Sign [inactive]", output);
		Assert.Contains("Floor3Sign pos", output);
	}

	[Fact]
	public void MouseLookTurnsThePlayerAndClampsTheCameraUntilPaused()
	{
		// drag 10 2 turns the body to yaw 150; drag 0 50 pitches only the camera, which stops at
		// 330, that is -30 degrees.
		string output = Play("frame 2\ndrag 10 2\ntree First_Person_Controller\ndrag 0 50\ntree Main_Camera\nkey Escape\ndrag 10 0\ntree Main_Camera\n");
		Assert.Contains("First_Person_Controller tag Player pos (0.0, 1.0, 0.0) rot (0.0, 150.0, 0.0)", output);
		Assert.Contains("Main_Camera tag MainCamera pos (0.0, 0.4, 0.0) rot (330.0, 0.0, 0.0)", output);
		Assert.Contains("Main_Camera tag MainCamera pos (0.0, 0.4, 0.0) rot (300.0, 0.0, 0.0)", output);
		Assert.Equal(150f, GameObject.Find("First_Person_Controller").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void WalkingIntoAFloorMovesTheMapCamera()
	{
		string output = Play("frame\ntree Map_Camera\nhold S\nwait 2\nrelease S\ntree Map_Camera\n");
		Assert.Contains("Map_Camera pos (0.0, 3.6, 0.0)", output);
		// Holding S for 2 seconds lifts the map camera from 3.6 to 4.1.
		Assert.Contains("Map_Camera pos (0.0, 4.1, 0.0)", output);
	}

	[Fact]
	public void LeavingTheBuildingTurnsTheSunBackOn()
	{
		Play("frame\n");
		Assert.False(GameObject.Find("Sun").GetComponent<Light>().enabled);
		Assert.True(GameObject.Find("InsideLight").GetComponent<Light>().enabled);
		// Holding A for 4.5 seconds swaps InsideLight for the Sun.
		Play("frame\nhold A\nwait 4.5\nrelease A\n");
		Assert.True(GameObject.Find("Sun").GetComponent<Light>().enabled);
		Assert.False(GameObject.Find("InsideLight").GetComponent<Light>().enabled);
	}

	[Fact]
	public void CursorMatchesWhatThePointerIsOver()
	{
		string output = Play(LoadedC1 + "mouse MenuBackdrop\nframe\nmouse painting_1\nframe\nmouse wallC_5\nframe\n");
		string[] cursors = output.Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Cursor ")).ToArray();
		// Only the last three cursor lines count: default over the backdrop, cursorThis over a
		// painting, cursorThisGreen over a wall.
		Assert.Equal(new[] { "Cursor default", "Cursor cursorThis", "Cursor cursorThisGreen" }, cursors.Skip(cursors.Length - 3));
	}

	[Fact]
	public void OrbiterTurnsAroundItsTarget()
	{
		Play("frame\n");
		Vector3 before = GameObject.Find("Orbiter").transform.position;
		Play("frame\nwait 2\n");
		Vector3 after = GameObject.Find("Orbiter").transform.position;
		Vector3 center = new Vector3(-8, 2, 14);
		Assert.Equal(2f, (after - center).magnitude, 3);
		// The chord 2·2·sin(π/4) ≈ 2.83 is a quarter turn on radius 2, so the orbiter turns 90
		// degrees in 2 seconds.
		Assert.Equal(2 * 2 * System.Math.Sin(System.Math.PI / 4), (after - before).magnitude, 2);
	}

	[Fact]
	public void TabSelectsTheFieldBelow()
	{
		string output = Play("frame\ntype ExhNameField abc\nkey Tab\ntree EventSystem\n");
		Assert.Contains("EventSystem selected ExhDescField", output);
		// Tab with no field selected must not throw.
		Assert.DoesNotContain("Exception", Play("frame\nkey Tab\n"));
	}
}
