// Stand-in for the audio plug-in's SourceAudio. There is no speaker here: it prints each sound it plays.
using System;
using System.Globalization;
using UnityEngine;

namespace Plugins.Audio.Core
{
    public class SourceAudio : MonoBehaviour
    {
        public float Volume = 1;

        public void Play(string key) => Console.WriteLine("sound " + key + " (volume " + Volume.ToString(CultureInfo.InvariantCulture) + ")");
        public void PlayOneShot(string key) => Play(key);
    }
}
