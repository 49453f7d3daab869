/*
 * Recycles instances of prefab components. GetObject pops an inactive instance from a per-prefab
 * stack or instantiates a new one. ReturnObject deactivates the instance and parks it under the
 * pool's own transform. Pools are keyed by the prefab's instance ID, and instanceLink maps each
 * handed-out instance's ID back to its pool so a return finds the right stack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameObjectPool : Singleton<GameObjectPool>
{
    Transform cachedTransform;
    Dictionary<int, PoolData> pools = new Dictionary<int, PoolData>();
    Dictionary<int, PoolData> instanceLink = new Dictionary<int, PoolData>();

    protected override void Init()
    {
        cachedTransform = transform;
    }

    public T GetObject<T>(T prefab) where T : Component
    {
        T obj;
        PoolData poolData;
        // The same prefab must always be requested with the same T, because the stored pool is
        // cast to PoolData<T>.
        if (pools.TryGetValue(prefab.GetInstanceID(), out poolData))
        {
            obj = ((PoolData<T>)poolData).GetObject();
        }
        else
        {
            poolData = new PoolData<T>(prefab);
            pools.Add(prefab.GetInstanceID(), poolData);
            obj = ((PoolData<T>)poolData).GetObject();
        }
        obj.transform.parent = null;

        // Add throws if this ID is already linked, so an instance has to be returned before it can
        // be handed out again.
        instanceLink.Add(obj.GetInstanceID(), poolData);
        obj.gameObject.SetActive(true);
        return obj;
    }

    public void ReturnObject<T>(T instance) where T : Component
    {
        PoolData poolData;
        if (instanceLink.TryGetValue(instance.GetInstanceID(), out poolData))
        {
            ((PoolData<T>)poolData).Add(instance);
            instanceLink.Remove(instance.GetInstanceID());
        }
        else if (!pools.ContainsKey(instance.GetInstanceID()))
        {
            poolData = new PoolData<T>(instance);
            ((PoolData<T>)poolData).Add(instance);
            pools.Add(instance.GetInstanceID(), poolData);
        }

        instance.transform.parent = cachedTransform;
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localRotation = Quaternion.identity;
        instance.gameObject.SetActive(false);
    }

    class PoolData
    {
        protected Object prefab;
    }

    class PoolData<T> : PoolData where T : Component
    {
        Stack<T> objects = new Stack<T>();

        public PoolData(T prefab)
        {
            this.prefab = prefab;
        }

        public T GetObject()
        {
            if (objects.Count > 0)
            {
                return objects.Pop();
            }
            return Object.Instantiate(prefab) as T;
        }

        public void Add(T instance)
        {
            objects.Push(instance);
        }
    }
}
