using UnityEngine;
using UnityEngine.UI;
using WelneRo.Protection;
using GateDefence.GPS;
using static WelneRo.Utils.Utils;

namespace GateDefence.Managers.UI
{
    public class MainMenuInfo : MonoBehaviour
    {
        public static MainMenuInfo instance = null;

        public MainMenuInfo()
        {
            instance = this;
        }

        [SerializeField] // Все улучшаемые юниты
        private ScriptableObjects.UnitsDataBase unitData;

        [SerializeField] // Улучшаемый сейчас юнит
        private byte upgradableUnitId;

        [SerializeField] // Данные о игроке
        private PlayerData playerInfo;

        // Ссылки на элементы UI для работы
        [Header("MainUI")]
        [SerializeField] private RawImage playerIcon;
        [SerializeField] private Text      playerName;
        [SerializeField] private Text      level;
        [SerializeField] private Text      money;
        [SerializeField] private Slider    expProgress;

        // Ссылки на элементы UI для работы
        [Header("UpgradeUI")]
        [SerializeField] private GameObject  unitUpgradeButton;
        [SerializeField] private Image       selectedUnitImage;
        [SerializeField] private Transform   unitLayoutGroup;
        [SerializeField] private Text        unitCharacteristicsText;
        [SerializeField] private Text        upgradePriceText;
       
        public ScriptableObjects.UnitsDataBase UnitData
        {
            get { return unitData; }
        }

        public PlayerData PlayerInfo
        {
            get { return playerInfo; }
        }

        public Text UnitCharacteristicsText
        {
            get { return unitCharacteristicsText; }
        }

        public Text UpgradePriceText
        {
            get { return upgradePriceText; }
        }      
      
