// The scene and its prefabs, as the Unity scene file would hold them: every component of src/ on an object
// with the fields that it reads wired. The art is blank: boxes with a colour.
using System;
using System.Linq;
using Synthesis.GetData;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

static class Scene
{
	static GameObject Make(string name, GameObject parent, Vector3 position, Vector3 scale, params Type[] components)
	{
		GameObject g = new GameObject(name, components);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = position;
		g.transform.localScale = scale;
		return g;
	}

	static GameObject Box(string name, GameObject parent, Vector3 position, Vector3 scale, Color color, string tag = "Untagged")
	{
		GameObject g = Make(name, parent, position, scale, typeof(Renderer), typeof(Collider));
		g.GetComponent<Renderer>().material.color = color;
		g.tag = tag;
		return g;
	}

	static GameObject Trigger(string name, Vector3 position, Vector3 scale, string tag = "Untagged")
	{
		GameObject g = Make(name, null, position, scale, typeof(Collider));
		g.GetComponent<Collider>().isTrigger = true;
		g.tag = tag;
		return g;
	}

	static GameObject Ui(string name, GameObject parent, bool active = true, params Type[] components)
	{
		GameObject g = new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray());
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	static T Control<T>(string name, GameObject parent, bool active = true) where T : Component =>
		Ui(name, parent, active, typeof(T)).GetComponent<T>();

	static InputField Field(string name, GameObject parent)
	{
		InputField f = Control<InputField>(name, parent);
		f.textComponent = Control<Text>(name + "Text", f.gameObject);
		return f;
	}

	static Texture2D Art(string name) => new Texture2D(32, 32) { name = name };

