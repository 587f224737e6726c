/*
 * Moves a bird along its local right axis at speed units per second. Once its world x leaves the
 * range −23 to 65, it is handed back to the pool instead of being destroyed.
 */
using UnityEngine;
using WelneRo.Patterns;

namespace GateDefence
{
    public class BirdController : MonoBehaviour
    {

        [SerializeField]
        float speed = 3f;

        Transform mTransform;
        GameObject mGameObject;
        
        void Start()
        {
            // Caches the transform and GameObject so the per-frame code does not fetch them again.
            mTransform = transform;
            mGameObject = gameObject;
        }

        void Update()
        {
            // Translate works in local space, so the bird flies the way it faces.
            mTransform.Translate(Vector3.right * speed * Time.deltaTime);

            if(mTransform.position.x < -23 || mTransform.position.x > 65)
            {
                PoolManager.instance.DestroyObject(mGameObject);
            }
        }
    }
}
