using System;
using System.Text.RegularExpressions;
using GateDefence.Example;
using GateDefence.Managers;
using GateDefence.Managers.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using WelneRo.Utils;
using Xunit;

namespace GateDefence.Tests
{
    public class MenuTests : GameTest
    {
        private static void SaveProfile(PlayerData data)
        {
            // The profile is stored as encrypted JSON under one PlayerPrefs key. Saved reads it
            // back the same way.
            PlayerPrefs.SetString("PlayerData", Utils.Encrypt(JsonUtility.ToJson(data)));
        }

        private static PlayerData Saved()
        {
            return JsonUtility.FromJson<PlayerData>(Utils.Decrypt(PlayerPrefs.GetString("PlayerData")));
        }

        [Fact]
        public void ProfileLoadsSavedDataLevelsUpAndTakesBattleRewardOnce()
        {
            SaveProfile(new PlayerData { PlayerName = "Saved", Level = 3, Expirience = 10, NextLevelExp = 100, Money = 777 });
            // 10 experience plus 95 makes 105 against a need of 100. That reaches level 4 with 5
            // carried over, and the next level needs 200. Gold goes from 777 to 827.
            LevelRewardContainer.ExpReward = 95;
            LevelRewardContainer.MoneyReward = 50;
            Game.Start();

            Assert.Equal("Text Level: 4", Line("Text Level"));
            Assert.Equal("Slider Experience: 5/200", Line("Slider Experience"));
            Assert.Equal("Text Gold: *Gold*827", Line("Text Gold"));
            Assert.Equal(827, (int)Saved().Money);

            // Reloading the menu must not pay the same battle reward again.
            SceneManager.LoadScene(0);
            Engine.Wait(1);
            Assert.Equal("Text Gold: *Gold*827", Line("Text Gold"));
        }

        [Fact]
        public void PauseAndQuitSaveProfileAndReportGold()
        {
            Game.Start();
            MainMenuInfo.instance.IncreaseMoney(5);
            // Pausing and quitting both write the profile: 1000 starting gold becomes 1005, then
            // 1010. Quitting also reports that gold as a leaderboard score.
            Engine.Pause();
            Assert.Equal(1005, (int)Saved().Money);

            MainMenuInfo.instance.IncreaseMoney(5);
            Engine.Quit();
            Assert.Equal(1010, (int)Saved().Money);
            Assert.Contains("Social: score 1010 to LEADERBOARD_ID_PLACEHOLDER", Output.ToString());
        }

        [Fact]
        public void UpgradeSpendsGoldRaisesLevelAndKeepsIt()
        {
            Game.Start();
            Engine.Click("Upgrades");
            // The first archer upgrade costs 100, raises health to 11 and asks 100 for the next
            // one.
            Engine.Click("Upgrade");
            Assert.Equal("Text Gold: *Gold*900", Line("Text Gold"));
            Assert.Equal("Text Characteristics: *Health* :11", Line("Text Characteristics"));
            Assert.Equal("Text UpgradePrice: Buy for 100*Gold*", Line("Text UpgradePrice"));
            Assert.Equal(900, (int)Saved().Money);

            int level = PlayerPrefs.GetInt("UnitLevel0");
            Engine.Reset();
            // The unit level lives in PlayerPrefs, so six more saved levels show as 17 health
            // after a restart.
            PlayerPrefs.SetInt("UnitLevel0", level + 6);
            Game.Start();
            Engine.Click("Upgrades");
            Assert.Equal("Text Characteristics: *Health* :17", Line("Text Characteristics"));
        }

        [Fact]
        public void UpgradeStopsAtLevelFiftyAndWithoutGold()
        {
            PlayerPrefs.SetInt("UnitLevel0", 50);
            SaveProfile(new PlayerData { Level = 1, NextLevelExp = 100, Money = 120 });
            Game.Start();
            Engine.Click("Upgrades");
            // At level 50 the price text says the maximum is reached. Clicking then changes
            // neither the level nor the gold.
            Assert.Equal("Text UpgradePrice: Max level for upgrade!", Line("Text UpgradePrice"));
            Engine.Click("Upgrade");
            Assert.Equal(50, PlayerPrefs.GetInt("UnitLevel0"));
            Assert.Equal("Text Gold: *Gold*120", Line("Text Gold"));

            // The second unit is at level 0 but cannot be upgraded with only 120 gold.
            Engine.Click("UnitButton(Clone)", 2);
            Engine.Click("Upgrade");
            Assert.Equal(0, PlayerPrefs.GetInt("UnitLevel1"));
            Assert.Equal("Text Gold: *Gold*120", Line("Text Gold"));
        }

        [Fact]
        public void WindowsOpenByNameAndEscapeReturnsToTheFirst()
        {
            Game.Start();
            Engine.Click("Upgrades");
            Assert.NotNull(Line("Button Upgrade ("));
            Assert.Null(Line("Button Play"));

            Engine.Key("Escape");
            Assert.NotNull(Line("Button Play"));
            Assert.Null(Line("Button Upgrade ("));
        }