	public static void Build()
	{
		new GameObject("EventSystem", typeof(EventSystem));

		// The visitor: walks with W/A/S/D, looks with the mouse; the camera at eye height.
		GameObject player = Make("First_Person_Controller", null, new Vector3(0, 1, 0), new Vector3(1, 2, 1),
			typeof(Rigidbody), typeof(Collider), typeof(FirstPersonController), typeof(Player));
		player.tag = "Player";
		GameObject camera = Make("Main_Camera", player, new Vector3(0, 0.4f, 0), Vector3.one, typeof(Camera));
		camera.tag = "MainCamera";
		GameObject mapCamera = Make("Map_Camera", player, new Vector3(0, 3.3f, 0), Vector3.one, typeof(Camera));
		player.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseX;
		camera.AddComponent<MouseLook>().axes = MouseLook.RotationAxes.MouseY;
		player.AddComponent<MapCameraManager>().mapCamera = mapCamera;

		// The building: floor triggers on the way back from the start, the building's own trigger and its lights.
		Trigger("1st_Floor", new Vector3(0, 1, 0), new Vector3(6, 4, 6), "mapCam");
		Trigger("2nd_Floor", new Vector3(0, 1, -10), new Vector3(4, 4, 4), "mapCam");
		Trigger("3d_Floor", new Vector3(0, 1, -16), new Vector3(4, 4, 4), "mapCam");
		Trigger("4th_Floor", new Vector3(0, 1, -22), new Vector3(4, 4, 4), "mapCam");
		lightManager lights = Trigger("Building", new Vector3(0, 10, 0), new Vector3(40, 30, 60)).AddComponent<lightManager>();
		lights.sun = new GameObject("Sun", typeof(Light)).GetComponent<Light>();
		lights.internalLight = new GameObject("InsideLight", typeof(Light)).GetComponent<Light>();
		lights.internalLight.enabled = false;
		Box("MenuBackdrop", null, new Vector3(-5, 1.8f, 6), new Vector3(1.5f, 1, 0.1f), new Color(0.2f, 0.2f, 0.2f), "dynamicInputField");
		GameObject orbitCenter = Box("OrbitCenter", null, new Vector3(-8, 2, 14), Vector3.one * 0.5f, Color.white);
		RotateAround orbiter = Box("Orbiter", null, new Vector3(-6, 2, 14), Vector3.one * 0.3f, Color.white).AddComponent<RotateAround>();
		orbiter.Target = orbitCenter.transform;
		orbiter.Speed = 45;

		// Resources.Load art, and the prefabs.
		GameObject resources = new GameObject("Resources");
		resources.SetActive(false);
		Color wallColor = new Color(0.8f, 0.8f, 0.6f);
		Box("WallA", resources, Vector3.zero, new Vector3(4, 3, 0.2f), wallColor);
		Box("WallB", resources, Vector3.zero, new Vector3(6, 3, 0.2f), wallColor);
		Box("WallC", resources, Vector3.zero, new Vector3(2, 3, 0.2f), wallColor);
		Box("kionas", resources, Vector3.zero, new Vector3(0.5f, 3, 0.5f), wallColor);
		GameObject prefabs = new GameObject("Prefabs");
		prefabs.SetActive(false);
		GameObject painting = Box("Painting", prefabs, Vector3.zero, new Vector3(1, 1, 0.05f), Color.white);
		Make("position", painting, Vector3.zero, Vector3.one);
		GameObject model = Box("3DModel", prefabs, Vector3.zero, Vector3.one, new Color(0.6f, 0.5f, 0.4f));
		model.AddComponent<MeshFilter>();
		model.AddComponent<OBJ>();

		// The UI.
		GameObject canvas = Ui("Canvas", null);
		Text username = Control<Text>("UsernameText", canvas);
		Text pageLink = Control<Text>("LinkText", canvas);
		GameObject smsBox = Ui("SmsBox", canvas, false);
		Text smsText = Control<Text>("SmsText", smsBox);
		GameObject actionMenu = Ui("ActionMenu", canvas);
		GameObject fakeActionMenu = Ui("FakeActionMenu", canvas, false);
		GameObject optionButton = Ui("OptionButton", canvas, true, typeof(Button));
		GameObject usernameMenu = Ui("UsernameMenu", canvas);
		Field("UsernameField", usernameMenu);
		GameObject authorsPanel = Ui("AuthorsPanel", canvas);
		GameObject exhibitionsPanel = Ui("ExhibitionsPanel", canvas);
		Text exhDescContent = Control<Text>("ExhDescContent", canvas);
		InputField exhName = Field("ExhNameField", canvas);
		InputField exhDesc = Field("ExhDescField", canvas);
		exhName.selectOnDown = exhDesc;
		Slider loading = Control<Slider>("LoadingSlider", canvas, false);
		Text loadingText = Control<Text>("LoadingText", loading.gameObject);
		GameObject pauseSign = Ui("PauseSign", canvas, false);
		GameObject objectManagerPanel = Ui("ObjectManagerPanel", canvas, false);
		Image[] manageButtons = new Image[4];
		string[] buttonNames = { "DeleteBtn", "MoveBtn", "ScaleBtn", "SubmitExhBtn" };
		for (int i = 0; i < 4; i++) manageButtons[i] = Ui(buttonNames[i], objectManagerPanel, true, typeof(Image), typeof(Button)).GetComponent<Image>();
		GameObject gameOptionMenu = Ui("GameOptionMenu", canvas, false);
		GameObject weatherOptionMenu = Ui("WeatherOptionMenu", canvas, false);
		Control<Slider>("SkySlider", weatherOptionMenu).maxValue = 2;
		Control<Slider>("WeatherSlider", weatherOptionMenu).maxValue = 2;
		InputField link = Field("LinkField", canvas);
		InputField desc = Field("DescField", canvas);
		link.selectOnDown = desc;
		InputField objUrl = Field("ObjUrlField", canvas);
		InputField objDesc = Field("ObjDescField", canvas);
		objUrl.selectOnDown = objDesc;
		GameObject paintingMenu = Ui("PaintingMenu", canvas, false);
		GameObject objectsMenu = Ui("3DObjectsMenu", canvas, false);
		GameObject wallsMenu = Ui("WallsMenu", canvas, false);
		GameObject infoMenu = Ui("InfoMenu", canvas, false);
		Text infoText = Control<Text>("InfoText", infoMenu);
		GameObject floorSigns = Ui("FloorSigns", canvas);
		GameObject[] signs = new GameObject[5];
		for (int i = 0; i < 5; i++) signs[i] = Ui("Floor" + (i + 1) + "Sign", floorSigns, false);
		InputField searchWord = Field("SearchField", canvas);
		Slider searchSlider = Control<Slider>("SearchSlider", canvas);
		GameObject images = Ui("ImagesContent", canvas);
		Toggle google = Control<Toggle>("GoogleToggle", canvas);
		Toggle europeana = Control<Toggle>("EuropeanaToggle", canvas);
		InputField uploadedName = Field("UploadedCollectionField", canvas);
		Ui("MyUploads", canvas, true, typeof(Button));
		Image refresh = Control<Image>("RefreshButton", canvas);

		// Managers: the objects whose methods the UI's buttons call.
		// Script order: the selection's scripts update before the tools that add objects under the pointer.
		GameObject game = new GameObject("GameManager", typeof(Pause_Game), typeof(Pause_Camera), typeof(TabNavigation),
			typeof(MouseCursorManager), typeof(UpdateObjectData), typeof(UpdateObjectDataNew));
		GameObject manager = new GameObject("ObjectManager", typeof(OBJ_Man1), typeof(OBJ_Man2));
		OBJ_Man1 man1 = manager.GetComponent<OBJ_Man1>();
		man1.camx = camera.GetComponent<Camera>();
		man1.cam2 = mapCamera.GetComponent<Camera>();
		man1.texturePath = link;
		man1.desc = desc;
		man1.linkText = Control<Text>("LinkLabel", paintingMenu);
		man1.descText = Control<Text>("DescLabel", paintingMenu);
		CreatePainting create = new GameObject("DynamicObjsEdit", typeof(CreatePainting)).GetComponent<CreatePainting>();
		create.paintingPrefab = painting;
		create.manager = manager;
		new GameObject("StaticManager", typeof(ManageStaticObject)).GetComponent<ManageStaticObject>().manager = manager;
		loadExternalObj loader = new GameObject("ModelLoader", typeof(loadExternalObj)).GetComponent<loadExternalObj>();
		loader._3DObjectPrefab = model;
		loader.objUrlInputField = objUrl;
		loader.objDescInputField = objDesc;
		loader.manager = manager;

		checkIfUserExist check = new GameObject("UserCheck", typeof(checkIfUserExist)).GetComponent<checkIfUserExist>();
		check.UsernameText = username;
		check.theLink = pageLink;
		check.messsageBoxText = smsText;
		check.smsBox = smsBox;
		check.instructor = Ui("Instructor", canvas);
		check.actionMenu = actionMenu;
		check.fakeActionMenu = fakeActionMenu;
		check.optionMenu = optionButton;
		check.usernameMenu = usernameMenu;
		check.manager = manager;

		GameObject collectionObject = new GameObject("Collection", typeof(getCollection));
		getCollection collection = collectionObject.GetComponent<getCollection>();
		GameObject ButtonPrefab(string name, out Text label)
		{
			GameObject b = Ui(name, prefabs, true, typeof(Button), typeof(ButtonManager));
			ButtonManager m = b.GetComponent<ButtonManager>();
			m.a = collectionObject;
			m.exhDescContent = exhDescContent;
			m.exhNametxt = exhName;
			m.exhDescriptiontxt = exhDesc;
			label = Control<Text>("Label", b);
			return b;
		}
		collection.paintingObjectPrefab = painting;
		collection.authorButtontPrefab = ButtonPrefab("AuthorButton", out collection.authorButtontText);
		collection.authorsPanel = authorsPanel;
		collection.authorsRecTransforml = (RectTransform)authorsPanel.transform;
		collection.parent = authorsPanel.transform;
		collection.exhibitionButtontPrefab = ButtonPrefab("ExhibitionButton", out collection.exhibitionButtontText);
		collection.exhibitionPanel = exhibitionsPanel;
		collection.exhibitionRecTransforml = (RectTransform)exhibitionsPanel.transform;
		collection.parent2 = exhibitionsPanel.transform;
		collection.manager4LoadEdit = manager;
		collection.DynamicObjsEdit = create.gameObject;
		collection.dataLodingSlider = loading;
		collection.dataLodingSliderText = loadingText;
		collection.exhNametxt = exhName;
		collection.exhDescriptiontxt = exhDesc;
		collection._3DObjectPrefab = model;
		collection.floorNumber = signs;

		getImagesFromWWW search = new GameObject("ImageSearch", typeof(getImagesFromWWW)).GetComponent<getImagesFromWWW>();
		GameObject image = Ui("SearchImage", prefabs, true, typeof(RawImage), typeof(Button), typeof(getThisImage));
		getThisImage pick = image.GetComponent<getThisImage>();
		pick.theimage = image.GetComponent<RawImage>();
		pick.theLink = link;
		pick.theDecr = desc;
		pick.thisTransform = images.transform;
		search.searchWord = searchWord;
		search.loadSlider = searchSlider;
		search.imagesRecTransform = (RectTransform)images.transform;
		search.parent = images.transform;
		search.imagePrefab = image;
		search.googleToggle = google;
		search.europeanaToggle = europeana;
		search.uploadedCollectionName = uploadedName;

		UIManager ui = new GameObject("UIManager", typeof(UIManager)).GetComponent<UIManager>();
		ui.link = link;
		ui.desc = desc;
		ui.exhName = exhName;
		ui.exhDescription = exhDesc;
		ui.theSmsBox = smsBox;
		ui.thePlayer = player.transform;
		ui.refreshSprites = new[] { new Sprite { name = "refresh" }, new Sprite { name = "refreshLit" } };
		ui.refreshImage = refresh;
		ui.manager = objectManagerPanel;
		ui.txtIs = smsText;
		ui.manageButtons = manageButtons;
		ui.buttonCollors = new[] { new Color(1, 0.6f, 0), Color.white };

		Pause_Game pause = game.GetComponent<Pause_Game>();
		pause.pauseSign = pauseSign;
		pause.objectManager = objectManagerPanel;
		pause.gameOptionMenu = gameOptionMenu;
		MouseCursorManager cursor = game.GetComponent<MouseCursorManager>();
		cursor.cursorTextureThis = Art("cursorThis");
		cursor.cursorTextureGet = Art("cursorGet");
		cursor.cursorTextureThisRed = Art("cursorThisRed");
		cursor.cursorTextureGetRed = Art("cursorGetRed");
		cursor.cursorTextureThisGreen = Art("cursorThisGreen");
		cursor.cursorTextureGetGreen = Art("cursorGetGreen");
		UpdateObjectData data = game.GetComponent<UpdateObjectData>();
		data.paintingMenu = paintingMenu;
		data._3DObjectsMenu = objectsMenu;
		data.wallsMenu = wallsMenu;
		data.infoMenu = infoMenu;
		data.infoMenuText = infoText;
		data.paintingLink = link;
		data.paintingDesc = desc;
		data._3DLink = objUrl;
		data._3DDesc = objDesc;
		UpdateObjectDataNew log = game.GetComponent<UpdateObjectDataNew>();
		log._3DManu = objectsMenu;
		log.paintingMenu = paintingMenu;
		log.wallMenu = wallsMenu;

		gameOptions options = new GameObject("Options", typeof(gameOptions)).GetComponent<gameOptions>();
		options.weatherOptionMenu = weatherOptionMenu;
		options.theSkyBox = new[] { new Material { name = "DaySky" }, new Material { name = "SunsetSky" }, new Material { name = "NightSky" } };
		options.theWeather = new[] { new GameObject("Sunny"), new GameObject("Rain"), new GameObject("Snow") };
		options.theWeather[1].SetActive(false);
		options.theWeather[2].SetActive(false);
	}
}
