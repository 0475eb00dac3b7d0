// Stand-in for Unity's Standard Assets first-person controller: W/A/S/D walk along the object's forward and right.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
	public class FirstPersonController : MonoBehaviour
	{
		public float speed = 5f;

		void Update()
		{
			Vector3 step = Vector3.zero;
			if (Input.GetKey(KeyCode.W)) step = step + transform.forward;
			if (Input.GetKey(KeyCode.S)) step = step - transform.forward;
			if (Input.GetKey(KeyCode.D)) step = step + transform.right;
			if (Input.GetKey(KeyCode.A)) step = step - transform.right;
			transform.position += step * speed * Time.deltaTime;
		}
	}
}
