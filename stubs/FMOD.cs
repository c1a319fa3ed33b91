// Stand-in for FMOD Studio's Unity integration (FMOD.Studio, FMODUnity), which can't be had here: no
// sound device plays, so each call prints one line for what would be heard. An EventInstance never
// created does nothing, as FMOD's invalid handle does.
using System;
using FMOD.Studio;
using UnityEngine;

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT,
        IMMEDIATE
    }

    public struct EventInstance
    {
        internal string path;

        public void start() => Say("start");

        public void stop(STOP_MODE mode) => Say("stop " + mode);

        public void release() => Say("release");

        public void setParameterByName(string name, float value) => Say($"set {name} = {value}");

        private void Say(string what)
        {
            if (path != null)
            {
                Console.WriteLine($"FMOD {what} {path}");
            }
        }
    }
}

namespace FMODUnity
{
    // An event of the FMOD Studio project, by its path, e.g. "event:/Burst".
    public struct EventReference
    {
        public string Path;
    }

    public static class RuntimeManager
    {
        public static EventInstance CreateInstance(EventReference eventReference) => new EventInstance { path = eventReference.Path };

        public static void PlayOneShot(EventReference eventReference, Vector3 position) => Console.WriteLine($"FMOD one-shot {eventReference.Path}");
    }
}
