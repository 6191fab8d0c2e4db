/*
 * Gives each test a fresh game. The constructor sends console output into a buffer, resets the
 * engine, prefs, input axes and several static fields, and then registers the scenes. Dispose puts
 * the previous writer back. Test parallelization is turned off for the assembly because the
 * console writer and these statics are shared by the whole process.
 */
using System;
using System.IO;
using Example;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Each test starts the game afresh and drives it through the host's own commands.
    public abstract class GameTest : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        protected GameTest()
        {
            Console.SetOut(output);
            Engine.Reset();
            PlayerPrefs.DeleteAll();
            Input.ResetInputAxes();
            // Static, non-public fields are written through reflection. The sound manager's
            // instance is nulled so that its singleton state from an earlier test does not carry
            // over.
            typeof(MainMenuSC).GetField("isFirstTimeApp", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, false);
            typeof(SoundManager).GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);
            MainMenuSC.backFromGame = false;
            LoadingTimer.iterator = 0;
            Scenes.Register();
        }

        // A host command, as typed at the game's prompt.
        protected static void Do(string command)
        {
            Host.Execute(command);
        }

        protected static GameObject Obj(string name)
        {
            return Host.Find(name);
        }

        protected string Output
        {
            get { return output.ToString(); }
        }

        public void Dispose()
        {
            Console.SetOut(console);
        }
    }
}
