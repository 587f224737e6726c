/*
 * Plays whole battles through the engine and checks them through two things: what the screen
 * prints, and the state of both bases' PlayerManager. Each test enters a level from the menu with
 * StartBattle. Some then turn off the enemy base's AIController so only the units they create act.
 * Time moves on through Frame or Wait, and the test reads gold, unit lists, text lines and sprite
 * positions.
 */
using System.Linq;
using System.Reflection;
using GateDefence.AI;
using GateDefence.Managers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GateDefence.Tests
{
    public class BattleTests : GameTest
    {
        [Fact]
        public void LevelSetsThemeGoldDistanceAndCamera()
        {
            // Button 4 is the first desert level. It gives both sides 100 gold, places the enemy
            // gate at x 30 and starts the camera at x 8.33.
            PlayerManager player = StartBattle(4);
            Assert.Equal(100, player.Money);
            Assert.Equal(100, Enemy.Money);
            Assert.Equal(30f, Enemy.transform.position.x);
            Assert.EndsWith("RGBA(1.000, 0.850, 0.600, 1.000)", Line("Sprite MountainsSprite"));
            Assert.StartsWith("Camera at (8.33,", Line("Camera at"));

            // Reset clears the scene and prefs so the forest level can be compared. Its mountains
            // keep the plain white tint instead of the desert's warm one.
            Engine.Reset();
            StartBattle(1);
            Assert.EndsWith("RGBA(1.000, 1.000, 1.000, 1.000)", Line("Sprite MountainsSprite"));
        }

        [Fact]
        public void UnitButtonSpendsPriceAndSendsTheUpgradedUnit()
        {
            // A saved archer level of 2 raises the unit the button sends to 14 health and a kill
            // reward of 50.
            PlayerPrefs.SetInt("UnitLevel0", 2);
            PlayerManager player = StartBattle(1);
            Engine.Click("BuyArcher");
            Assert.Equal(50, player.Money);
            Assert.Equal("Text Gold: *Gold*50", Line("Text Gold"));
            Unit.Unit archer = player.AllUnits.Single().GetComponent<Unit.Unit>();
            Assert.Equal(14, archer.MaxHealth);
            Assert.Equal(50, archer.PriceForKiling);
            // The new archer is put straight into the enemy's target list, so enemy units can find
            // it without a scene search.
            Assert.Contains(archer.transform, Enemy.AllEnemyes);

            // With 50 gold left, this button does nothing: gold stays at 50 and the unit list
            // keeps its one archer.
            Engine.Click("BuyCrossbowman");
            Assert.Equal(50, player.Money);
            Assert.Single(player.AllUnits);
        }

        [Fact]
        public void GateAndMineUpgradesSpendTheNextLevelsPriceUpToTheTop()
        {
            PlayerManager player = StartBattle(1);
            player.Money = 1000;
            // The first gate upgrade costs 150 (1000 to 850) and sets the gate to 200 health and
            // its second sprite.
            player.UpgradeGate();
            Assert.Equal(850, player.Money);
            Assert.Equal(200, player.CurrentHealth);
            Assert.Equal("GateBG2", player.GetComponentInChildren<SpriteRenderer>().sprite.name);
            // These two calls spend another 300 together and stop at level 3. The three mine calls
            // then take 350, from 550 to 200.
            player.UpgradeGate();
            player.UpgradeGate();
            Assert.Equal(3, player.CurGateLvl);
            Assert.Equal(550, player.Money);

            player.UpgradeMine();
            player.UpgradeMine();
            player.UpgradeMine();
            Assert.Equal(3, player.CurMineLvl);
            Assert.Equal(200, player.Money);
            // At mine level 3, one second of income adds 20 gold.
            Engine.Wait(1);
            Assert.Equal(220, player.Money);
        }

        [Fact]
        public void EnemyAiDoesOneAffordableActionEachSecondAndHumanBaseHasNone()
        {
            PlayerManager player = StartBattle(1);
            // The controller added to the human base removes itself, so only the enemy base acts.
            player.gameObject.AddComponent<AIController>();
            Engine.Wait(1.05f);
            Assert.Null(player.GetComponent<AIController>());
            Assert.True(Enemy.Money < 100);
            // In the first second the enemy did exactly one thing: either bought one unit or
            // raised its mine by one level. The gate stays at level 1.
            Assert.Equal(1, Enemy.AllUnits.Count + Enemy.CurMineLvl - 1);
            Assert.Equal(1, Enemy.CurGateLvl);
        }

        [Fact]
        public void UnitAiBuysTheUnitItHeld()
        {
            StartBattle(1);
            CreateUnitsAI ai = Enemy.GetComponent<CreateUnitsAI>();
            // The private curUnit field holds the unit the AI picked during GetWeight, so
            // reflection reads its price before Execuite spends it.
            FieldInfo held = typeof(CreateUnitsAI).GetField("curUnit", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int round = 0; round < 8; round++)
            {
                Enemy.Money = 1000;
                for (int i = 0; i < 5; i++)
                    Assert.Equal(1f, ai.GetWeight());
                int price = ((Production?)held.GetValue(ai)).Value.Price;
                ai.Execuite();
                Assert.Equal(1000 - price, Enemy.Money);
                // Emptying the list each round keeps earlier purchases from changing the next
                // round's weight.
                Enemy.AllUnits.Clear();
            }
        }

        [Fact]
        public void ArchersShootPooledArrowsKillForGoldAndLeaveCorpses()
        {
            PlayerManager player = StartBattle(1);
            Enemy.GetComponent<AIController>().enabled = false;
            Engine.Click("BuyArcher");
            Enemy.T_CreateUnit(0);
            bool arrows = false, killPaid = false;
            int gold = player.Money + Enemy.Money;
            // The loop runs at most 2400 frames and stops as soon as a corpse sprite appears. Each
            // frame it records whether an arrow was seen and whether combined gold rose by at
            // least 50 in one step, the kill reward.
            for (int i = 0; i < 40 * 60 && Sprites("CorpseSprite").Length == 0; i++)
            {
                Engine.Frame();
                arrows |= Sprites("ArrowSprite").Length > 0;
                killPaid |= player.Money + Enemy.Money - gold >= 50;
                gold = player.Money + Enemy.Money;
            }
            Assert.True(arrows);
            Assert.True(killPaid);
            Assert.Contains("Sound: Bowstring", Output.ToString());
            Assert.InRange(player.AllUnits.Count + Enemy.AllUnits.Count, 0, 1);
            // Every entry left in the target lists must still convert to true, so killed units
            // have been taken out of them.
            Assert.All(player.AllEnemyes.Concat(Enemy.AllEnemyes), t => Assert.True(t));
            Vector3 corpse = Sprites("CorpseSprite")[0];
            // Corpses stay on screen for less than 3.1 seconds.
            Engine.Wait(3.1f);
            Assert.DoesNotContain(corpse, Sprites("CorpseSprite"));
        }

        [Fact]
        public void ArcherWhoseTargetDiesWalksUpToTheNextOneBeyondItsReach()
        {
            PlayerManager player = StartBattle(1);
            Enemy.GetComponent<AIController>().enabled = false;
            Engine.Click("BuyArcher");
            Enemy.T_CreateUnit(0);
            Enemy.T_CreateUnit(0);
            Engine.Frame();
            Unit.Unit archer = player.AllUnits.Single().GetComponent<Unit.Unit>();
            // The near enemy stands 3 units away and the far one 9, so only the near one starts
            // out in the archer's reach.
            Enemy.AllUnits[0].position = archer.transform.position + Vector3.right * 3;
            Enemy.AllUnits[1].position = archer.transform.position + Vector3.right * 9;
            Engine.Frame();
            Assert.Equal(Unit.Unit.UnitState.ATTACK, archer.Get_State());

            Enemy.AllUnits[0].GetComponent<Unit.Unit>().TakeDamage(1000);
            Engine.Frame();
            Engine.Frame();
            // After the near enemy dies it leaves the list, so index 0 now holds the far enemy.
            // The archer has retargeted it and is walking rather than shooting.
            Assert.Equal(Enemy.AllUnits[0], archer.CurrentTarget);
            Assert.NotEqual(Unit.Unit.UnitState.ATTACK, archer.Get_State());
        }

        [Fact]
        public void FallenGateEndsBattleWithRewardOrDefeat()
        {
            StartBattle(1);
            // 100 damage brings down the level-1 enemy gate. The victory then returns to the menu,
            // opens forest level 2, and pays 100 gold and 50 experience on top of the starting
            // 1000 gold.
            Enemy.TakeDamage(100);
            Engine.Wait(0.1f);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(1, PlayerPrefs.GetInt("Victory"));
            Assert.Equal(2, PlayerPrefs.GetInt("Forest"));
            Assert.Equal("Text Gold: *Gold*1100", Line("Text Gold"));
            Assert.Equal("Slider Experience: 50/100", Line("Slider Experience"));

            // A defeat on level 2 counts once and leaves both level progress and gold unchanged.
            EnterBattle(2).TakeDamage(1000);
            Engine.Wait(0.1f);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(1, PlayerPrefs.GetInt("Deffeat"));
            Assert.Equal(2, PlayerPrefs.GetInt("Forest"));
            Assert.Equal("Text Gold: *Gold*1100", Line("Text Gold"));
        }

        [Fact]
        public void DragMovesCameraBetweenTheBasesAndLayersFollow()
        {
            StartBattle(1);
            Engine.Wait(1);
            float layer = Sprites("MountainsSprite")[0].x;
            // The first drag moves the camera from 8.33 to 16.67, and the mountain layer shifts
            // left with it. The second drag stops at 21.67, kept between the two bases.
            Engine.Drag(600, 200);
            Assert.StartsWith("Camera at (16.67,", Line("Camera at"));
            Assert.True(Sprites("MountainsSprite")[0].x < layer);
            Engine.Drag(600, 0);
            Assert.StartsWith("Camera at (21.67,", Line("Camera at"));
        }

        [Fact]
        public void BirdsComeFromThePoolFlyTheWayTheyFaceAndGoBack()
        {
            StartBattle(1);
            Engine.Wait(13);
            Vector3[] birds = Sprites("BirdSprite");
            Assert.Equal(3, birds.Length);
            // Birds at height 4 must be right of x -20, and all others left of x 62, so each one
            // is flying toward the side it faces.
            Assert.All(birds, b => Assert.True(b.y == 4 ? b.x > -20 : b.x < 62));
            Engine.Wait(16);
            // Sixteen seconds later a fourth bird is out, taken from the same pool.
            Assert.Equal(4, Sprites("BirdSprite").Length);
        }
    }
}
