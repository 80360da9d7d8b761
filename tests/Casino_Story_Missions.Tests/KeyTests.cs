using System.Threading;
using System.Windows.Forms;
using GTA;
using GTA.Math;
using Xunit;

namespace Casino_Story_Missions.Tests
{
    public class KeyTests
    {
        static string Clipboard()
        {
            string text = null;
            var thread = new Thread(() => text = System.Windows.Forms.Clipboard.GetText());
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return text;
        }

        [Fact]
        public void J_key_copies_the_position_with_debug_on()
        {
            Play.Start(debug: true);
            Play.Player.Position = new Vector3(100.5f, 200.25f, 30.125f);
            Play.Player.Heading = 90f;
            StandIn.KeyDown(Keys.J);
            Assert.Equal("100.5f, 200.25f, 30.125f, 90", Clipboard());
        }
    }
}
