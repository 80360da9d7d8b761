/*
 * Checks the casino door and the penthouse through the Play helpers. Each test starts a fresh game
 * folder and world, moves the player and presses Context. It then asserts the player's position
 * and money, the blips, the help lines in the screen log, the recorded native calls and the values
 * saved in the ini. Restart shows that ownership carries into a new game through the ini. Start's
 * stage argument picks which mission the office offers.
 */
using GTA;
using Xunit;

namespace Casino_Story_Missions.Tests
{
    public class CasinoTests
    {
        const string EnterPenthouse = "help: Press ~INPUT_CONTEXT~ to Enter Your Penthouse";

        [Fact]
        public void Casino_door_takes_the_player_in_and_out_and_its_blip_is_on_the_map()
        {
            Play.Start();
            Play.Player.Position = Play.Casino;
            Play.Press(Control.Context);
            Assert.Equal(Play.CasinoFloor, Play.Player.Position);
            Assert.Contains(StandIn.Blips, b => b.Name == "Casino" && (int)b.Sprite == 679);

            Play.Press(Control.Context);
            Assert.Equal(Play.Casino, Play.Player.Position);
        }

        [Fact]
        public void Penthouse_is_bought_for_its_price_and_then_entered_in_a_new_game()
        {
            Play.Start();
            Play.Goto(Play.Penthouse);
            Assert.True(Play.Shown("help: Press ~INPUT_CONTEXT~ to Buy The Penthouse ($~g~1,300,000~w~$)"));
            Assert.False(Play.Shown(EnterPenthouse));
            // One dollar below the 1,300,000 price, so this press must neither charge the player
            // nor store ownership, and the player stays at the outside spot.
            Game.Player.Money = 1299999;
            Play.Press(Control.Context);
            Assert.Equal(1299999, Game.Player.Money);
            Assert.Equal(Play.Penthouse, Play.Player.Position);
            // The default is true, so passing means OWNED is stored as false, as Start wrote it.
            Assert.False(ScriptSettings.Load(Play.Ini).GetValue("PentHouse", "OWNED", true));

            // The chained assignment sets both the player's money and the local to 2,000,000, so
            // 700,000 must remain after the purchase.
            int money = Game.Player.Money = 2000000;
            Play.Press(Control.Context);
            Assert.Equal(money - 1300000, Game.Player.Money);
            Assert.True(ScriptSettings.Load(Play.Ini).GetValue("PentHouse", "OWNED", false));

            // Restart clears the world but not the ini, so the new mod reads OWNED as true and now
            // offers entry instead of purchase.
            Play.Restart();
            Play.Goto(Play.Penthouse);
            Assert.True(Play.Shown(EnterPenthouse));
            Play.Press(Control.Context);
            Assert.Equal(Play.PenthouseInside, Play.Player.Position);
            Play.Press(Control.Context);
            Assert.Equal(Play.Penthouse, Play.Player.Position);
        }

        [Fact]
        public void Penthouse_intro_plays_only_in_an_owned_penthouse_and_opens_Loose_Cheng()
        {
            Play.Start(stage: 1);
            Play.Goto(Play.PenthouseIntro);
            Play.Tick();
            // Called matches by prefix, so any cutscene request at all fails this half, where the
            // penthouse is not owned.
            Assert.False(Play.Called("REQUEST_CUTSCENE"));

            Play.Start(stage: 1, penthouse: true);
            Play.Goto(Play.PenthouseIntro);
            Play.Tick();
            Assert.True(Play.Called("REQUEST_CUTSCENE(\"mpsui_int\""));
            // "#n" is how a recorded call prints an entity by its handle, as the livery check in
            // UtilityTests builds it.
            Assert.True(Play.Called("REGISTER_ENTITY_FOR_CUTSCENE(#1, \"MP_1\""));
            Assert.True(Play.Called("REGISTER_ENTITY_FOR_CUTSCENE(#4, \"MP_4\""));
            Assert.True(Play.Called("SET_CUTSCENE_PED_COMPONENT_VARIATION(\"MP_2\", 11, 322, 0"));
            Assert.True(Play.Called("SET_CUTSCENE_PED_COMPONENT_VARIATION(\"MP_4\", 11, 136, 0"));
            // The intro moves the saved stage from 1 to 2, which makes the office offer Loose
            // Cheng.
            Assert.Equal(2, Play.SavedStage);

            Play.Goto(Play.Office);
            Play.Until(() => Play.Shown("help: Press ~INPUT_CONTEXT~ to Begin Helping Agatha Baker - ~p~Loose Cheng~w~"));
        }

        [Fact]
        public void Saved_stage_picks_the_mission_offered_at_the_office()
        {
            // A saved stage of 3 offers House Keeping and 4 offers Strong Arm Tactics, with
            // "Continue" where stage 2 says "Begin".
            Play.Start(stage: 3, penthouse: true);
            Play.Goto(Play.Office);
            Play.Until(() => Play.Shown("help: Press ~INPUT_CONTEXT~ to Continue Helping Agatha Baker - ~p~House Keeping~w~"));

            Play.Start(stage: 4, penthouse: true);
            Play.Goto(Play.Office);
            Play.Until(() => Play.Shown("help: Press ~INPUT_CONTEXT~ to Continue Helping Agatha Baker - ~p~Strong Arm Tactics~w~"));
        }
    }
}
