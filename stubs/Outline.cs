// Stand-in for the outline component from the engine's asset store that TaskObject uses (not
// UnityEngine.UI's Outline): it only holds its colour; nothing is drawn.
using UnityEngine;

public class Outline : Behaviour {
    public Color OutlineColor = Color.white;
}
