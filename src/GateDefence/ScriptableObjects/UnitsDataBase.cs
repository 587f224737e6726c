/*
 * Asset holding one side's unit productions. Unit levels are saved in PlayerPrefs under
 * "UnitLevel" plus the unit index and restored by LoadParametrs. UpgradeUnit charges through
 * Production.Upgrade using the menu player's gold, saves the new level and player data, then
 * rewrites the menu's price label.
 */
using GateDefence.Managers;
using GateDefence.Managers.UI;
using UnityEngine;

namespace GateDefence.ScriptableObjects
{
    // База юнитов игрока или врага
    public class UnitsDataBase : ScriptableObject
    {
        [SerializeField]
        private Production[] units;

        public Production[] Units
        {
            get { return units; }
        }

        // Загрузка сохранённых уровней юнитов
        public void LoadParametrs()
        {
            for (int i = 0; i < units.Length; i++)
            {
                // The current level is the fallback when nothing is saved; saved values are cast
                // to byte.
                units[i].Level = (byte)PlayerPrefs.GetInt("UnitLevel" + i, units[i].Level);
            }
        }

        // Улучшение юнита с индексом id за золото игрока
        public void UpgradeUnit(byte id)
        {
            MainMenuInfo menu = MainMenuInfo.instance;
            units[id].Upgrade(menu.PlayerInfo.Money);
            PlayerPrefs.SetInt("UnitLevel" + id, units[id].Level);
            menu.SaveData();

            if (units[id].Level >= 50)
            {
                menu.UpgradePriceText.text = LocalizeManager.instance.GetLocalizedString("MaxLevelUnitUpgrade");
            }
            else
            {
                // For example: the localized BuyUnitUpgrade text, a space, the next upgrade price
                // and the *Gold* marker.
                menu.UpgradePriceText.text = LocalizeManager.instance.GetLocalizedString("BuyUnitUpgrade") + " " + units[id].PriceForUpgrade + "*Gold*";
            }
        }
    }
}
