/*
 * Falling pickup that moves down at the current background speed. It is marked dead on contact
 * with an object tagged Player. On the next Update it starts dying: it destroys its children,
 * calls DelegateHide, plays its sound, and plays a pickup animation near the object named
 * CurrentCharacter. It destroys itself once the sound has ended and the animation has run. Contact
 * with an object whose name contains BlackHole destroys it at once.
 */
using UnityEngine;
using System;
using SELDANOR.Graphics.Sprite;

public class PowerUpScript : AutoDestroyOffScreenScript
{
	public delegate void Hide();

	private Vector3 currentVelocity = new Vector3();
	private bool powerupDead = false;
	private AudioSource audioSource;
	public AudioClip audioClip;
	private bool audioStart;
	private SELDANOR.Graphics.Sprite.Animator animator;
	public float fps;
	public Sprite[] powerupAnimation;
	public Sprite[] PowerupPickupSprites;
	public Hide DelegateHide;

	void Awake()
	{
		this.powerupDead = false;
		this.audioSource = gameObject.AddComponent<AudioSource>();
		this.audioSource.clip = this.audioClip;
		this.audioSource.loop = false;
		this.audioSource.playOnAwake = false;
		this.audioSource.bypassEffects = true;
		this.audioSource.bypassListenerEffects = true;
		this.audioSource.bypassReverbZones = true;
		this.audioSource.Stop();
	}

	/// <summary>
	/// The pickup loops its animation until it is collected.
	/// </summary>
	void Start()
	{
		this.animator = GetComponent<SELDANOR.Graphics.Sprite.Animator>();
		this.animator.SpriteRenderer = GetComponent<SpriteRenderer>();
		this.animator.Sprites = this.powerupAnimation;
		this.animator.Animate(this.fps, true);
	}

	private void Move()
	{
		Vector3 translation = new Vector3();
		translation.x = 0;
		// Moves down by the background speed in world units per second.
		translation.y = -BackgroundControllerScript.CurrentBackgroundSpeed;
		translation.z = 0;
		translation *= Time.deltaTime;
		this.transform.Translate(translation);
	}

	protected override void Update()
	{
		base.Update();
		if (!this.powerupDead)
		{
			this.Move();
		}
		else
		{
			this.Die();
		}
	}

	private void Die()
	{
		// The first call starts dying, because audioStart is false. Later calls destroy the object
		// only after the sound ends and the animator has completed an iteration.
		if (this.audioStart && !this.audioSource.isPlaying && this.animator.Iterations > 0)
		{
			this.FinishDying();
		}
		else if (!this.audioStart)
		{
			this.StartDying();
		}
	}

	protected override bool OnDestroyOffScreen()
	{
		// Reports true while the pickup sound is still playing.
		return this.audioStart && this.audioSource.isPlaying;
	}

	private void StartDying()
	{
		foreach (object child in this.transform)
		{
			Transform childTransform = child as Transform;
			if (childTransform != null)
			{
				Destroy(childTransform.gameObject);
			}
		}
		if (this.DelegateHide != null)
		{
			this.DelegateHide();
		}
		this.audioStart = true;
		this.audioSource.loop = false;
		this.audioSource.Play();
		if (this.PowerupPickupSprites.Length > 0)
		{
			this.animator.HideOnFinish = true;
			this.animator.Sprites = this.PowerupPickupSprites;
			this.animator.Animate(this.fps, false);
			// The pickup animation plays at the player: 2 units above it, or 0.5 for Ammo and Coin
			// pickups.
			this.transform.position = GameObject.Find ("CurrentCharacter").transform.position;
			if (this.tag != "Ammo" && this.tag != "Coin")
			{
				transform.Translate(new Vector3(0, 2, 0));
			}
			else
			{
				transform.Translate(new Vector3(0, 0.5f, 0));
			}
		}
		else
		{
			// With no pickup animation, the sprite is simply cleared while the sound plays.
			this.animator.SpriteRenderer.sprite = null;
		}
	}

	private void FinishDying()
	{
		Destroy(this.gameObject);
	}

	void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.tag == "Player")
		{
			this.powerupDead = true;
		}
		else if (collider.gameObject.name.Contains("BlackHole"))
		{
			this.FinishDying();
		}
	}
}
