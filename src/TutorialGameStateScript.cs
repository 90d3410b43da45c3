/*
 * Drives the in-game tutorial as a game state, with TutorialStartTime as a clock and
 * TutorialCounter as the step index. Init creates hidden hint sprites and reads the number of
 * completed runs from the "tutorial" PlayerPrefs key. It also hooks the player's OnShoot and
 * OnMove, so doing the hinted action jumps the clock forward. Invoke shows each hint when the
 * clock reaches its time. Slide and release-to-shoot appear only on the first run. Dodge, shoot
 * and a collect hint then repeat for three collectables before the count is saved.
 */
using UnityEngine;
using System;

public class TutorialGameStateScript : MonoBehaviour, GameStateControllerScript.IGameStateScript
{
	
	public Sprite collect;
	public Sprite dodge;
	public Sprite holdHere;
	public Sprite releaseToShoot;
	public Sprite shoot;
	public Sprite slide;
	
	private Transform collectObj;
	private Transform dodgeObj;
	private Transform holdHereObj;
	private Transform releaseToShootObj;
	private Transform shootObj;
	private Transform slideObj;
	
	
	private float TutorialStartTime;
	private float TutorialRepeatTime;
	private int TutorialCounter;
	private int CollectHintsShown;
	private int NumberOfTutorialsShown;
	private bool hasSlidLeft;
	private bool hasSlidRight;
	public bool IsFinished { get; private set; }
	
	
	public string ScriptName {
		get { return "Tutorial"; }
	}
	
	
	/// <summary>
	/// Every hint sprite starts disabled on the Background layer at order 2; callers enable it when
	/// it is shown.
	/// </summary>
	private Transform CreateTutorialObjects(Sprite ObjectSprite)
	{
		var t = ((GameObject) Instantiate(Resources.Load("TransformableSprite"))).GetComponent<Transform>();
		
		var spriteRenderer = t.GetComponent<SpriteRenderer> ();
		spriteRenderer.sortingLayerName = "Background";
		spriteRenderer.sortingOrder = 2;
		spriteRenderer.sprite = ObjectSprite;
		spriteRenderer.enabled = false;
		
		return t;
	}

	private void ShowReleaseToShoot()
	{
		releaseToShootObj.transform.localPosition = new Vector3(0f, -2f, 0f);
		releaseToShootObj.renderer.enabled = true;
		// Refills the player's ink so the release-to-shoot prompt can be acted on right away.
		var player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
		if (player != null)
		{
			player.FillAllInk();
		}
	}
	
	private void ShowSlide()
	{
		slideObj.renderer.enabled = true;
	}
	
