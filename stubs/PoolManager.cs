// Stand-in for PathologicalGames' PoolManager: pools of named prefabs. Spawn reuses an inactive
// instance of the prefab or makes one; an instance goes back to its pool by SetActive(false).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool> ();
	}

	public class SpawnPool : MonoBehaviour
	{
		public string poolName;
		public List<Transform> prefabs = new List<Transform> ();
		readonly Dictionary<string, List<Transform>> spawned = new Dictionary<string, List<Transform>> ();

		void Awake () { PoolManager.Pools[poolName] = this; }

		public Transform Spawn (string prefabName, Vector3 pos, Quaternion rot)
		{
			List<Transform> instances;
			if (!spawned.TryGetValue (prefabName, out instances)) spawned[prefabName] = instances = new List<Transform> ();
			instances.RemoveAll (t => t == null);
			Transform inst = instances.Find (t => !t.gameObject.activeSelf);
			if (inst == null) {
				Transform prefab = prefabs.Find (p => p.name == prefabName);
				if (prefab == null) {
					Debug.Log ("SpawnPool " + poolName + " has no prefab " + prefabName);
					return null;
				}
				inst = (Transform)Instantiate (prefab, pos, rot);
				inst.name = prefabName;
				inst.parent = transform;
				instances.Add (inst);
			}
			inst.localPosition = pos;
			inst.rotation = rot;
			inst.gameObject.SetActive (true);
			return inst;
		}
	}
}
