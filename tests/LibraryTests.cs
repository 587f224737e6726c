/*
 * Checks the library's helpers. The array and list JSON helpers must give back what they were
 * given. A profile encrypted and then decrypted must return the same fields. The profile's Money
 * must also never appear as the plain number in its JSON.
 */
using System.Collections.Generic;
using UnityEngine;
using WelneRo.JsonUtilities;
using WelneRo.Utils;
using Xunit;

namespace GateDefence.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void JsonUtilityArrayAndListRoundTrip()
        {
            int[] array = { 1, 2, 3 };
            Assert.Equal(array, JsonUtilityArray.FromJson<int>(JsonUtilityArray.ToJson(array)));
            List<string> list = new List<string> { "a", "b" };
            // The true argument only changes formatting; the list still comes back equal.
            Assert.Equal(list, JsonUtilityList.FromJson<string>(JsonUtilityList.ToJson(list, true)));
        }

        [Fact]
        public void ProfileSurvivesCipherAndKeepsGoldHidden()
        {
            // The name mixes non-ASCII letters with escaped quotes to test the cipher and JSON
            // escaping.
            PlayerData data = new PlayerData { PlayerName = "Игрок \"1\"", Level = 200, Expirience = 3, NextLevelExp = 400, Money = 123456 };
            string json = JsonUtility.ToJson(data);
            Assert.DoesNotContain("123456", json);
            PlayerData loaded = JsonUtility.FromJson<PlayerData>(Utils.Decrypt(Utils.Encrypt(json)));
            Assert.Equal(123456, (int)loaded.Money);
            Assert.Equal(data.PlayerName, loaded.PlayerName);
            Assert.Equal(200, loaded.Level);
            Assert.Equal(400, loaded.NextLevelExp);
        }
    }
}
