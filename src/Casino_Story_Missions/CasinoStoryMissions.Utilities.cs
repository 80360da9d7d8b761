/*
 * Manages the mission's ped waves, model loading, driving speed, music cues and team hostility.
 * Each wave's peds share one pedList: Arm methods give them weapons, blips and the enemy team,
 * Task methods give them orders, Check methods release dead peds and move missionProgress on once
 * the list is empty, and Remove methods delete whatever is left. The RequestModel overloads block
 * the script until a model loads. GetRoadSpeed maps path-node flags to a speed that DriverSpeed
 * uses to limit an AI driver. TeamCombatStatus makes enemiesTeam and playersTeam hate each other
 * once any of the three protagonists is in combat.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;

namespace CasinoStoryMissions
{
    public partial class CasinoStoryMissions : Script
    {
        /// <summary>
        /// Polls the four chase vehicles. Each one that exists and has reached zero health loses
        /// its blip and is released to the engine. The fields keep their references, so a destroyed
        /// vehicle passes this test again on every later call.
        /// </summary>
        private void CheckInsurgentPeds()
        {
            if (ChaseVehichle1 != null && ChaseVehichle1.Health == 0)
            {
                ChaseVehichle1.CurrentBlip.Remove();
                ChaseVehichle1.MarkAsNoLongerNeeded();
            }

            if (ChaseVehichle2 != null && ChaseVehichle2.Health == 0)
            {
                ChaseVehichle2.CurrentBlip.Remove();
                ChaseVehichle2.MarkAsNoLongerNeeded();
            }

            if (ChaseVehichle3 != null && ChaseVehichle3.Health == 0)
            {
                ChaseVehichle3.CurrentBlip.Remove();
                ChaseVehichle3.MarkAsNoLongerNeeded();
            }

            if (ChaseVehichle4 != null && ChaseVehichle4.Health == 0)
            {
                ChaseVehichle4.CurrentBlip.Remove();
                ChaseVehichle4.MarkAsNoLongerNeeded();
            }
        }

        #region Mansion
        /// <summary>
        /// Tells every non-null ped in pedList to fight playersTeam's hated targets. AlwaysKeepTask
        /// and BlockPermanentEvents stop the peds from dropping that order when they react to world
        /// events.
        /// </summary>
        private void TaskDuggenPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList)
                {
                    if (ped != null)
                    {
                        ped.Task.FightAgainstHatedTargets(playersTeam);
                        ped.AlwaysKeepTask = true;
                        ped.BlockPermanentEvents = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gives each ped an SMG that is equipped at once, full armor and a red enemy blip, and
        /// puts it in enemiesTeam so the hate relationships apply to it. The blip is created before
        /// its sprite, colour and name are set because those setters act on CurrentBlip.
        /// </summary>
        private void ArmDuggenPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList)
                {
                    if (ped != null)
                    {
                        ped.Weapons.Give(WeaponHash.SMG, 100000, true, true);
                        ped.Armor = 100;
                        ped.AddBlip();
                        ped.CurrentBlip.Sprite = BlipSprite.Enemy;
                        ped.CurrentBlip.Color = BlipColor.Red;
                        ped.CurrentBlip.Name = "Duggen Goon";
                        ped.RelationshipGroup = enemiesTeam;
                    }
                }
            }
        }

        /// <summary>
        /// Enumerates a ToList copy because removing from pedList while enumerating pedList itself
        /// would throw. Dead peds lose their blip, are released and are dropped from the list. An
        /// empty list counts as a cleared wave, so this has to run only after the wave's peds have
        /// been added.
        /// </summary>
        private void CheckDuggenPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null && ped.IsDead)
                    {
                        ped.CurrentBlip.Remove();
                        ped.MarkAsNoLongerNeeded();
                        pedList.Remove(ped);
                    }
                }
            }

            // Wave1 makes this transition happen once. Later calls with an empty list leave
            // missionProgress alone.
            if (!Wave1 && pedList.Count == 0)
            {
                Wave1 = true;
                missionProgress = missionState.Wave2Spawn;
            }
        }

        /// <summary>
        /// Same cleanup as CheckDuggenPeds. The second wave's flag is Wave2, and clearing it leads
        /// to Wave3Spawn.
        /// </summary>
        private void CheckDuggen2Peds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null && ped.IsDead)
                    {
                        ped.CurrentBlip.Remove();
                        ped.MarkAsNoLongerNeeded();
                        pedList.Remove(ped);
                    }
                }
            }

            if (!Wave2 && pedList.Count == 0)
            {
                Wave2 = true;
                missionProgress = missionState.Wave3Spawn;
            }
        }

        /// <summary>
        /// Same cleanup for the third wave. Clearing it also sets up the escape.
        /// </summary>
        private void CheckDuggen3Peds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null && ped.IsDead)
                    {
                        ped.CurrentBlip.Remove();
                        ped.MarkAsNoLongerNeeded();
                        pedList.Remove(ped);
                    }
                }
            }

            // Runs once, guarded by Wave3. TaoCheng2 and the translator have their tasks cleared
            // and join the player's group permanently. The three protagonists are detached from
            // their groups and seated in the half-track, and the mission moves to LeaveTheMansion.
            if (!Wave3 && pedList.Count == 0)
            {
                Wave3 = true;
                int playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Game.Player.Character);
                TaoCheng2.Task.ClearAll();
                TaoChengTranslator.Task.ClearAll();
                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, TaoCheng2, playerGroup);
                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, TaoCheng2, true);
                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, TaoChengTranslator, playerGroup);
                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, TaoChengTranslator, true);
                // The half-track is spawned only if the field is still null, so an existing
                // vehicle is reused rather than duplicated.
                if (HalfTrack == null)
                {
                    HalfTrack = World.CreateVehicle(VehicleHash.Halftrack, new Vector3(-1921.363f, 2044.5382f, 140.3506f), -102.0477f);
                }
                if (HalfTrack != null)
                {
                    HalfTrack.IsInvincible = true;
                }
                // The three are taken out of their group before they are put straight into their
                // seats.
                Function.Call(Hash.REMOVE_PED_FROM_GROUP, Michael);
                Function.Call(Hash.REMOVE_PED_FROM_GROUP, Franklin);
                Function.Call(Hash.REMOVE_PED_FROM_GROUP, Trevor);
                Michael.SetIntoVehicle(HalfTrack, VehicleSeat.Driver);
                Franklin.SetIntoVehicle(HalfTrack, VehicleSeat.Passenger);
                Trevor.SetIntoVehicle(HalfTrack, VehicleSeat.LeftRear);
                Trevor.FiringPattern = FiringPattern.FullAuto;
                missionProgress = missionState.LeaveTheMansion;
            }
        }

        /// <summary>
        /// Deletes every remaining ped, living or dead, instead of releasing it. The loop runs over
        /// a copy so the entries can be removed from pedList as it goes.
        /// </summary>
        private void RemoveDuggenPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null)
                    {
                        ped.CurrentBlip.Remove();
                        ped.Delete();
                        pedList.Remove(ped);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// All four overloads share one pattern. They request the model with a timeout, and if the
        /// model exists in the game files and is valid, they yield 50 ms at a time until it loads.
        /// Otherwise they release it. The same Model object is returned either way, loaded or not.
        /// This overload waits up to 10000 ms on the request.
        /// </summary>
        public Model RequestModel(Int32 Name)
        {
            Model pedModel = new Model(Name);
            pedModel.Request(10000);

            if (pedModel.IsInCdImage && pedModel.IsValid)
            {
                while (!pedModel.IsLoaded) Wait(50);
                return pedModel;
            }
            else
            {
                pedModel.MarkAsNoLongerNeeded();
                return pedModel;
            }
        }

        /// <summary>
        /// The ped-hash overload requests with a 250 ms timeout.
        /// </summary>
        public Model RequestModel(PedHash Name)
        {
            Model pedModel = new Model(Name);
            pedModel.Request(250);

            if (pedModel.IsInCdImage && pedModel.IsValid)
            {
                while (!pedModel.IsLoaded) Wait(50);
                return pedModel;
            }
            else
            {
                pedModel.MarkAsNoLongerNeeded();
                return pedModel;
            }
        }

        /// <summary>
        /// The vehicle-hash overload requests with a 10000 ms timeout.
        /// </summary>
        public Model RequestModel(VehicleHash Name)
        {
            Model vehicleModel = new Model(Name);
            vehicleModel.Request(10000);

            if (vehicleModel.IsInCdImage && vehicleModel.IsValid)
            {
                while (!vehicleModel.IsLoaded) Wait(50);
                return vehicleModel;
            }
            else
            {
                vehicleModel.MarkAsNoLongerNeeded();
                return vehicleModel;
            }
        }

        /// <summary>
        /// The string-name overload requests with a 250 ms timeout.
        /// </summary>
        public Model RequestModel(String Name)
        {
            Model objectModel = new Model(Name);
            objectModel.Request(250);

            if (objectModel.IsInCdImage && objectModel.IsValid)
            {
                while (!objectModel.IsLoaded) Wait(50);
                return objectModel;
            }
            else
            {
                objectModel.MarkAsNoLongerNeeded();
                return objectModel;
            }
        }

        #region Casino utilitys
        /// <summary>
        /// Works only when p is the current driver of v, matched by Handle. It samples the road
        /// speed at Position + Velocity, roughly where the vehicle will be one second from now. The
        /// static Speed field holds the last applied limit, and it is shared by every vehicle this
        /// is called for.
        /// </summary>
        private static void DriverSpeed(Ped p, Vehicle v)
        {
            if (v != null && p != null && v.Driver != null && v.Driver.Handle == p.Handle)
            {
                float roadSpeed = GetRoadSpeed(v.Position + v.Velocity);
                // Updates only when the limit has changed or the vehicle is going faster than it.
                if (roadSpeed != Speed || v.Speed > roadSpeed)
                {
                    float changeRate = 0.01f;
                    Speed = roadSpeed;
                    // When the vehicle is too fast, it eases off instead of braking. Example: at
                    // 20 with a limit of 16 and a 0.016 s frame, DrivingSpeed becomes 20 - 0.01 *
                    // 0.016 = 19.99984, with MaxDrivingSpeed capped at 16.
                    if (v.Speed > Speed)
                    {
                        p.MaxDrivingSpeed = Speed;
                        p.DrivingSpeed = v.Speed - changeRate * Game.LastFrameTime;
                    }
                    else
                    {
                        p.MaxDrivingSpeed = Speed;
                        p.DrivingSpeed = Speed;
                    }
                }
            }
        }

        /// <summary>
        /// Asks a native, called by raw hash, for the path-node density and flags at pos. If the
        /// native returns false, the result is 5.
        /// </summary>
        public static float GetRoadSpeed(Vector3 pos)
        {
            OutputArgument densityArg = new OutputArgument();
            OutputArgument flagsArg = new OutputArgument();
            if (Function.Call<bool>((Hash)0x0568566ACBB5DEDC, pos.X, pos.Y, pos.Z, densityArg, flagsArg))
            {
                int flags = flagsArg.GetResult<int>();
                // 8 is the speed when no listed flag is set.
                float speed = 8f;    // Default 8f

                // Enum.GetValues returns members in ascending numeric order. Each set flag
                // overwrites speed, so the matching member with the highest value wins, not the
                // fastest speed.
                foreach (PathnodeFlags pathnodeFlag in Enum.GetValues(typeof(PathnodeFlags)))
                {
                    if (((int)pathnodeFlag & flags) != 0)
                    {
                        switch (pathnodeFlag)
                        {
                            case PathnodeFlags.Two:
                                speed = 16f;
                                break;
                            case PathnodeFlags.Freeway:
                                speed = 35f;
                                break;
                            case PathnodeFlags.Slow:
                                speed = 9f;
                                break;
                            case PathnodeFlags.Eight:
                                speed = 16f;
                                break;
                            case PathnodeFlags.SlowTraffic:
                                speed = 14f;
                                break;
                            case PathnodeFlags.FourWayIntersection:
                                speed = 11f;
                                break;
                            case PathnodeFlags.Intersection:
                                speed = 11f;
                                break;
                        }
                    }
                }

                // Finds the nearest vehicle node ID and tests it with a second native called by
                // raw hash. When that test passes, speeds above 9 are scaled by 0.7. For example,
                // 16 becomes 11.2 and 35 becomes 24.5, while 9 and 8 stay as they are.
                int nodeID = Function.Call<int>(Hash.GET_NTH_CLOSEST_VEHICLE_NODE_ID, pos.X, pos.Y, pos.Z, 1, 1, 200.0f, 200.0f);
                if (Function.Call<bool>((Hash)0x4F5070AA58F69279, nodeID))
                {
                    if (speed > 9f)
                    {
                        speed *= 0.7f;
                    }
                }

                return speed;
            }
            else
            {
                return 5f;
            }
        }

        /// <summary>
        /// Sets two combat natives on each ped and then orders it to fight playersTeam's hated
        /// targets. Unlike the Duggen peds, these are not locked with AlwaysKeepTask or
        /// BlockPermanentEvents.
        /// </summary>
        private void TaskCasinoPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList)
                {
                    if (ped != null)
                    {
                        Function.Call(Hash.SET_PED_COMBAT_MOVEMENT, ped, 2);
                        Function.Call(Hash.SET_PED_COMBAT_ABILITY, ped, 1);
                        ped.Task.FightAgainstHatedTargets(playersTeam);
                    }
                }
            }
        }

        /// <summary>
        /// Gives no weapon. It sets only armor, a red "Miscreant" blip and enemiesTeam membership.
        /// </summary>
        private void ArmCasinoPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList)
                {
                    if (ped != null)
                    {
                        ped.Armor = 100;
                        ped.AddBlip();
                        ped.CurrentBlip.Sprite = BlipSprite.Enemy;
                        ped.CurrentBlip.Color = BlipColor.Red;
                        ped.CurrentBlip.Name = "Miscreant";
                        ped.RelationshipGroup = enemiesTeam;
                    }

                }
            }
        }

        /// <summary>
        /// Cleans up dead peds over a copy of the list, like the other Check methods.
        /// </summary>
        private void CheckCasinoPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null && ped.IsDead)
                    {
                        ped.CurrentBlip.Remove();
                        ped.MarkAsNoLongerNeeded();
                        pedList.Remove(ped);
                    }
                }
            }

            // There is no guard flag here, so every call made while pedList is empty assigns
            // ThraxCarSteal again.
            if (pedList.Count == 0)
            {
                missionProgress = missionState.ThraxCarSteal;
            }
        }

        /// <summary>
        /// Deletes all remaining casino peds over a copy of the list, then deletes Thrax if that
        /// field is set.
        /// </summary>
        private void RemoveCasinoPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null)
                    {
                        ped.CurrentBlip.Remove();
                        ped.Delete();
                        pedList.Remove(ped);
                    }
                }
            }

            if (Thrax != null)
            {
                Thrax.Delete();
            }
        }

        /// <summary>
        /// Fires a single named music event.
        /// </summary>
        private void CasinoTrack1()
        {
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "MIC3_MISSION_START");
        }

        /// <summary>
        /// Fires two music events, one after the other.
        /// </summary>
        private void CasinoTrack1_1()
        {
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "EXEC1_START_WHO_CALLED_POPO");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "BKR_GUNRUN_VAN");
        }

        /// <summary>
        /// Fires two music events in the order listed.
        /// </summary>
        private void CasinoTrack1_2()
        {
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "RC_BIKER_9");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "BKR_GUNRUN_VAN");
        }

        /// <summary>
        /// Fires one music event, the same one that CasinoTrack3 fires first.
        /// </summary>
        private void CasinoTrack2()
        {
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "BG_SIGHTSEER_MID");
        }

        /// <summary>
        /// Fires eight music events in sequence within one call, in the order listed.
        /// </summary>
        private void CasinoTrack3()
        {
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "BG_SIGHTSEER_MID");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "BKR_GUNRUN_DEAL");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "DROPZONE_LAND");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "DROPZONE_HELI");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "DROPZONE_JUMP");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "BKR_GUNRUN_VAN");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "DROPZONE_ACTION");
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "DROPZONE_ACTION_HIGH");
        }

        /// <summary>
        /// index counts every entry, null ones included. Only the first list position gets a
        /// Pistol, and every later position gets a PistolMk2. Neither weapon is equipped at once.
        /// Apart from the weapon, each ped gets the same armor, "Biker" blip and enemy team.
        /// </summary>
        private void ArmBikerPeds()
        {
            if (pedList.Count > 0)
            {
                int index = 0;
                foreach (Ped ped in pedList)
                {
                    if (index == 0)
                    {
                        if (ped != null)
                        {
                            ped.Weapons.Give(WeaponHash.Pistol, 1000, false, true);
                            ped.Armor = 100;
                            ped.AddBlip();
                            ped.CurrentBlip.Sprite = BlipSprite.Enemy;
                            ped.CurrentBlip.Color = BlipColor.Red;
                            ped.CurrentBlip.Name = "Biker";
                            ped.RelationshipGroup = enemiesTeam;
                        }
                    }
                    else
                    {
                        if (ped != null)
                        {
                            ped.Weapons.Give(WeaponHash.PistolMk2, 1000, false, true);
                            ped.Armor = 100;
                            ped.AddBlip();
                            ped.CurrentBlip.Sprite = BlipSprite.Enemy;
                            ped.CurrentBlip.Color = BlipColor.Red;
                            ped.CurrentBlip.Name = "Biker";
                            ped.RelationshipGroup = enemiesTeam;
                        }
                    }
                    index++;
                }
            }
        }

        /// <summary>
        /// Releases dead bikers and drops them from the list. It never changes missionProgress, so
        /// the caller decides what an empty list means.
        /// </summary>
        private void CheckBikerPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null && ped.IsDead)
                    {
                        ped.CurrentBlip.Remove();
                        ped.MarkAsNoLongerNeeded();
                        pedList.Remove(ped);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every remaining biker, alive or dead, and empties pedList.
        /// </summary>
        private void RemoveBikerPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null)
                    {
                        ped.CurrentBlip.Remove();
                        ped.Delete();
                        pedList.Remove(ped);
                    }
                }
            }
        }

        /// <summary>
        /// Orders each biker to guard the spot where it stands.
        /// </summary>
        private void TaskBikerPeds()
        {
            if (pedList.Count > 0)
            {
                foreach (Ped ped in pedList.ToList())
                {
                    if (ped != null)
                    {
                        ped.Task.GuardCurrentPosition();
                    }
                }
            }
        }

        /// <summary>
        /// If Michael, Franklin or Trevor is in combat, it sets mutual Hate between enemiesTeam and
        /// playersTeam. Setting the same relationship again on later calls changes nothing. While
        /// none of them is fighting, the existing relationship is left as it is.
        /// </summary>
        private void TeamCombatStatus()
        {
            if (Michael != null)
            {
                if (Michael.IsInCombat)
                {
                    // The notification appears only in DEBUG mode and shows again for each
                    // protagonist who is in combat.
                    if (DEBUG)
                    {
                        UI.Notify("Enemie Found");
                    }
                    World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                    World.SetRelationshipBetweenGroups(Relationship.Hate, playersTeam, enemiesTeam);
                }
            }
            if (Franklin != null)
            {
                if (Franklin.IsInCombat)
                {
                    if (DEBUG)
                    {
                        UI.Notify("Enemie Found");
                    }
                    World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                    World.SetRelationshipBetweenGroups(Relationship.Hate, playersTeam, enemiesTeam);
                }
            }
            if (Trevor != null)
            {
                if (Trevor.IsInCombat)
                {
                    if (DEBUG)
                    {
                        UI.Notify("Enemie Found");
                    }
                    World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                    World.SetRelationshipBetweenGroups(Relationship.Hate, playersTeam, enemiesTeam);
                }
            }
        }
        #endregion
    }
}
