/*
 * Moves down 0.05 units each frame while its y stays above zero.
 */
using UnityEngine;

public class VSScript : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
		if (transform.position.y > 0f)
		{
			transform.Translate(new Vector3(0f, -0.05f, 0f));
		}
	}
}
