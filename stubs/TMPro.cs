// Stand-in for TextMesh Pro (TMPro), which can't be had here: a text component that only holds its
// text, which the stand-in engine's screen print shows.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
        internal override string Shows => $" \"{text}\"";
    }
}
