/*
 * Swaps the mouse cursor texture by the tag of whatever is under the pointer, so walls, images and
 * objects each show their own cursor.
 */
using UnityEngine;

public class MouseCursorManager : MonoBehaviour {
	public Texture2D cursorTextureThis;
	public Texture2D cursorTextureGet;
	public Texture2D cursorTextureThisRed;
	public Texture2D cursorTextureGetRed;
	public Texture2D cursorTextureThisGreen;
	public Texture2D cursorTextureGetGreen;

	public CursorMode cursorMode = CursorMode.Auto;
	public Vector2 hotSpot = Vector2.zero;

	private Ray ray;
	private RaycastHit hit;
	string lastHitTag = "demo";

	void Update(){
		ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		if (Physics.Raycast (ray, out hit )) {
			// Sets the cursor only when the hit tag changes, avoiding a call every frame; pointing
			// at nothing leaves the last cursor in place.
			if (hit.transform.tag != lastHitTag) {
				if (hit.collider.CompareTag ("DynamicWalls"))
					Cursor.SetCursor (cursorTextureThisGreen, hotSpot, cursorMode);
				else if (hit.collider.CompareTag ("DynamicImage")) {
					Cursor.SetCursor (cursorTextureThisRed, hotSpot, cursorMode);

				}else if (hit.collider.CompareTag ("DynamicObj")) {
					Cursor.SetCursor(cursorTextureThis, hotSpot, cursorMode);

				} else {
					Cursor.SetCursor(null, Vector2.zero, cursorMode);
				}
				lastHitTag = hit.transform.tag;
			}
		}
	}
}
