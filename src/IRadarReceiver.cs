/*
 * Callbacks for a collider's enter, stay and exit events, each also passing the Radar that reports
 * them.
 */
using UnityEngine;

public interface IRadarReceiver  {
	void OnRadarEnter(Collider other, Radar sender);
	void OnRadarExit(Collider other, Radar sender);
	void OnRadarStay(Collider other, Radar sender);
}
