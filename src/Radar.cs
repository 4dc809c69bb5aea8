using UnityEngine;

/// <summary>
/// The sender that IRadarReceiver callbacks name.
/// </summary>
public class Radar : MonoBehaviour {
}