        private void OnApplicationQuit()
        {           
            SaveData(); // Сэйв данных при закрытии
            GPSInstance.AddScoreToLeaderboard(
                "LEADERBOARD_ID_PLACEHOLDER", 
                PlayerInfo.Money);
        }

        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                SaveData(); // Сэйв данных при сворачивании
                GPSInstance.AddScoreToLeaderboard(
                "LEADERBOARD_ID_PLACEHOLDER", 
                PlayerInfo.Money);
            }
        }

        // Сокрытие информации о золоте с помощью примитивного шифрования и JsonUtility
        // Сэйв данных игрока
        public void SaveData()
        {
            Debug.Log("SaveData");
            PlayerPrefs.SetString("PlayerData",
                Encrypt(
                JsonUtility.ToJson(playerInfo))); // Шифрую в Json'e всё тобоюбно и ложу в Playerpref'ы
            UpdateInfo();
        }

        // Увеличивает сумму денег на money и обновляет инфу
        public void IncreaseMoney(int money)
        {
            playerInfo.Money += money;
            UpdateInfo();
        }

        // Загружаю данные ёпт
        private void Load()
        {
            if (PlayerPrefs.HasKey("PlayerData"))
            {
                playerInfo = JsonUtility.FromJson<PlayerData>(                    
                    Decrypt(
                    PlayerPrefs.GetString("PlayerData"))); // beautiful code
            }
            unitData.LoadParametrs();
            UpdateInfo();
        }

        // При старте игры
        private void Start()
        {
            GPSInstance.SignIn(); // Входим в GPS
            Application.targetFrameRate = 40;  // Уменьшаю лимит фпс, потому что 60 меня не устраивало - бесило
            LocalizeManager.instance.SetCurrentLanguage(Application.systemLanguage); // Выбираю локализованный язик под стать ОС устройства

            Load();      

            UnlockAchievements(); // Разблокирую новые достижения, удовлетворяющие критериям
            
            InvokeRepeating("UpdateInfo", 0, 1); // Обновление основной инфы о игроке

            // Если выиграл - запишется опыт и добавится денег на счёт + сейв данных
            if (LevelRewardContainer.ExpReward != 0 && LevelRewardContainer.MoneyReward != 0)
            {
                playerInfo.Expirience += LevelRewardContainer.ExpReward;
                playerInfo.Money += LevelRewardContainer.MoneyReward;
                SaveData();              
                LevelRewardContainer.ExpReward = LevelRewardContainer.MoneyReward = 0;
            }
            UpdateInfo();
            UpdatePlayerName();

            if(unitUpgradeButton && unitLayoutGroup)
            {
               CreateUnitButtons(); // Создаю кнопки юнитов
            }

        }

        // Проверку на достижения держал именно здесь, потому что разделять на множество скриптов 
        // мне уже лень - я просто устал делать, один скрипт максимально 
        // автономен и выполняет свой скромное функционал, так что дефолтное
        // расширение скрипта для этих задач считаю лучшим вариантом
        private void UnlockAchievements()
        {
            if (Social.localUser.authenticated)
            {
                if (PlayerPrefs.GetInt("Victory") == 1)
                    GPSInstance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_1");

                if (playerInfo.Level == 5)
                    GPSInstance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_2");

                if (PlayerPrefs.GetInt("Deffeat") == 10)
                    GPSInstance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_3");

                if(playerInfo.Money >= 15000)
                    GPSInstance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_4");

                if(PlayerPrefs.GetInt(LevelManager.instance.Levels[0].LevelName) >= 50)
                    GPSInstance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_5");

                if(PlayerPrefs.GetInt(LevelManager.instance.Levels[2].LevelName) >= 50)
                    GPSInstance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_6");

                if (PlayerPrefs.GetInt("UnlockRewardAchievement") == 100)
                    GPSInstance.UnlockAchievement("ACHIEVEMENT_ID_PLACEHOLDER_7");
            }
        }

        // Данная функция создаёт кнопки для каждого юина и добавляет им OnClick, который отвечает за то,
        // чтобы при нажатии на кнопку, мы получали информацию об юните, на котором была нажата кнопка 
        private void CreateUnitButtons()
        {
            for (byte i = 0; i < unitData.Units.Length; i++)
            {
                UpgradeUnitButton button = Instantiate(unitUpgradeButton, unitLayoutGroup).GetComponent<UpgradeUnitButton>();
                button.Initialize(i, unitData.Units[i].Icon);
                Button appearance = button.GetComponent<Button>();
                appearance.onClick.AddListener(() => { SelectUnit(button.Id); });
            }
            SelectUnit(0); // Начальный выбранный юнит первый
        }

        // Обновление имени Игрока
        private void UpdatePlayerName()
        {
            if (Social.localUser.authenticated)
            {
                playerInfo.PlayerName = Social.localUser.userName;
                playerInfo.PlayerIcon = Social.localUser.image;
                playerIcon.texture = playerInfo.PlayerIcon;
            }
            else
            {
                playerIcon.enabled = false;
            }
            playerName.text = playerInfo.PlayerName;
            
        }

        // Обновление информации об игроке
        public void UpdateInfo()
        {
            if (playerInfo.Expirience >= playerInfo.NextLevelExp) // Если опыт игрока больше нужного
            {              
                playerInfo.Level++; // Повышение уровня на 1
                playerInfo.Expirience -= playerInfo.NextLevelExp; // Отнимает опыт, который мы потратили на прошлый уровень
                playerInfo.NextLevelExp *= 2; // Каждый последующий уровень потребует в 2 раза больше опыта
                SaveData();
            }

            level.text = $"{playerInfo.Level}";
            money.text = "*Gold*" + playerInfo.Money.EncryptedValue;
            expProgress.minValue = 0;
            expProgress.maxValue = playerInfo.NextLevelExp;
            expProgress.value = playerInfo.Expirience;
        }

        // Открытие ссылки на группу разработчика ВК
        public void OpenVKGroup()
        {
            Application.OpenURL("https://vk.com/example_dev_group");
        }

        public void ShowAchievements()
        {
            GPSInstance.ShowAchievementsUI();
        }

        public void ShowLeaderBoards()
        {
            GPSInstance.ShowLeaderboardsUI();   
        }

        // Внешняя функция для улучшения выбранного юнита
        public void UpgradeUnit()
        {
            unitData.UpgradeUnit(upgradableUnitId);
        }

        // Улучшает юнита с индексом id
        private void Upgrade(byte id)
        {
            Debug.Log("Врубил");
            // Если юнит достиг макс. уровня
            if (unitData.Units[id].Level >= 50)
            {
                upgradePriceText.text = "Max Level for Upgrade!"; // Выводится информация
                return; // тика из функции
            }
            // Если денег хватает
            if (PlayerInfo.Money >= unitData.Units[id].PriceForUpgrade)
            {
                Debug.Log("Купил");
                PlayerInfo.Money -= unitData.Units[id].PriceForUpgrade;  // Деньги тратятся

                unitData.Units[id].Upgrade(playerInfo.Money); // Улучшааем юнита
                UpdateInfo();

                // Обновляем текст над кнопкой улучшения
                upgradePriceText.text = "Buy For " + unitData.Units[id].PriceForUpgrade + "*Gold*";

                SaveData(); // Сэйв данных
            }
        }

        // Выбор юнита
        private void SelectUnit(byte id)
        {
            upgradableUnitId = id; // Делаем его улучшаемым
            UpdateCharacteristicsText(); // Обновляем текст характеристик юнита
            selectedUnitImage.sprite = unitData.Units[id].Icon; // Меняем изображение в верху на выбранного юнита
            selectedUnitImage.SetNativeSize(); // Задаётся автоматический размер иконки юнита 

            // Если юнит достиг макс. левела - кнопка улучшения не работает, выводится соответствующая надпись
            // Иначе - обычный текст покупки с указанием цены и кнопку можно нажимать
            if (unitData.Units[id].Level >= 50)
            {
                upgradePriceText.text = LocalizeManager.instance.GetLocalizedString("MaxLevelUnitUpgrade");
            }
            else
            {
                upgradePriceText.text = LocalizeManager.instance.GetLocalizedString("BuyUnitUpgrade") + " " + unitData.Units[id].PriceForUpgrade + "*Gold*";
            }           
        }

        // Открытие инфы юнита и его уровня
        public void UpdateCharacteristicsText()
        {
            unitCharacteristicsText.text = "*Health* :" + (unitData.Units[upgradableUnitId].LevelsCharacteristics.Hp + unitData.Units[upgradableUnitId].Level) +
                                      "\n*Attack* :" + (unitData.Units[upgradableUnitId].LevelsCharacteristics.MinDamage + unitData.Units[upgradableUnitId].Level) + "/" 
                                    + 
                                    (unitData.Units[upgradableUnitId].LevelsCharacteristics.MaxDamage + unitData.Units[upgradableUnitId].Level);
        }

        
    }
}
