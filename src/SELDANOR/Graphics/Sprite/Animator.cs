using System;

namespace SELDANOR.Graphics.Sprite 
{
	using UnityEngine;

	/// <summary>
	/// This component will animate the sprite renderer provided to it using a specified FPS and an array of sprites
	/// </summary>
	public class Animator : MonoBehaviour 
	{
		#region Animation Variables
		private Sprite[] _sprites;
		/// <summary>
		/// Every write goes through CurrentSpriteIndex, which keeps the index within Sprites.
		/// </summary>
		private int _currentSpriteIndex;

		/// <summary>
		/// Gets or sets the sprites to use in the animation. This animation will cycle through all these sprites
		/// </summary>
		public Sprite[] Sprites
		{
			get { return _sprites; }
			set
			{
				_sprites = value;
				// The reset is validated, so assigning an empty array throws
				// IndexOutOfRangeException.
				CurrentSpriteIndex = 0;
			}
		}

		/// <summary>
		/// Gets the number of cycles completed by this animation
		/// </summary>
		public int Iterations { get; set; }

		/// <summary>
		/// Gets or sets the index of the current sprite in the array of sprites
		/// </summary>
		public int CurrentSpriteIndex
		{
			get
			{
				return _currentSpriteIndex;
			}
			set
			{
				if (!IsValidSpriteIndex(value))
				{
					throw new IndexOutOfRangeException("new current sprite index value is invalid");
				}

				// The renderer can only be null here when AllowNullSpriteRenderer was set first.
				// In that case only the index advances.
				if (SpriteRenderer != null)
				{
					SpriteRenderer.sprite = Sprites[value];
				}

				_currentSpriteIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to clear out the sprite renderer when the animation finishes
		/// </summary>
		public bool HideOnFinish { get; set; }

		/// <summary>
		/// Gets or sets whether the animation returns to the loopback index on finish
		/// </summary>
		public bool LoopbackOnFinish { get; set; }

		/// <summary>
		/// Gets or sets whether the animation should loop back after finishing its cycles
		/// </summary>
		public bool Loop { get; set; }
		private int _loopbackIndex;

		/// <summary>
		/// Gets or sets the index in the array of <see cref="Sprites"/> where 
		/// the animation should return back to after finishing the cycle
		/// </summary>
		public int LoopbackIndex
		{
			get { return _loopbackIndex; }
			set
			{
				if (!IsValidSpriteIndex(value))
				{
					throw new IndexOutOfRangeException("new loopback index is invalid");
				}

				_loopbackIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets whether having the sprite renderer as null is allowed. 
		/// This can be deadly, make sure you know what you're doing before allowing this!
		/// </summary>
		public bool AllowNullSpriteRenderer { get; set; }
		private SpriteRenderer _spriteRenderer;

		/// <summary>
		/// Gets or sets the sprite renderer to display the animated sprites
		/// </summary>
		public SpriteRenderer SpriteRenderer
		{
			get { return _spriteRenderer; }
			set
			{
				// Set AllowNullSpriteRenderer before assigning null, or this throws.
				if (value == null && !AllowNullSpriteRenderer)
				{
					throw new ArgumentNullException("sprite renderer cannot be null, either set it or set AllowNullSpriteRenderer to true");
				}

				_spriteRenderer = value;
			}
		}

		/// <summary>
		/// Gets or sets whether setting the fps to 0 is allowed. 
		/// This will just stop the animation!
		/// </summary>
		public bool AllowZeroFps { get; set; }

		/// <summary>
		/// Gets or sets whether setting the fps to negative values is allowed. 
		/// This will play the animation from last to first!
		/// </summary>
		public bool AllowNegativeFps { get; set; }

		private float _fps;

		/// <summary>
		/// Gets or sets how many frames are to be played per second
		/// </summary>
		public float Fps
		{
			get { return _fps; }
			set
			{
				// Set AllowZeroFps or AllowNegativeFps before assigning such a value.
				if (value == 0f && !AllowZeroFps)
				{
					throw new ArgumentOutOfRangeException("Fps cannot be 0, set a non-zero value or set AllowZeroFps to true");
				}

				if (value < 0f && !AllowNegativeFps)
				{
					throw new ArgumentOutOfRangeException("Fps cannot be negative, set a positive value or set AllowNegativeFps to true");
				}

				_fps = value;
			}
		}
		#endregion

		#region Complex Properties
		/// <summary>
		/// Gets whether the current sprite index is the first one in the collection of sprites
		/// </summary>
		public bool IsAtFirstFrame { get { return CurrentSpriteIndex == 0; } }

		/// <summary>
		/// Gets whether the current sprite index is the last one in the collection of sprites
		/// </summary>
		public bool IsAtLastFrame { get { return CurrentSpriteIndex == Sprites.Length - 1; } }

		#endregion

		#region Unity Overridables
		/// <summary>
		/// Called by Unity on awakening
		/// </summary>
		void Awake()
		{
		}

		/// <summary>
		/// Called by unity on startup
		/// </summary>
		void Start()
		{
			// Without sprites every index is invalid, so the component turns itself off.
			if (Sprites == null)
			{
				this.enabled = false;
			}
		}

		private float secondsAccumulator;

		/// <summary>
		/// Called every frame by Unity
		/// </summary>
		void Update()
		{
			try
			{
				secondsAccumulator += Time.deltaTime;
				// A frame lasts 1/|Fps| seconds, so Fps 12 gives about 0.083 s. Subtracting keeps
				// leftover time so the average rate holds. At most one frame advances per Update.
				// Fps 0 makes the threshold Infinity.
				if (secondsAccumulator >= 1/Math.Abs(Fps))
				{
					secondsAccumulator -= 1/Math.Abs(Fps);
					GoToNextFrame();
				}
			}
			catch (Exception e)
			{
				// Errors are only logged, so Update keeps running on the next frame.
				Debug.Log(e.Message);
			}
		}
		#endregion

		#region Exposed Methods
		/// <summary>
		/// Internal method that moves on the next frame (in the array)
		/// </summary>
		void GoToNextFrame()
		{
			if (Fps == 0f)
			{
				return;
			}

			// Negative Fps plays backwards, so frame 0 becomes the end edge.
			bool is_end_edge_reached = Fps > 0f ? IsAtLastFrame : IsAtFirstFrame;

			if (is_end_edge_reached)
			{
				// Counts each time the end edge is reached, including looping passes.
				Iterations++;

				if (Loop || LoopbackOnFinish)
				{
					// With LoopbackOnFinish but no Loop, the animation jumps to the loopback frame
					// and then stops on it.
					CurrentSpriteIndex = LoopbackIndex;
				}

				if (!Loop)
				{
					Stop();
				}
			}
			else
			{
				if (Fps > 0f)
				{
					CurrentSpriteIndex++;
				}
				else
				{
					CurrentSpriteIndex--;
				}
			}
		}

		private bool IsValidSpriteIndex(int index)
		{
			return index < Sprites.Length && index >= 0;
		}

		/// <summary>
		/// Animates the sprite renderer through the sprites at the given fps
		/// </summary>
		public void Animate(float fps, bool loop = false, int startingIndex = 0, int loopbackIndex = 0)
		{
			// Sprites must already be set, because LoopbackIndex and startingIndex are checked
			// against it.
			Iterations = 0;
			if (SpriteRenderer == null && !AllowNullSpriteRenderer)
			{
				throw new NullReferenceException("sprite renderer is null, either set the sprite renderer or set AllowNullSpriteRenderer to true");
			}

			Fps = fps;
			Loop = loop;
			LoopbackIndex = loopbackIndex;

			CurrentSpriteIndex = startingIndex;

			// This re-enables the component even if Start disabled it.
			this.enabled = true;
		}

		/// <summary>
		/// Stops animating the attached sprite
		/// </summary>
		public void Stop()
		{
			if (HideOnFinish && SpriteRenderer != null)
			{
				SpriteRenderer.sprite = null;
			}

			this.enabled = false;
		}
		#endregion
	}
}
