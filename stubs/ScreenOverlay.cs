// Stand-in for the screen overlay image effect: a plain behaviour that keeps its intensity.
using UnityEngine;

public class ScreenOverlay : MonoBehaviour
{
	public float intensity = 1f;
}
