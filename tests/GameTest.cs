using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts the example's game from empty PlayerPrefs in its own GAME_DATA folder and
    /// drives it with the start's commands.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        protected readonly StringWriter Printed = new StringWriter();

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("GAME_DATA", Data);
            PlayerLoop.Reset();
            Host.Output = Printed;
        }

        public void Dispose()
        {
            PlayerLoop.Reset();
            Directory.Delete(Data, true);
        }

        /// <summary>Starts the game at the garage and plays the commands.</summary>
        protected void Start(params string[] commands)
        {
            Host.Start();
            Run(commands);
        }

        /// <summary>Quits and starts the game again, as a player does; prefs come back from their file.</summary>
        protected void Restart(params string[] commands)
        {
            PlayerLoop.Reset();
            Start(commands);
        }

        protected void Run(params string[] commands)
        {
            foreach (string command in commands)
                Host.Run(command);
        }

        /// <summary>The commands that reach level <paramref name="index"/> from the garage, then the given ones.</summary>
        protected static string[] Level(int index, params string[] more)
        {
            return new[] { "MenuLevel.LevelSet " + index, "Loading.LoadScreen 1", "wait 1" }.Concat(more).ToArray();
        }

        protected static GameObject Obj(string name)
        {
            return Host.Named(name);
        }

        protected static bool Shown(string name)
        {
            return Obj(name).activeInHierarchy;
        }

        protected static T Find<T>() where T : UnityEngine.Object
        {
            return UnityEngine.Object.FindObjectOfType<T>();
        }

        protected static string Text(string name)
        {
            return Obj(name).GetComponent<UnityEngine.UI.Text>().text;
        }

        protected static int Coins
        {
            get { return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("SSke"); }
            set { CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("SSke", value); }
        }
    }
}
