/*
 * Spawns wall and column prefabs in front of the camera, records each as a row in the shared
 * object table, and lets the user drag a clicked wall to move, scale, rotate or delete it. The
 * mode setters pick one action, createWallObjectNow arms clicking, and Update grabs a target only
 * while GeneralFunctions.startDynamicSystems is set. Between mouse down and mouse up, every frame
 * applies the active mode to that target.
 */
using UnityEngine;

public class ManageStaticObject : MonoBehaviour {
	private GameObject objCamera;
	private Vector3 SpawnPosition;
	//What distance from the camera the wall or the image will spawn. for exmple z is the forward vector of the camera.

	//For staticTargetWall.
	private GameObject target;
	/// <summary>
	/// True while a grabbed wall is held; cleared on mouse up or after a delete.
	/// </summary>
	private bool _mouseState;

	OBJ_Man1 objMan1;
	public GameObject manager;

	int DistanceToCamera = 5;
	int count;

	bool move,scale,rotate,delete;
	bool createWallObjectActive;

	private void Start ()
	{
		objMan1 = (OBJ_Man1)manager.GetComponent (typeof(OBJ_Man1)); //we need this to access the object.cs properties
		objCamera = GameObject.FindWithTag ("MainCamera");	//set objCamera to equal the main camera object
	}

	private void Update ()
	{
		// Clicks over UI elements are ignored, so pressing a toolbar button doesn't also grab the
		// wall behind it.
		if (createWallObjectActive && Input.GetMouseButtonDown (0) && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject ()) {
			RaycastHit hit;
			target = GetClickedObject (out hit);
			if (target!=null && target.CompareTag("DynamicWalls") && GeneralFunctions.startDynamicSystems) {
				_mouseState = true;
			}
		

		}

		if (Input.GetMouseButtonUp (0)) {
			_mouseState = false;

		}

		if (_mouseState) {
			if (move) {				
				// Mouse delta is divided by 10 to slow movement; Z, C or X limits it to world z, y
				// or x, and with no key the object follows the mouse across x (mirrored) and y.
				float x = Input.GetAxis ("Mouse X")/10;
				float y = Input.GetAxis ("Mouse Y")/10;
				if (Input.GetKey (KeyCode.Z)) {
					target.transform.position += new Vector3(0f,0f,x);
				} else if (Input.GetKey (KeyCode.C)) {
					target.transform.position += new Vector3(0f,y,0f);
				} else if (Input.GetKey (KeyCode.X)) {
					target.transform.position += new Vector3(x,0f,0f);
				} else {
					target.transform.position += new Vector3(-x,0f,0f);
					target.transform.position += new Vector3(0f,y,0f);
				}
			} 

			if (scale) {
				// Each frame changes the chosen axis by 1% of its current size, so growth
				// compounds: an x scale of 2 gains 0.02, and 2.02 is the base next frame.
				// LeftShift shrinks instead; X, C and Z pick the axis, none picks all three.
				if (Input.GetKey(KeyCode.LeftShift)){
					if (Input.GetKey (KeyCode.X)) {
						target.transform.localScale -= new Vector3(target.transform.localScale.x*0.01f,0f,0f);
					} else if (Input.GetKey (KeyCode.C)) {
						target.transform.localScale -= new Vector3(0f,target.transform.localScale.y*0.01f,0f);
					} else if (Input.GetKey (KeyCode.Z)) {
						target.transform.localScale -= new Vector3(0f,0f,target.transform.localScale.z*0.01f);
					} else {
						target.transform.localScale -= new Vector3(target.transform.localScale.x*0.01f,0f,0f);
						target.transform.localScale -= new Vector3(0f,target.transform.localScale.y*0.01f,0f);
						target.transform.localScale -= new Vector3(0f,0f,target.transform.localScale.z*0.01f);
					}
				}
				else if (Input.GetKey (KeyCode.X)) {
					target.transform.localScale += new Vector3(target.transform.localScale.x*0.01f,0f,0f);
				} else if (Input.GetKey (KeyCode.C)) {
						target.transform.localScale += new Vector3(0f,target.transform.localScale.y*0.01f,0f);
				} else if (Input.GetKey (KeyCode.Z)) {
					target.transform.localScale += new Vector3(0f,0f,target.transform.localScale.z*0.01f);
				} else {
					target.transform.localScale += new Vector3(target.transform.localScale.x*0.01f,0f,0f);
					target.transform.localScale += new Vector3(0f,target.transform.localScale.y*0.01f,0f);
					target.transform.localScale += new Vector3(0f,0f,target.transform.localScale.z*0.01f);
				}
			}

			if (rotate) {
				// Mouse delta times 10 gives degrees; X spins around the object's own up axis, C
				// tilts around its right axis, and no key does both.
				float x = Input.GetAxis ("Mouse X")*10;
				float y = Input.GetAxis ("Mouse Y")*10;
				if (Input.GetKey (KeyCode.X)) {
					target.transform.RotateAround (target.transform.position, target.transform.up, x);
				} else if (Input.GetKey (KeyCode.C)) {
					target.transform.RotateAround (target.transform.position, target.transform.right, y);
				} else {
					target.transform.RotateAround (target.transform.position, target.transform.up, x);
					target.transform.RotateAround (target.transform.position, target.transform.right, y);
				}

			} 

			if (delete) {
				// The table row is flagged before the object is destroyed, and the grab ends so
				// later frames don't touch the destroyed target.
				setDeletedObject(target.name);
				Destroy (target);
				_mouseState = false;
			}
		}
	}

