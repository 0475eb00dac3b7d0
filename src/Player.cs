/*
 * Declares a Player component that has no fields or behaviour.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class Player : MonoBehaviour {

}
