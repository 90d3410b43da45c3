/*
 * Builds a grid of tiles over a revealed image and scrolls the whole grid down with the
 * background. It relays each destroyed tile's share to the owning PrintMechanicScript.
 * OneTimeSetup must run before the other methods, since it creates the tile list and the parent
 * link they use.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileContainerScript : MonoBehaviour {

	private List<GameObject> tiles;
	private GameObject parent;
	private GameObject revealedObject;
	

	public void OneTimeSetup(Sprite tileImage, Sprite revealedImage, GameObject parent)
	{
		tiles = new List<GameObject>();

		this.parent = parent;

		revealedObject = (GameObject) Instantiate(Resources.Load("TransformableSprite"));
		revealedObject.transform.parent = this.transform;
		(revealedObject.renderer as SpriteRenderer).sprite = revealedImage;
		(revealedObject.renderer as SpriteRenderer).sortingLayerName = "Background";
		(revealedObject.renderer as SpriteRenderer).sortingOrder = 3;

		var numTilesPerRow = (BackgroundControllerScript.PlayAreaXExtents * 2) / tileImage.bounds.size.x;
		var numTilesPerColumn = BackgroundControllerScript.PageHeight / tileImage.bounds.size.y;

		// Example: 7.4 tiles fit in a row, so 0.2 tile widths are added to the start x.
		var xStartExtra = (numTilesPerRow - (int)(numTilesPerRow))/2f * tileImage.bounds.size.x;
		var yStartExtra = (numTilesPerColumn - (int)(numTilesPerColumn))/2f * tileImage.bounds.size.y;

		var startX = -BackgroundControllerScript.PlayAreaXExtents + xStartExtra;
		// Rows are laid from local y = 0 downward, leaving half the leftover height above the
		// first row.
		var pos = new Vector3(startX, -yStartExtra, 1f);

		while (true)
		{
			var tile = (GameObject)Instantiate(Resources.Load("Spawners/PrintMechanicAdditionalResources/Tile"));

			tiles.Add(tile);

			tile.transform.parent = this.transform;
			tile.GetComponent<TileScript>().Init(tileImage, this.gameObject);
			tile.transform.localPosition = pos;
			
			pos.x += tileImage.bounds.size.x;

			// Wraps once the next tile would cross the right extent, so each row holds only whole
			// tiles. The first row is always completed, and the loop ends when a new row would
			// start below the page.
			if (pos.x + tileImage.bounds.size.x > BackgroundControllerScript.PlayAreaXExtents)
			{
				pos.y -= tileImage.bounds.size.y;
				pos.x = startX;

				if (pos.y < -BackgroundControllerScript.PageHeight + yStartExtra)
				{
					break;
				}
			}
		}

		// Each tile is worth an equal share, so clearing all of them sums to 100; with 40 tiles,
		// each is worth 2.5.
		var percentage = 100f / tiles.Count;
		foreach (var tile in tiles)
		{
			tile.GetComponent<TileScript>().Value = percentage;
		}

		// Places the grid's top edge half a page above NextPageYPosition; the revealed image is
		// moved down half a page to sit in the middle of the grid.
		this.transform.position = new Vector3(0, BackgroundControllerScript.NextPageYPosition + (BackgroundControllerScript.PageHeight/2), 1f);
		revealedObject.transform.Translate(new Vector3(0, -BackgroundControllerScript.PageHeight/2, 0));

	}

	public void SetTileImage(Sprite image)
	{
		foreach (var tile in tiles)
		{
			tile.GetComponent<TileScript>().Image = image;
		}
	}

	public void Init()
	{}

	public void Invoke () {
		this.transform.Translate(new Vector3(0f, -BackgroundControllerScript.CurrentBackgroundSpeed * Time.deltaTime, 0f));
	}

	public void Reset()
	{
		this.transform.position = new Vector3(0, BackgroundControllerScript.NextPageYPosition + (BackgroundControllerScript.PageHeight/2), 1f);
		foreach (var tile in tiles)
		{
			tile.GetComponent<TileScript>().Reset();
		}
	}

	public void OnTileDestroyed(float value) {
		parent.GetComponent<PrintMechanicScript>().OnTileDestroyed(value);
	}
	

	public bool AllTilesAreInvisible()
	{
		// The top edge is truncated toward zero before comparing. With the viewport top at world y
		// 5, y = -5.9 truncates to -5 and fails, so the grid must reach y = -6.
		return ((int)this.transform.position.y) < -Camera.main.ViewportToWorldPoint(new Vector3(0,1,0)).y;
	}
}
