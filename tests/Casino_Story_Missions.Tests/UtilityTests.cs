/*
 * Tests the mod's J key with debug on and off, the handbrake's cinematic cut, cleanup when the
 * script is aborted mid-mission, and the road-speed lookup. The clipboard helper does its work on
 * a separate single-threaded-apartment thread, which Windows Forms requires for clipboard access.
 * The road-speed test calls the mod's static GetRoadSpeed directly and sets native answers through
 * Function.SetAnswer, so no game is needed.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using Xunit;
using Mod = CasinoStoryMissions.CasinoStoryMissions;

namespace Casino_Story_Missions.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// With set null, the clipboard is only read; otherwise it is written first and then read
        /// back.
        /// </summary>
        static string Clipboard(string set = null)
        {
            string text = null;
            var thread = new Thread(() =>
            {
                if (set != null) System.Windows.Forms.Clipboard.SetText(set);
                text = System.Windows.Forms.Clipboard.GetText();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return text;
        }

        [Fact]
        public void J_key_with_debug_on_copies_the_player_or_his_vehicle()
        {
            Play.Start(debug: true);
            Play.Player.Position = new Vector3(100.5f, 200.25f, 30.125f);
            Play.Player.Heading = 90f;
            StandIn.KeyDown(Keys.J);
            // On foot, J copies the player's position, with an "f" after each coordinate, and then
            // the heading: 100.5, 200.25, 30.125 and 90 give this text.
            Assert.Equal("100.5f, 200.25f, 30.125f, 90", Clipboard());

            Vehicle car = World.CreateVehicle(VehicleHash.Thrax, new Vector3(-1.5f, 2.5f, 3f), 45f);
            Play.Player.SetIntoVehicle(car, VehicleSeat.Driver);
            StandIn.KeyDown(Keys.J);
            // In a vehicle, the vehicle's position and heading are copied instead of the player's.
            Assert.Equal("-1.5f, 2.5f, 3f, 45", Clipboard());
            // Across both presses, exactly these three notify lines appear in this order, the last
            // being the car's model hash.
            Assert.Equal(new[] { "notify: True", "notify: 0", "notify: " + car.Model.Hash }, StandIn.ScreenLog.Where(l => l.StartsWith("notify")));
            Assert.True(Play.Called("GET_VEHICLE_LIVERY(#" + car.Handle + ")"));
        }

        [Fact]
        public void J_key_with_debug_off_leaves_the_clipboard_and_the_handbrake_forces_the_cinematic_cut()
        {
            Play.Start();
            // Fills the clipboard first so that any write by the mod would show.
            Clipboard("untouched");
            StandIn.KeyDown(Keys.J);
            Assert.Equal("untouched", Clipboard());
            Assert.False(Play.Called("FORCE_CINEMATIC_CUT_GAMEPLAY_SETTINGS"));

            // No tick runs between the press and the key, so the key handler sees the handbrake as
            // pressed.
            StandIn.Press(GTA.Control.VehicleHandbrake);
            StandIn.KeyDown(Keys.J);
            Assert.True(Play.Called("FORCE_CINEMATIC_CUT_GAMEPLAY_SETTINGS(True)"));
        }

        [Fact]
        public void Unloading_mid_mission_removes_the_blips_crew_and_enemies_and_gives_back_radar_and_music()
        {
            Play.Start(stage: 2, penthouse: true);
            Play.Goto(Play.Office);
            Play.Press(GTA.Control.Context);
            Play.Tick();
            Play.Goto(new Vector3(1646.037f, 3572.099f, 35.54219f));
            // With Tao reached, the mission shows the delivery blip that the abort must remove.
            Play.Goto(Play.Model<Ped>(-597926235).Position);
            var delivery = new Vector3(935.1555f, -0.9847269f, 78.76402f);
            Assert.Contains(StandIn.Blips, b => b.Position.Equals(delivery));

            // Unloads the mod as the host does at the end of input.
            StandIn.Abort();
            Assert.DoesNotContain(StandIn.Blips, b => b.Name == "Casino" || b.Position.Equals(delivery));
            Assert.DoesNotContain(StandIn.Entities, e => e.Model.Hash == 850468060);
            // The player must be the only ped left with the freemode model.
            Assert.Same(Play.Player, StandIn.Entities.OfType<Ped>().Single(p => p.Model.Hash == (int)PedHash.FreemodeMale01));
            Assert.Null(Play.Player.Task.Current);
            Assert.True(Play.Called("DISPLAY_RADAR(True)"));
            Assert.True(Play.Called("SET_AUDIO_FLAG(\"WantedMusicDisabled\", False)"));
        }

        [Fact]
        public void Road_speed_follows_the_last_matching_node_flag_and_slows_on_flagged_nodes()
        {
            StandIn.Reset();
            var position = new Vector3(1f, 2f, 3f);
            var node = (Hash)0x0568566ACBB5DEDC;
            // With no answer set, the lookup gives 5.
            Assert.Equal(5f, Mod.GetRoadSpeed(position));

            // A found node with no flags gives 8, and the Two flag raises this to 16.
            Function.SetAnswer(node, true, 0, 0);
            Assert.Equal(8f, Mod.GetRoadSpeed(position));
            Function.SetAnswer(node, true, 0, (int)Mod.PathnodeFlags.Two);
            Assert.Equal(16f, Mod.GetRoadSpeed(position));
            // Freeway gives 35 with or without other flags, so it outranks Two and
            // BigIntersectionLeft.
            Function.SetAnswer(node, true, 0, (int)(Mod.PathnodeFlags.Two | Mod.PathnodeFlags.Freeway));
            Assert.Equal(35f, Mod.GetRoadSpeed(position));
            Function.SetAnswer(node, true, 0, (int)(Mod.PathnodeFlags.Freeway | Mod.PathnodeFlags.BigIntersectionLeft));
            Assert.Equal(35f, Mod.GetRoadSpeed(position));

            Function.SetAnswer((Hash)0x4F5070AA58F69279, true);
            // With this second native answering true, the 35 of a freeway node drops to 24.5,
            // which is 70 percent; the check allows three decimal places.
            Assert.Equal(24.5f, Mod.GetRoadSpeed(position), 3);
            // The Slow flag, with that second native still true, gives 9.
            Function.SetAnswer(node, true, 0, (int)Mod.PathnodeFlags.Slow);
            Assert.Equal(9f, Mod.GetRoadSpeed(position));
        }
    }
}
