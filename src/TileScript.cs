/*
 * A tile that reports its Value to the container and hides itself when a Player-tagged collider
 * enters its trigger; its collider is disabled, so it reports once until Reset.
 */
using UnityEngine;

public class TileScript : MonoBehaviour {


	public float Value { get; set; }
	private GameObject parent;
	
	public Sprite Image {
		get { return (this.renderer as SpriteRenderer).sprite; }

		set { (this.renderer as SpriteRenderer).sprite = value; }
	}

	public void Init (Sprite image, GameObject parent)
	{
		this.parent = parent;
		
		this.Image = image;

		(this.collider2D as BoxCollider2D).size = this.renderer.bounds.size;
		// Sorting order 4 draws tiles above the revealed image at 3; the box collider has just
		// been sized to the sprite's rendered bounds.
		this.renderer.sortingLayerName = "Background";
		this.renderer.sortingOrder = 4;
		Reset();
	}

	public void Reset()
	{
		this.renderer.enabled = true;
		this.collider2D.enabled = true;
	}

	public void OnTriggerEnter2D(Collider2D collider) {
		if (collider.tag == "Tile")
		{
			return;
		}

		if (collider.tag == "Player")
		{
			parent.GetComponent<TileContainerScript>().OnTileDestroyed(this.Value);

			this.collider2D.enabled = false;
			this.renderer.enabled = false;
		}
	}

}
