// Stand-in for the MasterAudio plugin (DarkTonic.MasterAudio): nothing plays; each call writes one log line.
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
        {
            Debug.Log("MasterAudio: " + sType);
        }

        public static void StopEverything() { Debug.Log("MasterAudio: stop everything"); }
    }
}
