// Stand-in for the engine members the slot tournaments call: Handheld's vibration (a device with no motor here).
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
