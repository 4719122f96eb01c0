// Stands in for the camera image effects (Bloom, colour curves, PP_ night vision and emboss): components that are only switched on and off.
using UnityEngine;

public class BloomAndLensFlares : MonoBehaviour { }

public class ColorCorrectionCurves : MonoBehaviour { }

public class PP_NightVisionV2 : MonoBehaviour { }

public class PP_Emboss : MonoBehaviour { }
