/*
 * AI action that upgrades the gate. It weighs 1 when a further level exists and the player has
 * that level's MoneyToUpgrade, and 0 otherwise.
 */
using UnityEngine;

namespace GateDefence.AI
{
    public class UpgradeGateAI : AIBehaviour
    {
        public override void Execuite()
        {
            player.UpgradeGate();
        }

        public override float GetWeight()
        {
            // Example: with 3 levels, a CurGateLvl of 2 passes (1 < 2) and reads entry 2, while a
            // CurGateLvl of 3 fails.
            if(player.CurGateLvl - 1 < player.LvlGate.Length - 1)
            {
                if (player.Money >= player.LvlGate[player.CurGateLvl].MoneyToUpgrade)
                {
                    return 1f;
                }
                else
                    return 0f;
            }
            else
                return 0f;
        }
    }
}
