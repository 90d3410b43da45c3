/*
 * Shows and hides a looping sleeping-Z sprite animation at the fps set in the inspector.
 * Components are fetched lazily on first use, so Show and Hide work without any setup call.
 */
using UnityEngine;

public class ZzzScript : MonoBehaviour
{
	public float fps;
	public Sprite[] sleepingZAnimation;

	private SELDANOR.Graphics.Sprite.Animator _animator;
	private SpriteRenderer _spriteRenderer;

	/// <summary>
	/// The first read also hands the animator this object's SpriteRenderer, so the two are linked
	/// before any animation call.
	/// </summary>
	private SELDANOR.Graphics.Sprite.Animator Animator
	{
		get
		{
			if (_animator == null)
			{
				Animator = GetComponent<SELDANOR.Graphics.Sprite.Animator>();
				Animator.SpriteRenderer = SpriteRenderer;
			}
			return _animator;
		}
		set
		{
			_animator = value;
		}
	}

	private SpriteRenderer SpriteRenderer
	{
		get
		{
			if (_spriteRenderer == null)
			{
				SpriteRenderer = GetComponent<SpriteRenderer>();
			}
			return _spriteRenderer;
		}
		set
		{
			_spriteRenderer = value;
		}
	}

	public void Show()
	{
		SpriteRenderer.enabled = true;
		Animator.Sprites = sleepingZAnimation;
		Animator.Animate(fps, true, 0, 0);
	}

	public void Hide()
	{
		Animator.Stop();
		SpriteRenderer.enabled = false;
	}
}
