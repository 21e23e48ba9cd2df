// Stand-in for the Krilloud audio middleware's KLAudioSource, which is not to be had here: the
// members that the scripts call. It keeps whether it plays, how often it was started and its int
// variables, and plays no sound.
using System.Collections.Generic;
using UnityEngine;

namespace KrillAudio.Krilloud
{
    public class KLAudioSource : MonoBehaviour
    {
        readonly Dictionary<string, int> variables = new Dictionary<string, int>();
        public bool isPlaying { get; private set; }
        public int playCount { get; private set; }

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void Stop() => isPlaying = false;

        public void SetIntVar(string name, int value) => variables[name] = value;

        public int GetIntVar(string name) => variables.TryGetValue(name, out int value) ? value : 0;
    }
}
