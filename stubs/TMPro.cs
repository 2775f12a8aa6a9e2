// Stand-in for TextMesh Pro: the text and the input field, only the members that src/ and the
// host call.
using System;
using UnityEngine;

namespace TMPro {
    public class TMP_Text : Behaviour {
        public string text = "";
    }

    public class TMP_InputField : Behaviour {
        public string text = "";
        public Action<string> onEndEdit;
    }
}
