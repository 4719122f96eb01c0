// Stands in for the Outline Glow package's OutlineGlowRenderer: a component marking an object to outline.
using UnityEngine;

public class OutlineGlowRenderer : MonoBehaviour { }
