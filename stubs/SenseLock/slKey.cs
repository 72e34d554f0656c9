// Stand-in for the SenseLock licence dongle (a USB device, not here). It finds no dongle:
// the key id is always 0, so the client keeps its "no licence key" warning.
namespace SenseLock
{
    public static class slKey
    {
        /// <summary>
        /// Id of the attached key; 0 when no key is found
        /// </summary>
        public static uint KeyId => 0;
    }
}
