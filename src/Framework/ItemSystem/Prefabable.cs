/*
 * Contract for objects that supply a prefab GameObject.
 */
using UnityEngine;

namespace Framework.ItemSystem
{
    public interface Prefabable
    {
        GameObject GetPrefab();
    }
}
