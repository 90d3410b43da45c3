/*
 * Enemy that descends until it reaches 87% of the viewport height, stops, fires a fixed number of
 * ThumbTack prefabs at a set interval, then resumes vertical motion. EnemyUpdate runs a state
 * machine, and Fire counts the shots that end the waiting phase.
 */
using UnityEngine;

public class PaperJetScript : BaseEnemyScript
{
	enum PaperJetState
	{
		ENTERING,
		WAITING_TO_FIRE,
		FIRING,
		RETREATING
	};

	private float timeSinceLastShot = 0.0f;
	public float secondsBetweenShots;
	public int shots;
	private int shotsSoFar = 0;
	public Sprite[] blinkAnimation;
	PaperJetState paperJetState = PaperJetState.ENTERING;

	void Fire()
	{
		Instantiate(Resources.Load("ThumbTack"), this.transform.position, this.transform.rotation);
		shotsSoFar ++;
	}

	protected override void Init ()
	{
		SetIdleSpriteSheet(blinkAnimation);
	}

	protected override void EnemyUpdate ()
	{
		switch (paperJetState)
		{
		case(PaperJetState.ENTERING):
		{
			float primitivePaperJetScreenY = Camera.main.WorldToViewportPoint(this.transform.position).y;
			// Viewport y runs from 0 at the bottom to 1 at the top.
			if (primitivePaperJetScreenY <= 0.87f)
			{
				ySpeedMultiplier = 0.0f;
				paperJetState = PaperJetState.WAITING_TO_FIRE;
			}
			break;
		}
		case(PaperJetState.WAITING_TO_FIRE):
		{
			timeSinceLastShot += Time.deltaTime;
			if (timeSinceLastShot >= secondsBetweenShots)
			{
				timeSinceLastShot = 0.0f;
				paperJetState = PaperJetState.FIRING;
			}
			// Tested after the timer, so on the first waiting frame after the last shot it
			// overrides any switch to FIRING; with shots at 0 the jet leaves without firing.
			if (shotsSoFar >= shots)
			{
				ySpeedMultiplier = 1.0f;
				paperJetState = PaperJetState.RETREATING;
			}
			break;
		}
		case(PaperJetState.FIRING):
		{
			Fire();
			paperJetState = PaperJetState.WAITING_TO_FIRE;
			break;
		}
		default:
		{
			break;
		}
		}
	}
}
