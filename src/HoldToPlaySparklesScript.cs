/*
 * Shows and hides a looping sparkle animation by enabling the sprite renderer and starting the
 * SELDANOR Animator, and the reverse on Hide. Both components are fetched lazily on first use.
 */
using UnityEngine;
using SELDANOR.Graphics.Sprite;

public class HoldToPlaySparklesScript : MonoBehaviour {
	
	private Animator _animator;
	
	private Animator Animator{
		get{
			if (_animator == null){
				// On first access the Animator is also given the renderer it draws to, so Show
				// needs no extra setup.
				Animator = GetComponent<Animator>();
				Animator.SpriteRenderer = SpriteRenderer;
			}
			return _animator;
		}
		
		set{
			_animator = value;
		}
	}
	
	private SpriteRenderer _spriteRenderer;
	
	private SpriteRenderer SpriteRenderer{
		get{
			if (_spriteRenderer == null)
			{
				SpriteRenderer = GetComponent<SpriteRenderer>();
			}
			return _spriteRenderer ;
		}
		
		set{
			_spriteRenderer = value;
		}
	}

	public float fps;
	public Sprite[] sparkleAnimation;
	

	public void Show(){
		// Make SpriteRenderer visible
		SpriteRenderer.enabled = true;
		
		// Start animation
		Animator.Sprites = sparkleAnimation;
		Animator.Animate (fps, true, 0,0);
	}

	public void Hide(){
		// Stop animation
		Animator.Stop();
		
		// Hide sprite renderer
		SpriteRenderer.enabled = false;
	}
}
