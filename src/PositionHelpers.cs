using UnityEngine;

public static class PositionHelpers {

	/// <summary>
	/// Generates a random 2D point within the game play area (as defined by the background and parallax objects).
	/// </summary>
	/// <returns>
	/// The random 2D point in world bound coordinates.
	/// </returns>
	/// <param name='input'>
	/// Input.
	/// </param>
	public static Vector2 GenerateRandom2DPositionWithinScreenBounds(GameObject input)
	{
		// The viewport corner (1,1) gives the world position of the top edge; only its y is used.
		Vector2 top_right_of_screen = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 1));
		Vector2 sprite_half_size = new Vector2();
		sprite_half_size.x = input.collider2D.bounds.extents.x;
		// The taller of collider and renderer is used so the object is fully above the view when
		// placed.
		sprite_half_size.y = Mathf.Max(input.collider2D.bounds.extents.y, input.renderer.bounds.extents.y);
		
		// The x range is shrunk by half the width on each side so the object spawns entirely
		// inside the play area.
		float rand_x = UnityEngine.Random.Range(-BackgroundControllerScript.PlayAreaXExtents + sprite_half_size.x, BackgroundControllerScript.PlayAreaXExtents - sprite_half_size.x);

		return new Vector2(rand_x, top_right_of_screen.y + sprite_half_size.y);

	}
	
	/// <summary>
	/// Sets the random 2D position of the given object into a point just above the camera view
	/// </summary>
	/// <param name='input'>
	/// Input.
	/// </param>
	public static void SetRandom2DPositionWithinScreenBounds(GameObject input)
	{
		Vector2 position = GenerateRandom2DPositionWithinScreenBounds(input);
		
		input.transform.position = new Vector3(position.x, position.y, input.transform.position.z);

	}
}
