// Stands in for Simple Waypoint System's PathManager, WaypointManager and waypoint messages.
using System.Collections.Generic;
using UnityEngine;

namespace SWS
{
	public class PathManager : MonoBehaviour
	{
		public Transform[] waypoints;

		void Awake()
		{
			// A path object's children are its waypoints, in order.
			if (transform.childCount > 0)
			{
				waypoints = new Transform[transform.childCount];
				for (int i = 0; i < waypoints.Length; i++)
				{
					waypoints[i] = transform.GetChild(i);
				}
			}
			WaypointManager.Paths[name] = this;
		}

		void OnDestroy()
		{
			PathManager p;
			if (WaypointManager.Paths.TryGetValue(name, out p) && p == this)
			{
				WaypointManager.Paths.Remove(name);
			}
		}
	}

	public static class WaypointManager
	{
		/// <summary>Every path in the scene by its object's name.</summary>
		public static readonly Dictionary<string, PathManager> Paths = new Dictionary<string, PathManager>();
	}

	public class MessageOptions
	{
		/// <summary>Method names sent to the walker when it reaches this waypoint.</summary>
		public List<string> message = new List<string>();
	}

	public class Messages
	{
		private List<MessageOptions> list = new List<MessageOptions>();

		public MessageOptions GetMessageOption(int waypoint)
		{
			while (list.Count <= waypoint)
			{
				list.Add(new MessageOptions());
			}
			return list[waypoint];
		}

		/// <summary>Only method names are kept here, so there are no other values to fill in.</summary>
		public void FillOptionWithValues(MessageOptions opt)
		{
		}

		internal void Execute(Component walker, int waypoint)
		{
			if (waypoint < list.Count)
			{
				foreach (string m in list[waypoint].message.ToArray())
				{
					walker.SendMessage(m);
				}
			}
		}
	}
}