	/// <summary>
	/// Flags column 10 on every row whose name matches rather than removing rows, so row indices
	/// stay put.
	/// </summary>
	void setDeletedObject(string objname){
		for (int i=0; i<GeneralFunctions.MAXOBJECTS;i++) {
			if (GeneralFunctions.objects [i, 0] == objname) {
				GeneralFunctions.objects [i, 10] = "deleted";
			}
		}
	}


	GameObject GetClickedObject(out RaycastHit hit)
	{
		GameObject target = null; //return null if we havent clicked on anything
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);

		if (Physics.Raycast (ray.origin, ray.direction * 10, out hit)) {//test to see if the ray hit anything if we are clicking on something
			target = hit.collider.gameObject;
		}
		return target;
	}


	public void createStaticWall(string wallName)
	{
		// Spawns along the camera's forward vector, e.g. a camera at the origin facing +z puts the
		// wall at (0, 0, 10).
		SpawnPosition = objCamera.transform.forward * DistanceToCamera*2 + objCamera.transform.position;
		GameObject wall = (GameObject)Instantiate(Resources.Load(wallName), SpawnPosition, Quaternion.identity);
		// With count 0 and paintingCounter 3 this gives wall0StaticObj_3; setDeletedObject later
		// finds the row by this name.
		wall.name = "wall"+count+"StaticObj_"+GeneralFunctions.paintingCounter; 
		wall.tag = "DynamicWalls";	
		saveStaticObject (wall, wallName);
		count++;


	}

	public void createStaticKionas(){
		SpawnPosition = objCamera.transform.forward * DistanceToCamera + objCamera.transform.position;
		GameObject wall = (GameObject)Instantiate(Resources.Load("kionas"),SpawnPosition, Quaternion.identity);
		wall.name = "kionas"+count+"StaticObj_"+GeneralFunctions.paintingCounter; 
		wall.tag = "DynamicWalls";		
		saveStaticObject (wall, "kionas");
		count++;
	}

	void saveStaticObject(GameObject target,string type){
		// Parents the object under the GameObject named after the loaded exhibition, so the stored
		// position is relative to it.
		GameObject exhibitionParent = GameObject.Find(GeneralFunctions.exhibitionLoaded);
		target.transform.parent = exhibitionParent.transform;

		string size = GeneralFunctions.vectorToString(target.transform.localScale);
		size = size.Replace("(", string.Empty);
		size = size.Replace(")", string.Empty);
		string rotation = GeneralFunctions.vectorToString(target.transform.eulerAngles);
		rotation = rotation.Replace("(", string.Empty);
		rotation = rotation.Replace(")", string.Empty);
		string position= GeneralFunctions.vectorToString(target.transform.localPosition);
		position = position.Replace("(", string.Empty);
		position = position.Replace(")", string.Empty);

		// Columns 0 to 10 of the row: name, exhibition id, type, local position, scale, rotation
		// and an ok status; unused columns get the text null.
		GeneralFunctions.theObject[0] = target.name;
		GeneralFunctions.theObject[1] = GeneralFunctions.exhibitionId;
		GeneralFunctions.theObject[2] = "null";
		GeneralFunctions.theObject[3] =type;
		GeneralFunctions.theObject[4] = "null";
		GeneralFunctions.theObject[5] = "null";
		GeneralFunctions.theObject[6] = position;
		GeneralFunctions.theObject[7] = size;
		GeneralFunctions.theObject[8] = "null";
		GeneralFunctions.theObject[9] = rotation;
		GeneralFunctions.theObject[10] = "ok";


		// paintingCounter is the row index here and is bumped afterwards, so the next spawn writes
		// the next row.
		objMan1.storeObj2Table(GeneralFunctions.paintingCounter,GeneralFunctions.theObject);

		GeneralFunctions.paintingCounter=GeneralFunctions.paintingCounter+1;	
	}



	/// <summary>
	/// Each mode setter turns on one flag and clears the other three, so Update applies one action
	/// at a time.
	/// </summary>
	public void MoveStaticObjects(){
		move = true;
		scale = false;
		rotate = false;
		delete = false;
	}

	public void ScaleStaticObjects(){
		scale = true;
		move = false;
		rotate = false;
		delete = false;
	}

	public void ResetStaticSelections(){		
		move = false;
		scale = false;
		rotate = false;
		delete = false;
	}

	public void DeleteStaticObject(){
		delete = true;
		rotate = false;
		scale = false;
		move = false;
	}

	public void RotateStaticObject(){
		delete = false;
		rotate = true;
		scale = false;
		move = false;
	}




	public void createWallObjectNow(bool active){
		createWallObjectActive = active;
	}









}
