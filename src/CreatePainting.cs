using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public class CreatePainting : MonoBehaviour {

	public GameObject paintingPrefab;
	public GameObject manager;
	public int count;	//painting counter, also advanced by getCollection for each object loaded in edit mode

	OBJ_Man1 objMan1;

	private void Start ()
	{
		objMan1 = (OBJ_Man1)manager.GetComponent (typeof(OBJ_Man1)); //the link and description fields and the table
	}

	private void Update ()
	{
		if (GeneralFunctions.makeNewPainting && GeneralFunctions.startDynamicSystems && Input.GetMouseButtonDown (0) && !EventSystem.current.IsPointerOverGameObject ()) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit) && hit.collider.CompareTag ("DynamicWalls")) {
				//just in front of the wall, so that the painting is what the next click hits; facing as the wall does
				GameObject painting = Instantiate (paintingPrefab, hit.point - ray.direction * 0.05f, hit.transform.rotation);
				painting.tag = "DynamicObj";
				painting.name = "painting" + count + "Obj_" + GeneralFunctions.paintingCounter;
				painting.transform.parent = GameObject.Find (GeneralFunctions.exhibitionLoaded).transform;
				StartCoroutine (loadTexture (painting, objMan1.texturePath.text));
				savePainting (painting);
				count++;
				GeneralFunctions.makeNewPainting = false;
			}
		}
	}

	IEnumerator loadTexture (GameObject painting, string link)
	{
		WWW www = new WWW (link);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) {
			painting.GetComponent<Renderer> ().material.mainTexture = www.texture;
		} else {
			print ("error: " + www.error + " " + link);
		}
	}

	string xyz (Vector3 v)
	{
		return GeneralFunctions.vectorToString (v).Replace ("(", string.Empty).Replace (")", string.Empty);
	}

	void savePainting (GameObject painting)
	{
		GeneralFunctions.theObject [0] = painting.name;
		GeneralFunctions.theObject [1] = GeneralFunctions.exhibitionId;
		GeneralFunctions.theObject [2] = "null";
		GeneralFunctions.theObject [3] = "painting";
		GeneralFunctions.theObject [4] = "null";
		GeneralFunctions.theObject [5] = objMan1.texturePath.text;
		GeneralFunctions.theObject [6] = xyz (painting.transform.localPosition);
		GeneralFunctions.theObject [7] = xyz (painting.transform.localScale);
		GeneralFunctions.theObject [8] = objMan1.desc.text;
		GeneralFunctions.theObject [9] = xyz (painting.transform.eulerAngles);
		GeneralFunctions.theObject [10] = "ok";

		objMan1.storeObj2Table (GeneralFunctions.paintingCounter, GeneralFunctions.theObject);
		GeneralFunctions.paintingCounter++;
	}
}