	private void ShowDodge()
	{
		GameObject dummyObj = (GameObject) Instantiate(Resources.Load("BlackHole"));
		PositionHelpers.SetRandom2DPositionWithinScreenBounds(dummyObj);

		dummyObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-1f, 0f), dummyObj.transform.localPosition.y, 0);
		var from = new Vector2(dummyObj.transform.position.x, dummyObj.transform.position.y);
		var target = from + new Vector2(1.5f, -1f);

		if (dodgeObj == null)
		{
			dodgeObj = CreateTutorialObjects(dodge);
		}
		
		dodgeObj.renderer.enabled = true;
		
		// Parenting the arrow to the spawned object makes it follow that object as it moves.
		dodgeObj.transform.parent = dummyObj.transform;
		dodgeObj.transform.localPosition += new Vector3(target.x, target.y, 0); // offset
	}
	
	private void ShowShoot()
	{
		GameObject dummyObj = (GameObject) Instantiate(Resources.Load("PaperPlane"));
		PositionHelpers.SetRandom2DPositionWithinScreenBounds(dummyObj);
		
		dummyObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-1f, 0f), dummyObj.transform.localPosition.y, 0f);
		var from = new Vector2(dummyObj.transform.position.x, dummyObj.transform.position.y);
		// Move arrow offset
		var target = from + new Vector2(1.5f, -2f);
		
		if (shootObj == null)
		{
			shootObj = CreateTutorialObjects(shoot);
		}
		
		shootObj.renderer.enabled = true;
		
		shootObj.transform.parent = dummyObj.transform;
		shootObj.transform.localPosition += new Vector3(target.x, target.y, 0); // offset
	}
	
	private void ShowCollect(String CollectItem)
	{
		GameObject dummyObj = (GameObject) Instantiate(Resources.Load(CollectItem));
		PositionHelpers.SetRandom2DPositionWithinScreenBounds(dummyObj);
		
		dummyObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(-1f, 1f), dummyObj.transform.localPosition.y, 0);
		
		var from = new Vector2(dummyObj.transform.position.x, dummyObj.transform.position.y);
		var target = from + new Vector2(0f, -1f);
		
		// Unlike dodge and shoot, a new arrow is made for each collect hint, and HideCollect only
		// hides the one most recently assigned here.
		collectObj = CreateTutorialObjects(collect);
		
		collectObj.renderer.enabled = true;
		
		collectObj.transform.parent = dummyObj.transform;
		collectObj.transform.localPosition += new Vector3(target.x, target.y, 0); // offset


		PowerUpScript powerupScript = dummyObj.GetComponent<PowerUpScript>();
		// Hands HideCollect to the power-up so it can hide the arrow.
		powerupScript.DelegateHide = new PowerUpScript.Hide(this.HideCollect);
	}
	
	public void HideCollect()
	{
		collectObj.renderer.enabled = false;
	}
	
	public void Init ()
	{
		collectObj = CreateTutorialObjects(collect);
		dodgeObj = CreateTutorialObjects(dodge);
		releaseToShootObj = CreateTutorialObjects(releaseToShoot);
		shootObj = CreateTutorialObjects(shoot);
		slideObj = CreateTutorialObjects(slide);
		
		NumberOfTutorialsShown = PlayerPrefs.GetInt("tutorial");
		
		// A count of 0 starts at step 0 for the full tutorial. Otherwise the clock starts at 10 on
		// step 2, so the dodge hint at 13 appears after about 3 seconds.
		if (NumberOfTutorialsShown == 0)
		{
			TutorialStartTime = 0;
			TutorialCounter = 0;
		}
		else
		{
			TutorialStartTime = 10;
			TutorialCounter = 2;
		}
		
		// Splice on move logic
		PlayerScript playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerScript>();
		playerScript.OnShoot = delegate(GameObject player) {
			if (releaseToShootObj) {
				releaseToShootObj.renderer.enabled = false;
			}
			// Moves the clock just under 13, so the dodge step at 13 is about 0.1 seconds away
			// once the player shoots.
			TutorialStartTime = 12.9f;
		};
		
		playerScript.OnMove = delegate(GameObject player) {
			if (slideObj && slideObj.renderer.enabled)
			{
				if (!hasSlidRight)
				{
					// While the slide hint is visible, the player has to reach half the play-area
					// extent on each side, in either order.
					if (player.transform.position.x > BackgroundControllerScript.PlayAreaXExtents * .5f)
					{
						hasSlidRight = true;
					}
				}

				if (!hasSlidLeft)
				{
					if (player.transform.position.x < -BackgroundControllerScript.PlayAreaXExtents * .5f)
					{
						hasSlidLeft = true;
					}
				}
				
				if (hasSlidLeft && hasSlidRight)
				{
					slideObj.renderer.enabled = false;
					// Just under 8, so release-to-shoot appears on the following frames.
					TutorialStartTime = 7.9f;
				}
			};
		};
		
		
		
		// With 2 or more completed runs the state is finished at once, though the hint sprites and
		// player hooks have already been set up.
		if (PlayerPrefs.GetInt("tutorial") >= 2)
		{
			this.IsFinished = true;
		}
	}
	
	public void Invoke ()
	{
		//If first time, offer help and explain
		TutorialStartTime += Time.deltaTime;
		
		if (NumberOfTutorialsShown == 0)
		{
			
			if ((TutorialStartTime >= 3) && (TutorialStartTime < 8) && (TutorialCounter == 0))
			{
				ShowSlide();
				TutorialCounter +=1;
			}
			
			if ((TutorialStartTime >= 8) && (TutorialCounter == 1))
			{
				slideObj.renderer.enabled = false;
				ShowReleaseToShoot();
				TutorialCounter +=1;
			}
			
			// If no frame landed in the [3, 8) window, the clock restarts so the slide hint gets
			// another chance.
			if (TutorialStartTime > 8 && (TutorialCounter == 0))
			{
				TutorialStartTime = 0;
			}
			
		}
		
		if (NumberOfTutorialsShown < 2)
		{
			
			// Reached on first and second runs; showing the dodge hint also hides the
			// release-to-shoot prompt.
			if ((TutorialStartTime >= 13)  && (TutorialCounter == 2))
			{
				releaseToShootObj.renderer.enabled = false;
				ShowDodge();
				TutorialCounter += 1;
			}
			
			if ((TutorialStartTime >= 15) && (TutorialCounter == 3))
			{
				ShowShoot();
				TutorialCounter += 1;
			}
			
			if ((TutorialStartTime >= 17) && (TutorialCounter == 4))
			{
				if (CollectHintsShown == 0)
				{
					ShowCollect("Ammo");
				}
				else if (CollectHintsShown == 1)
				{
					ShowCollect("Coin");
				}
				else if (CollectHintsShown == 2)
				{
					ShowCollect("Armor");
				}
				TutorialCounter += 1;
				CollectHintsShown += 1;
			}
			
			// Loops back to step 2 at 12.5, so the next dodge comes 0.5 seconds later, shoot at
			// 2.5 and the next collect hint at 4.5.
			if ((CollectHintsShown < 3) && (TutorialStartTime >= 17) && (TutorialCounter == 5))
			{
				TutorialCounter = 2;
				TutorialStartTime = 12.5f;
			}
			
			else if (CollectHintsShown >= 3)
			{
				// Reached on the same frame as the third collect hint (Armor). Example: a first
				// run saves 1, a second run starts at step 2 and saves 2, and a third run is
				// finished in Init.
				IsFinished = true;
				NumberOfTutorialsShown += 1;
				PlayerPrefs.SetInt("tutorial", NumberOfTutorialsShown);
			}
		}
	}
	
	public void Reset ()
	{}
	
	
}
