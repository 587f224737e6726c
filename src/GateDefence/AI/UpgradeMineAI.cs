/*
 * AI action that upgrades the mine. It weighs 1 when a further level exists and the player can pay
 * its MoneyToUpgrade, and 0 otherwise.
 */
using UnityEngine;

namespace GateDefence.AI
{
    public class UpgradeMineAI : AIBehaviour
    {
        public override void Execuite()
        {
            player.UpgradeMine();
        }

        public override float GetWeight()
        {
            // Example: with 3 levels, a CurMineLvl of 2 passes (1 < 2) and prices entry 2, while a
            // CurMineLvl of 3 fails.
            if(player.CurMineLvl - 1 < player.LvlMine.Length - 1)
            {
                if (player.Money >= player.LvlMine[player.CurMineLvl].MoneyToUpgrade)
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
