using GTA;
using Xunit;

namespace Casino_Story_Missions.Tests
{
    public class CasinoTests
    {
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
    }
}