        [Fact]
        public void LevelButtonsLockLevelsPastTheReachedOneAndLoadTheChosenOne()
        {
            PlayerPrefs.SetInt("Forest", 2);
            Game.Start();
            Engine.Click("Play");
            string[] lines = Engine.Screen().Split('\n');
            // Each level button takes three screen lines. The line before "Number: 1" is the first
            // button, so +3 and +6 are the second and third buttons.
            int first = Array.IndexOf(lines, "Text Number: 1") - 1;
            Assert.Equal("Button LevelButton(Clone) (interactable)", lines[first + 3]);
            Assert.Equal("Button LevelButton(Clone) (not interactable)", lines[first + 6]);

            // A locked third button leaves the menu scene active. The open second level loads the
            // forest scene with 150 gold.
            Engine.Click("LevelButton(Clone)", 3);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            EnterBattle(2);
            Assert.Equal("Forest", SceneManager.GetActiveScene().name);
            Assert.Equal(150, GameManager.instance.FindPlayer(true).Money);
        }

        [Fact]
        public void WatchedVideoAddsRewardInMenuAndThreeHundredInBattle()
        {
            Game.Start();
            Assert.Equal("Button Reward (interactable)", Line("Button Reward"));
            Engine.Click("Reward");
            Assert.Equal("Text Gold: *Gold*1100", Line("Text Gold"));
            Assert.Equal(1100, (int)Saved().Money);

            PlayerManager player = EnterBattle(1);
            int before = player.Money;
            Engine.Click("Reward");
            // In battle a watched video adds at least 300 gold, and the achievement counter
            // records both views.
            Assert.InRange(player.Money - before, 300, 305);
            Assert.Equal(2, PlayerPrefs.GetInt("UnlockRewardAchievement"));
        }

        [Fact]
        public void InterstitialShowsEveryFrequencyOnTheMenuOnly()
        {
            Game.Start();
            Assert.Equal(1, Interstitials());
            // A menu interstitial shows at start and again after 30.5 seconds. During a battle the
            // same wait shows none.
            Engine.Wait(30.5f);
            Assert.Equal(2, Interstitials());

            EnterBattle(1);
            Engine.Wait(30.5f);
            Assert.Equal(2, Interstitials());
        }

        [Fact]
        public void InterstitialNotLoadedIsRequestedForLater()
        {
            // The first call finds no ad loaded and only requests one, so the second call shows
            // it.
            AppodealAdsController.StaticShowIntersitial();
            Assert.Equal(0, Interstitials());
            AppodealAdsController.StaticShowIntersitial();
            Assert.Equal(1, Interstitials());
        }

        private int Interstitials()
        {
            return Regex.Matches(Output.ToString(), "interstitial shown").Count;
        }

        [Fact]
        public void PlayServicesSignInUnlockAchievementsAndShowScreens()
        {
            PlayerPrefs.SetInt("Victory", 1);
            // One victory and a profile with 0 gold unlock the first two achievements, but not the
            // third. The leaderboard shows a score of 0.
            SaveProfile(new PlayerData { Level = 5, NextLevelExp = 100 });
            Game.Start();
            // The signed-in name comes from the system user name.
            Assert.Equal("Text PlayerName: " + Environment.UserName, Line("Text PlayerName"));
            Assert.Equal("RawImage PlayerIcon: avatar", Line("RawImage PlayerIcon"));

            Engine.Quit();
            Engine.Click("Achievements");
            Engine.Click("Leaderboards");
            string output = Output.ToString();
            Assert.Contains("Achievements UI: ACHIEVEMENT_ID_PLACEHOLDER_1 100", output);
            Assert.Contains("Achievements UI: ACHIEVEMENT_ID_PLACEHOLDER_2 100", output);
            Assert.DoesNotContain("ACHIEVEMENT_ID_PLACEHOLDER_3", output);
            Assert.Contains("Leaderboard UI: 0 to LEADERBOARD_ID_PLACEHOLDER", output);
        }

        [Fact]
        public void GroupButtonOpensTheGroupAddress()
        {
            Game.Start();
            Engine.Click("Group");
            Assert.Contains("Application.OpenURL: https://vk.com/example_dev_group", Output.ToString());
        }

        [Fact]
        public void LanguageFollowsTheSystemAndLabelRefreshesOnKey()
        {
            // LANG is set for the whole process, so the old value is put back in finally. That
            // keeps it from leaking into later tests.
            string lang = Environment.GetEnvironmentVariable("LANG");
            Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
            try
            {
                Game.Start();
                // The language label stays empty until the Space key refreshes it.
                Assert.Equal("Text LanguageLabel: ", Line("Text LanguageLabel"));
                Engine.Key("Space");
                Assert.Equal("Text LanguageLabel: Язык: русский", Line("Text LanguageLabel"));
                Engine.Click("Upgrades");
                Assert.Equal("Text UpgradePrice: Купить за 100*Gold*", Line("Text UpgradePrice"));

                Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
                Engine.Reset();
                Game.Start();
                Engine.Key("Space");
                // A system language the game does not offer falls back to English.
                Assert.Equal("Text LanguageLabel: Language: English", Line("Text LanguageLabel"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANG", lang);
            }
        }

        [Fact]
        public void DebugOverlayShowsTheFirstUnitsIcon()
        {
            Game.Start();
            // The debug text field shows the sprite used as the first unit's icon.
            Assert.Equal("TextField: ArcherIcon (UnityEngine.Sprite)", Line("TextField"));
        }
    }
}
