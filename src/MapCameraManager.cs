/*
 * Raises or lowers the map camera when this object enters a trigger tagged mapCam, picking a local
 * height from the trigger's name.
 */
using UnityEngine;

public class MapCameraManager : MonoBehaviour {

	public GameObject mapCamera;



	private void OnTriggerEnter(Collider other) 
	{
		// Logs the name of every trigger entered, tagged or not.
		print (other.transform.name);
		if (other.CompareTag ("mapCam")) {
			// Only y changes; x and z are kept, and any name not listed falls back to a height of
			// 3.3.
			switch (other.transform.name) {
			case "1st_Floor":
				mapCamera.transform.localPosition = new Vector3(mapCamera.transform.localPosition.x, 3.6f, mapCamera.transform.localPosition.z); 
				break;
			case "2nd_Floor":
				mapCamera.transform.localPosition = new Vector3(mapCamera.transform.localPosition.x, 4.1f, mapCamera.transform.localPosition.z);
				break;
			case "3d_Floor":	
				mapCamera.transform.localPosition = new Vector3(mapCamera.transform.localPosition.x, 4.5f, mapCamera.transform.localPosition.z);
				break;
			case "4th_Floor":
				mapCamera.transform.localPosition = new Vector3(mapCamera.transform.localPosition.x, 5f, mapCamera.transform.localPosition.z);
				break;
			default:
				mapCamera.transform.localPosition = new Vector3(mapCamera.transform.localPosition.x, 3.3f, mapCamera.transform.localPosition.z);
				break;
			}
		}
	}
}
