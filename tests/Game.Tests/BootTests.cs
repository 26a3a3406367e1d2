/*
 * Checks boot-level pieces without any GameServer: the boot and first scenes, the binary table
 * loader, version comparison and audio playback. The boot and audio tests reset prefs and run
 * BootScene through Harness. The data test points Resources.Root at a temp folder and stderr at a
 * writer, restoring both in a finally.
 */
using System.IO;
using Assets.Core;
using Assets.Core.DataManager;
using Assets.Core.Helper;
using Assets.GameLogic.Data;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BootTests
    {
        [Fact]
        public void BootEntersEachStateAndQuitsCleanly()
        {
            Harness.FreshPrefs();
            var (output, _) = Harness.Run("BootScene", false, "frames 3");
            Assert.Contains("Preload state entered.", output);
            Assert.Equal("Assets.GameLogic.GameStates", StateManager.Instance.StatesRoot);
            // Capture runs Quit with its output collected separately, so the uninit line is looked
            // for in quit, not in output.
            var (quit, err) = Harness.Capture(Player.Quit);
            Assert.Contains("TalkingData Uninit", quit);
            Assert.Equal("", err);
            // Starting from fresh prefs, boot leaves setting_on_push at 1.
            Assert.Equal(1, PlayerPrefs.GetInt("setting_on_push"));
        }

        [Fact]
        public void FirstSceneOffAndroidTellsToUseAnAndroidDevice()
        {
            var (output, _) = Harness.Run("FirstScene", true, "frames 1", "tree");
            Assert.Contains("gui label \"Use GooglePlayDownloader only on Android device!\"", output);
            Assert.Contains("gui button \"Quit\"", output);
        }

        [Fact]
        public void DataManagerFindsRecordsAndReportsARepeatedKey()
        {
            var table = new DataManager<GlobalConfig>();
            table.Load("Data/GlobalConf");
            // GetData takes a record key: key 0 exists in GlobalConf, and the missing key 7 gives
            // null.
            Assert.Equal(100, ((GlobalConfig)table.GetData(0)).refineInitVal);
            Assert.Null(table.GetData(7));

            string dir = Path.Combine(Path.GetTempPath(), "game-tests-res");
            Directory.CreateDirectory(Path.Combine(dir, "Data"));
            var bytes = new MemoryStream();
            // Each record is a short key followed by two ints, 10 bytes in all. Writing key 4
            // twice gives a 20-byte file whose second record repeats the first record's key.
            foreach (short id in new short[] { 4, 4 })
            {
                bytes.Write(System.BitConverter.GetBytes(id));
                bytes.Write(System.BitConverter.GetBytes(5));
                bytes.Write(System.BitConverter.GetBytes(6));
            }
            File.WriteAllBytes(Path.Combine(dir, "Data", "Twice.bytes"), bytes.ToArray());
            string root = Resources.Root;
            var err = new StringWriter();
            TextWriter e = System.Console.Error;
            System.Console.SetError(err);
            try
            {
                // Data/Twice resolves under the temp root for this load only. The finally restores
                // the root and stderr even if Load throws.
                Resources.Root = dir;
                table.Load("Data/Twice");
            }
            finally
            {
                Resources.Root = root;
                System.Console.SetError(e);
            }
            // One record remains: the repeated key is reported on stderr and not stored twice.
            Assert.Equal(1, table.GetDataCount());
            Assert.Contains("Same key (4) already existed in file: Data/Twice", err.ToString());
        }

        [Fact]
        public void VersionsCompareByMajorThenProtocolAndByBuild()
        {
            var v = new VersionDRAVEVAN("2.1.7.30.5");
            Assert.Equal("2.1.7.30.5", v.GetVersion());
            // A string with only three fields gives 1.0.0.0.0.
            Assert.Equal("1.0.0.0.0", new VersionDRAVEVAN("2.1.7").GetVersion());
            Assert.True(v.CompareTo(new VersionDRAVEVAN("1.9.9.99.9")) > 0);
            // CompareTo looks at the first field, then the third. Against 2.0.10.0.0 the first
            // fields tie and 7 < 10, so the result is negative even though the second field is
            // larger, 1 > 0.
            Assert.True(v.CompareTo(new VersionDRAVEVAN("2.0.10.0.0")) < 0);
            // 2.5.7.1.1 compares equal because the first field 2 and the third field 7 tie, and
            // the second, fourth and fifth fields play no part.
            Assert.Equal(0, v.CompareTo(new VersionDRAVEVAN("2.5.7.1.1")));
            // BuildVerCompareTo checks the fourth field: 30 > 29 gives 1, 30 < 31 gives -1, and a
            // null version gives 0.
            Assert.Equal(1, v.BuildVerCompareTo(29));
            Assert.Equal(-1, v.BuildVerCompareTo(new VersionDRAVEVAN("2.1.7.31.5")));
            Assert.Equal(0, v.BuildVerCompareTo((VersionDRAVEVAN)null));
        }

        [Fact]
        public void AudioPlaysLoopsMutesAndEndsClips()
        {
            Harness.FreshPrefs();
            Harness.Run("BootScene", false, "frames 1");
            AudioManager audio = AudioManager.Instance;
            audio.PlayMusic("M7");
            AudioControl effect = audio.PlayEffect("E21");
            Engine.Frame();
            // The first AudioSource under the manager is taken to be the music source.
            AudioSource music = audio.GetComponentsInChildren<AudioSource>()[0];
            Assert.True(music.isPlaying);
            Assert.True(music.loop);
            Assert.Equal("M7", music.clip.name);
            Assert.True(effect.Source.isPlaying);
            Assert.False(effect.Source.loop);

            audio.MuteMusic(true);
            Assert.True(music.mute);

            for (int i = 0; i < 12; i++) Engine.Frame();
            // After 12 frames the one-shot effect's object is destroyed, so Unity's bool
            // conversion gives false. The looping music stays until TerminateMusic and one more
            // frame.
            Assert.False(effect);
            Assert.True(music);
            audio.TerminateMusic();
            Engine.Frame();
            Assert.False(music);
            Player.Quit();
        }
    }
}
