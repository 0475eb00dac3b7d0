/*
 * Drives the editor through scripted commands with Play, then checks the printed log, the tables
 * and flags on GeneralFunctions, and scene objects found by name. Most cases append commands to
 * LoadedC1 or EditingC1, so every assertion depends on what that opening sequence leaves behind.
 * Rows of GeneralFunctions.objects are read by index, cell by cell or as whole 11-column rows
 * through Row, and column 10 holds the row's state, such as ok or deleted.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Exhibition;

// Jobs 6-19: what an editor does.
public class EditTests
{
	[Fact]
	public void EditingMyExhibitionFillsTheManagersTable()
	{
		Assert.Contains("Text \"Ancient Greece\"", Play("frame\npress Collection loadMyExhibitionsForEditiong\nframe\ntree ExhibitionsPanel\n"));
		string output = Play(EditingC1);
		// While editing, each object row is printed; row 5 must name wallC_5, with a null cell and
		// the kind WallC.
		Assert.Contains("5) -wallC_5-  -wallC_5-,  -null-,  -WallC-", output);
		Assert.Equal("wallC_5", GeneralFunctions.objects[5, 0]);
		Assert.Equal("c1", GeneralFunctions.exhibitionOldId);
		// The counter on DynamicObjsEdit reaches 6, the same total that the loading slider shows
		// for c1.
		Assert.Equal(6, GameObject.Find("DynamicObjsEdit").GetComponent<CreatePainting>().count);
	}

	[Fact]
	public void NewExhibitionTakesTheLoadedObjects()
	{
		// Escape enters edit mode, NewPainting arms a placement and the click on wallC_5 places
		// it; the two typed fields then feed setExhibitionData, which turns the loaded c1 objects
		// into a new exhibition.
		Play(LoadedC1 + "key Escape\npress ObjectManager NewPainting\nclick wallC_5\n"
			+ "type ExhNameField My Show\ntype ExhDescField A new show\npress UIManager setExhibitionData\nframe\n");
		Assert.Equal("My Show", GeneralFunctions.exhibitionName);
		Assert.Equal("A new show", GeneralFunctions.exhibitionDesc);
		// The regex is anchored at both ends: the id is user1 followed only by digits and the
		// letters A, P and M.
		Assert.Matches("^user1[0-9APM]+$", GeneralFunctions.exhibitionId);
		Assert.Equal(GeneralFunctions.exhibitionId, GeneralFunctions.exhibitionLoaded);
		Assert.Equal(GeneralFunctions.exhibitionId, GameObject.Find("wallC_5").transform.parent.name);
		// The new painting keeps its own child.
		Assert.Equal(1, GameObject.Find("painting0Obj_0").transform.childCount);
		Assert.True(GeneralFunctions.newExhibition);
	}

	[Fact]
	public void PauseOpensEditModeAndF1TheOptions()
	{
		// In tree output, "pos" marks an active object and "[inactive]" an inactive one; Escape
		// pauses into edit mode, unlocks the cursor and turns MouseLook off.
		string output = Play(LoadedC1 + "press UIManager setExhibitionData\nkey Escape\ntree PauseSign\ntree ObjectManagerPanel\nkey F1\ntree GameOptionMenu\n");
		Assert.Contains("PauseSign pos", output);
		Assert.Contains("ObjectManagerPanel pos", output);
		Assert.Contains("GameOptionMenu pos", output);
		Assert.Contains("Cursor lock None", output);
		Assert.True(GeneralFunctions.startDynamicSystems);
		Assert.False(GameObject.Find("Main_Camera").GetComponent<MouseLook>().enabled);

		output = Play(LoadedC1 + "press UIManager setExhibitionData\nkey Escape\nkey Escape\nkey F1\ntree PauseSign\ntree ObjectManagerPanel\ntree GameOptionMenu\n");
		Assert.Contains("PauseSign [inactive]", output);
		Assert.Contains("ObjectManagerPanel [inactive]", output);
		Assert.Contains("GameOptionMenu [inactive]", output);
		// Takes the log before the first PauseSign tree and drops its last line; the line before
		// that must report the cursor locked again.
		Assert.EndsWith("Cursor lock Locked", output.Substring(0, output.IndexOf("PauseSign")).Trim().Split('\n').SkipLast(1).Last().Trim());
		Assert.False(GeneralFunctions.startDynamicSystems);
		Assert.True(GameObject.Find("Main_Camera").GetComponent<MouseLook>().enabled);
	}

	[Fact]
	public void ImageSearchShowsOnlyTheChosenSourcesResults()
	{
		// Template for one search: {0} is the typed query and {1} the ImageSearch method that
		// chooses the source, and two frames pass before ImagesContent is printed.
		string search = "frame\ntype SearchField {0}\npress ImageSearch {1}\npress ImageSearch callImagesFromWWW\nframe 2\ntree ImagesContent\n";
		string output = Play(string.Format(search, "amphora", "europeanaSearch") + "tree SearchSlider\n");
		// Results are stacked 130 apart, painting_0 at 0 and painting_1 at -130, so two results
		// give a content height of 260; no painting_2 means exactly two.
		Assert.Contains("RectTransform size 0x260", output);
		Assert.Contains("painting_0 pos (0.0, 0.0, 0.0)", output);
		Assert.Contains("texture e1.png 20x10", output);
		Assert.Contains("painting_1 pos (0.0, -130.0, 0.0)", output);
		Assert.Contains("Slider 2/3", output);
		Assert.DoesNotContain("painting_2", output);
		Assert.Contains("texture g2.png", Play(string.Format(search, "lighthouse", "googleSearch")));
		// The same amphora query through googleSearch yields no result at all, so the query has to
		// match the chosen source.
		Assert.DoesNotContain("painting_0", Play(string.Format(search, "amphora", "googleSearch")));
		output = Play(string.Format(search, "mosaic", "synthesisSearch"));
		Assert.Contains("texture s2.png", output);
		Assert.DoesNotContain("painting_1", output);

		output = Play("frame\npress ImageSearch callUploadedImages MyUploads\nframe 2\ntree ImagesContent\n");
		Assert.Contains("texture a.png 30x10", output);
		Assert.Contains("texture b.png 30x12", output);
	}

	[Fact]
	public void PickingAResultFillsLinkAndDescription()
	{
		// getThisImge fills LinkField with the proxy address carrying the image URL escaped by
		// Uri.EscapeDataString, and fills DescField with the result's description.
		string output = Play("frame\ntype SearchField amphora\npress ImageSearch callImagesFromWWW\nframe 2\npress painting_1 getThisImge\ntree LinkField\ntree DescField\n");
		Assert.Contains($"InputField \"http://{Service}services/proxy.php?url={System.Uri.EscapeDataString($"http://{Service}images/e2.png")}\"", output);
		Assert.Contains("InputField \"Amphora with lions\"", output);
	}

	[Fact]
	public void NewPaintingGoesOnTheClickedWall()
	{
		Play(LoadedC1 + "type SearchField amphora\npress ImageSearch callImagesFromWWW\nframe 2\npress painting_1 getThisImge\n"
			+ "key Escape\npress ObjectManager NewPainting\nclick wallC_5\nframe 2\n");
		Transform painting = GameObject.Find("painting0Obj_0").transform;
		Assert.Equal("c1", painting.parent.name);
		Assert.Equal("DynamicObj", painting.tag);
		// The painting takes the clicked wall's yaw; wallC_5 stands at 315 degrees.
		Assert.Equal(315f, painting.eulerAngles.y, 2);
		Assert.Equal("e2.png", painting.GetComponent<Renderer>().material.mainTexture.name);
		// Row 0: name, exhibition, null model URL, kind, a null cell, proxy link, then position,
		// scale, description and rotation written through Xyz, and the state ok.
		Assert.Equal(new[] { "painting0Obj_0", "c1", "null", "painting", "null", $"http://{Service}services/proxy.php?url={System.Uri.EscapeDataString($"http://{Service}images/e2.png")}",
			Xyz(painting.localPosition), Xyz(painting.localScale), "Amphora with lions", Xyz(painting.eulerAngles), "ok" }, Row(0));
		Assert.False(GeneralFunctions.makeNewPainting);
		Assert.Equal(1, GeneralFunctions.paintingCounter);
	}

	[Fact]
	public void PaintingsMoveScaleAndDelete()
	{
		// Each tool works the same way: choose it, point at painting_1, press, act and release;
		// the drag 5 0 10 moves the painting to (-5, 2.5, 9.9).
		string output = Play(EditingC1 + "key Escape\npress ObjectManager MoveObjects\nmouse painting_1\ndown\ndrag 5 0 10\nup\ntree painting_1\n"
			+ "press ObjectManager ScaleObjects\nmouse painting_1\ndown\nframe 9\nup\ntree painting_1\n"
			+ "press ObjectManager DeleteObject\nmouse painting_1\ndown\nframe\nup\n");
		Assert.Contains("painting_1 tag DynamicObj pos (-5.0, 2.5, 9.9)", output);
		Assert.Contains("painting_1 tag DynamicObj pos (-5.0, 2.5, 9.9) rot (0.0, 0.0, 0.0) scale (1.3, 1.0, 0.1)", output);
		Assert.Null(GameObject.Find("painting_1"));
		// After the destroy, the log must hold no MissingReferenceException, and the row stays in
		// place with column 10 set to deleted.
		Assert.DoesNotContain("MissingReferenceException", output);
		Assert.Equal("deleted", GeneralFunctions.objects[1, 10]);
	}

	[Fact]
	public void WallsAndColumnsAreCreatedInFrontAndDragged()
	{
		// Created objects appear in front of the player at height 1.8, the column at distance 5
		// and WallA at distance 10, each taking the next row.
		Play(LoadedC1 + "key Escape\npress StaticManager createStaticKionas\npress StaticManager createStaticWall WallA\n");
		Assert.Equal(new[] { "kionas0StaticObj_0", "c1", "null", "kionas", "null", "null", "0, 1.8, 5", "0.5, 3, 0.5", "null", "0, 0, 0", "ok" }, Row(0));
		Assert.Equal(new[] { "wall1StaticObj_1", "c1", "null", "WallA", "null", "null", "0, 1.8, 10", "4, 3, 0.2", "null", "0, 0, 0", "ok" }, Row(1));

		// DeleteStaticObject has no mouse line of its own, so it acts on kionas0StaticObj_0, which
		// is still under the pointer.
		string output = Play(LoadedC1 + "key Escape\npress StaticManager createStaticKionas\npress StaticManager createWallObjectNow true\n"
			+ "press StaticManager MoveStaticObjects\nmouse kionas0StaticObj_0\ndown\ndrag 0 5 10\nup\ntree kionas0StaticObj_0\n"
			+ "press StaticManager RotateStaticObject\nmouse kionas0StaticObj_0\ndown\ndrag 3 0\nup\ntree kionas0StaticObj_0\n"
			+ "press StaticManager ScaleStaticObjects\nmouse kionas0StaticObj_0\ndown\nframe\nup\ntree kionas0StaticObj_0\n"
			+ "press StaticManager DeleteStaticObject\ndown\nup\n");
		// The drag 0 5 10 raises the height from 1.8 to 6.8, and a horizontal drag of 3 turns the
		// column to 30 degrees.
		Assert.Contains("kionas0StaticObj_0 tag DynamicWalls pos (0.0, 6.8, 5.0) rot (0.0, 30.0, 0.0)", output);
		// Scaling grows the column by a hundredth a frame, for the two frames that the button is down.
		Assert.Contains("kionas0StaticObj_0 tag DynamicWalls pos (0.0, 6.8, 5.0) rot (0.0, 30.0, 0.0) scale (0.5, 3.1, 0.5)", output);
		Assert.Null(GameObject.Find("kionas0StaticObj_0"));
		Assert.Equal("deleted", GeneralFunctions.objects[0, 10]);
	}

	[Fact]
	public void ModelsLoadAtTheClickedPointWithTheirOwnPose()
	{
		// Play fills in {service}, and each case fills {0} with the model's file name; holding
		// Ctrl while clicking wallC_5 places the model at the clicked point.
		string create = LoadedC1 + "press ModelLoader create3DObjectNow true\ntype ObjUrlField http://{service}models/{0}\ntype ObjDescField Cube\n"
			+ "hold LeftControl\nclick wallC_5\nrelease LeftControl\nframe 2\n";
		Play(create.Replace("{0}", "cube.obj"));
		Transform model = GameObject.Find("3D0Obj_0").transform;
		Assert.Equal("c1", model.parent.name);
		Assert.Equal(8, model.GetComponent<MeshFilter>().mesh.vertices.Length);
		Assert.Equal(new[] { "3D0Obj_0", "c1", $"http://{Service}models/cube.obj", "3DObject", "null", "null",
			Xyz(model.localPosition), "1, 1, 1", "Cube", "0, 10, 0", "ok" }, Row(0));
		float y = model.localPosition.y;

		Play(create.Replace("{0}", "cube.obj") + "press ModelLoader Move3DObjects\nmouse 3D0Obj_0\ndown\ndrag 0 5 10\nup\n"
			+ "press ModelLoader Scale3DcObjects\nmouse 3D0Obj_0\ndown\nframe\nup\n");
		Assert.Equal(y + 5, GameObject.Find("3D0Obj_0").transform.localPosition.y, 3);
		// Two scale steps of 1.01 give 1.0201.
		Assert.Equal(1.01f * 1.01f, GameObject.Find("3D0Obj_0").transform.localScale.x, 3);

		// A missing file logs the 404, and 3D0Obj_0 still exists, but with no mesh.
		string output = Play(create.Replace("{0}", "none.obj"));

		Assert.Contains("error: 404 Not Found", output);
		Assert.Null(GameObject.Find("3D0Obj_0").GetComponent<MeshFilter>().mesh);
	}

	[Fact]
	public void ClickedObjectsDetailsAreShownAndWrittenBack()
	{
		// Text typed into DescField after the click is written back to column 8 of row 1.
		string output = Play(LoadedC1 + "click painting_1\ntree PaintingMenu\ntree InfoText\ntree LinkField\ntype DescField Restored amphora\nframe\n");
		Assert.Contains("PaintingMenu pos", output);
		Assert.Contains("Text \"Amphora of the Geometric period\"", output);
		Assert.Contains($"InputField \"http://{Service}images/p1.png\"", output);
		Assert.Equal("Restored amphora", GeneralFunctions.objects[1, 8]);
		Assert.Equal("0, 2.5, 9.85", GeneralFunctions.objects[1, 6]);

		// clearLinkData, pressed over MenuBackdrop, leaves ObjUrlField as it was; clearDescData,
		// pressed over model_3, empties it; the text Late typed afterwards never reaches row 3.
		output = Play(LoadedC1 + "click model_3\nmouse MenuBackdrop\npress UIManager clearLinkData\ntree ObjUrlField\n"
			+ "mouse model_3\npress UIManager clearDescData\ntree ObjUrlField\ntype ObjDescField Late\nframe\n");
		Assert.Contains($"InputField \"http://{Service}models/cube.obj\"", output);
		Assert.Contains("ObjUrlField pos (0.0, 0.0, 0.0) rot (0.0, 0.0, 0.0) scale (1.0, 1.0, 1.0)\n  - InputField \"\"", output.Replace("\r", ""));
		Assert.Equal("Votive cube", GeneralFunctions.objects[3, 8]);

		// After wait 32, the typed text no longer reaches row 1.
		Play(LoadedC1 + "click painting_1\nwait 32\ntype DescField Too late\nframe\n");
		Assert.Equal("Amphora of the Geometric period", GeneralFunctions.objects[1, 8]);

		// model_9 of c3 has no row 9: the fields are emptied, not left with model_3's text.
		Play(LoadedC1 + "click model_3\nmouse MenuBackdrop\npress user2 loadAuthorExhibitions\nframe\npress c3 loadExhibitionDescription\n"
			+ "press c3 loadTheFinalExhibition\nframe 3\nclick model_9\nframe\n");
		Assert.Equal(new[] { "", "" }, new[] { GeneralFunctions.objects[9, 2], GeneralFunctions.objects[9, 8] });
	}

	[Fact]
	public void ClickLogNamesTheObjectsKindAndId()
	{
		// Each click logs the target's tag and name, ID 5 matching the name's _5, and its kind:
		// wall for wallC_5, 3dObjects for model_3.
		string output = Play(LoadedC1 + "click wallC_5\nclick model_3\n");
		Assert.Contains("target -> tag-= DynamicWalls | name= wallC_5", output);
		Assert.Contains("ID= 5", output);
		Assert.Contains("A1-> wall", output);
		Assert.Contains("A3-> 3dObjects", output);
	}

	[Fact]
	public void EditClickHighlightsUntilTheButtonGoesUp()
	{
		string output = Play(LoadedC1 + "key Escape\nmouse painting_1\ndown\ntree painting_1\nup\ntree painting_1\n");
		Assert.Contains("Renderer color RGBA(0.500, 0.500, 3.500, 1.000)", output);
		// Only the output from the last tree of painting_1 onward is read, so this checks the
		// state after release: white again, with texture p1.png.
		Assert.Contains("Renderer color RGBA(1.000, 1.000, 1.000, 1.000) texture p1.png", output.Substring(output.LastIndexOf("painting_1 tag")));
	}

	[Fact]
	public void OptionsMenuSkyAndWeather()
	{
		// Ctrl+O toggles WeatherOptionMenu; set_value moves each slider before getSkybox or
		// getWeather reads it, and sky 2 gives NightSky while weather 1.5 leaves only Snow.
		string output = Play("frame\nkey LeftControl O\ntree WeatherOptionMenu\npress SkySlider set_value 2\npress Options getSkybox SkySlider\n"
			+ "press WeatherSlider set_value 1.5\npress Options getWeather WeatherSlider\nkey LeftControl O\ntree WeatherOptionMenu\n");
		Assert.Contains("WeatherOptionMenu pos", output);
		Assert.Contains("WeatherOptionMenu [inactive]", output);
		Assert.Contains("Skybox NightSky", output);
		Assert.Null(GameObject.Find("Sunny"));
		Assert.Null(GameObject.Find("Rain"));
		Assert.NotNull(GameObject.Find("Snow"));
		// Held keys toggle the menu once.
		Assert.Contains("WeatherOptionMenu pos", Play("frame\nhold LeftControl\nhold O\nframe 2\nrelease O\nrelease LeftControl\ntree WeatherOptionMenu\n"));
	}
}
