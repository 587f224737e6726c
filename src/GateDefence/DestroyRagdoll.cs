/*
 * Removes its GameObject three seconds after Start.
 */
using UnityEngine;
namespace GateDefence
{ 
    public class DestroyRagdoll : MonoBehaviour
    {
        void Start()
        {
            Destroy(gameObject, 3f);
        }
    }
}
