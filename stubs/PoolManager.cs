// Stand-in for the PoolManager plug-in: named pools, made on first use, that reuse despawned
// instances of a prefab or make new ones named "<name>(Clone)".
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PoolManager
{
	public static readonly SpawnPools Pools = new SpawnPools();
}

public class SpawnPools
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string name]
	{
		get
		{
			// A name never created gets a new empty pool here; PoolManager throws for a pool that
			// does not exist.
			if (!pools.TryGetValue(name, out SpawnPool pool)) pools[name] = pool = new SpawnPool();
			return pool;
		}
	}

	internal void Clear() { pools.Clear(); }
}

public class SpawnPool
{
	readonly List<KeyValuePair<Transform, Transform>> instances = new List<KeyValuePair<Transform, Transform>>();

	public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
	{
		Transform reused = instances.Where(i => i.Key == prefab && i.Value != null && !i.Value.gameObject.activeSelf).Select(i => i.Value).FirstOrDefault();
		Transform spawned = reused ?? ((GameObject)Object.Instantiate(prefab.gameObject)).transform;
		spawned.position = position;
		spawned.rotation = rotation;
		if (reused != null) reused.gameObject.SetActive(true);
		else instances.Add(new KeyValuePair<Transform, Transform>(prefab, spawned));
		return spawned;
	}

	public void Despawn(Transform instance) { instance.gameObject.SetActive(false); }
}
