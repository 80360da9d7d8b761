using System;
using System.IO;
using System.Linq;
using GTA;
using GTA.Math;
using GTA.Native;
using Xunit;
using Mod = CasinoStoryMissions.CasinoStoryMissions;

// The stand-in's world is static, as the game's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Casino_Story_Missions.Tests
{
    // Drives the mod as the host does: a fresh world and a game folder of its own with a fresh copy of the shipped scripts/.
    static class Play
    {
        /// <summary>
        /// Relative path, resolved inside the game folder that Start makes the current directory.
        /// </summary>
        public const string Ini = "scripts/CasinoStoryMissions.ini";
        public static readonly Vector3 Casino = new Vector3(935.6476f, 46.70987f, 81.09579f);
        public static readonly Vector3 CasinoFloor = new Vector3(1089.954f, 207.6172f, -48.99976f);
        public static readonly Vector3 Penthouse = new Vector3(926.7518f, 51.18916f, 81.10634f);
        public static readonly Vector3 PenthouseInside = new Vector3(980.2241f, 56.81559f, 116.1642f);
        public static readonly Vector3 PenthouseIntro = new Vector3(976.0f, 63.0f, 116.1642f);
        public static readonly Vector3 Office = new Vector3(1131.738f, 264.2438f, -51.03573f);

        public static Ped Player => Game.Player.Character;

        public static Mod Start(int stage = 1, bool penthouse = false, bool debug = false)
        {
            // A new folder for every Start; the "N" format gives 32 hex digits without hyphens, so
            // names never clash.
            string game = Path.Combine(Path.GetTempPath(), "casino-" + Guid.NewGuid().ToString("N"));
            // File.Copy creates no folders, so this subfolder is made before the copy.
            Directory.CreateDirectory(Path.Combine(game, "scripts", "CasinoStoryMissions"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "scripts"), "*", SearchOption.AllDirectories))
                File.Copy(file, game + file.Substring(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/').Length));
            // From here on, Ini and the mod's relative paths point inside the new folder.
            Directory.SetCurrentDirectory(game);
            var ini = ScriptSettings.Load(Ini);
            ini.SetValue("Mission", "MissionStage", stage);
            ini.SetValue("PentHouse", "OWNED", penthouse);
            ini.SetValue("Settings", "DEBUG", debug);
            // Saved before Restart so that the mod it creates finds these values on disk.
            ini.Save();
            return Restart();
        }

        // A new game on the same folder and ini.
        public static Mod Restart()
        {
            // The world is reset before the mod is constructed, so the new mod starts with an
            // empty world.
            StandIn.Reset();
            return new Mod();
        }

        public static void Tick(int frames = 1)
        {
            for (int i = 0; i < frames; i++) StandIn.Tick();
        }

        public static void Press(GTA.Control control)
        {
            StandIn.Press(control);
            // The tick lets the mod read the control in the same call.
            StandIn.Tick();
        }

        public static void Goto(Vector3 position)
        {
            // When the player is in a vehicle, the vehicle is moved, since the player rides in it.
            if (Player.IsInVehicle()) Player.CurrentVehicle.Position = position;
            else Player.Position = position;
            Tick();
        }

        // Ticks until the condition holds; fails after a hundred frames.
        public static void Until(Func<bool> condition)
        {
            // The condition is checked before any tick, so one that already holds costs no frame.
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < 100, "never reached");
                Tick();
            }
        }

        // Loose Cheng from Agatha's office to its end, killing no biker.
        public static void PassLooseCheng()
        {
            Goto(Office);
            Press(GTA.Control.Context);
            // Waits for the pickup blip, then goes to it and on to Tao. Tao is then placed at the
            // drop point and the player follows, until stage 3 is saved.
            Until(() => StandIn.Blips.Any(b => b.Position.Equals(new Vector3(1646.037f, 3572.099f, 35.54219f))));
            Goto(new Vector3(1646.037f, 3572.099f, 35.54219f));
            Ped tao = Model<Ped>(-597926235);
            Goto(tao.Position);
            var casino = new Vector3(935.1555f, -0.9847269f, 78.76402f);
            tao.Position = casino;
            Goto(casino);
            Until(() => SavedStage == 3);
        }

        public static bool Shown(string line) => StandIn.ScreenLog.Contains(line);

        /// <summary>
        /// Prefix match, so a test can give just the start of a call's arguments.
        /// </summary>
        public static bool Called(string call) => Function.Calls.Any(c => c.StartsWith(call));

        /// <summary>
        /// Reads the file again on every use and gives 0 when the key is absent.
        /// </summary>
        public static int SavedStage => ScriptSettings.Load(Ini).GetValue("Mission", "MissionStage", 0);

        /// <summary>
        /// Single throws unless exactly one entity of that type has the model.
        /// </summary>
        public static T Model<T>(int hash) where T : Entity => StandIn.Entities.OfType<T>().Single(e => e.Model.Hash == hash);

        public static Blip BlipAt(Vector3 position) => StandIn.Blips.Single(b => b.Position.Equals(position));
    }
}
