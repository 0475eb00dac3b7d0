using UnityEngine;

	public class RotateAround : MonoBehaviour
	{
		public Transform Target;
		protected Vector3 m_TargetPosition;
		public float Speed = 1.0f;
		
		// Use this for initialization
		void Start ()
		{
			// The target's position is read once, so later movement of Target is ignored.
			m_TargetPosition = Target.position;
		}
		
		// Update is called once per frame
		void Update ()
		{
			// Speed is in degrees per second around the world up axis.
			transform.RotateAround(m_TargetPosition, Vector3.up, Time.deltaTime * Speed);
		}
	}
