/*
 * On wake, draws on the Trail sorting layer with 0.15-size particles.
 */
using UnityEngine;

public class TrailScript : MonoBehaviour
{
	void Awake()
	{
		renderer.sortingLayerName = "Trail";
		particleSystem.startSize = 0.15f;
	}
}
