// Stand-in for UnityEngine.NavMeshAgent (Unity 5.0-5.2 namespace): walks a straight line at its speed toward
// its destination each frame; there is no navigation mesh.
namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 m_destination;
		bool m_moving;

		public float speed { get; set; } = 3.5f;
		public int areaMask { get; set; } = -1;
		public Vector3 velocity { get; private set; }

		// Setting a destination also sets a stopped agent going again.
		public bool SetDestination(Vector3 target)
		{
			m_destination = target;
			m_moving = true;
			return true;
		}
		public void Stop() { m_moving = false; velocity = Vector3.zero; }

		void Update()
		{
			if (!m_moving || Time.deltaTime <= 0f)
			{
				velocity = Vector3.zero;
				return;
			}
			Vector3 pos = transform.position, next = Vector3.MoveTowards(pos, m_destination, speed * Time.deltaTime);
			velocity = (next - pos) / Time.deltaTime;
			transform.position = next;
			m_moving = next != m_destination;
		}
	}
}
