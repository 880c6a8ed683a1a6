// Stand-in for PathologicalGames PoolManager: named pools that reuse despawned copies of their
// prefabs. Only the members that src/, the example and the tests call.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}

	public class SpawnPoolsDict
	{
		readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();
		public SpawnPool this[string name] { get { return pools[name]; } }

		// The host's part, as a pool placed in a scene; a pool of the same name is replaced.
		public SpawnPool Create(string name) { return pools[name] = new SpawnPool(); }
	}

	public class SpawnPool
	{
		readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		readonly Dictionary<string, List<Transform>> spawned = new Dictionary<string, List<Transform>>();

		// The host's part: the pool knows a prefab (an inactive GameObject) by its name.
		public void Add(params GameObject[] prefabList)
		{
			foreach (GameObject p in prefabList)
			{
				prefabs[p.name] = p;
				if (!spawned.ContainsKey(p.name)) spawned[p.name] = new List<Transform>();
			}
		}

		public Transform Spawn(GameObject prefab)
		{
			if (!prefabs.ContainsKey(prefab.name)) Add(prefab);
			return Spawn(prefab.name);
		}

		public Transform Spawn(string prefabName)
		{
			List<Transform> copies = spawned[prefabName];
			copies.RemoveAll(t => t == null);
			Transform copy = copies.Find(t => !t.gameObject.activeSelf);
			if (copy == null)
			{
				copy = Object.Instantiate(prefabs[prefabName]).transform;
				copies.Add(copy);
			}
			copy.gameObject.SetActive(true);
			return copy;
		}

		public void Despawn(Transform instance) { instance.gameObject.SetActive(false); }
	}
}
