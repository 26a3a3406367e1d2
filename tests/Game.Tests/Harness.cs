using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>Drives the player in-process: typed commands in, what the game printed out.</summary>
    public static class Harness
    {
        /// <summary>Runs an action, returns what it printed to stdout and stderr.</summary>
        public static (string Out, string Err) Capture(Action action)
        {
            var outW = new StringWriter();
            var errW = new StringWriter();
            // Console redirection is process-wide. Together with the single player and the shared
            // environment variables, this is why the assembly disables parallel tests.
            TextWriter o = Console.Out, e = Console.Error;
            Console.SetOut(outW);
            Console.SetError(errW);
            try
            {
                action();
            }
            finally
            {
                // Restored in a finally block, so a throwing action does not leave the console
                // captured for later tests.
                Console.SetOut(o);
                Console.SetError(e);
            }
            return (outW.ToString(), errW.ToString());
        }

        /// <summary>Starts the player on a scene, runs the commands, quits if asked; returns stdout and stderr.</summary>
        public static (string Out, string Err) Run(string scene, bool quit, params string[] commands)
        {
            return Capture(() =>
            {
                Player.Start(scene);
                foreach (string c in commands) Player.Execute(c);
                if (quit) Player.Quit();
            });
        }

        /// <summary>Runs the commands in the running player.</summary>
        public static (string Out, string Err) Play(params string[] commands)
        {
            return Capture(() =>
            {
                foreach (string c in commands) Step(c);
            });
        }

        /// <summary>One step in the running player: a typed command or C# code; "frames N" runs N frames and,
        /// with pump, hands the server's answers out after each frame (as GameBaseState's Update does).</summary>
        public static void Step(object step, bool pump = false)
        {
            string c = step as string;
            // Anything that is not a string must be an Action, or the cast throws.
            if (c == null)
            {
                ((Action)step)();
                return;
            }
            if (!c.StartsWith("frames "))
            {
                Player.Execute(c);
                return;
            }
            // 7 is the length of "frames ". "frames 3" runs three single frames, a count of zero
            // runs none, and a non-number throws.
            for (int i = int.Parse(c.Substring(7)); i > 0; i--)
            {
                // Frames run one at a time so the server's answers can be pumped between them.
                Player.Execute("frames 1");
                if (pump) Assets.Core.Module<Assets.GameLogic.GameModules.GameOnlineModule.GameOnlineManager>.Instance.Update();
            }
        }

        /// <summary>A sign-in as a user does it on the start screen: the account list's entry "New account" (Item, its one entry on a fresh device; with an
        /// account remembered there, Item chooses that account and the panel stays closed), the account panel typed and closed, then the start.</summary>
        public static string[] SignIn(string account, string password = "secret", string newAccount = "Item")
        {
            return new[] { "send LoginUI/MainLogin OnAccountClick", "click LoginUI/AccountList/Grid/" + newAccount, "input LoginUI/AccountLogin/NameInput " + account,
                "input LoginUI/AccountLogin/PasswordInput " + password, "send LoginUI/AccountLogin OnClose", "send LoginUI/MainLogin OnStartClick" };
        }

        public static (string Out, string Err) Boot(params string[] commands) { return Run("BootScene", true, commands); }

        public static void FreshPrefs()
        {
            // The file name includes the process ID, so separate test processes never share prefs.
            string path = Path.Combine(Path.GetTempPath(), "game-tests-prefs-" + Environment.ProcessId + ".json");
            Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", path);
            if (File.Exists(path)) File.Delete(path);
            // The file is deleted first, then reloaded, so PlayerPrefs also drops values it holds
            // in memory.
            PlayerPrefs.Reload();
        }
    }
}
