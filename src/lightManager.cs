/*
 * Swaps the sun for the interior light while a Player-tagged object is inside this trigger, and
 * back on exit.
 */
using UnityEngine;

public class lightManager : MonoBehaviour {


	public Light sun;
	public Light internalLight;


	private void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "Player") {
			sun.enabled = false;
			internalLight.enabled = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		
		if (other.gameObject.tag == "Player") {
			sun.enabled = true;
			internalLight.enabled = false;
		}
	}
}
