using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using GateDefence.Example;
using GateDefence.Managers;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GateDefence.Tests
{
    // Each test starts the game as the example does, from empty PlayerPrefs, and reads what it prints.
    public abstract class GameTest : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        protected GameTest()
        {
            Console.SetOut(Output);
            Engine.Reset();
            LevelRewardContainer.ExpReward = LevelRewardContainer.MoneyReward = 0;
        }

        public void Dispose()
        {
            Console.SetOut(console);
            Assert.Empty(Engine.Errors);
        }

        // Starts the menu and picks the n-th level button (1-3 Forest, 4-6 Desert, 7-9 Winter).
        protected static PlayerManager StartBattle(int button)
        {
            Game.Start();
            return EnterBattle(button);
        }

        protected static PlayerManager EnterBattle(int button)
        {
            Engine.Click("Play");
            Engine.Click("LevelButton(Clone)", button);
            Engine.Frame();
            return GameManager.instance.FindPlayer(true);
        }

        protected static PlayerManager Enemy
        {
            get { return GameManager.instance.FindPlayer(false); }
        }

        // The screen's line for an object, or null.
        protected static string Line(string start)
        {
            return Engine.Screen().Split('\n').FirstOrDefault(l => l.StartsWith(start));
        }

        // Positions of the sprites of that name on the screen.
        protected static Vector3[] Sprites(string name)
        {
            return Regex.Matches(Engine.Screen(), "Sprite " + name + @" at \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)")
                .Select(m => new Vector3(F(m.Groups[1].Value), F(m.Groups[2].Value), F(m.Groups[3].Value))).ToArray();
        }

        private static float F(string text)
        {
            return float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
