using System.Linq;
using GTA;
using GTA.Math;
using GTA.Native;
using Xunit;
using Mod = CasinoStoryMissions.CasinoStoryMissions;

namespace Casino_Story_Missions.Tests
{
    public class MissionTests
    {
        /// <summary>
        /// Counts every blip in the world with this name, whether or not it is attached to an
        /// entity.
        /// </summary>
        static int Blips(string name) => StandIn.Blips.Count(b => b.Name == name);

        // The peds whose own blip bears the name.
        static Ped[] Marked(string blipName) => StandIn.Entities.OfType<Ped>().Where(p => StandIn.Blips.Contains(p.CurrentBlip) && p.CurrentBlip.Name == blipName).ToArray();

        static void Kill(string blipName)
        {
            foreach (Ped ped in Marked(blipName))
                ped.IsDead = true;
        }

        [Fact]
        public void Loose_Cheng_is_passed_by_bringing_Tao_Cheng_to_the_casino()
        {
            Play.Start(stage: 2, penthouse: true);
            Play.PassLooseCheng();
            Assert.True(Play.Shown("passed: Mission Passed"));
            // Tao, found by this model in Play.PassLooseCheng, has to be gone from the world once
            // the mission passes.
            Assert.DoesNotContain(StandIn.Entities, e => e.Model.Hash == -597926235);
            int playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Play.Player);
            // The player's group must be given formation 2 exactly three times during the mission.
            Assert.Equal(3, Function.Calls.Count(c => c == "SET_GROUP_FORMATION(" + playerGroup + ", 2)"));
        }

        [Fact]
        public void House_Keeping_after_Loose_Cheng_left_bikers_alive_fights_five_goons_and_is_passed()
        {
            Play.Start(stage: 2, penthouse: true);
            Play.PassLooseCheng();
            Play.Goto(Play.Office);
            Play.Press(Control.Context);
            Play.Until(() => Play.Shown("subtitle: Follow ~b~Vincent~w~"));
            // Moves the ped with this model to a fixed point; two frames later the fight must have
            // started with five Miscreant blips.
            Play.Model<Ped>(736659122).Position = new Vector3(1118.9f, 236.7788f, -49.84077f);
            Play.Tick(2);
            Assert.True(Play.Shown("subtitle: Beat Up The Duggen Goons"));
            Assert.Equal(5, Blips("Miscreant"));

            Kill("Miscreant");
            Play.Until(() => Blips("Thrax") == 1);
            var thrax = (Vehicle)StandIn.Entities.Single(e => e.CurrentBlip.Name == "Thrax");
            // The Thrax driver is moved 2 units along X from the car, and one frame later the mod
            // asks the player to get in.
            thrax.Driver.Position = thrax.Position + new Vector3(2f, 0f, 0f);
            Play.Tick();
            Assert.True(Play.Shown("subtitle: Get In The ~db~Thrax~w~"));
            // The chasers are bikes of this model driven by someone other than the player; giving
            // them speed 20 makes them moving vehicles.
            Vehicle[] chasers = StandIn.Entities.OfType<Vehicle>().Where(v => v.Model.Hash == -255678177 && v.Driver != null && v.Driver != Play.Player).ToArray();
            foreach (Vehicle bike in chasers) bike.Speed = 20f;
            Play.Player.SetIntoVehicle(thrax, VehicleSeat.Driver);
            Play.Until(() => Play.Shown("subtitle: Deliver The ~db~Thrax~w~ Back To The ~y~Casino~w~"));
            // Each chaser's maximum driving speed must equal the road speed that the mod computes
            // at that chaser's position.
            Assert.All(chasers, bike => Assert.Equal(Mod.GetRoadSpeed(bike.Position), bike.Driver.MaxDrivingSpeed));
            Play.Goto(new Vector3(895.1776f, -4.957103f, 77.76401f));
            Play.Until(() => Play.SavedStage == 4);
            // StandIn.Reset ran only in Start, so the log holds both passes: Loose Cheng and House
            // Keeping.
            Assert.Equal(2, StandIn.ScreenLog.Count(line => line == "passed: Mission Passed"));
        }

        [Fact]
        public void Strong_Arm_Tactics_waves_advance_only_when_each_is_dead_and_the_story_ends()
        {
            Play.Start(stage: 4, penthouse: true);
            Play.Goto(Play.Office);
            Play.Press(Control.Context);
            Play.Until(() => Play.Player.IsInVehicle());
            Vehicle transport1 = Play.Player.CurrentVehicle;
            var mansion = new Vector3(-1893.21f, 2047.7f, 140.8234f);
            Play.Goto(mansion);
            Assert.True(Play.Shown("subtitle: ~b~Wait For Team 2"));
            // The other vehicle of this model, not the player's, is placed at the mansion, and
            // after that twenty Duggen Goon blips appear.
            StandIn.Entities.OfType<Vehicle>().Single(v => v.Model.Hash == 906642318 && v != transport1).Position = mansion;
            Play.Until(() => Blips("Duggen Goon") == 20);

            for (int wave = 1; wave <= 3; wave++)
            {
                // In each wave, one kill followed by three frames must leave 19 blips, so a wave
                // never advances while any goon lives. Killing the rest then brings the next 20,
                // or after the third wave the Cog55 subtitle.
                Marked("Duggen Goon")[0].IsDead = true;
                Play.Tick(3);
                Assert.Equal(19, Blips("Duggen Goon"));
                Kill("Duggen Goon");
                Play.Until(() => Blips("Duggen Goon") == 20 || Play.Shown("subtitle: Get Back In The Cog55"));
            }
            Assert.True(Play.Shown("subtitle: Finish Off The Rest Of The ~r~Duggen Goons~w~"));

            Play.Player.SetIntoVehicle(transport1, VehicleSeat.Driver);
            // The two crew peds take the rear seats beside the player, and one frame later four
            // Insurgents exist.
            Play.Model<Ped>(1506159504).SetIntoVehicle(transport1, VehicleSeat.LeftRear);
            Play.Model<Ped>(-466413665).SetIntoVehicle(transport1, VehicleSeat.RightRear);
            Play.Tick();
            Assert.Equal(4, StandIn.Entities.Count(e => e.Model.Hash == (int)VehicleHash.Insurgent));
            Play.Goto(new Vector3(-3023.459f, 92.96859f, 10.61088f));
            Play.Until(() => Play.SavedStage == 5);
            Assert.True(Play.Shown("passed: Mission Passed"));
            // Once stage 5 is saved, no blip may remain at the mansion.
            Assert.DoesNotContain(StandIn.Blips, b => b.Position.Equals(mansion));
            Play.Until(() => Play.Shown("help: Go Back To Agatha's Office To Continue Helping Her"));
        }
    }
}
