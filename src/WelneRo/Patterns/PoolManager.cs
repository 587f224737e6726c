/*
 * Scene-wide pool keyed by prefab: CreatePool makes a fixed number of inactive copies once per
 * prefab, and ReuseGameObject hands them out in turn. A taken copy goes straight back to the end
 * of the queue, so a pool of three hands out copies 1, 2, 3, then 1 again even if it is still in
 * use, moving and restarting it. DestroyObject only deactivates, and the copy stays in the queue.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WelneRo.Patterns
{
    // Пул объектов сцены: копии создаются один раз и переиспользуются
    public class PoolManager : MonoBehaviour
    {
        public static PoolManager instance;

        private Dictionary<GameObject, Queue<GameObject>> pools = new Dictionary<GameObject, Queue<GameObject>>();

        private void Awake()
        {
            instance = this;
        }

        // Создаёт size неактивных копий prefab, один раз на префаб
        public void CreatePool(GameObject prefab, int size)
        {
            // A second call for the same prefab keeps the first pool and ignores the new size.
            if (pools.ContainsKey(prefab))
            {
                return;
            }

            Queue<GameObject> pool = new Queue<GameObject>();
            for (int i = 0; i < size; i++)
            {
                GameObject copy = Instantiate(prefab);
                copy.SetActive(false);
                pool.Enqueue(copy);
            }
            pools.Add(prefab, pool);
        }

        public void ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            ReuseGameObject(prefab, position, rotation);
        }

        // Берёт следующую копию префаба, ставит её на место и включает
        public GameObject ReuseGameObject(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            // CreatePool must have run for this prefab first; the dictionary indexer throws
            // KeyNotFoundException otherwise.
            Queue<GameObject> pool = pools[prefab];
            GameObject copy = pool.Dequeue();
            pool.Enqueue(copy);

            // Switching it off before moving and on again afterwards reruns its enable logic, even
            // when the copy was still active.
            copy.SetActive(false);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.SetActive(true);
            return copy;
        }

        // Возвращает объект в пул
        public void DestroyObject(GameObject obj)
        {
            obj.SetActive(false);
        }
    }
}
