/*
 * One side of a battle, player or enemy, sharing the same code. It holds gold, gate health, gate
 * and mine levels and two transform lists: its own units and the targets this side can attack.
 * Start adds the other base as the first target, sets up the gate for the current level and starts
 * mine income once a second. Buying a unit spends gold, scales the unit's stats by its upgrade
 * level and registers it both here and in the opponent's targets, which GameManager.RemoveUnit
 * undoes; when gate health reaches zero, TakeDamage ends the game with this side as loser.
 */
using System.Collections.Generic;
using GateDefence.Managers.UI;
using GateDefence.ScriptableObjects;
using UnityEngine;

namespace GateDefence.Managers
{
    // База игрока или врага: золото, ворота, шахта и юниты
    public class PlayerManager : MonoBehaviour, IDamagable
    {
        [SerializeField]
        private bool isPlayer;

        [SerializeField] // Юниты, которых может создавать база
        private UnitsDataBase units;

        [SerializeField] // Спрайты ворот
        private SpriteRenderer gateBG, gateFG;

        [SerializeField] // Уровни ворот и шахты, первый элемент - первый уровень
        private GateLvlUpdate[] lvlGate;
        [SerializeField]
        private MineLvlUpgrade[] lvlMine;

        /// <summary>
        /// Levels are 1-based: lvlGate[curGateLvl - 1] is the current gate and lvlGate[curGateLvl]
        /// the next upgrade, and the mine works the same way.
        /// </summary>
        [SerializeField]
        private int curGateLvl = 1, curMineLvl = 1;

        private int money;
        private int currentHealth;

        private List<Transform> allUnits = new List<Transform>();
        private List<Transform> allEnemyes = new List<Transform>();

        public bool IsPlayer { get { return isPlayer; } }
        public UnitsDataBase Units { get { return units; } }
        public List<Transform> AllUnits { get { return allUnits; } }
        public List<Transform> AllEnemyes { get { return allEnemyes; } }
        public GateLvlUpdate[] LvlGate { get { return lvlGate; } }
        public MineLvlUpgrade[] LvlMine { get { return lvlMine; } }
        public int CurGateLvl { get { return curGateLvl; } }
        public int CurMineLvl { get { return curMineLvl; } }
        public int CurrentHealth { get { return currentHealth; } }

        // Изменение золота игрока обновляет UI
        public int Money
        {
            get { return money; }
            // Gold is changed through Money rather than the field so the player's gold label
            // refreshes; the enemy's changes skip the UI.
            set
            {
                money = value;
                if (isPlayer && UIManager.instance)
                    UIManager.instance.UpdateInfo();
            }
        }

        private void Start()
        {
            // Needs GameManager.instance, set in its Awake, and the opposite base in its players
            // array.
            allEnemyes.Add(GameManager.instance.FindPlayer(!isPlayer).transform);
            SetGate();
            // MineIncome is called by name, so renaming it breaks the income.
            InvokeRepeating("MineIncome", 1f, 1f);
        }

        // Создание юнита с индексом id за его цену
        public void T_CreateUnit(int id)
        {
            Production production = units.Units[id];
            if (money < production.Price)
                return;

            Money -= production.Price;
            Unit.Unit unit = Instantiate(production.Product, transform.position, Quaternion.identity).GetComponent<Unit.Unit>();
            unit.CurManager = this;

            UnitsCharacteristics characteristics = production.LevelsCharacteristics;
            // Stats are stepped once per upgrade level, so Level 3 calls UpdateParametrs three
            // times before SetParametrs.
            for (int i = 0; i < production.Level; i++)
            {
                characteristics.UpdateParametrs();
            }
            unit.SetParametrs(characteristics);
            unit.PriceForKiling = production.Price;

            allUnits.Add(unit.transform);
            // The new unit also becomes a target for the opposite side.
            GameManager.instance.FindPlayer(!isPlayer).AllEnemyes.Add(unit.transform);
        }

        public void UpgradeGate()
        {
            // Stops at the last level: with three entries, curGateLvl 3 returns; otherwise the
            // next entry's cost applies, e.g. 150 to go from level 1 to 2 with Game's values.
            if (curGateLvl >= lvlGate.Length || money < lvlGate[curGateLvl].MoneyToUpgrade)
                return;

            Money -= lvlGate[curGateLvl].MoneyToUpgrade;
            curGateLvl++;
            // SetGate resets health to the new level's maximum, so an upgrade also repairs the
            // gate.
            SetGate();
        }

        public void UpgradeMine()
        {
            if (curMineLvl >= lvlMine.Length || money < lvlMine[curMineLvl].MoneyToUpgrade)
                return;

            Money -= lvlMine[curMineLvl].MoneyToUpgrade;
            curMineLvl++;
        }

        // Ворота текущего уровня: здоровье и спрайты
        private void SetGate()
        {
            GateLvlUpdate gate = lvlGate[curGateLvl - 1];
            currentHealth = gate.MaxHealth;
            gateBG.sprite = gate.BG;
            gateFG.sprite = gate.FG;
        }

        // Доход шахты раз в секунду
        private void MineIncome()
        {
            // With Game's mine levels, level 1 yields 5 gold a second and level 3 yields 20.
            Money += lvlMine[curMineLvl - 1].MoneyToIncome;
        }

        // Урон по воротам, при их падении эта сторона проигрывает
        public void TakeDamage(int damage)
        {
            // Health may go below zero, and every hit at or below zero calls EndGame, which
            // ignores repeats.
            currentHealth -= damage;
            if (currentHealth <= 0)
            {
                GameManager.instance.EndGame(this);
            }
        }
    }
}
