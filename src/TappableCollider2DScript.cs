/*
 * Turns the first touch into down, drag and up callbacks for this object's BoxCollider2D. A touch
 * becomes active only when it begins over that collider. While it is active, each frame compares
 * the current screen position with the start and reports at most one drag direction, checking
 * horizontal before vertical. Holding Submit fires the down callback on every frame.
 */
using UnityEngine;
using System;

public class TappableCollider2DScript : MonoBehaviour
{
	public enum DragDirection
	{
		UP = 0,
		DOWN = 1,
		LEFT = 2,
		RIGHT = 3
	}

	public float xDragThreshold;
	public float yDragThreshold;

	private bool touchActive;
	private Vector3 startingPosition;
	private Vector3 lastKnownPosition;

	public Action OnTouchDownCallback = () => { };
	public Action OnTouchUpCallback = () => { };
	public Action<DragDirection> OnDragCallback = (direction) => { };

	void OnGUI()
	{
	}

	void Update()
	{
		if (Input.GetButton("Submit"))
		{
			OnTouchDownCallback();
		}

		if (Input.touchCount <= 0)
			return;

		Touch touch = Input.GetTouch(0);
		Vector3 worldPoint = Camera.main.ScreenToWorldPoint(touch.position);
		Vector2 touchPoint = new Vector2(worldPoint.x, worldPoint.y);

		if (touchActive)
		{
			lastKnownPosition = touch.position;
			// Start minus current, so a finger moved left gives positive x and reports LEFT. A
			// drag past its threshold fires again on every frame.
			Vector3 delta = startingPosition - lastKnownPosition;

			if (delta.x > xDragThreshold)
			{
				OnDragCallback(DragDirection.LEFT);
			}
			else if (delta.x < -xDragThreshold)
			{
				OnDragCallback(DragDirection.RIGHT);
			}
			else if (delta.y > yDragThreshold)
			{
				OnDragCallback(DragDirection.DOWN);
			}
			else if (delta.y < -yDragThreshold)
			{
				OnDragCallback(DragDirection.UP);
			}

			if (touch.phase == TouchPhase.Ended)
			{
				OnTouchUpCallback();
				touchActive = false;
			}
		}
		else if (GetComponent<BoxCollider2D>() == Physics2D.OverlapPoint(touchPoint))
		{
			if (touch.phase == TouchPhase.Began)
			{
				startingPosition = touch.position;
				touchActive = true;
				OnTouchDownCallback();
			}
		}
	}
}
