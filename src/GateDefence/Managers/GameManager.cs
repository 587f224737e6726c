/*
 * Runs one battle. Awake reads the level chosen in the menu from LevelManager's static properties,
 * gives both bases their start money and places the enemy base LevelDistance units to the right of
 * the player's. Bases find each other through FindPlayer, a dead unit is taken out of both sides'
 * lists by RemoveUnit, and EndGame, called when a gate falls, records the outcome in PlayerPrefs
 * and LevelRewardContainer before loading scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GateDefence.Managers
{
    // Менеджер боя: настройка уровня и его конец
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;

        [SerializeField] // Базы игрока и врага
        private PlayerManager[] players;

        private GameState curGameState = GameState.inGame;

        // Цвет темы уровня, которым красятся спрайты
        public Color ColorTheme { get; private set; }

        // Настройка выбранного в меню уровня
        private void Awake()
        {
            // Set here so PlayerManager.Start, which runs after every Awake in the scene, can call
            // FindPlayer.
            instance = this;
            LevelSettings level = LevelManager.CurrentLevel;
            ColorTheme = level.LevelTheme;

            foreach (PlayerManager player in players)
            {
                player.Money = level.LevelStartMoney;
            }

            Transform enemy = FindPlayer(false).transform;
            // For example, the player base at x = 0 and LevelDistance 40 puts the enemy base at x
            // = 40.
            enemy.position = FindPlayer(true).transform.position + Vector3.right * level.LevelDistance;
        }

        /// <summary>
        /// Returns the first base whose IsPlayer matches, or null when none does.
        /// </summary>
        public PlayerManager FindPlayer(bool isPlayer)
        {
            foreach (PlayerManager player in players)
            {
                if (player.IsPlayer == isPlayer)
                    return player;
            }
            return null;
        }

        public GameState Get_curGameState()
        {
            return curGameState;
        }

        // Убирает погибшего юнита из списков обеих сторон
        public void RemoveUnit(Transform unit, PlayerManager owner)
        {
            owner.AllUnits.Remove(unit);
            FindPlayer(!owner.IsPlayer).AllEnemyes.Remove(unit);
        }

        // Ворота loser пали: награда за победу или счёт поражений, затем главное меню
        public void EndGame(PlayerManager loser)
        {
            // Further hits on a gate already at zero health call this again; the state check makes
            // the rewards and scene load happen once.
            if (curGameState != GameState.inGame)
                return;

            curGameState = GameState.gameOver;
            if (loser.IsPlayer)
            {
                Debug.Log("Defeat");
                PlayerPrefs.SetInt("Deffeat", PlayerPrefs.GetInt("Deffeat") + 1);
            }
            else
            {
                Debug.Log("Victory");
                LevelRewardContainer.ExpReward = LevelManager.CurrentLevel.LevelExp;
                LevelRewardContainer.MoneyReward = LevelManager.CurrentLevel.LevelReward;
                PlayerPrefs.SetInt("Victory", 1);
                // The next level unlocks only if stored progress doesn't already reach it: winning
                // level 2 with 2 stored saves 3, while winning level 1 with 3 stored leaves 3.
                if (PlayerPrefs.GetInt(LevelManager.CurrentLevelName) <= LevelManager.CurrentLevelId)
                {
                    PlayerPrefs.SetInt(LevelManager.CurrentLevelName, LevelManager.CurrentLevelId + 1);
                }
            }
            SceneManager.LoadScene(0);
        }
    }
}
