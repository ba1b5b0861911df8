// Stand-in for the Unity engine (not Unity itself): Rigidbody, which keeps its settings (no dynamics are simulated).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float mass = 1f;
		public RigidbodyConstraints constraints;
		public bool useConeFriction;
		public int solverIterationCount = 6;
		public float maxAngularVelocity = 7f;
		public bool detectCollisions = true;

		/// <summary>
		/// Only velocity changes, and at once; nothing in this stub moves the body, while Unity
		/// applies forces during its physics step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic)
				return;
			float m = mass > 0f ? mass : 1f;
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (dt / m); break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / m; break;
				default: velocity += force; break;
			}
		}

		public void AddForce(float x, float y, float z)
		{
			AddForce(new Vector3(x, y, z), ForceMode.Force);
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode)
		{
			AddForce(transform.TransformDirection(force), mode);
		}

		public void Sleep()
		{
			velocity = new Vector3(0f, 0f, 0f);
			angularVelocity = new Vector3(0f, 0f, 0f);
		}
	}
}
