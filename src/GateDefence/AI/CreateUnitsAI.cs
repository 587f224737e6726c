/*
 * AI action that buys a unit. GetWeight draws a random unit type and keeps it until Execuite
 * creates it. It scores 1 when the player can pay its Price and owns fewer than maxUnitCount
 * units, and 0 otherwise.
 */
using GateDefence.ScriptableObjects;
using UnityEngine;

namespace GateDefence.AI
{
    public class CreateUnitsAI : AIBehaviour
    {
        [SerializeField]
        int maxUnitCount;

        byte id;

        /// <summary>
        /// Nullable because Production is a struct; null means no unit type is chosen yet.
        /// </summary>
        Production? curUnit = null;

        public override void Execuite()
        {
            player.T_CreateUnit(id);
            curUnit = null;
        }

        public override float GetWeight()
        {
            int curCount = player.AllUnits.Count;
            int maxCounr = player.Units.Units.Length;

            // A new random index is drawn on every call but is used only when no unit is pending.
            // The upper bound is exclusive, so the index is always inside Units.
            byte randomUnit = (byte)Random.Range(0, maxCounr);

            if (curUnit == null)
            {
                id = randomUnit;
                curUnit = player.Units.Units[randomUnit];
            }

            if (curUnit.Value.Price <= player.Money && curCount < maxUnitCount)
            {
                return 1f;
            }


            return 0f;
        }
    }
}
