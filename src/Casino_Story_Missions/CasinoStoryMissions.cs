/*
 * Holds the shared state of the casino missions and the code around the per-tick loop. The
 * constructor reads the ini, maps the saved MissionPhase to a starting missionProgress and hooks
 * the Tick, KeyDown and Aborted events. The crew helpers create and dress the three crew peds: the
 * _Cutscene variants only make and dress a ped, while the plain variants also place, arm and group
 * it. Cutscene outfits pass through CutsceneOutfits, where a Set call records a ped's components
 * under an entity name and the matching Get call applies them, so Set must come first. OnShutdown
 * undoes the world changes it knows about when the script is aborted.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Media;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using GTA.Native;
using NativeUI;


namespace CasinoStoryMissions
{
    public partial class CasinoStoryMissions : Script
    {
        /// <summary>
        /// Bit flags; each member is one bit except SlowTraffic, which combines Intersection and
        /// Eight: 4 | 8 = 12 (0x0C).
        /// </summary>
        public enum PathnodeFlags
        {
            Slow = 1 << 0, // 0x00000001
            Two = 1 << 1, // 0x00000002
            Intersection = 1 << 2, // 0x00000004
            Eight = 1 << 3, // 0x00000008
            SlowTraffic = Intersection | Eight, // 0x0000000C
            ThirtyTwo = 1 << 5, // 0x00000020
            Freeway = 1 << 6, // 0x00000040
            FourWayIntersection = 1 << 7, // 0x00000080
            BigIntersectionLeft = 1 << 9, // 0x00000200
        }
        /// <summary>
        /// States of missionProgress. The declared order is not play order, since Wave2 and Wave3
        /// come before Wave2Spawn and Wave3Spawn. This has no effect on saving, because only
        /// MissionPhase is written to the ini. cutscene2 is the zero value.
        /// </summary>
        enum missionState
        {
            cutscene2,
            NotStarted,
            BikerSpawn,
            TaoChengFind,
            TaoChengDeliver,
            NotStarted2,
            FollowVincent,
            BeatUpDuggens,
            ThraxCarSteal,
            ThraxRecover,
            ThraxRecover2,
            ThraxDeliver,
            NotStarted3,
            DriveToMansion,
            Wave1Spawn,
            Wave1,
            Wave2,
            Wave3,
            Wave2Spawn,
            Wave3Spawn,
            LeaveTheMansion,
            TaoChengDeliver2,
            cutscenetao,
            NotStarted4,
        };
        // Public
        public static int enemiesTeam = World.AddRelationshipGroup("enemies"); 
        /// <summary>
        /// enemiesTeam is a relationship group named "enemies", created when the class is first
        /// initialised. playersTeam is the hash of "PLAYER" from GET_HASH_KEY. Both are passed to
        /// SetRelationshipBetweenGroups and assigned to RelationshipGroup.
        /// </summary>
        public static int playersTeam = Function.Call<int>(Hash.GET_HASH_KEY, "PLAYER");
        /// <summary>
        /// Backed by scripts/CasinoStoryMissions.ini with the keys PentHouse/OWNED,
        /// Mission/MissionStage and Settings/DEBUG.
        /// </summary>
        ScriptSettings Config;
        bool penthousebought, DEBUG;
        /// <summary>
        /// Saved checkpoint 1 to 5. The constructor turns it into the starting missionProgress, and
        /// the mission-ending cutscene cases raise it.
        /// </summary>
        int MissionPhase;
        missionState missionProgress;
        /// <summary>
        /// -1 means no cutscene is pending. The tick handler's cutscene switch acts on values 1 to
        /// 9 and resets the field.
        /// </summary>
        int cutsceneswitch = -1;
        /// <summary>
        /// GameTime of the last help prompt, shared by all prompts; helpInterval is the minimum gap
        /// between prompts in milliseconds.
        /// </summary>
        int lastHelpTime = 0;
        int helpInterval = 5000;
        /// <summary>
        /// locationBlip and caslocation hold the same point: the casino door and its map blip.
        /// </summary>
        Vector3 locationBlip = new Vector3(935.6476f, 46.70987f, 81.09579f);
        Vector3 caslocation = new Vector3(935.6476f, 46.70987f, 81.09579f);
        Vector3 pentlocation = new Vector3(926.7518f, 51.18916f, 81.10634f);
        /// <summary>
        /// Trigger for the opening cutscene, about 7.5 units from the penthouse interior point.
        /// </summary>
        Vector3 cutscene5location = new Vector3(976.0f, 63.0f, 116.1642f);
        /// <summary>
        /// Start point for each mission prompt, and also where cutscene case 4 puts the player.
        /// </summary>
        Vector3 BakersOffice = new Vector3(1131.738f, 264.2438f, -51.03573f);
        Blip CasinoBlip, missionBlip;
        UIText myUIText;
        /// <summary>
        /// Enemies of the current fight. The spawn states test its Count against exact numbers (30,
        /// 5, 20), so it has to be empty whenever a spawn state begins.
        /// </summary>
        List<Ped> pedList = new List<Ped>();
        Ped Michael, Franklin, Trevor, TaoCheng, TaoCheng2, TaoChengTranslator, Vincent, CutscenePed1;
        Vehicle Thrax, Thrax2, Enus, Bike1, Bike2, Bike3, Bike4, Transport1, Transport2, HalfTrack, ChaseVehichle1, ChaseVehichle2, ChaseVehichle3, ChaseVehichle4;
        Prop Table;
        /// <summary>
        /// TeamMatesExist is set by the _Cutscene methods. The three Blip flags keep each crew blip
        /// to one. The AgathaBakerEndCall flags make each end call play once per session and are
        /// not saved.
        /// </summary>
        bool TeamMatesExist, TrevorBlip, MichaelBlip, FranklinBlip, Wave1, Wave2, Wave3, AgathaBakerEndCall1, AgathaBakerEndCall2, AgathaBakerEndCall3;
        /// <summary>
        /// Relative paths, resolved against the game process's working directory. Play starts a
        /// clip without blocking and Stop ends it.
        /// </summary>
        SoundPlayer AgathaBakerVL1 = new SoundPlayer("scripts/CasinoStoryMissions/AgathaBakerVL1.wav");
        SoundPlayer AgathaBakerVL2 = new SoundPlayer("scripts/CasinoStoryMissions/AgathaBakerVL2.wav");
        SoundPlayer VincentVL1 = new SoundPlayer("scripts/CasinoStoryMissions/VincentVL1.wav");
        SoundPlayer TaoChengsVL1 = new SoundPlayer("scripts/CasinoStoryMissions/TaoChengsVL1.wav");
        SoundPlayer TaoChengsVL2 = new SoundPlayer("scripts/CasinoStoryMissions/TaoChengsVL2.wav");
        SoundPlayer TaoChengsVL3 = new SoundPlayer("scripts/CasinoStoryMissions/TaoChengsVL3.wav");
        SoundPlayer AgathaBakerEndCall1_1 = new SoundPlayer("scripts/CasinoStoryMissions/AgathaBakerEndCall1_1.wav");
        SoundPlayer AgathaBakerEndCall1_2 = new SoundPlayer("scripts/CasinoStoryMissions/AgathaBakerEndCall1_2.wav");
        SoundPlayer AgathaBakerEndCall2_2 = new SoundPlayer("scripts/CasinoStoryMissions/AgathaBakerEndCall2_2.wav");
        SoundPlayer AgathaBakerEndCall2_3 = new SoundPlayer("scripts/CasinoStoryMissions/AgathaBakerEndCall2_3.wav");
        SoundPlayer AgathaBakerEndCall3_3 = new SoundPlayer("scripts/CasinoStoryMissions/AgathaBakerEndCall3_3.wav");
        /// <summary>
        /// The key is a cutscene entity name such as "MP_1"; the value is a 12-by-2 array holding
        /// the drawable and texture index for each of components 0–11.
        /// </summary>
        Dictionary<string, int[,]> CutsceneOutfits = new Dictionary<string, int[,]>();

        /// <summary>
        /// Resume mapping: phase 2 → NotStarted, 3 → NotStarted2, 4 → NotStarted3, 5 → NotStarted4,
        /// and 1 or any other value → cutscene2. For example, a saved MissionStage of 3 starts at
        /// the second BakersOffice prompt; a missing key reads as 1 and so starts at cutscene2.
        /// </summary>
        public CasinoStoryMissions()
        {
            Config = ScriptSettings.Load("scripts/CasinoStoryMissions.ini");
            penthousebought = Config.GetValue<bool>("PentHouse", "OWNED", false);
            MissionPhase = Config.GetValue<int>("Mission", "MissionStage", 1);
            DEBUG = Config.GetValue<bool>("Settings", "DEBUG", false);
            switch (MissionPhase)
            {
                case 2:
                    missionProgress = missionState.NotStarted;
                    break;
                case 3:
                    missionProgress = missionState.NotStarted2;
                    break;
                case 4:
                    missionProgress = missionState.NotStarted3;
                    break;
                case 5:
                    missionProgress = missionState.NotStarted4;
                    break;
                default:
                    missionProgress = missionState.cutscene2;
                    break;
            }
            // The handlers are hooked after the state is set, so the first tick already sees the
            // resumed missionProgress.
            Tick += onTick;
            KeyDown += onKeyDown;
            Aborted += OnShutdown;
        }

        /// <summary>
        /// Creates Trevor if needed at a point beside the casino door, then places, dresses, arms
        /// and groups him. Both branches run the same steps; the first also sets TeamMatesExist,
        /// which Trevor_Ped_Cutscene sets too.
        /// </summary>
        void Trevor_Ped()
        {
            if (Trevor == null)
            {
                Trevor = World.CreatePed(PedHash.FreemodeMale01, new Vector3(929.5879f, 44.42144f, 81.09572f));
            }

            if (Trevor != null && !TeamMatesExist)
            {
                Trevor.Position = new Vector3(929.5879f, 44.42144f, 81.09572f);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 11, 136, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 3, 35, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 7, 38, 14, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 8, 69, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 4, 34, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 0, 44, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 1, 104, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 6, 50, 0, 1);
                Function.Call(Hash.SET_PED_PROP_INDEX, Trevor, 0, 19, 0, true);
                Function.Call(Hash.SET_PED_PROP_INDEX, Trevor, 1, 8, 1, true);
                Trevor.RelationshipGroup = playersTeam; Trevor.IsInvincible = true;
                Trevor.CanSwitchWeapons = true;
                Trevor.Weapons.Give(WeaponHash.SpecialCarbine, 10000, true, true);
                Trevor.Weapons.Give(WeaponHash.MicroSMG, 10000, true, true);
                int playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Game.Player.Character);
                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Trevor, playerGroup);
                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, Trevor, true);
                // The player's group formation and spacing are both set to 2 each time a crew
                // member is added.
                Function.Call(Hash.SET_GROUP_FORMATION, playerGroup, 2);
                Function.Call(Hash.SET_GROUP_FORMATION_SPACING, playerGroup, 2);

                TeamMatesExist = true;
            }
            else if (Trevor != null && TeamMatesExist)
            {
                Trevor.Position = new Vector3(929.5879f, 44.42144f, 81.09572f);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 11, 136, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 3, 35, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 7, 38, 14, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 8, 69, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 4, 34, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 0, 44, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 1, 104, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 6, 50, 0, 1);
                Function.Call(Hash.SET_PED_PROP_INDEX, Trevor, 0, 19, 0, true);
                Function.Call(Hash.SET_PED_PROP_INDEX, Trevor, 1, 8, 1, true);
                Trevor.RelationshipGroup = playersTeam; Trevor.IsInvincible = true;
                Trevor.CanSwitchWeapons = true;
                Trevor.Weapons.Give(WeaponHash.SpecialCarbine, 10000, true, true);
                Trevor.Weapons.Give(WeaponHash.MicroSMG, 10000, true, true);
                int playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Game.Player.Character);
                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Trevor, playerGroup);
                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, Trevor, true);
                Function.Call(Hash.SET_GROUP_FORMATION, playerGroup, 2);
                Function.Call(Hash.SET_GROUP_FORMATION_SPACING, playerGroup, 2);
            }

            // TrevorBlip keeps Trevor's blip to one across calls.
            if (Trevor != null && !TrevorBlip)
            {
                Trevor.AddBlip();
                Trevor.CurrentBlip.Sprite = BlipSprite.Standard;
                Trevor.CurrentBlip.Color = BlipColor.Blue;
                Trevor.CurrentBlip.Name = "John";
                TrevorBlip = true;
            }
        }
        /// <summary>
        /// Michael_Ped_Cutscene runs first so that Michael exists before TeamMate_Ped uses him;
        /// Franklin_Ped follows the same order.
        /// </summary>
        void Michael_Ped()
        {
            Michael_Ped_Cutscene();
            TeamMate_Ped(Michael, new Vector3(930.5012f, 42.38215f, 81.09572f), "Michael", ref MichaelBlip);
        }

        void Franklin_Ped()
        {
            Franklin_Ped_Cutscene();
            TeamMate_Ped(Franklin, new Vector3(928.6434f, 46.52871f, 81.09572f), "Franklin", ref FranklinBlip);
        }

        // Trevor_Ped's steps for a crew member already created and dressed by its _Cutscene method
        void TeamMate_Ped(Ped TeamMate, Vector3 position, string name, ref bool TeamMateBlip)
        {
            // TeamMate must be non-null here; the caller's _Cutscene step is what creates it.
            TeamMate.Position = position;
            TeamMate.RelationshipGroup = playersTeam; TeamMate.IsInvincible = true;
            TeamMate.CanSwitchWeapons = true;
            TeamMate.Weapons.Give(WeaponHash.SpecialCarbine, 10000, true, true);
            TeamMate.Weapons.Give(WeaponHash.MicroSMG, 10000, true, true);
            int playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Game.Player.Character);
            Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, TeamMate, playerGroup);
            Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, TeamMate, true);
            Function.Call(Hash.SET_GROUP_FORMATION, playerGroup, 2);
            Function.Call(Hash.SET_GROUP_FORMATION_SPACING, playerGroup, 2);

            // TeamMateBlip is a ref to the caller's flag field, so setting it here keeps that crew
            // member's blip to one across calls.
            if (!TeamMateBlip)
            {
                TeamMate.AddBlip();
                TeamMate.CurrentBlip.Sprite = BlipSprite.Standard;
                TeamMate.CurrentBlip.Color = BlipColor.Blue;
                TeamMate.CurrentBlip.Name = name;
                TeamMateBlip = true;
            }
        }

        /// <summary>
        /// Creates Michael once at a fixed point if the field is null, then re-dresses him on every
        /// call. Component 1 is set twice, so the last value (52) is the one that stays.
        /// </summary>
        void Michael_Ped_Cutscene()
        {
            if (Michael == null)
            {
                Michael = World.CreatePed(PedHash.FreemodeMale01, new Vector3(954.0484f, 29.75435f, 116.1642f));
            }
            if (Michael != null)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 11, 322, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 3, 1, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 7, 38, 14, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 8, 154, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 4, 24, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 0, 44, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 1, 0, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 1, 52, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Michael, 6, 10, 0, 1);
                Function.Call(Hash.SET_PED_PROP_INDEX, Michael, 0, 27, 0, true);
                Function.Call(Hash.SET_PED_PROP_INDEX, Michael, 1, 19, 7, true);

                TeamMatesExist = true;
            }
        }

        /// <summary>
        /// Same pattern as Michael_Ped_Cutscene, with Franklin's own component and prop values and
        /// the same spawn point.
        /// </summary>
        void Franklin_Ped_Cutscene()
        {
            if (Franklin == null)
            {
                Franklin = World.CreatePed(PedHash.FreemodeMale01, new Vector3(954.0484f, 29.75435f, 116.1642f));
            }
            if (Franklin != null)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 11, 183, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 3, 35, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 7, 28, 14, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 8, 91, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 4, 24, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 0, 44, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 1, 0, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 1, 52, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Franklin, 6, 25, 0, 1);
                Function.Call(Hash.SET_PED_PROP_INDEX, Franklin, 0, 124, 0, true);
                Function.Call(Hash.SET_PED_PROP_INDEX, Franklin, 1, 51, 7, true);

                TeamMatesExist = true;
            }
        }
        /// <summary>
        /// Dresses Trevor with the same component and prop values Trevor_Ped uses.
        /// </summary>
        void Trevor_Ped_Cutscene()
        {
            if (Trevor == null)
            {
                Trevor = World.CreatePed(PedHash.FreemodeMale01, new Vector3(954.0484f, 29.75435f, 116.1642f));
            }
            if (Trevor != null)
            {
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 11, 136, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 3, 35, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 7, 38, 14, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 8, 69, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 4, 34, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 0, 44, 0, 0);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 1, 104, 0, 1);
                Function.Call(Hash.SET_PED_COMPONENT_VARIATION, Trevor, 6, 50, 0, 1);
                Function.Call(Hash.SET_PED_PROP_INDEX, Trevor, 0, 19, 0, true);
                Function.Call(Hash.SET_PED_PROP_INDEX, Trevor, 1, 8, 1, true);

                TeamMatesExist = true;
            }
        }
        // Records the ped's outfit for the cutscene entity MP
        void SetPedOutfitCutscene(string MP, Ped ped)
        {
            // Reads the drawable and texture of components 0–11 from the live ped and replaces any
            // earlier entry for the same key.
            int[,] outfit = new int[12, 2];
            for (int component = 0; component < 12; component++)
            {
                outfit[component, 0] = Function.Call<int>(Hash.GET_PED_DRAWABLE_VARIATION, ped, component);
                outfit[component, 1] = Function.Call<int>(Hash.GET_PED_TEXTURE_VARIATION, ped, component);
            }
            CutsceneOutfits[MP] = outfit;
        }

        /// <summary>
        /// The _MP2, _MP3 and _MP4 variants only forward to SetPedOutfitCutscene.
        /// </summary>
        void SetPedOutfitCutscene_MP2(string MP, Ped ped)
        {
            SetPedOutfitCutscene(MP, ped);
        }

        void SetPedOutfitCutscene_MP3(string MP, Ped ped)
        {
            SetPedOutfitCutscene(MP, ped);
        }

        void SetPedOutfitCutscene_MP4(string MP, Ped ped)
        {
            SetPedOutfitCutscene(MP, ped);
        }

        // Dresses the cutscene entity MP in the outfit recorded for it
        void GetPedOutfitCutscene(string MP, Ped ped)
        {
            // The indexer throws KeyNotFoundException when no outfit was recorded for MP. The
            // ped's model hash is passed along with each component.
            int[,] outfit = CutsceneOutfits[MP];
            for (int component = 0; component < 12; component++)
            {
                Function.Call(Hash.SET_CUTSCENE_PED_COMPONENT_VARIATION, MP, component, outfit[component, 0], outfit[component, 1], ped.Model.Hash);
            }
        }

        /// <summary>
        /// Forward to GetPedOutfitCutscene, like the Set variants.
        /// </summary>
        void GetPedOutfitCutscene_MP2(string MP, Ped ped)
        {
            GetPedOutfitCutscene(MP, ped);
        }

        void GetPedOutfitCutscene_MP3(string MP, Ped ped)
        {
            GetPedOutfitCutscene(MP, ped);
        }

        void GetPedOutfitCutscene_MP4(string MP, Ped ped)
        {
            GetPedOutfitCutscene(MP, ped);
        }

        /// <summary>
        /// J key handler. When DID_CAM_MISS_COLLIDABLE is false and the handbrake control is held,
        /// it calls FORCE_CINEMATIC_CUT_GAMEPLAY_SETTINGS with true. With DEBUG on, it also reports
        /// vehicle details and copies a position to the clipboard.
        /// </summary>
        void onKeyDown(object sender, KeyEventArgs e)
        {

            if (e.KeyCode == Keys.J)
            {
                if (!Function.Call<bool>(Hash.DID_CAM_MISS_COLLIDABLE))
                {
                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                    {
                        Function.Call(Hash.FORCE_CINEMATIC_CUT_GAMEPLAY_SETTINGS, true);
                    }
                }
                if (DEBUG)
                {

                    if (Game.Player.Character != null)
                    {
                        Thread clipboardThread;
                        if (Game.Player.Character.IsInVehicle())
                        {
                            UI.Notify(Game.Player.Character.CurrentVehicle.IsSeatFree(VehicleSeat.LeftRear).ToString());
                            UI.Notify(Function.Call<int>(Hash.GET_VEHICLE_LIVERY, Game.Player.Character.CurrentVehicle).ToString());
                            if (Game.Player.Character.CurrentVehicle != null) UI.Notify(Game.Player.Character.CurrentVehicle.Model.Hash.ToString());

                            // Copies text in the form "Xf, Yf, Zf, heading", the literal form the
                            // Vector3 values in this script use, such as "935.6476f, 46.70987f,
                            // 81.09579f, 90".
                            clipboardThread = new Thread(() => Clipboard.SetText(Game.Player.Character.CurrentVehicle.Position.X + "f, " + Game.Player.Character.CurrentVehicle.Position.Y + "f, " + Game.Player.Character.CurrentVehicle.Position.Z + "f, " + Game.Player.Character.CurrentVehicle.Heading));
                        }
                        else

                        {
                            Function.Call(Hash.FORCE_CINEMATIC_CUT_GAMEPLAY_SETTINGS);
                            clipboardThread = new Thread(() => Clipboard.SetText(Game.Player.Character.Position.X + "f, " + Game.Player.Character.Position.Y + "f, " + Game.Player.Character.Position.Z + "f, " + Game.Player.Character.Heading));
                        }
                        // Clipboard.SetText needs a single-threaded apartment thread, so the text
                        // is set on a new STA thread, and Join blocks the key handler until it is
                        // done.
                        clipboardThread.SetApartmentState(ApartmentState.STA);
                        clipboardThread.Start();
                        clipboardThread.Join();


                    }

                }

            }

        }

        /// <summary>
        /// Runs on Aborted. It removes the casino and mission blips and deletes Thrax2 and the crew
        /// if set. It removes enemies through RemoveBikerPeds and RemoveCasinoPeds. It then
        /// restores the radar, clears the player's tasks, returns rendering to the gameplay camera,
        /// clears the wanted music flag and stops the score.
        /// </summary>
        void OnShutdown(object sender, EventArgs e)
        {
            if (CasinoBlip != null)
            {
                CasinoBlip.Remove();
            }

            if (Thrax2 != null)
            {
                Thrax2.Delete();
            }

            if (Michael != null)
            {
                Michael.Delete();
            }

            if (Franklin != null)
            {
                Franklin.Delete();
            }

            if (Trevor != null)
            {
                Trevor.Delete();
            }

            if (missionBlip != null)
            {
                missionBlip.Remove();
            }
            RemoveBikerPeds();
            RemoveCasinoPeds();
            Function.Call(Hash.DISPLAY_RADAR, true);
            Game.Player.Character.Task.ClearAll();
            World.RenderingCamera = null;
            Function.Call(Hash.SET_AUDIO_FLAG, "WantedMusicDisabled", false);
            Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_STOP_SCORE");
        }

        // A function that displays a help text on the screen
        public static void DisplayHelpText(string text)
        {
            // Builds the help message from one substring component; the trailing arguments are
            // passed as they stand.
            Function.Call(Hash.BEGIN_TEXT_COMMAND_DISPLAY_HELP, "STRING");
            Function.Call(Hash.ADD_TEXT_COMPONENT_SUBSTRING_PLAYER_NAME, text);
            Function.Call(Hash.END_TEXT_COMMAND_DISPLAY_HELP, 0, 0, 1, -1);
        }

        void Run_missionPass()
        {
            // Uses NativeUI's BigMessageThread to show the mission passed banner; cutscene cases
            // 3, 6 and 9 call this.
            BigMessageThread.MessageInstance.ShowMissionPassedMessage("Mission Passed");
        }

        static float Speed = 0.0f;
    }
}
