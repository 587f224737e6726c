/*
 * Main-menu level selection. Start reads each location's unlocked count from PlayerPrefs, builds
 * one button per level under that location's parent and enables only unlocked levels; a click runs
 * SelectLevelButton.LoadLevel. LoadLevel stores the chosen settings, location name and level
 * number in static properties and loads the scene named after the location, where GameManager
 * reads them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GateDefence.Managers
{
    // Выбор уровня в главном меню
    public class LevelManager : MonoBehaviour
    {
        public static LevelManager instance;

        // Выбранный уровень, который прочитает GameManager в бою
        public static LevelSettings CurrentLevel { get; private set; }
        public static string CurrentLevelName { get; private set; }
        public static int CurrentLevelId { get; private set; }

        [SerializeField] // Все локации с их уровнями
        private LevelReference[] levels;

        [SerializeField] // Префаб кнопки уровня
        private GameObject levelButton;

        public LevelReference[] Levels
        {
            get { return levels; }
        }

        private void Awake()
        {
            instance = this;
        }

        // Создаю кнопки уровней каждой локации, недоступные уровни блокируются
        private void Start()
        {
            for (int i = 0; i < levels.Length; i++)
            {
                // The saved value, keyed by location name, wins over the serialized default;
                // GameManager raises it after a win.
                levels[i].Avaliable = PlayerPrefs.GetInt(levels[i].LevelName, levels[i].Avaliable);

                foreach (LevelSettings settings in levels[i].Settings)
                {
                    SelectLevelButton button = Instantiate(levelButton, levels[i].LevelSelectParent).GetComponent<SelectLevelButton>();
                    button.UpdateData(levels[i].LevelName, settings.LevelNumber, settings.LevelDifficult);
                    Button appearance = button.GetComponent<Button>();
                    // For example, Avaliable 2 enables levels 1 and 2 and locks level 3.
                    appearance.interactable = settings.LevelNumber <= levels[i].Avaliable;
                    appearance.onClick.AddListener(button.LoadLevel);
                }
            }
        }

        // Запоминаю выбранный уровень и загружаю сцену локации
        public void LoadLevel(string levelName, int levelId)
        {
            foreach (LevelReference level in levels)
            {
                if (level.LevelName != levelName)
                    continue;

                foreach (LevelSettings settings in level.Settings)
                {
                    if (settings.LevelNumber == levelId)
                        CurrentLevel = settings;
                }
            }
            // These are static, so they outlive this component when the battle scene replaces the
            // menu.
            CurrentLevelName = levelName;
            CurrentLevelId = levelId;
            SceneManager.LoadScene(levelName);
        }
    }
}
