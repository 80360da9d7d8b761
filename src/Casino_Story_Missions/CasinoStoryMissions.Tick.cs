/*
 * Runs every game frame to drive the casino mission chain: first the always-on parts (the casino
 * blip, the penthouse purchase, and the fade-and-teleport doors for the casino and the penthouse),
 * then two switches. The cutsceneswitch switch starts a cutscene once and then does the setup that
 * follows it. The missionProgress switch runs the current mission step and, when its goal is met,
 * sets cutsceneswitch and requests the next cutscene by name. Because the cutscene switch comes
 * first, a value set by a mission state is acted on during the following tick. MissionPhase is
 * saved at checkpoints so the constructor can resume there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GTA;
using GTA.Math;
using GTA.Native;
using NativeUI;

namespace CasinoStoryMissions
{
    public partial class CasinoStoryMissions : Script
    {
        /// <summary>
        /// Subscribed to Tick in the constructor. The Script.Wait calls inside the door and
        /// cutscene blocks pause this handler for their full length, up to 138 s in one case.
        /// During that time the game keeps running, but no marker, prompt or mission check in this
        /// method is evaluated, because the rest of the method only continues once the wait
        /// returns.
        /// </summary>
        private void onTick(object sender, EventArgs e)
        {
            // These two run on every tick before any casino or mission logic, whatever
            // missionProgress holds. In the TaoChengFind and TaoChengDeliver states the mission
            // switch calls CheckBikerPeds a second time, so it runs twice on those ticks.
            CheckBikerPeds();
            TeamCombatStatus();

            // The casino map blip is made on the first tick, not in the constructor, and the null
            // test keeps it to one blip because the field stays set afterwards. It sits at
            // locationBlip, which has the same coordinates as the casino door marker caslocation;
            // sprite and colour are raw numeric casts of the library enums.
            if (CasinoBlip == null)
            {
                CasinoBlip = World.CreateBlip(locationBlip);
                CasinoBlip.Sprite = (BlipSprite)679;
                CasinoBlip.Name = "Casino";
                CasinoBlip.Color = (BlipColor)50;
            }
            // Purchase path, active only while the penthouse isn't owned. In that state the OWNED
            // key is written as false and the ini is saved on every tick, not only when the value
            // changes. The blue marker shows within 30 units of pentlocation and the buy prompt
            // within 2 units, the same radii every door below uses.
            if (!penthousebought)
            {
                Config.SetValue<bool>("PentHouse", "OWNED", penthousebought);
                Config.Save();
                if ((Game.Player.Character.Position.DistanceTo(pentlocation) < 30f))
                {
                    World.DrawMarker(MarkerType.VerticalCylinder, pentlocation, Vector3.Zero, Vector3.Zero, new Vector3(2f, 2f, 1f), Color.Blue);
                }
                if (Game.Player.Character.Position.DistanceTo(pentlocation) < 2f)
                {
                    // Help prompts are rate-limited through the shared lastHelpTime, so all
                    // prompts in this method together show at most once per helpInterval (5000
                    // ms). For example, a prompt shown at GameTime 20000 blocks every other prompt
                    // until GameTime passes 25000, so walking from one door to another can delay
                    // the second prompt by up to 5 s.
                    if (Game.GameTime > lastHelpTime + helpInterval)
                    {
                        lastHelpTime = Game.GameTime;
                        DisplayHelpText("Press ~INPUT_CONTEXT~ to Buy The Penthouse ($~g~1,300,000~w~$)");
                    }
                    // The purchase needs a just-pressed Context control and at least 1,300,000 in
                    // cash; with less money the press is ignored and no message is shown. Money is
                    // deducted first, then penthousebought is set and saved. From the owned-door
                    // blocks further down this same tick, the owned penthouse logic takes over,
                    // and this unowned block is skipped on later ticks.
                    if (Game.IsControlJustPressed(2, GTA.Control.Context) && Game.Player.Money >= 1300000)
                    {
                        // This unnamed native call also comes right after every door teleport and
                        // before several of the cutscene requests in the mission switch.
                        Function.Call((Hash)0x6178F68A87A4D3A0);
                        Game.Player.Money -= 1300000;
                        penthousebought = true;
                        Config.SetValue<bool>("PentHouse", "OWNED", penthousebought);
                        Config.Save();
                    }
                }
            }
            // DriverSpeed is called with the Thrax car only when both the car and its driver
            // exist. Before cutscene case 4 spawns the Thrax, this call is skipped.
            if (Thrax != null && Thrax.Driver != null)
                DriverSpeed(Thrax.Driver, Thrax);
            // Casino entrance. The marker shows within 30 units of caslocation and the enter
            // prompt within 2 units.
            if (Game.Player.Character.Position.DistanceTo(caslocation) < 30f)
            {
                World.DrawMarker(MarkerType.VerticalCylinder, caslocation, Vector3.Zero, Vector3.Zero, new Vector3(2f, 2f, 1f), Color.Blue);
            }
            if (Game.Player.Character.Position.DistanceTo(caslocation) < 2f)
            {
                if (Game.GameTime > lastHelpTime + helpInterval)
                {
                    lastHelpTime = Game.GameTime;
                    DisplayHelpText("Press ~INPUT_CONTEXT~ to Enter the Casino");
                }
                // Every door uses the same sequence. The player is frozen so input can't move
                // them, the screen fades out over 600 ms, and a 3000 ms wait outlasts that fade.
                // Then the player is moved, there is a 2000 ms wait, and the player is unfrozen
                // while the screen fades in over 300 ms. The handler is paused for about 5 s in
                // total, so the move happens on a black screen.
                if (Game.IsControlJustPressed(2, GTA.Control.Context))
                {
                    Game.Player.Character.FreezePosition = true;
                    Game.FadeScreenOut(600);
                    Script.Wait(3000);
                    // Casino interior arrival point. It is also the centre of the exit trigger
                    // below, but leaving needs a new Context press, so arriving doesn't send the
                    // player straight back out.
                    Game.Player.Character.Position = new Vector3(1089.954f, 207.6172f, -48.99976f);
                    Script.Wait(2000);
                    Game.Player.Character.FreezePosition = false;
                    Game.FadeScreenIn(300);
                    Function.Call((Hash)0x6178F68A87A4D3A0);
                }
            }
            // Casino exit. The trigger centre is the interior arrival point, while the marker is
            // drawn one unit lower on Z (-49.99976 against -48.99976).
            if (Game.Player.Character.Position.DistanceTo(new Vector3(1089.954f, 207.6172f, -48.99976f)) < 30f)
            {
                World.DrawMarker(MarkerType.VerticalCylinder, new Vector3(1089.954f, 207.6172f, -49.99976f), Vector3.Zero, Vector3.Zero, new Vector3(2f, 2f, 1f), Color.Blue);
            }
            if (Game.Player.Character.Position.DistanceTo(new Vector3(1089.954f, 207.6172f, -48.99976f)) < 2f)
            {
                if (Game.GameTime > lastHelpTime + helpInterval)
                {
                    lastHelpTime = Game.GameTime;
                    DisplayHelpText("Press ~INPUT_CONTEXT~ to Exit The Casino");
                }
                if (Game.IsControlJustPressed(2, GTA.Control.Context))
                {
                    Game.Player.Character.FreezePosition = true;
                    Game.FadeScreenOut(600);
                    Script.Wait(3000);
                    // Leaving puts the player back on caslocation, inside the 2-unit entry
                    // trigger; only a fresh Context press there re-enters.
                    Game.Player.Character.Position = new Vector3(935.6476f, 46.70987f, 81.09579f);
                    Script.Wait(2000);
                    Game.Player.Character.FreezePosition = false;
                    Game.FadeScreenIn(300);
                    Function.Call((Hash)0x6178F68A87A4D3A0);
                }
            }
            // Owned-penthouse door at the same pentlocation the purchase marker used. The
            // penthousebought test makes this block and the unowned block mutually exclusive on
            // every tick after the purchase.
            if (penthousebought && Game.Player.Character.Position.DistanceTo(pentlocation) < 30f)
            {
                World.DrawMarker(MarkerType.VerticalCylinder, pentlocation, Vector3.Zero, Vector3.Zero, new Vector3(2f, 2f, 1f), Color.Blue);
            }
            if (penthousebought && Game.Player.Character.Position.DistanceTo(pentlocation) < 2f)
            {
                if (Game.GameTime > lastHelpTime + helpInterval)
                {
                    lastHelpTime = Game.GameTime;
                    DisplayHelpText("Press ~INPUT_CONTEXT~ to Enter Your Penthouse");
                }
                if (Game.IsControlJustPressed(2, GTA.Control.Context))
                {
                    Game.Player.Character.FreezePosition = true;
                    Game.FadeScreenOut(600);
                    Script.Wait(3000);
                    // Penthouse interior point. Cutscene cases 3, 6 and 9 also end by moving the
                    // player here, and cutscene5location, which starts the first cutscene, lies
                    // about 7.5 units away (976, 63 against 980.2, 56.8).
                    Game.Player.Character.Position = new Vector3(980.2241f, 56.81559f, 116.1642f);
                    Script.Wait(2000);
                    Game.Player.Character.FreezePosition = false;
                    Game.FadeScreenIn(300);
                    Function.Call((Hash)0x6178F68A87A4D3A0);
                }
            }
            // Penthouse exit, with the marker again one unit below the trigger point. It returns
            // the player to pentlocation, which is about 10 units from caslocation and so outside
            // the casino door's 2-unit trigger.
            if (penthousebought && Game.Player.Character.Position.DistanceTo(new Vector3(980.2241f, 56.81559f, 116.1642f)) < 30f)
            {
                World.DrawMarker(MarkerType.VerticalCylinder, new Vector3(980.2241f, 56.81559f, 115.1642f), Vector3.Zero, Vector3.Zero, new Vector3(2f, 2f, 1f), Color.Blue);
            }
            if (penthousebought && Game.Player.Character.Position.DistanceTo(new Vector3(980.2241f, 56.81559f, 116.1642f)) < 2f)
            {
                if (Game.GameTime > lastHelpTime + helpInterval)
                {
                    lastHelpTime = Game.GameTime;
                    DisplayHelpText("Press ~INPUT_CONTEXT~ to Exit Your Penthouse");
                }
                if (Game.IsControlJustPressed(2, GTA.Control.Context))
                {
                    Game.Player.Character.FreezePosition = true;
                    Game.FadeScreenOut(600);
                    Script.Wait(3000);
                    Game.Player.Character.Position = pentlocation;
                    Script.Wait(2000);
                    Game.Player.Character.FreezePosition = false;
                    Game.FadeScreenIn(300);
                    Function.Call((Hash)0x6178F68A87A4D3A0);
                }
            }
            // A new UIText is built every tick from the enum name of missionProgress, for example
            // "TaoChengFind". It is drawn at the top-left (10, 10) only when DEBUG was read as
            // true from the ini.
            myUIText = new UIText(missionProgress.ToString(), new Point(10, 10), 0.4f, Color.WhiteSmoke, 0, false);

            if(DEBUG)
                myUIText.Draw();
            // One-shot cutscene handler. cutsceneswitch is -1 when idle; a mission state sets it
            // to 1–9 together with REQUEST_CUTSCENE, and every case resets it to -1 at its end. So
            // a case body runs only on the tick after it was set. If the cutscene hasn't loaded by
            // then, the case does nothing and runs again only if the mission state sets the value
            // again.
            switch (cutsceneswitch)
            {
                case 1:
                    // Every case first makes sure the three crew peds exist and are dressed. Each
                    // _Cutscene method creates its ped only while its field is null, so repeated
                    // calls reuse the same peds and only re-apply the outfit.
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    // Nothing below runs unless all three crew peds exist. If a CreatePed failed,
                    // the field stays null and the case falls straight through to the reset.
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        // HAS_CUTSCENE_LOADED reports on the cutscene named in the mission state's
                        // REQUEST_CUTSCENE. If loading takes longer than one tick, this check
                        // fails and the case ends with cutsceneswitch reset.
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            // The start block runs only when no cutscene is playing. Outfits are
                            // read from the live peds before registration. Then each ped is bound
                            // to a cutscene entity name: the player to MP_1, and Michael, Franklin
                            // and Trevor to MP_2, MP_3 and MP_4.
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                // SetPedOutfitCutscene stores components 0–11 of the ped in
                                // CutsceneOutfits under the entity name. GetPedOutfitCutscene
                                // later reads that entry, so these calls must come before the
                                // matching Get calls or the dictionary lookup throws.
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                // The registration arguments after the entity name (0, 0, 64) are
                                // passed as they stand in every case.
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                // After START_CUTSCENE the script waits 50 ms and only then
                                // applies the stored outfits to the cutscene entities through
                                // SET_CUTSCENE_PED_COMPONENT_VARIATION, keyed by the same MP
                                // names.
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            // While the cutscene plays, the three crew peds are made visible. This
                            // check runs on the same tick as the start, after the 50 ms wait.
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            // The follow-up is gated on HAS_CUTSCENE_FINISHED being false, and it
                            // runs within the same tick as the start block above.
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                // First checkpoint. missionProgress goes to NotStarted and
                                // MissionPhase 2 is saved, so on reload the constructor maps phase
                                // 2 back to NotStarted and the player resumes at the first start
                                // prompt at BakersOffice.
                                missionProgress = missionState.NotStarted;
                                MissionPhase = 2;
                                Config.SetValue<int>("Mission", "MissionStage", MissionPhase);
                                Config.Save();
                                // The skip check is reached only once, at the end of the
                                // follow-up. It stops the cutscene only if one is still playing
                                // and the handbrake control is held at that exact moment.
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    // Reset to idle in every outcome, loaded or not, so one trigger never runs
                    // this case body twice.
                    cutsceneswitch = -1;
                    break;
                // Case 2 follows the first start prompt at BakersOffice. Its start sequence
                // matches case 1; the follow-up spawns a car, moves the player and crew to the
                // casino door, and opens the biker stage.
                case 2:
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                // Pauses the handler for 76,000 ms before any setup, so the
                                // vehicle spawn, music change and teleport below happen that long
                                // after the cutscene start.
                                Script.Wait(76000);
                                // The Enus car is created only while the field is null, at a fixed
                                // spot near the casino, and is then turned, given a blip and
                                // coloured. The model, sprite and colour are raw numbers.
                                if (Enus == null)
                                {
                                    Enus = World.CreateVehicle((VehicleHash)(-1930048799), new Vector3(919.143f, 58.98138f, 80.89911f));
                                }
                                if(Enus != null)
                                { 
                                    Enus.Heading = 328.9829f;
                                    Enus.AddBlip();
                                    Enus.CurrentBlip.Sprite = (BlipSprite)225;
                                    Enus.CurrentBlip.Color = (BlipColor)54;
                                }
                                // The WantedMusicDisabled audio flag is set here; OnShutdown
                                // clears it again.
                                Function.Call(Hash.SET_AUDIO_FLAG, "WantedMusicDisabled", true);
                                CasinoTrack1();
                                // A longer form of the door sequence, with 10,000 ms on black
                                // before the player is placed on the casino door point.
                                Game.Player.Character.FreezePosition = true;
                                Game.FadeScreenOut(600);
                                Script.Wait(10000);
                                Game.Player.Character.Position = new Vector3(935.6476f, 46.70987f, 81.09579f);
                                Script.Wait(2000);
                                Game.Player.Character.FreezePosition = false;
                                Game.FadeScreenIn(300);
                                // AgathaBakerVL1 is a SoundPlayer whose Play starts the wav
                                // without blocking. BikerSpawn stops it once the player reaches
                                // the biker area.
                                AgathaBakerVL1.Play();
                                // These place the crew beside the casino door, arm them and add
                                // them to the player's group.
                                Michael_Ped();
                                Franklin_Ped();
                                Trevor_Ped();
                                // This blip marks the biker area. BikerSpawn measures the player's
                                // distance to these same literal coordinates (within 5 units), not
                                // to the blip object.
                                missionBlip = World.CreateBlip(new Vector3(1646.037f, 3572.099f, 35.54219f));
                                // This is the only place in this file that sets BikerSpawn.
                                missionProgress = missionState.BikerSpawn;
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    cutsceneswitch = -1;
                    break;
                // Case 3 is requested from TaoChengDeliver and closes the first mission. It clears
                // that mission's entities, shows the pass message and saves phase 3.
                case 3:
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                // Cleanup before the 18,052 ms wait: the Enus car if present, the
                                // music score, TaoCheng, the biker enemies and the blip. TaoCheng
                                // and missionBlip are used without a null test, so this depends on
                                // TaoChengFind having set them.
                                if (Enus != null)
                                {
                                    Enus.Delete();
                                }
                                Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_STOP_SCORE");
                                TaoCheng.Delete();
                                RemoveBikerPeds();
                                missionBlip.Remove();
                                Script.Wait(18052);
                                // Run_missionPass shows the big mission passed message. Then the
                                // player is moved to the penthouse interior point after 10 s on a
                                // black screen.
                                Run_missionPass();
                                Game.Player.Character.FreezePosition = true;
                                Game.FadeScreenOut(600);
                                Script.Wait(10000);
                                Game.Player.Character.Position = new Vector3(980.2241f, 56.81559f, 116.1642f);
                                Script.Wait(2000);
                                Game.Player.Character.FreezePosition = false;
                                Game.FadeScreenIn(300);
                                // The crew are put on the player's new position so they arrive in
                                // the penthouse with the player.
                                Michael.Position = Game.Player.Character.Position;
                                Franklin.Position = Game.Player.Character.Position;
                                Trevor.Position = Game.Player.Character.Position;
                                // Second checkpoint: NotStarted2 now, with MissionPhase 3 saved,
                                // which the constructor maps back to NotStarted2.
                                missionProgress = missionState.NotStarted2;
                                MissionPhase = 3;
                                Config.SetValue<int>("Mission", "MissionStage", MissionPhase);
                                Config.Save();
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    cutsceneswitch = -1;
                    break;
                // Case 4 follows the second BakersOffice prompt. After a 56,000 ms wait it sets up
                // the casino interior stage: the crew, the Thrax car, and Vincent, who leads the
                // player to the fight.
                case 4:
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                Script.Wait(56000);
                                CasinoTrack1_1();
                                Game.Player.Character.FreezePosition = true;
                                Game.FadeScreenOut(600);
                                Script.Wait(10000);
                                // The player lands exactly on BakersOffice. The _Ped calls first
                                // put the crew beside the casino door, and the three position
                                // writes after them move the crew to fixed spots a few units from
                                // the player.
                                Game.Player.Character.Position = new Vector3(1131.738f, 264.2438f, -51.03573f);
                                Script.Wait(2000);
                                Game.Player.Character.FreezePosition = false;
                                Game.FadeScreenIn(300);
                                Michael_Ped();
                                Franklin_Ped();
                                Trevor_Ped();
                                Michael.Position = new Vector3(1130.594f, 266.5862f, -51.03573f);
                                Franklin.Position = new Vector3(1131.869f, 261.2918f, -51.03574f);
                                Trevor.Position = new Vector3(1128.774f, 264.8211f, -51.03574f);
                                // Thrax is created once inside the casino interior if the field is
                                // still null. InstallModKit comes before the colour writes, and
                                // the colours are raw numbers.
                                if (Thrax == null)
                                {
                                    Thrax = World.CreateVehicle(VehicleHash.Thrax, new Vector3(1099.86f, 220.154f, -48.74865f));
                                }
                                if (Thrax != null)
                                {
                                    Thrax.Heading = 140.8324f;
                                    Thrax.InstallModKit();
                                    Thrax.PrimaryColor = (VehicleColor)38;
                                    Thrax.SecondaryColor = (VehicleColor)38;
                                    Thrax.PearlescentColor = (VehicleColor)36;
                                }
                                // Vincent is created once from a numeric model. He is invincible,
                                // keeps his task and ignores events. He walks to the point that
                                // FollowVincent compares his position with (within 5 units) to
                                // start the fight.
                                if (Vincent == null)
                                {
                                    Vincent = World.CreatePed((PedHash)736659122, new Vector3(1136.239f, 264.4469f, -51.03574f));
                                }
                                if (Vincent != null)
                                {
                                    Vincent.IsInvincible = true;
                                    Vincent.Heading = 272.6549f;
                                    Vincent.Task.GoTo(new Vector3(1118.9f, 236.7788f, -49.84077f));
                                    Vincent.AlwaysKeepTask = true;
                                    Vincent.BlockPermanentEvents = true;
                                    // Putting Vincent in playersTeam places him on the crew's side
                                    // of the hate relation set later between enemiesTeam and
                                    // playersTeam.
                                    Vincent.RelationshipGroup = playersTeam;
                                }
                                // The crew are added to the player's group again with never-leave
                                // set, repeating what the _Ped calls did before their positions
                                // were overridden.
                                var playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Game.Player.Character);
                                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Michael, playerGroup);
                                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, Michael, true);
                                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Franklin, playerGroup);
                                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, Franklin, true);
                                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Trevor, playerGroup);
                                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, Trevor, true);
                                VincentVL1.Play();
                                // VincentVL1 starts and the mission moves to FollowVincent, whose
                                // trigger is Vincent's arrival, not the player's.
                                missionProgress = missionState.FollowVincent;
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    cutsceneswitch = -1;
                    break;
                // Case 5 is requested on every tick of ThraxCarSteal. Besides the usual four peds
                // it registers the Thrax car as the cutscene entity "Thrax", so the Thrax field
                // from case 4 is expected to be set when this runs.
                case 5:
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Thrax, "Thrax", 0, 0, 64);
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                // After a 30,086 ms wait the chase is built. A second, invincible
                                // Thrax gets a blip named "Thrax" and a spawned driver cruising at
                                // speed 20. Then four bikes of one model are placed about 40 units
                                // from caslocation.
                                Script.Wait(30086);
                                if (Thrax2 == null)
                                {
                                    // RequestModel is applied to the model before CreateVehicle
                                    // here, unlike the Thrax spawn in case 4.
                                    Thrax2 = World.CreateVehicle(RequestModel(VehicleHash.Thrax), new Vector3(568.9315f, 73.90067f, 95.13324f));
                                }
                                if(Thrax2 != null)
                                { 
                                    Thrax2.IsInvincible = true;
                                    Thrax2.Heading = 64.75058f;
                                    Thrax2.AddBlip();
                                    Thrax2.CurrentBlip.Sprite = BlipSprite.Standard;
                                    Thrax2.CurrentBlip.Color = (BlipColor)54;
                                    Thrax2.CurrentBlip.Name = "Thrax";
                                    Thrax2.InstallModKit();
                                    Thrax2.PrimaryColor = (VehicleColor)38;
                                    Thrax2.SecondaryColor = (VehicleColor)38;
                                    Thrax2.PearlescentColor = (VehicleColor)36;
                                    Thrax2.CreatePedOnSeat(VehicleSeat.Driver, (PedHash)(-1575488699));
                                    Thrax2.Driver.Task.CruiseWithVehicle(Thrax2, 20f);
                                    // ThraxRecover2 is set here, but the assignment to
                                    // ThraxRecover after the bikes overrides it. ThraxRecover then
                                    // moves to ThraxRecover2 on a later tick, once all five
                                    // vehicle fields are set.
                                    missionProgress = missionState.ThraxRecover2;
                                }
                                if (Bike1 == null)
                                {
                                    Bike1 = World.CreateVehicle((VehicleHash)(-255678177), new Vector3(900.7782f, 23.29274f, 79.29437f));
                                }
                                if (Bike2 == null)
                                {
                                    Bike2 = World.CreateVehicle((VehicleHash)(-255678177), new Vector3(898.9941f, 26.98499f, 79.466f));
                                }
                                if (Bike3 == null)
                                {
                                    Bike3 = World.CreateVehicle((VehicleHash)(-255678177), new Vector3(904.4698f, 30.44039f, 79.90998f));
                                }
                                if (Bike4 == null)
                                {
                                    Bike4 = World.CreateVehicle((VehicleHash)(-255678177), new Vector3(903.7618f, 35.65428f, 80.21767f));
                                }
                                // The player goes on Bike1 with weapon switching re-enabled;
                                // FollowVincent had turned it off.
                                if (Bike1 != null)
                                {
                                    Bike1.Heading = 149.9961f;
                                    Game.Player.Character.SetIntoVehicle(Bike1, VehicleSeat.Driver);
                                    Game.Player.Character.CanSwitchWeapons = true;
                                }
                                if (Bike2 != null)
                                {
                                    Bike2.Heading = 149.9961f;
                                    Michael.SetIntoVehicle(Bike2, VehicleSeat.Driver);
                                    // Each crew member drives one of Bikes 2–4 and chases Thrax2's
                                    // driver. Each keeps that task, gets a pistol with 10,000
                                    // rounds and can't be knocked off the bike. Thrax2.Driver is
                                    // read here without a null test.
                                    Bike2.Driver.Task.VehicleChase(Thrax2.Driver);
                                    Bike2.Driver.AlwaysKeepTask = true;
                                    Bike2.Driver.BlockPermanentEvents = true;
                                    Bike2.Driver.Weapons.Give(WeaponHash.Pistol, 10000, true, true);
                                    Bike2.Driver.CanBeKnockedOffBike = false;
                                }
                                if (Bike3 != null)
                                {
                                    Bike3.Heading = 149.9961f;
                                    Franklin.SetIntoVehicle(Bike3, VehicleSeat.Driver);
                                    Bike3.Driver.Task.VehicleChase(Thrax2.Driver);
                                    Bike3.Driver.AlwaysKeepTask = true;
                                    Bike3.Driver.BlockPermanentEvents = true;
                                    Bike3.Driver.Weapons.Give(WeaponHash.Pistol, 10000, true, true);
                                    Bike3.Driver.CanBeKnockedOffBike = false;
                                }
                                if (Bike4 != null)
                                {
                                    Bike4.Heading = 149.9961f;
                                    Trevor.SetIntoVehicle(Bike4, VehicleSeat.Driver);
                                    Bike4.Driver.Task.VehicleChase(Thrax2.Driver);
                                    Bike4.Driver.AlwaysKeepTask = true;
                                    Bike4.Driver.BlockPermanentEvents = true;
                                    Bike4.Driver.Weapons.Give(WeaponHash.Pistol, 10000, true, true);
                                    Bike4.Driver.CanBeKnockedOffBike = false;
                                }
                                missionProgress = missionState.ThraxRecover;
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    cutsceneswitch = -1;
                    break;
                // Case 6 is requested once the Thrax is back at the casino. It removes the chase
                // leftovers, shows the pass message and saves phase 4.
                case 6:
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                // The blip removed here is the delivery blip from ThraxRecover2.
                                // Thrax2 is deleted if present; after 42,030 ms the pass message
                                // and the 10 s move to the penthouse follow.
                                missionBlip.Remove();
                                if (Thrax2 != null)
                                {
                                    Thrax2.Delete();
                                }
                                Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_STOP_SCORE");
                                Script.Wait(42030);
                                Run_missionPass();
                                Game.Player.Character.FreezePosition = true;
                                Game.FadeScreenOut(600);
                                Script.Wait(10000);
                                Game.Player.Character.Position = new Vector3(980.2241f, 56.81559f, 116.1642f);
                                Script.Wait(2000);
                                Game.Player.Character.FreezePosition = false;
                                Game.FadeScreenIn(300);
                                Michael.Position = Game.Player.Character.Position;
                                Franklin.Position = Game.Player.Character.Position;
                                Trevor.Position = Game.Player.Character.Position;
                                // Third checkpoint: NotStarted3, with MissionPhase 4 saved for the
                                // constructor to map back.
                                missionProgress = missionState.NotStarted3;
                                MissionPhase = 4;
                                Config.SetValue<int>("Mission", "MissionStage", MissionPhase);
                                Config.Save();
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    cutsceneswitch = -1;
                    break;
                // Case 7 follows the third BakersOffice prompt and sets up an escorted drive in
                // two vehicles.
                case 7:
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                // The blip is created before the 49,000 ms wait. DriveToMansion
                                // measures both vehicles against this blip's position.
                                missionBlip = World.CreateBlip(new Vector3(-1893.21f, 2047.7f, 140.8234f));
                                Script.Wait(49000);
                                CasinoTrack1_2();
                                Game.Player.Character.FreezePosition = true;
                                Game.FadeScreenOut(600);
                                Script.Wait(10000);
                                Michael_Ped();
                                Franklin_Ped();
                                Trevor_Ped();
                                // The same unnamed native is called on each crew ped here and in
                                // FollowVincent.
                                Function.Call((Hash)0xED74007FFB146BC2, Michael);
                                Function.Call((Hash)0xED74007FFB146BC2, Franklin);
                                Function.Call((Hash)0xED74007FFB146BC2, Trevor);
                                // Transport1 is the player's vehicle, created once from a numeric
                                // model. TaoCheng2 sits in the left rear and TaoChengTranslator in
                                // the right rear; both keep their tasks and ignore events, and the
                                // player is set as driver. The seat peds are reached again through
                                // GetPedOnSeat, not through the fields.
                                if (Transport1 == null)
                                {
                                    Transport1 = World.CreateVehicle((VehicleHash)906642318, new Vector3(883.3136f, 20.8777f, 78.3585f));
                                }
                                if (Transport1 != null)
                                {
                                    Transport1.Heading = 57.7604f;
                                    Transport1.AddBlip();
                                    Transport1.CurrentBlip.Sprite = BlipSprite.Standard;
                                    Transport1.CurrentBlip.Color = (BlipColor)54;
                                    TaoCheng2 = Transport1.CreatePedOnSeat(VehicleSeat.LeftRear, (PedHash)1506159504);
                                    TaoChengTranslator = Transport1.CreatePedOnSeat(VehicleSeat.RightRear, (PedHash)(-466413665));
                                    Transport1.GetPedOnSeat(VehicleSeat.RightRear).AlwaysKeepTask = true;
                                    Transport1.GetPedOnSeat(VehicleSeat.RightRear).BlockPermanentEvents = true;
                                    Transport1.GetPedOnSeat(VehicleSeat.LeftRear).AlwaysKeepTask = true;
                                    Transport1.GetPedOnSeat(VehicleSeat.LeftRear).BlockPermanentEvents = true;
                                    Game.Player.Character.SetIntoVehicle(Transport1, VehicleSeat.Driver);
                                }
                                // Transport2 carries the crew: Michael drives, Franklin sits
                                // beside him and Trevor in the left rear. One extra invincible ped
                                // goes in the right rear, and case 8 later deletes it by seat.
                                if (Transport2 == null)
                                {
                                    Transport2 = World.CreateVehicle((VehicleHash)906642318, new Vector3(891.0463f, 15.8762f, 78.4106f));
                                }
                                if (Transport2 != null)
                                {
                                    Transport2.Heading = 57.7604f;
                                    Transport2.AddBlip();
                                    Transport2.CurrentBlip.Sprite = BlipSprite.Standard;
                                    Transport2.CurrentBlip.Color = (BlipColor)54;
                                    Michael.SetIntoVehicle(Transport2, VehicleSeat.Driver);
                                    Franklin.SetIntoVehicle(Transport2, VehicleSeat.Passenger);
                                    Trevor.SetIntoVehicle(Transport2, VehicleSeat.LeftRear);
                                    Transport2.CreatePedOnSeat(VehicleSeat.RightRear, (PedHash)1855569864);
                                    Transport2.GetPedOnSeat(VehicleSeat.RightRear).AlwaysKeepTask = true;
                                    Transport2.GetPedOnSeat(VehicleSeat.RightRear).BlockPermanentEvents = true;
                                    Transport2.GetPedOnSeat(VehicleSeat.RightRear).IsInvincible = true;
                                    Transport2.GetPedOnSeat(VehicleSeat.LeftRear).AlwaysKeepTask = true;
                                    Transport2.GetPedOnSeat(VehicleSeat.LeftRear).BlockPermanentEvents = true;
                                    Transport2.GetPedOnSeat(VehicleSeat.Passenger).AlwaysKeepTask = true;
                                    Transport2.GetPedOnSeat(VehicleSeat.Passenger).BlockPermanentEvents = true;
                                }
                                Script.Wait(2000);
                                Game.Player.Character.FreezePosition = false;
                                Game.FadeScreenIn(300);
                                TaoChengsVL1.Play();
                                // After the fade-in, Transport2's driver (Michael) is tasked to
                                // escort Transport1 through TASK_VEHICLE_ESCORT. The speed
                                // argument is 60, and the other numbers are passed as they stand.
                                Function.Call(Hash.TASK_VEHICLE_ESCORT, Transport2.Driver, Transport2, Transport1, -1, 60f, 6, 10f, 0, 0);
                                Transport2.Driver.AlwaysKeepTask = true;
                                Transport2.Driver.BlockPermanentEvents = true;
                                missionProgress = missionState.DriveToMansion;
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    cutsceneswitch = -1;
                    break;
                // Case 8 fires when both vehicles reach the mansion blip. After a very long wait
                // it stages the shootout by placing everyone at fixed points.
                case 8:
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                // Transport2 and its right-rear ped are removed before the wait,
                                // the ped first, through its seat.
                                if (Transport2 != null)
                                {
                                    Transport2.GetPedOnSeat(VehicleSeat.RightRear).Delete();
                                    Transport2.Delete();
                                }
                                // The handler pauses 138,034 ms, starts CasinoTrack3, pauses
                                // another 7000 ms, and only then fades out; this fade holds for
                                // 5000 ms.
                                Script.Wait(138034);
                                CasinoTrack3();
                                Script.Wait(7000);
                                Game.Player.Character.FreezePosition = true;
                                Game.FadeScreenOut(600);
                                Script.Wait(5000);
                                // Player, crew, TaoCheng2 and the translator are set to fixed
                                // points within a few units of each other. The two TaoCheng peds
                                // cower for 1,500,000 ms, keep that task and are made invincible.
                                Game.Player.Character.Position = new Vector3(-1873.105f, 2084.594f, 140.9947f);
                                Michael.Position = new Vector3(-1874.109f, 2081.833f, 140.9954f);
                                Franklin.Position = new Vector3(-1874.917f, 2079.611f, 140.996f);
                                Trevor.Position = new Vector3(-1875.83f, 2077.098f, 140.9966f);
                                TaoCheng2.Position = new Vector3(-1875.567f, 2087.105f, 140.9943f);
                                TaoChengTranslator.Position = new Vector3(-1873.713f, 2086.44f, 140.9943f);
                                TaoCheng2.Task.Cower(1500000);
                                TaoCheng2.AlwaysKeepTask = true;
                                TaoCheng2.BlockPermanentEvents = true;
                                TaoChengTranslator.Task.Cower(1500000);
                                TaoChengTranslator.AlwaysKeepTask = true;
                                TaoChengTranslator.BlockPermanentEvents = true;
                                TaoCheng2.IsInvincible = true;
                                TaoChengTranslator.IsInvincible = true;
                                Script.Wait(3000);
                                Game.Player.Character.FreezePosition = false;
                                Game.FadeScreenIn(300);
                                // The table prop created in DriveToMansion is deleted after the
                                // fade-in.
                                if(Table != null)
                                { 
                                    Table.Delete();
                                }
                                // Each crew ped gets combat movement and ability value 2, then a
                                // fight task against enemiesTeam that it keeps and doesn't drop
                                // for events.
                                Function.Call(Hash.SET_PED_COMBAT_MOVEMENT, Michael, 2);
                                Function.Call(Hash.SET_PED_COMBAT_ABILITY, Michael, 2);
                                Function.Call(Hash.SET_PED_COMBAT_MOVEMENT, Franklin, 2);
                                Function.Call(Hash.SET_PED_COMBAT_ABILITY, Franklin, 2);
                                Function.Call(Hash.SET_PED_COMBAT_MOVEMENT, Trevor, 2);
                                Function.Call(Hash.SET_PED_COMBAT_ABILITY, Trevor, 2);
                                Michael.Task.FightAgainstHatedTargets(enemiesTeam);
                                Michael.AlwaysKeepTask = true;
                                Michael.BlockPermanentEvents = true;
                                Franklin.Task.FightAgainstHatedTargets(enemiesTeam);
                                Franklin.AlwaysKeepTask = true;
                                Franklin.BlockPermanentEvents = true;
                                Trevor.Task.FightAgainstHatedTargets(enemiesTeam);
                                Trevor.AlwaysKeepTask = true;
                                Trevor.BlockPermanentEvents = true;
                                var playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Game.Player.Character);
                                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Michael, playerGroup);
                                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, Michael, true);
                                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Franklin, playerGroup);
                                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, Franklin, true);
                                Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Trevor, playerGroup);
                                Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, Trevor, true);
                                // Wave1Spawn is handled by the mission switch later in this same
                                // tick, so the first wave spawns right after this case.
                                missionProgress = missionState.Wave1Spawn;
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    cutsceneswitch = -1;
                    break;
                // Case 9 ends the third mission. Vehicles and the TaoCheng pair are removed, the
                // pass message shows and phase 5 is saved.
                case 9:
                    Michael_Ped_Cutscene();
                    Franklin_Ped_Cutscene();
                    Trevor_Ped_Cutscene();
                    if (Michael != null && Franklin != null && Trevor != null)
                    {
                        if (Function.Call<bool>(Hash.HAS_CUTSCENE_LOADED))
                        {
                            if (!Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                CutscenePed1 = Game.Player.Character;
                                SetPedOutfitCutscene("MP_1", Game.Player.Character);
                                SetPedOutfitCutscene_MP2("MP_2", Michael);
                                SetPedOutfitCutscene_MP3("MP_3", Franklin);
                                SetPedOutfitCutscene_MP4("MP_4", Trevor);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Game.Player.Character, "MP_1", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Michael, "MP_2", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Franklin, "MP_3", 0, 0, 64);
                                Function.Call(Hash.REGISTER_ENTITY_FOR_CUTSCENE, Trevor, "MP_4", 0, 0, 64);
                                Function.Call(Hash.START_CUTSCENE, 0);
                                Script.Wait(50);
                                GetPedOutfitCutscene("MP_1", Game.Player.Character);
                                GetPedOutfitCutscene_MP2("MP_2", Michael);
                                GetPedOutfitCutscene_MP3("MP_3", Franklin);
                                GetPedOutfitCutscene_MP4("MP_4", Trevor);
                            }
                            if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                            {
                                Michael.IsVisible = true;
                                Franklin.IsVisible = true;
                                Trevor.IsVisible = true;
                            }
                            if (!Function.Call<bool>(Hash.HAS_CUTSCENE_FINISHED))
                            {
                                // Transport1 and HalfTrack are deleted only when set. TaoCheng2,
                                // TaoChengTranslator and missionBlip are used without a null test.
                                if (Transport1 != null)
                                {
                                    Transport1.Delete();
                                }
                                if (HalfTrack != null)
                                {
                                    HalfTrack.Delete();
                                }
                                Function.Call(Hash.TRIGGER_MUSIC_EVENT, "GTA_ONLINE_STOP_SCORE");
                                TaoCheng2.Delete();
                                TaoChengTranslator.Delete();
                                missionBlip.Remove();
                                Script.Wait(18000);
                                Run_missionPass();
                                Game.Player.Character.FreezePosition = true;
                                Game.FadeScreenOut(600);
                                Script.Wait(10000);
                                Game.Player.Character.Position = new Vector3(980.2241f, 56.81559f, 116.1642f);
                                Script.Wait(2000);
                                Game.Player.Character.FreezePosition = false;
                                Game.FadeScreenIn(300);
                                Michael.Position = Game.Player.Character.Position;
                                Franklin.Position = Game.Player.Character.Position;
                                Trevor.Position = Game.Player.Character.Position;
                                // Fourth checkpoint: NotStarted4 and MissionPhase 5; on reload the
                                // constructor maps 5 to NotStarted4.
                                missionProgress = missionState.NotStarted4;
                                MissionPhase = 5;
                                Config.SetValue<int>("Mission", "MissionStage", MissionPhase);
                                Config.Save();
                                if (Function.Call<bool>(Hash.IS_CUTSCENE_PLAYING))
                                {
                                    if (Game.IsControlPressed(2, GTA.Control.VehicleHandbrake))
                                    {
                                        Function.Call(Hash.STOP_CUTSCENE, true);
                                    }
                                }
                            }
                        }
                    }
                    cutsceneswitch = -1;
                    break;

                default:
                    break;
            }
            // Per-state mission logic. Most states either wait for a position or key press and
            // then set cutsceneswitch plus REQUEST_CUTSCENE, or spawn a fixed set of enemies and
            // hand the fight to a Check method. A value set here is acted on by the cutscene
            // switch on the next tick.
            switch (missionProgress)
            {
                case missionState.cutscene2:
                    // MissionPhase 1 is written and the ini saved on every tick spent in this
                    // state.
                    MissionPhase = 1;
                    Config.SetValue<int>("Mission", "MissionStage", MissionPhase);
                    Config.Save();
                    // The opening cutscene needs the penthouse and the player within 2 units of
                    // cutscene5location. While both hold, each tick sets case 1 and requests
                    // "mpsui_int" again with the arguments 13 and 8. So case 1 gets another try on
                    // every following tick until it changes missionProgress.
                    if (penthousebought && Game.Player.Character.Position.DistanceTo(cutscene5location) < 2f)
                    {
                        cutsceneswitch = 1;
                        Function.Call(Hash.REQUEST_CUTSCENE, "mpsui_int", 13, 8);
                    }
                    break;
                case missionState.NotStarted:
                    // Start of the first mission at BakersOffice. That point is in the casino
                    // interior (Z about -51), reached through the casino door. A purple marker
                    // shows within 30 units and the prompt within 2.
                    if (Game.Player.Character.Position.DistanceTo(BakersOffice) < 30f)
                    {
                        World.DrawMarker(MarkerType.VerticalCylinder, BakersOffice, Vector3.Zero, Vector3.Zero, new Vector3(2f, 2f, 1f), Color.MediumPurple);
                    }
                    if (Game.Player.Character.Position.DistanceTo(BakersOffice) < 2f)
                    {
                        if(Game.GameTime > lastHelpTime + helpInterval)
                        { 
                            lastHelpTime = Game.GameTime;
                            DisplayHelpText("Press ~INPUT_CONTEXT~ to Begin Helping Agatha Baker - ~p~Loose Cheng~w~");
                        }
                        // One Context press sets case 2 and requests "mpcas1_int" once. If that
                        // cutscene hasn't loaded by the next tick, case 2 resets without starting
                        // and a new press is needed.
                        if(Game.IsControlJustPressed(2, GTA.Control.Context))
                        { 
                            Function.Call((Hash)0x6178F68A87A4D3A0);
                            cutsceneswitch = 2;
                            Function.Call(Hash.REQUEST_CUTSCENE, "mpcas1_int");
                        }
                    }
                    break;
                case missionState.BikerSpawn:
                    // The biker area counts as reached within 5 units of the blip's coordinates.
                    // AgathaBakerVL1 is stopped, and TaoCheng is created only if the field is null
                    // and then cowers for 1,000,000,000 ms with the task kept.
                    if (Game.Player.Character.Position.DistanceTo(new Vector3(1646.037f, 3572.099f, 35.54219f)) < 5f)
                    {
                        AgathaBakerVL1.Stop();
                        if (TaoCheng == null)
                        {
                            TaoCheng = World.CreatePed((PedHash)(-597926235), new Vector3(1509.892f, 3573.515f, 38.73651f));
                        }
                        if (TaoCheng != null)
                        {
                            TaoCheng.Task.Cower(1000000000);
                            TaoCheng.AlwaysKeepTask = true;
                            TaoCheng.BlockPermanentEvents = true;
                        }
                        // Thirty guards of one numeric model are created at fixed points, and each
                        // non-null result is added to pedList.
                        var CaylerSanchezGuard1 = World.CreatePed((PedHash)850468060, new Vector3(1547.031f, 3610.368f, 35.23072f)); 
                        if (CaylerSanchezGuard1 != null) pedList.Add(CaylerSanchezGuard1);
                        var CaylerSanchezGuard2 = World.CreatePed((PedHash)850468060, new Vector3(1536.786f, 3604.809f, 35.24168f)); 
                        if (CaylerSanchezGuard2 != null) pedList.Add(CaylerSanchezGuard2);
                        var CaylerSanchezGuard3 = World.CreatePed((PedHash)850468060, new Vector3(1540.266f, 3614.408f, 35.3535f)); 
                        if (CaylerSanchezGuard3 != null) pedList.Add(CaylerSanchezGuard3);
                        var CaylerSanchezGuard4 = World.CreatePed((PedHash)850468060, new Vector3(1561.639f, 3612.215f, 38.73192f)); 
                        if (CaylerSanchezGuard4 != null) pedList.Add(CaylerSanchezGuard4);
                        var CaylerSanchezGuard5 = World.CreatePed((PedHash)850468060, new Vector3(1537.284f, 3597.579f, 38.73151f)); 
                        if (CaylerSanchezGuard5 != null) pedList.Add(CaylerSanchezGuard5);
                        var CaylerSanchezGuard6 = World.CreatePed((PedHash)850468060, new Vector3(1535.395f, 3578.554f, 38.7267f)); 
                        if (CaylerSanchezGuard6 != null) pedList.Add(CaylerSanchezGuard6);
                        var CaylerSanchezGuard7 = World.CreatePed((PedHash)850468060, new Vector3(1512.968f, 3566.285f, 38.73649f)); 
                        if (CaylerSanchezGuard7 != null) pedList.Add(CaylerSanchezGuard7);
                        var CaylerSanchezGuard8 = World.CreatePed((PedHash)850468060, new Vector3(1500.46f, 3565.201f, 38.58855f)); 
                        if (CaylerSanchezGuard8 != null) pedList.Add(CaylerSanchezGuard8);
                        var CaylerSanchezGuard9 = World.CreatePed((PedHash)850468060, new Vector3(1542.897f, 3558.259f, 35.36351f)); 
                        if (CaylerSanchezGuard9 != null) pedList.Add(CaylerSanchezGuard9);
                        var CaylerSanchezGuard10 = World.CreatePed((PedHash)850468060, new Vector3(1572.619f, 3557.391f, 35.32658f)); 
                        if (CaylerSanchezGuard10 != null) pedList.Add(CaylerSanchezGuard10);
                        var CaylerSanchezGuard11 = World.CreatePed((PedHash)850468060, new Vector3(1579.055f, 3580.87f, 35.77974f)); 
                        if (CaylerSanchezGuard11 != null) pedList.Add(CaylerSanchezGuard11);
                        var CaylerSanchezGuard12 = World.CreatePed((PedHash)850468060, new Vector3(1567.266f, 3588.821f, 35.36157f)); 
                        if (CaylerSanchezGuard12 != null) pedList.Add(CaylerSanchezGuard12);
                        var CaylerSanchezGuard13 = World.CreatePed((PedHash)850468060, new Vector3(1550.327f, 3579.636f, 35.36124f)); 
                        if (CaylerSanchezGuard13 != null) pedList.Add(CaylerSanchezGuard13);
                        var CaylerSanchezGuard14 = World.CreatePed((PedHash)850468060, new Vector3(1561.224f, 3552.256f, 35.35233f)); 
                        if (CaylerSanchezGuard14 != null) pedList.Add(CaylerSanchezGuard14);
                        var CaylerSanchezGuard15 = World.CreatePed((PedHash)850468060, new Vector3(1602.896f, 3570.033f, 38.7752f)); 
                        if (CaylerSanchezGuard15 != null) pedList.Add(CaylerSanchezGuard15);
                        var CaylerSanchezGuard16 = World.CreatePed((PedHash)850468060, new Vector3(1606.275f, 3570.207f, 38.77521f)); 
                        if (CaylerSanchezGuard16 != null) pedList.Add(CaylerSanchezGuard16);
                        var CaylerSanchezGuard17 = World.CreatePed((PedHash)850468060, new Vector3(1598.086f, 3582.089f, 38.77019f)); 
                        if (CaylerSanchezGuard17 != null) pedList.Add(CaylerSanchezGuard17);
                        var CaylerSanchezGuard18 = World.CreatePed((PedHash)850468060, new Vector3(1600.424f, 3588.569f, 38.76654f)); 
                        if (CaylerSanchezGuard18 != null) pedList.Add(CaylerSanchezGuard18);
                        var CaylerSanchezGuard19 = World.CreatePed((PedHash)850468060, new Vector3(1594.236f, 3586.31f, 38.76653f)); 
                        if (CaylerSanchezGuard19 != null) pedList.Add(CaylerSanchezGuard19);
                        var CaylerSanchezGuard20 = World.CreatePed((PedHash)850468060, new Vector3(1593.04f, 3592.448f, 38.76653f)); 
                        if (CaylerSanchezGuard20 != null) pedList.Add(CaylerSanchezGuard20);
                        var CaylerSanchezGuard21 = World.CreatePed((PedHash)850468060, new Vector3(1577.401f, 3614.87f, 38.7752f)); 
                        if (CaylerSanchezGuard21 != null) pedList.Add(CaylerSanchezGuard21);
                        var CaylerSanchezGuard22 = World.CreatePed((PedHash)850468060, new Vector3(1589.667f, 3559.385f, 35.4011f)); 
                        if (CaylerSanchezGuard22 != null) pedList.Add(CaylerSanchezGuard22);
                        var CaylerSanchezGuard23 = World.CreatePed((PedHash)850468060, new Vector3(1598.679f, 3552.654f, 35.4022f)); 
                        if (CaylerSanchezGuard23 != null) pedList.Add(CaylerSanchezGuard23);
                        var CaylerSanchezGuard24 = World.CreatePed((PedHash)850468060, new Vector3(1617.865f, 3557.316f, 35.37672f)); 
                        if (CaylerSanchezGuard24 != null) pedList.Add(CaylerSanchezGuard24);
                        var CaylerSanchezGuard25 = World.CreatePed((PedHash)850468060, new Vector3(1609.754f, 3544.733f, 35.76484f)); 
                        if (CaylerSanchezGuard25 != null) pedList.Add(CaylerSanchezGuard25);
                        var CaylerSanchezGuard26 = World.CreatePed((PedHash)850468060, new Vector3(1555.161f, 3550.107f, 35.36394f)); 
                        if (CaylerSanchezGuard26 != null) pedList.Add(CaylerSanchezGuard26);
                        var CaylerSanchezGuard27 = World.CreatePed((PedHash)850468060, new Vector3(1567.907f, 3550.109f, 35.31112f)); 
                        if (CaylerSanchezGuard27 != null) pedList.Add(CaylerSanchezGuard27);
                        var CaylerSanchezGuard28 = World.CreatePed((PedHash)850468060, new Vector3(1542.623f, 3539.258f, 35.36277f)); 
                        if (CaylerSanchezGuard28 != null) pedList.Add(CaylerSanchezGuard28);
                        var CaylerSanchezGuard29 = World.CreatePed((PedHash)850468060, new Vector3(1534.899f, 3542.139f, 35.363f)); 
                        if (CaylerSanchezGuard29 != null) pedList.Add(CaylerSanchezGuard29);
                        var CaylerSanchezGuard30 = World.CreatePed((PedHash)850468060, new Vector3(1535.273f, 3531.907f, 35.36296f)); 
                        if (CaylerSanchezGuard30 != null) pedList.Add(CaylerSanchezGuard30);
                        // The state advances only when pedList holds exactly 30, which assumes the
                        // list was empty on entry. If any CreatePed returned null the count is
                        // short and the state stays BikerSpawn. On the next tick within 5 units,
                        // another full set is created and added.
                        if (pedList.Count == 30)
                        {
                            // On a full count the guards are tasked and armed, enemiesTeam is set
                            // to hate playersTeam, and the area blip is removed before moving to
                            // TaoChengFind.
                            CasinoTrack3();
                            TaskBikerPeds();
                            ArmBikerPeds();
                            World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                            missionBlip.Remove();
                            missionProgress = missionState.TaoChengFind;
                        }
                    }
                    break;
                case missionState.TaoChengFind:
                    // CasinoTrack2 and CheckBikerPeds are called on every tick of this state.
                    // TaoCheng.Position is read without a null test, so TaoCheng must have been
                    // set in BikerSpawn.
                    CasinoTrack2();
                    CheckBikerPeds();
                    if (Game.Player.Character.Position.DistanceTo(TaoCheng.Position) < 2f)
                    {
                        // Within 2 units, TaoCheng is made invincible and his cower task is
                        // cleared. He gets a blue blip and joins the player's group with
                        // never-leave set, and a new mission blip marks the drop-off.
                        AgathaBakerVL2.Play();
                        if (TaoCheng != null)
                        {
                            TaoCheng.IsInvincible = true;
                            TaoCheng.Task.ClearAll();
                            TaoCheng.AddBlip();
                            TaoCheng.CurrentBlip.Sprite = BlipSprite.Standard;
                            TaoCheng.CurrentBlip.Color = BlipColor.Blue;
                            TaoCheng.CurrentBlip.Name = "Tao Cheng";
                        }
                        var playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Game.Player.Character);
                        Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, TaoCheng, playerGroup);
                        Function.Call(Hash.SET_PED_NEVER_LEAVES_GROUP, TaoCheng, true);
                        missionBlip = World.CreateBlip(new Vector3(935.1555f, -0.9847269f, 78.76402f));
                        missionProgress = missionState.TaoChengDeliver;
                    }
                    break;
                case missionState.TaoChengDeliver:
                    CheckBikerPeds();
                    // Both distances use the blip's position: TaoCheng within 10 units and the
                    // player within 1 unit. The player is then faded out and moved to a fixed
                    // point.
                    if (TaoCheng.Position.DistanceTo(missionBlip.Position) < 10f && Game.Player.Character.Position.DistanceTo(missionBlip.Position) < 1f)
                    {
                        AgathaBakerVL2.Stop();
                        Game.Player.Character.FreezePosition = true;
                        Game.FadeScreenOut(600);
                        Script.Wait(5000);
                        Game.Player.Character.Position = new Vector3(1339.225f, 190.6108f, -47.87619f);
                        Script.Wait(2000);
                        Game.Player.Character.FreezePosition = false;
                        Game.FadeScreenIn(300);
                    }
                    // This test runs right after the teleport in the same tick, so arriving sets
                    // case 3 at once. It then re-requests "mpcas1_ext" on each tick the player
                    // stays within 10 units of that point, until case 3 changes the state.
                    if (Game.Player.Character.Position.DistanceTo(new Vector3(1339.225f, 190.6108f, -47.87619f)) < 10f)
                    {
                        cutsceneswitch = 3;
                        Function.Call(Hash.REQUEST_CUTSCENE, "mpcas1_ext");
                    }
                    break;
                case missionState.NotStarted2:
                    // The AgathaBakerEndCall1 flag limits this call to once per session. It plays
                    // the first clip, pauses the handler 23,000 ms, shows the help message for
                    // 7000 ms and plays the second clip. The flag is not saved, so after a reload
                    // into phase 3 the call plays again.
                    if (!AgathaBakerEndCall1)
                    {
                        AgathaBakerEndCall1_1.Play();
                        Script.Wait(23000);
                        UI.ShowHelpMessage("Go Back To Agatha's Office To Continue Helping Her", 7000);
                        AgathaBakerEndCall1_2.Play();
                        AgathaBakerEndCall1 = true;
                    }
                    if (Game.Player.Character.Position.DistanceTo(BakersOffice) < 30f)
                    {
                        World.DrawMarker(MarkerType.VerticalCylinder, BakersOffice, Vector3.Zero, Vector3.Zero, new Vector3(2f, 2f, 1f), Color.MediumPurple);
                    }
                    if (Game.Player.Character.Position.DistanceTo(BakersOffice) < 2f)
                    {
                        if (Game.GameTime > lastHelpTime + helpInterval)
                        {
                            lastHelpTime = Game.GameTime;
                            DisplayHelpText("Press ~INPUT_CONTEXT~ to Continue Helping Agatha Baker - ~p~House Keeping~w~");
                        }
                        // Context here sets case 4 and requests "mpcas2_int". As with the first
                        // prompt, the press must come on a tick when the cutscene can load by the
                        // next tick.
                        if (Game.IsControlJustPressed(2, GTA.Control.Context))
                        {
                            Function.Call((Hash)0x6178F68A87A4D3A0);
                            cutsceneswitch = 4;
                            Function.Call(Hash.REQUEST_CUTSCENE, "mpcas2_int");
                        }
                    }
                    break;
                case missionState.FollowVincent:
                    UI.ShowSubtitle("Follow ~b~Vincent~w~");
                    // The fight starts only when Vincent arrives within 5 units of his walk
                    // target; where the player stands doesn't matter.
                    if (Vincent.Position.DistanceTo(new Vector3(1118.9f, 236.7788f, -49.84077f)) < 5f)
                    {
                        // The crew lose their weapons before five guards are spawned. pedList must
                        // be empty on entry for the count check to see exactly 5; a short count
                        // leaves the state as it is, and another set is spawned on the next tick.
                        Michael.Weapons.RemoveAll();
                        Trevor.Weapons.RemoveAll();
                        Franklin.Weapons.RemoveAll();
                        var DuggenGuard1 = World.CreatePed((PedHash)(-1575488699), new Vector3(1105.003f, 206.9475f, -49.440090f)); 
                        if (DuggenGuard1 != null) pedList.Add(DuggenGuard1);
                        var DuggenGuard2 = World.CreatePed((PedHash)(-1575488699), new Vector3(1116.638f, 212.6219f, -49.440120f)); 
                        if (DuggenGuard2 != null) pedList.Add(DuggenGuard2);
                        var DuggenGuard3 = World.CreatePed((PedHash)(-1575488699), new Vector3(1112.788f, 214.3944f, -49.440120f)); 
                        if (DuggenGuard3 != null) pedList.Add(DuggenGuard3);
                        var DuggenGuard4 = World.CreatePed((PedHash)(-1575488699), new Vector3(1108.23f, 212.3405f, -49.440120f)); 
                        if (DuggenGuard4 != null) pedList.Add(DuggenGuard4);
                        var DuggenGuard5 = World.CreatePed((PedHash)(-1575488699), new Vector3(1098.533f, 209.8324f, -49.08107f)); 
                        if (DuggenGuard5 != null) pedList.Add(DuggenGuard5);
                        if (pedList.Count == 5)
                        {
                            // The player is forced unarmed with switching locked; case 5 unlocks
                            // it. The guards are then armed and tasked, the crew and Vincent fight
                            // enemiesTeam, and Vincent joins the player's group. A 500 ms wait
                            // comes before the move to BeatUpDuggens.
                            Game.Player.Character.Weapons.Select(WeaponHash.Unarmed);
                            Game.Player.Character.CanSwitchWeapons = false;
                            var playerGroup = Function.Call<int>(Hash.GET_PED_GROUP_INDEX, Game.Player.Character);
                            Function.Call((Hash)0xED74007FFB146BC2, Michael);
                            Function.Call((Hash)0xED74007FFB146BC2, Franklin);
                            Function.Call((Hash)0xED74007FFB146BC2, Trevor);
                            CasinoTrack2();
                            ArmCasinoPeds();
                            TaskCasinoPeds();
                            World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                            Michael.Task.FightAgainstHatedTargets(enemiesTeam);
                            Michael.AlwaysKeepTask = true;
                            Michael.BlockPermanentEvents = true;
                            Franklin.Task.FightAgainstHatedTargets(enemiesTeam);
                            Franklin.AlwaysKeepTask = true;
                            Franklin.BlockPermanentEvents = true;
                            Trevor.Task.FightAgainstHatedTargets(enemiesTeam);
                            Trevor.AlwaysKeepTask = true;
                            Trevor.BlockPermanentEvents = true;
                            Function.Call(Hash.SET_PED_AS_GROUP_MEMBER, Vincent, playerGroup);
                            Vincent.Task.FightAgainstHatedTargets(enemiesTeam);
                            Vincent.AlwaysKeepTask = true;
                            Vincent.BlockPermanentEvents = true;
                            Function.Call((Hash)0xED74007FFB146BC2, Vincent);
                            Script.Wait(500);
                            missionProgress = missionState.BeatUpDuggens;
                        }
                    }
                    break;
                case missionState.BeatUpDuggens:
                    // Shows the objective each tick and leaves the outcome to CheckCasinoPeds;
                    // this case doesn't change missionProgress itself.
                    UI.ShowSubtitle("Beat Up The Duggen Goons");
                    CheckCasinoPeds();
                    break;
                case missionState.ThraxCarSteal:
                    // Every tick in this state calls CasinoTrack3 and RemoveCasinoPeds, sets case
                    // 5 and requests "mpcas2_mcs1" again. This repeats until case 5 moves the
                    // mission on.
                    CasinoTrack3();
                    RemoveCasinoPeds();
                    cutsceneswitch = 5;
                    Function.Call(Hash.REQUEST_CUTSCENE, "mpcas2_mcs1");
                    break;
                case missionState.ThraxRecover:
                    // Waits for all five chase vehicles to exist before the chase objective
                    // starts.
                    if (Bike1 != null && Bike2 != null && Bike3 != null && Bike4 != null && Thrax2 != null)
                    {
                        missionProgress = missionState.ThraxRecover2;
                    }
                    break;
                case missionState.ThraxRecover2:
                    UI.ShowSubtitle("Get That Car and Bring It Back To The Casino");
                    // When Thrax2 has no driver or a dead one, the objective changes to getting
                    // into the Thrax. Thrax2.Driver is read without any null test on Thrax2
                    // itself.
                    if (Thrax2.Driver == null || Thrax2.Driver.IsDead)
                    {
                        UI.ShowSubtitle("Get In The ~db~Thrax~w~");
                    }
                    // Once the player is in Thrax2, DriverSpeed is called for each bike that has a
                    // driver. The crew bikes then get TASK_VEHICLE_MISSION_PED_TARGET against
                    // Thrax2, each with its own mission-type number (12, 14, 7) and speed 50, and
                    // the delivery blip is created.
                    if (Game.Player.Character.CurrentVehicle == Thrax2)
                    {
                        if (Bike2 != null && Bike2.Driver != null)
                            DriverSpeed(Bike2.Driver, Bike2);
                        if (Bike3 != null && Bike3.Driver != null)
                            DriverSpeed(Bike3.Driver, Bike3);
                        if (Bike4 != null && Bike4.Driver != null)
                            DriverSpeed(Bike4.Driver, Bike4);
                        Function.Call(Hash.TASK_VEHICLE_MISSION_PED_TARGET, Bike2.Driver, Bike2, Thrax2, 12, 50, 6, 5f, 5f, 1);
                        Bike2.Driver.AlwaysKeepTask = true;
                        Bike2.Driver.BlockPermanentEvents = true;
                        Function.Call(Hash.TASK_VEHICLE_MISSION_PED_TARGET, Bike3.Driver, Bike3, Thrax2, 14, 50, 6, 5f, 5f, 1);
                        Bike3.Driver.AlwaysKeepTask = true;
                        Bike3.Driver.BlockPermanentEvents = true;
                        Function.Call(Hash.TASK_VEHICLE_MISSION_PED_TARGET, Bike4.Driver, Bike4, Thrax2, 7, 50, 6, 5f, 5f, 1);
                        Bike4.Driver.AlwaysKeepTask = true;
                        Bike4.Driver.BlockPermanentEvents = true;
                        missionBlip = World.CreateBlip(new Vector3(895.1776f, -4.957103f, 77.76401f));
                        missionProgress = missionState.ThraxDeliver;
                    }
                    break;
                case missionState.ThraxDeliver:
                    UI.ShowSubtitle("Deliver The ~db~Thrax~w~ Back To The ~y~Casino~w~");
                    // A yellow 1-unit marker is drawn at the delivery blip within 60 units.
                    // Delivery counts only while the player is in Thrax2 and within 1 unit of the
                    // blip position.
                    if (Game.Player.Character.Position.DistanceTo(missionBlip.Position) < 60f)
                    {
                        World.DrawMarker(MarkerType.VerticalCylinder, missionBlip.Position, Vector3.Zero, Vector3.Zero, new Vector3(1f, 1f, 1f), Color.Yellow);
                    }
                    if (Game.Player.Character.CurrentVehicle == Thrax2)
                    {
                        if (Game.Player.Character.Position.DistanceTo(missionBlip.Position) < 1f)
                        {
                            // Vincent is deleted if present and the four bikes are deleted without
                            // a null test. Then case 6 is set with "mpcas2_ext", again on every
                            // tick that meets the condition.
                            if (Vincent != null)
                            {
                                Vincent.Task.ClearAll();
                                Vincent.Delete();
                            }
                            Bike1.Delete();
                            Bike2.Delete();
                            Bike3.Delete();
                            Bike4.Delete();
                            cutsceneswitch = 6;
                            Function.Call(Hash.REQUEST_CUTSCENE, "mpcas2_ext");
                        }
                    }
                    break;
                case missionState.NotStarted3:
                    // One-shot call guarded by AgathaBakerEndCall2, which is not saved either, so
                    // it replays after a reload into phase 4. Unlike the first end call, nothing
                    // waits between the clip and the help message.
                    if (!AgathaBakerEndCall2)
                    {
                        AgathaBakerEndCall2_2.Play();
                        UI.ShowHelpMessage("Go Back To Agatha's Office To Continue Helping Her", 7000);
                        AgathaBakerEndCall2 = true;
                    }
                    if (Game.Player.Character.Position.DistanceTo(BakersOffice) < 30f)
                    {
                        World.DrawMarker(MarkerType.VerticalCylinder, BakersOffice, Vector3.Zero, Vector3.Zero, new Vector3(2f, 2f, 1f), Color.MediumPurple);
                    }
                    if (Game.Player.Character.Position.DistanceTo(BakersOffice) < 2f)
                    {
                        if (Game.GameTime > lastHelpTime + helpInterval)
                        {
                            lastHelpTime = Game.GameTime;
                            DisplayHelpText("Press ~INPUT_CONTEXT~ to Continue Helping Agatha Baker - ~p~Strong Arm Tactics~w~");
                        }
                        // Context sets case 7 and requests "mpcas3_int".
                        if (Game.IsControlJustPressed(2, GTA.Control.Context))
                        {
                            Function.Call((Hash)0x6178F68A87A4D3A0);
                            cutsceneswitch = 7;
                            Function.Call(Hash.REQUEST_CUTSCENE, "mpcas3_int");
                        }
                    }
                    break;
                case missionState.DriveToMansion:
                    // The cutscene trigger needs Transport1 within 5 units of the mansion blip and
                    // Transport2 within 40. The table prop is created once, through RequestModel,
                    // at a fixed point and rotated -20 on Z; case 8 deletes it.
                    if (Transport1.Position.DistanceTo(missionBlip.Position) < 5f && Transport2.Position.DistanceTo(missionBlip.Position) < 40f)
                    {
                        if (Table == null)
                        {
                            Table = World.CreateProp(RequestModel("prop_table_02"), new Vector3(-1883.196f, 2082.714f, 139.9948f), new Vector3(0f, 0f, -20f), false, false);
                        }
                        Function.Call((Hash)0x6178F68A87A4D3A0);
                        cutsceneswitch = 8;
                        Function.Call(Hash.REQUEST_CUTSCENE, "mpcas3_mcs1");
                    }
                    // This subtitle shows whenever Transport1 is within 5 units, including the
                    // tick on which the trigger above also fires.
                    if (Transport1.Position.DistanceTo(missionBlip.Position) < 5f)
                    {
                        UI.ShowSubtitle("~b~Wait For Team 2");
                    }
                    break;
                case missionState.Wave1Spawn:
                    // Wave 1 is twenty enemies of one numeric model at fixed points, added to
                    // pedList. Wave2Spawn and Wave3Spawn reuse the same twenty coordinates and the
                    // same model.
                    var MossEnforcer1 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1820.751f, 2106.592f, 137.3522f)); 
                    if (MossEnforcer1 != null) pedList.Add(MossEnforcer1);
                    var MossEnforcer2 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1831.991f, 2106.542f, 138.2423f)); 
                    if (MossEnforcer2 != null) pedList.Add(MossEnforcer2);
                    var MossEnforcer3 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1847.306f, 2095.52f, 139.5174f)); 
                    if (MossEnforcer3 != null) pedList.Add(MossEnforcer3);
                    var MossEnforcer4 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.882f, 2074.91f, 140.9976f)); 
                    if (MossEnforcer4 != null) pedList.Add(MossEnforcer4);
                    var MossEnforcer5 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.346f, 2080.384f, 140.9969f)); 
                    if (MossEnforcer5 != null) pedList.Add(MossEnforcer5);
                    var MossEnforcer6 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1887.368f, 2090.907f, 140.9939f)); 
                    if (MossEnforcer6 != null) pedList.Add(MossEnforcer6);
                    var MossEnforcer7 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1900.172f, 2092.404f, 140.39f)); 
                    if (MossEnforcer7 != null) pedList.Add(MossEnforcer7);
                    var MossEnforcer8 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1899.483f, 2086.244f, 140.3932f)); 
                    if (MossEnforcer8 != null) pedList.Add(MossEnforcer8);
                    var MossEnforcer9 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1915.581f, 2078.277f, 140.3836f)); 
                    if (MossEnforcer9 != null) pedList.Add(MossEnforcer9);
                    var MossEnforcer10 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1911.181f, 2088.619f, 140.3843f)); 
                    if (MossEnforcer10 != null) pedList.Add(MossEnforcer10);
                    var MossEnforcer11 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1851.439f, 2116.311f, 131.2932f)); 
                    if (MossEnforcer11 != null) pedList.Add(MossEnforcer11);
                    var MossEnforcer12 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1861.543f, 2118.385f, 132.1965f)); 
                    if (MossEnforcer12 != null) pedList.Add(MossEnforcer12);
                    var MossEnforcer13 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1851.113f, 2104.091f, 137.3533f)); 
                    if (MossEnforcer13 != null) pedList.Add(MossEnforcer13);
                    var MossEnforcer14 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1898.396f, 2096.813f, 138.0104f)); 
                    if (MossEnforcer14 != null) pedList.Add(MossEnforcer14);
                    var MossEnforcer15 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.7f, 2098.387f, 139.2912f)); 
                    if (MossEnforcer15 != null) pedList.Add(MossEnforcer15);
                    var MossEnforcer16 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1883.29f, 2094.913f, 140.2782f)); 
                    if (MossEnforcer16 != null) pedList.Add(MossEnforcer16);
                    var MossEnforcer17 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1896.434f, 2079.649f, 140.9975f)); 
                    if (MossEnforcer17 != null) pedList.Add(MossEnforcer17);
                    var MossEnforcer18 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1911.92f, 2081.844f, 140.384f)); 
                    if (MossEnforcer18 != null) pedList.Add(MossEnforcer18);
                    var MossEnforcer19 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1919.945f, 2071.218f, 140.2485f)); 
                    if (MossEnforcer19 != null) pedList.Add(MossEnforcer19);
                    var MossEnforcer20 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1919.603f, 2062.461f, 140.7343f)); 
                    if (MossEnforcer20 != null) pedList.Add(MossEnforcer20);
                    // On exactly 20 the mansion blip is removed, the wave is tasked and armed, and
                    // enemiesTeam is set to hate playersTeam again before Wave1. As in BikerSpawn,
                    // pedList must be empty when the spawn state begins.
                    if (pedList.Count == 20)
                    {
                        missionBlip.Remove();
                        TaskDuggenPeds();
                        ArmDuggenPeds();
                        World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                        missionProgress = missionState.Wave1;
                    }
                    break;
                case missionState.Wave1:
                    UI.ShowSubtitle("Fend Off The ~r~Duggen Goons~w~");
                    // CheckDuggenPeds handles wave 1; this case only shows the objective.
                    CheckDuggenPeds();
                    break;
                case missionState.Wave2Spawn:
                    var MossGolfer1 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1820.751f, 2106.592f, 137.3522f)); 
                    if (MossGolfer1 != null) pedList.Add(MossGolfer1);
                    var MossGolfer2 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1831.991f, 2106.542f, 138.2423f)); 
                    if (MossGolfer2 != null) pedList.Add(MossGolfer2);
                    var MossGolfer3 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1847.306f, 2095.52f, 139.5174f)); 
                    if (MossGolfer3 != null) pedList.Add(MossGolfer3);
                    var MossGolfer4 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.882f, 2074.91f, 140.9976f)); 
                    if (MossGolfer4 != null) pedList.Add(MossGolfer4);
                    var MossGolfer5 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.346f, 2080.384f, 140.9969f)); 
                    if (MossGolfer5 != null) pedList.Add(MossGolfer5);
                    var MossGolfer6 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1887.368f, 2090.907f, 140.9939f)); 
                    if (MossGolfer6 != null) pedList.Add(MossGolfer6);
                    var MossGolfer7 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1900.172f, 2092.404f, 140.39f)); 
                    if (MossGolfer7 != null) pedList.Add(MossGolfer7);
                    var MossGolfer8 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1899.483f, 2086.244f, 140.3932f)); 
                    if (MossGolfer8 != null) pedList.Add(MossGolfer8);
                    var MossGolfer9 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1915.581f, 2078.277f, 140.3836f)); 
                    if (MossGolfer9 != null) pedList.Add(MossGolfer9);
                    var MossGolfer10 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1911.181f, 2088.619f, 140.3843f)); 
                    if (MossGolfer10 != null) pedList.Add(MossGolfer10);
                    var MossGolfer11 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1851.439f, 2116.311f, 131.2932f)); 
                    if (MossGolfer11 != null) pedList.Add(MossGolfer11);
                    var MossGolfer12 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1861.543f, 2118.385f, 132.1965f)); 
                    if (MossGolfer12 != null) pedList.Add(MossGolfer12);
                    var MossGolfer13 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1851.113f, 2104.091f, 137.3533f)); 
                    if (MossGolfer13 != null) pedList.Add(MossGolfer13);
                    var MossGolfer14 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1898.396f, 2096.813f, 138.0104f)); 
                    if (MossGolfer14 != null) pedList.Add(MossGolfer14);
                    var MossGolfer15 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.7f, 2098.387f, 139.2912f)); 
                    if (MossGolfer15 != null) pedList.Add(MossGolfer15);
                    var MossGolfer16 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1883.29f, 2094.913f, 140.2782f)); 
                    if (MossGolfer16 != null) pedList.Add(MossGolfer16);
                    var MossGolfer17 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1896.434f, 2079.649f, 140.9975f)); 
                    if (MossGolfer17 != null) pedList.Add(MossGolfer17);
                    var MossGolfer18 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1911.92f, 2081.844f, 140.384f)); 
                    if (MossGolfer18 != null) pedList.Add(MossGolfer18);
                    var MossGolfer19 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1919.945f, 2071.218f, 140.2485f)); 
                    if (MossGolfer19 != null) pedList.Add(MossGolfer19);
                    var MossGolfer20 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1919.603f, 2062.461f, 140.7343f)); 
                    if (MossGolfer20 != null) pedList.Add(MossGolfer20);
                    if (pedList.Count == 20)
                    {
                        missionBlip.Remove();
                        TaskDuggenPeds();
                        ArmDuggenPeds();
                        World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                        missionProgress = missionState.Wave2;
                    }
                    break;
                case missionState.Wave2:
                    UI.ShowSubtitle("Fend Off The ~r~Duggen Goons~w~");
                    // Wave 2 is checked by CheckDuggen2Peds, a separate method from the one used
                    // for wave 1.
                    CheckDuggen2Peds();
                    break;
                case missionState.Wave3Spawn:
                    var MossCrony1 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1820.751f, 2106.592f, 137.3522f)); 
                    if (MossCrony1 != null) pedList.Add(MossCrony1);
                    var MossCrony2 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1831.991f, 2106.542f, 138.2423f)); 
                    if (MossCrony2 != null) pedList.Add(MossCrony2);
                    var MossCrony3 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1847.306f, 2095.52f, 139.5174f)); 
                    if (MossCrony3 != null) pedList.Add(MossCrony3);
                    var MossCrony4 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.882f, 2074.91f, 140.9976f)); 
                    if (MossCrony4 != null) pedList.Add(MossCrony4);
                    var MossCrony5 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.346f, 2080.384f, 140.9969f)); 
                    if (MossCrony5 != null) pedList.Add(MossCrony5);
                    var MossCrony6 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1887.368f, 2090.907f, 140.9939f)); 
                    if (MossCrony6 != null) pedList.Add(MossCrony6);
                    var MossCrony7 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1900.172f, 2092.404f, 140.39f)); 
                    if (MossCrony7 != null) pedList.Add(MossCrony7);
                    var MossCrony8 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1899.483f, 2086.244f, 140.3932f)); 
                    if (MossCrony8 != null) pedList.Add(MossCrony8);
                    var MossCrony9 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1915.581f, 2078.277f, 140.3836f)); 
                    if (MossCrony9 != null) pedList.Add(MossCrony9);
                    var MossCrony10 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1911.181f, 2088.619f, 140.3843f)); 
                    if (MossCrony10 != null) pedList.Add(MossCrony10);
                    var MossCrony11 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1851.439f, 2116.311f, 131.2932f)); 
                    if (MossCrony11 != null) pedList.Add(MossCrony11);
                    var MossCrony12 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1861.543f, 2118.385f, 132.1965f)); 
                    if (MossCrony12 != null) pedList.Add(MossCrony12);
                    var MossCrony13 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1851.113f, 2104.091f, 137.3533f)); 
                    if (MossCrony13 != null) pedList.Add(MossCrony13);
                    var MossCrony14 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1898.396f, 2096.813f, 138.0104f)); 
                    if (MossCrony14 != null) pedList.Add(MossCrony14);
                    var MossCrony15 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1890.7f, 2098.387f, 139.2912f)); 
                    if (MossCrony15 != null) pedList.Add(MossCrony15);
                    var MossCrony16 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1883.29f, 2094.913f, 140.2782f)); 
                    if (MossCrony16 != null) pedList.Add(MossCrony16);
                    var MossCrony17 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1896.434f, 2079.649f, 140.9975f)); 
                    if (MossCrony17 != null) pedList.Add(MossCrony17);
                    var MossCrony18 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1911.92f, 2081.844f, 140.384f)); 
                    if (MossCrony18 != null) pedList.Add(MossCrony18);
                    var MossCrony19 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1919.945f, 2071.218f, 140.2485f)); 
                    if (MossCrony19 != null) pedList.Add(MossCrony19);
                    var MossCrony20 = World.CreatePed((PedHash)(-1575488699), new Vector3(-1919.603f, 2062.461f, 140.7343f)); 
                    if (MossCrony20 != null) pedList.Add(MossCrony20);
                    if (pedList.Count == 20)
                    {
                        // Wave 3 differs from the other waves only in starting
                        // AgathaBakerEndCall2_3 once the full set has spawned.
                        AgathaBakerEndCall2_3.Play();
                        missionBlip.Remove();
                        TaskDuggenPeds();
                        ArmDuggenPeds();
                        World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                        missionProgress = missionState.Wave3;
                    }
                    break;
                case missionState.Wave3:
                    UI.ShowSubtitle("Finish Off The Rest Of The ~r~Duggen Goons~w~");
                    // Wave 3 is checked by CheckDuggen3Peds.
                    CheckDuggen3Peds();
                    break;
                case missionState.LeaveTheMansion:
                    UI.ShowSubtitle("Get Back In The Cog55");
                    // The escape starts only when the player, TaoCheng2 and TaoChengTranslator are
                    // all in Transport1. Four Insurgents are then spawned at fixed points, each
                    // with a driver chasing the player and six armed passengers in ExtraSeat1–6.
                    if (Game.Player.Character.CurrentVehicle == Transport1 && TaoCheng2.CurrentVehicle == Transport1 && TaoChengTranslator.CurrentVehicle == Transport1)
                    {
                        // Each Insurgent is created only while its field is null. If CreateVehicle
                        // returns null, that vehicle's crew setup is skipped.
                        if (ChaseVehichle1 == null)
                        {
                            ChaseVehichle1 = World.CreateVehicle(VehicleHash.Insurgent,new Vector3(-1704.499f, 2126.217f, 109.4324f), 126.5554f);
                        }
                        if (ChaseVehichle1 != null)
                        {
                            ChaseVehichle1.AddBlip();
                            ChaseVehichle1.CurrentBlip.Sprite = (BlipSprite)270;
                            ChaseVehichle1.CurrentBlip.Color = BlipColor.Red;
                            // The driver chases the player and keeps that task. Each passenger
                            // gets an AP pistol with 10,000 rounds and a fight task against
                            // playersTeam, and is then put in enemiesTeam. None of these peds are
                            // added to pedList.
                            ChaseVehichle1.CreatePedOnSeat(VehicleSeat.Driver, (PedHash)(-1575488699));
                            ChaseVehichle1.Driver.Task.VehicleChase(Game.Player.Character);
                            ChaseVehichle1.Driver.AlwaysKeepTask = true;
                            ChaseVehichle1.Driver.BlockPermanentEvents = true;
                            ChaseVehichle1.CreatePedOnSeat(VehicleSeat.ExtraSeat1, (PedHash)(-1575488699));
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat1).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat1).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat1).RelationshipGroup = enemiesTeam;
                            ChaseVehichle1.CreatePedOnSeat(VehicleSeat.ExtraSeat2, (PedHash)(-1575488699));
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat2).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat2).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat2).RelationshipGroup = enemiesTeam;
                            ChaseVehichle1.CreatePedOnSeat(VehicleSeat.ExtraSeat3, (PedHash)(-1575488699));
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat3).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat3).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat3).RelationshipGroup = enemiesTeam;
                            ChaseVehichle1.CreatePedOnSeat(VehicleSeat.ExtraSeat4, (PedHash)(-1575488699));
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat4).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat4).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat4).RelationshipGroup = enemiesTeam;
                            ChaseVehichle1.CreatePedOnSeat(VehicleSeat.ExtraSeat5, (PedHash)(-1575488699));
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat5).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat5).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat5).RelationshipGroup = enemiesTeam;
                            ChaseVehichle1.CreatePedOnSeat(VehicleSeat.ExtraSeat6, (PedHash)(-1575488699));
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat6).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat6).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle1.GetPedOnSeat(VehicleSeat.ExtraSeat6).RelationshipGroup = enemiesTeam;
                        }
                        if (ChaseVehichle2 == null)
                        {
                            ChaseVehichle2 = World.CreateVehicle(VehicleHash.Insurgent, new Vector3(-1680.558f, 2132.192f, 105.543f), 126.5554f);
                        }
                        if (ChaseVehichle2 != null)
                        {
                            ChaseVehichle2.AddBlip();
                            ChaseVehichle2.CurrentBlip.Sprite = (BlipSprite)270;
                            ChaseVehichle2.CurrentBlip.Color = BlipColor.Red;
                            ChaseVehichle2.CreatePedOnSeat(VehicleSeat.Driver, (PedHash)(-1575488699));
                            ChaseVehichle2.Driver.Task.VehicleChase(Game.Player.Character);
                            ChaseVehichle2.Driver.AlwaysKeepTask = true;
                            ChaseVehichle2.Driver.BlockPermanentEvents = true;
                            ChaseVehichle2.CreatePedOnSeat(VehicleSeat.ExtraSeat1, (PedHash)(-1575488699));
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat1).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat1).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat1).RelationshipGroup = enemiesTeam;
                            ChaseVehichle2.CreatePedOnSeat(VehicleSeat.ExtraSeat2, (PedHash)(-1575488699));
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat2).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat2).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat2).RelationshipGroup = enemiesTeam;
                            ChaseVehichle2.CreatePedOnSeat(VehicleSeat.ExtraSeat3, (PedHash)(-1575488699));
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat3).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat3).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat3).RelationshipGroup = enemiesTeam;
                            ChaseVehichle2.CreatePedOnSeat(VehicleSeat.ExtraSeat4, (PedHash)(-1575488699));
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat4).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat4).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat4).RelationshipGroup = enemiesTeam;
                            ChaseVehichle2.CreatePedOnSeat(VehicleSeat.ExtraSeat5, (PedHash)(-1575488699));
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat5).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat5).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat5).RelationshipGroup = enemiesTeam;
                            ChaseVehichle2.CreatePedOnSeat(VehicleSeat.ExtraSeat6, (PedHash)(-1575488699));
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat6).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat6).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle2.GetPedOnSeat(VehicleSeat.ExtraSeat6).RelationshipGroup = enemiesTeam;
                        }
                        if (ChaseVehichle3 == null)
                        {
                            ChaseVehichle3 = World.CreateVehicle(VehicleHash.Insurgent, new Vector3(-1651.909f, 2211.78f, 89.08909f), 232.661f);
                        }
                        if (ChaseVehichle3 != null)
                        {
                            ChaseVehichle3.AddBlip();
                            ChaseVehichle3.CurrentBlip.Sprite = (BlipSprite)270;
                            ChaseVehichle3.CurrentBlip.Color = BlipColor.Red;
                            ChaseVehichle3.CreatePedOnSeat(VehicleSeat.Driver, (PedHash)(-1575488699));
                            ChaseVehichle3.Driver.Task.VehicleChase(Game.Player.Character);
                            ChaseVehichle3.Driver.AlwaysKeepTask = true;
                            ChaseVehichle3.Driver.BlockPermanentEvents = true;
                            ChaseVehichle3.CreatePedOnSeat(VehicleSeat.ExtraSeat1, (PedHash)(-1575488699));
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat1).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat1).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat1).RelationshipGroup = enemiesTeam;
                            ChaseVehichle3.CreatePedOnSeat(VehicleSeat.ExtraSeat2, (PedHash)(-1575488699));
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat2).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat2).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat2).RelationshipGroup = enemiesTeam;
                            ChaseVehichle3.CreatePedOnSeat(VehicleSeat.ExtraSeat3, (PedHash)(-1575488699));
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat3).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat3).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat3).RelationshipGroup = enemiesTeam;
                            ChaseVehichle3.CreatePedOnSeat(VehicleSeat.ExtraSeat4, (PedHash)(-1575488699));
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat4).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat4).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat4).RelationshipGroup = enemiesTeam;
                            ChaseVehichle3.CreatePedOnSeat(VehicleSeat.ExtraSeat5, (PedHash)(-1575488699));
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat5).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat5).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat5).RelationshipGroup = enemiesTeam;
                            ChaseVehichle3.CreatePedOnSeat(VehicleSeat.ExtraSeat6, (PedHash)(-1575488699));
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat6).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat6).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle3.GetPedOnSeat(VehicleSeat.ExtraSeat6).RelationshipGroup = enemiesTeam;
                        }
                        if (ChaseVehichle4 == null)
                        {
                            ChaseVehichle4 = World.CreateVehicle(VehicleHash.Insurgent, new Vector3(-1646.806f, 2215.682f, 89.36958f), 232.661f);
                        }
                        if (ChaseVehichle4 != null)
                        {
                            ChaseVehichle4.AddBlip();
                            ChaseVehichle4.CurrentBlip.Sprite = (BlipSprite)270;
                            ChaseVehichle4.CurrentBlip.Color = BlipColor.Red;
                            ChaseVehichle4.CreatePedOnSeat(VehicleSeat.Driver, (PedHash)(-1575488699));
                            ChaseVehichle4.Driver.Task.VehicleChase(Game.Player.Character);
                            ChaseVehichle4.Driver.AlwaysKeepTask = true;
                            ChaseVehichle4.Driver.BlockPermanentEvents = true;
                            ChaseVehichle4.CreatePedOnSeat(VehicleSeat.ExtraSeat1, (PedHash)(-1575488699));
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat1).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat1).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat1).RelationshipGroup = enemiesTeam;
                            ChaseVehichle4.CreatePedOnSeat(VehicleSeat.ExtraSeat2, (PedHash)(-1575488699));
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat2).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat2).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat2).RelationshipGroup = enemiesTeam;
                            ChaseVehichle4.CreatePedOnSeat(VehicleSeat.ExtraSeat3, (PedHash)(-1575488699));
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat3).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat3).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat3).RelationshipGroup = enemiesTeam;
                            ChaseVehichle4.CreatePedOnSeat(VehicleSeat.ExtraSeat4, (PedHash)(-1575488699));
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat4).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat4).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat4).RelationshipGroup = enemiesTeam;
                            ChaseVehichle4.CreatePedOnSeat(VehicleSeat.ExtraSeat5, (PedHash)(-1575488699));
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat5).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat5).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat5).RelationshipGroup = enemiesTeam;
                            ChaseVehichle4.CreatePedOnSeat(VehicleSeat.ExtraSeat6, (PedHash)(-1575488699));
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat6).Weapons.Give(WeaponHash.APPistol, 10000, true, true);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat6).Task.FightAgainstHatedTargets(playersTeam);
                            ChaseVehichle4.GetPedOnSeat(VehicleSeat.ExtraSeat6).RelationshipGroup = enemiesTeam;
                        }
                        // Only Trevor is re-tasked to fight here. The hate relation is set again,
                        // TaoChengsVL2 starts, and a new blip marks the drop-off that
                        // TaoChengDeliver2 measures against.
                        Trevor.Task.FightAgainstHatedTargets(enemiesTeam);
                        Trevor.AlwaysKeepTask = true;
                        Trevor.BlockPermanentEvents = true;
                        World.SetRelationshipBetweenGroups(Relationship.Hate, enemiesTeam, playersTeam);
                        TaoChengsVL2.Play();
                        missionBlip = World.CreateBlip(new Vector3(-3023.459f, 92.96859f, 10.61088f));
                        // HalfTrack gets the same escort task on Transport1 that Transport2 got in
                        // case 7. HalfTrack and its driver are read without a null test.
                        Function.Call(Hash.TASK_VEHICLE_ESCORT, HalfTrack.Driver, HalfTrack, Transport1, -1, 60f, 6, 10f, 0, 0);
                        missionProgress = missionState.TaoChengDeliver2;
                    }
                    else if (Game.Player.Character.CurrentVehicle == Transport1)
                    {
                        // If the player is aboard but either passenger isn't, this subtitle asks
                        // the player to wait for them.
                        UI.ShowSubtitle("~b~Wait For Tao And His Translator~w~");
                    }
                    break;
                case missionState.TaoChengDeliver2:
                    // CheckInsurgentPeds runs every tick of this state. Arrival needs Transport1
                    // within 1 unit of the blip; then TaoChengsVL2 is stopped, TaoChengsVL3
                    // played, and the handler pauses 6000 ms before cutscenetao.
                    CheckInsurgentPeds();
                    if (Transport1.Position.DistanceTo(missionBlip.Position) < 1f)
                    {
                        TaoChengsVL2.Stop();
                        TaoChengsVL3.Play();
                        Script.Wait(6000);
                        missionProgress = missionState.cutscenetao;
                    }
                    break;
                case missionState.cutscenetao:
                    // Like ThraxCarSteal, this sets case 9 and requests "mpcas3_ext" again on
                    // every tick until case 9 moves the state to NotStarted4.
                    cutsceneswitch = 9;
                    Function.Call(Hash.REQUEST_CUTSCENE, "mpcas3_ext");
                    break;
                case missionState.NotStarted4:
                    // Last state in this switch: a one-shot call and help message guarded by an
                    // unsaved flag, with no further prompt or trigger after it.
                    if(!AgathaBakerEndCall3)
                    {
                        AgathaBakerEndCall3_3.Play();
                        UI.ShowHelpMessage("Go Back To Agatha's Office To Continue Helping Her", 7000);
                        AgathaBakerEndCall3 = true;
                    }

                    break;
                default:
                    break;
            }
        }
    }
}
