// Stand-in for NativeUI: the mission-passed big message goes to the stand-in's screen log.
using GTA;

namespace NativeUI
{
    public class BigMessageHandler
    {
        public void ShowMissionPassedMessage(string msg, int time = 5000) => StandIn.Log("passed: " + msg);
    }

    public static class BigMessageThread
    {
        public static BigMessageHandler MessageInstance { get; } = new BigMessageHandler();
    }
}
