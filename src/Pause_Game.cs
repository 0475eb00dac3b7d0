/*
 * Toggles a pause state on Escape or LeftAlt+P, showing the pause sign and, for new exhibitions,
 * the object manager, and mirrors it into GeneralFunctions.startDynamicSystems so wall editing
 * works only while paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause_Game : MonoBehaviour {

	public bool paused=false;
	bool go=false;
	public GameObject pauseSign;
	public GameObject objectManager;
	public GameObject gameOptionMenu;

	private bool isCursorLocked;
	[SerializeField] private bool m_LockCursor;

	private void Awake()
	{
	}

	private void Start()
	{			
		// Flips the cursor from unlocked to locked before the first Update applies it.
		ToogleCursorState ();


	}

	// Update is called once per frame
	void Update () {
		
		// Escape flips the cursor lock before it is applied, so the change shows in the same
		// frame.
		CheckForInput ();
		CheckifCursorShouldBeLocked ();

		if (Input.GetKeyDown (KeyCode.Escape) || (Input.GetKey (KeyCode.LeftAlt) && Input.GetKeyDown (KeyCode.P) ) ) {			
			if (paused == false) {
				if (GeneralFunctions.newExhibition) {
					
					objectManager.SetActive (true);
				}
				pauseSign.SetActive (true);
				paused = true;
				GeneralFunctions.startDynamicSystems = true;
			} else {
				objectManager.SetActive (false);
				pauseSign.SetActive (false);
				paused = false;
				GeneralFunctions.startDynamicSystems = false;
			}

		}

		// The F1 options menu below only responds while paused.
		if (paused) {

		} else {
			return;
		}


		if (Input.GetKeyDown (KeyCode.F1)) {
			gameOptionMenu.SetActive (!gameOptionMenu.activeSelf);
		}
	
	}


	void ToogleCursorState()
	{
		isCursorLocked = !isCursorLocked;
	}

	private void CheckForInput()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			ToogleCursorState ();
		}

	}

	private void CheckifCursorShouldBeLocked()
	{
		if (isCursorLocked) {
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		} else {
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}

	}


}
