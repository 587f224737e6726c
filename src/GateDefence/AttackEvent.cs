/*
 * Relays OnAttack calls made on this object to the IAttackable found on it or on a parent during
 * Awake.
 */
using UnityEngine;

namespace GateDefence
{
    public class AttackEvent : MonoBehaviour
    {

        IAttackable attackable;

        void Awake()
        {
            attackable = GetComponentInParent<IAttackable>();
        }

        public void OnAttack()
        {
            attackable.OnAttack();
        }
    }
}
