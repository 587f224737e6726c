/*
 * Marker component; GetSupport returns the AIInfo on the given object, or null when it has none.
 */
using UnityEngine;

namespace GateDefence.AI
{
    public class AIInfo : MonoBehaviour
    {
        public static AIInfo GetSupport(GameObject go)
        {
            return go.GetComponent<AIInfo>();
        }
    }
}
