/*
 * Turns mouse look on the player body and camera on and off together, starting enabled and
 * flipping on each Escape press.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class Pause_Camera : MonoBehaviour
{
	private MouseLook _playerMouseLook;
	private MouseLook _playerCameraMouseLook;

	bool go=false;

	private void Awake ()
	{
		GameObject player = GameObject.Find ("First_Person_Controller");
		_playerMouseLook = (MouseLook)player.GetComponent (typeof(MouseLook));


		GameObject playerCamera = GameObject.Find ("Main_Camera");
		_playerCameraMouseLook = (MouseLook)playerCamera.GetComponent (typeof(MouseLook));


	}


	void Start(){
		// Start disables both, then the first Update turns them on, since go is false only on that
		// first frame.
		_playerMouseLook.enabled = false;
		_playerCameraMouseLook.enabled = false;
	}



	private void Update() {

		if (!go ) {			
			go=true;
			enableCamera (!_playerMouseLook.enabled);
		}
		if (go && Input.GetKeyDown (KeyCode.Escape)) {
			enableCamera (!_playerMouseLook.enabled);
		}
	}


	private void enableCamera(bool enable)
	{
		_playerMouseLook.enabled = enable;
		_playerCameraMouseLook.enabled=enable;
	} // function
} // class
