using UnityEngine;

/// <summary>
/// Marks a breakable box; the first hit clears isBreak and swaps the box for broken pieces.
/// </summary>
public class BreakBoxTag : MonoBehaviour {
	public bool isBreak = true;
}
