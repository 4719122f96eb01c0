// Stands in for Simple Waypoint System's navMove (with this project's initEnemyHandler patch): walks its path's waypoints and sends their messages.
using UnityEngine;

namespace SWS
{
	public class navMove : MonoBehaviour
	{
		public enum LoopType { none, pingPong }

		public delegate void InitEnemyHandler();

		/// <summary>Project patch: asked to set up the path when none is loaded by the time this starts.</summary>
		public InitEnemyHandler initEnemyHandler;

		public LoopType loopType;
		public bool moveToPath;
		public bool updateRotation = true;
		public int currentPoint;
		public Messages messages = new Messages();

		public bool isPlaying { get; private set; }

		private PathManager m_path;
		private float m_speed = 5f;
		private Transform[] m_points;
		private bool m_arrived;
		private bool m_back;
		private NavMeshAgent m_agent;

		void Awake()
		{
			m_agent = GetComponent<NavMeshAgent>();
		}

		void Start()
		{
			if (m_points == null && initEnemyHandler != null)
			{
				initEnemyHandler();
			}
		}

		public void SetPath(PathManager newPath)
		{
			Stop();
			m_path = newPath;
			StartMove();
		}

		/// <summary>Starts at the path's first waypoint; without moveToPath the walker is placed on it.</summary>
		public void StartMove()
		{
			if (m_path == null || m_path.waypoints == null || m_path.waypoints.Length == 0)
			{
				return;
			}
			m_points = m_path.waypoints;
			currentPoint = 0;
			m_arrived = false;
			m_back = false;
			if (!moveToPath)
			{
				transform.position = m_points[0].position;
			}
			Resume();
		}

		public void Pause()
		{
			isPlaying = false;
			StopAgent();
		}

		public void Resume()
		{
			if (m_points != null)
			{
				isPlaying = true;
			}
		}

		public void Stop()
		{
			Pause();
		}

		public void ChangeSpeed(float value)
		{
			m_speed = value;
		}

		void Update()
		{
			if (!isPlaying)
			{
				return;
			}
			if (m_arrived && !NextPoint())
			{
				Stop();
				return;
			}
			m_arrived = false;
			Vector3 target = m_points[currentPoint].position;
			if (m_agent != null && m_agent.enabled)
			{
				m_agent.speed = m_speed;
				m_agent.SetDestination(target);
			}
			else
			{
				transform.position = Vector3.MoveTowards(transform.position, target, m_speed * Time.deltaTime);
			}
			Vector3 d = target - transform.position;
			d.y = 0f;
			if (d.magnitude > 0.05f)
			{
				if (updateRotation)
				{
					transform.LookAt(new Vector3(target.x, transform.position.y, target.z));
				}
				return;
			}
			m_arrived = true;
			StopAgent();
			messages.Execute(this, currentPoint);
		}

		void OnDisable()
		{
			StopAgent();
		}

		/// <summary>Steps to the next waypoint by loopType; false at the end of a path that does not loop.</summary>
		bool NextPoint()
		{
			int last = m_points.Length - 1;
			if (loopType == LoopType.pingPong && last > 0)
			{
				if (currentPoint == last || currentPoint == 0 && m_back)
				{
					m_back = !m_back;
				}
				currentPoint += m_back ? -1 : 1;
				return true;
			}
			if (currentPoint >= last)
			{
				return false;
			}
			currentPoint++;
			return true;
		}

		void StopAgent()
		{
			if (m_agent != null && m_agent.enabled)
			{
				m_agent.Stop();
			}
		}
	}
}
