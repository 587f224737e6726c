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
            mTransform = transform;
            mGameObject = gameObject;
        }

        void Update()
        {
            // Translate works in local space by default, so a rotated bird applies transform.right
            // relative to its own axes.
            mTransform.Translate(mTransform.right * speed * Time.deltaTime);

            // Outside x -23 to 65 the bird goes back to the pool instead of being destroyed.
            if(mTransform.position.x < -23 || mTransform.position.x > 65)
            {
                PoolManager.instance.DestroyObject(mGameObject);
            }
        }
    }
}
