/*
 * Serializable data structs holding inspector-set tuning for unit production, gate and mine
 * upgrade tiers, unit stats and level definitions, mostly exposed as read-only properties.
 * Production is the one that acts: Upgrade checks a level cap and the money passed in, then
 * deducts from the main menu's player money and refreshes that menu. Because these are structs,
 * each read through a property or local returns a copy. Changes to levels or prices only persist
 * when made on the stored field or array element itself.
 */
using UnityEngine;
using WelneRo.JsonUtilities;
using GateDefence.Managers;
using System;
using GateDefence.Managers.UI;

namespace GateDefence
{
    [System.Serializable]
    public struct Production
    {
        public enum UnitType
        {
            LIGHT,
            MEDIUM,
            HEAVY
        }

        [SerializeField]
        private byte level;

        [SerializeField]
        private UnitsCharacteristics levelsCharacteristics;
        [SerializeField]
        private Sprite icon;
        [SerializeField]
        private GameObject product;
        [SerializeField]
        private int priceForUpgrade;
 
        [SerializeField]
        private int price;


        public UnitsCharacteristics LevelsCharacteristics { get { return levelsCharacteristics; } }

        public Sprite Icon { get { return icon; } }

        public GameObject Product { get { return product; } }

        public int Price { get { return price; } }
        public int PriceForUpgrade { get { return priceForUpgrade; } set { priceForUpgrade = value; } }
        public byte Level { get { return level; } set { level = value; } }

        /// <summary>
        /// Being a struct method, it changes only the value it is called on; call it on an array
        /// element or field, not on a copy taken from a getter.
        /// </summary>
        public void Upgrade(int money)
        {
            // The level cap is 50; at level 50 the call does nothing.
            if(level < 50)
            {
                // The check uses the money argument while the deduction comes from MainMenuInfo's
                // player money, so pass that balance; money 120 and price 100 deducts 100 and
                // raises level 3 to 4.
                if(money >= priceForUpgrade)
                {
                    MainMenuInfo.instance.PlayerInfo.Money -= PriceForUpgrade;
                    ++level;
                    MainMenuInfo.instance.UpdateInfo();
                    MainMenuInfo.instance.UpdateCharacteristicsText();
                }
            }
        }
    }

    [System.Serializable]
    public struct GateLvlUpdate
    {
        [SerializeField]
        private Sprite bg;
        [SerializeField]
        private Sprite fg;
        [SerializeField]
        private int moneyToUpgrade;

        [SerializeField]
        private int maxHealth;


        public Sprite BG { get { return bg; } }
        public Sprite FG { get { return fg; } }

        public int MoneyToUpgrade { get { return moneyToUpgrade; } }

        public int MaxHealth { get { return maxHealth; } }

    }

    [System.Serializable]
    public struct MineLvlUpgrade
    {
        [SerializeField]
        private int moneyToUpgrade;
        [SerializeField]
        private int moneyToIncome;

        public int MoneyToUpgrade { get { return moneyToUpgrade; } }
        public int MoneyToIncome { get { return moneyToIncome; } }
    }

    [Serializable]
    public struct UnitsCharacteristics
    {
        [SerializeField]
        private int hp;
        [SerializeField]
        private int minDamage;
        [SerializeField]
        private int maxDamage;

        public int Hp { get { return hp; } }
        public int MinDamage { get { return minDamage; } }
        public int MaxDamage { get { return maxDamage; } }

        /// <summary>
        /// Adds 2 to hp and minDamage but not maxDamage, so hp 10 and minDamage 3 become 12 and 5.
        /// Called through the LevelsCharacteristics getter, it changes only a copy.
        /// </summary>
        public void UpdateParametrs()
        {
            hp += 2;
            minDamage += 2;
        }
    }

    [System.Serializable]
    public struct LevelSettings
    {
        [SerializeField]
        private Difficult levelDifficult;
        [SerializeField]
        private Color levelTheme;
        [SerializeField]
        private int levelNumber;
        [SerializeField]
        private int levelStartMoney;
        [SerializeField]
        private int levelExp;
        [SerializeField]
        private int levelReward;
        /// <summary>
        /// The Range attribute limits only the inspector slider to 30–65; values from code or data
        /// are not clamped.
        /// </summary>
        [SerializeField]
        [Range(30f, 65f)]
        private float levelDistance;
           
        /// <summary>
        /// Chaining to this() zero-fills the other fields first, so number, start money and
        /// distance start at 0, and the theme colour is all-zero, which is fully transparent black.
        /// </summary>
        public LevelSettings(int levelExp, int levelReward) : this()
        {
            this.levelExp = levelExp;
            this.levelReward = levelReward;
        }

        public int LevelNumber { get { return levelNumber; } }
        public int LevelExp { get { return levelExp; } set { levelExp = value; } }
        public int LevelStartMoney { get { return levelStartMoney; } }
        public int LevelReward { get { return levelReward; } set { levelReward = value; } }
        public float LevelDistance { get { return levelDistance; } }

        public Difficult LevelDifficult { get { return levelDifficult; } }
        public Color LevelTheme { get { return levelTheme; } }
    }

    [System.Serializable]
    public struct LevelReference
    {
        [SerializeField]
        private string levelName;
        [SerializeField]
        private int avalaible;
        [SerializeField]
        private RectTransform levelSelectParent;
        [SerializeField]
        private LevelSettings[] settings;

        public string LevelName { get { return levelName; } }
        public RectTransform LevelSelectParent { get { return levelSelectParent; } }
        /// <summary>
        /// Returns the array itself, so assigning Settings[i].LevelExp changes the stored data,
        /// unlike assigning through a struct copy.
        /// </summary>
        public LevelSettings[] Settings { get { return settings; } }
        public int Avaliable { get { return avalaible; } set { avalaible = value; } }
    }

    [System.Serializable]
    public struct LevelSelectUISettings
    {
        [SerializeField]
        private string levelName;
        [SerializeField]
        private int levelReached;
        [SerializeField]
        private RectTransform levelButtonParent;

        public string LevelName { get { return levelName; } }
        public RectTransform LevelButtonParent { get { return levelButtonParent; } }
        public int LevelReached { get { return levelReached; } }
    }
}
