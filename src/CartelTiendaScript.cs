using UnityEngine;

public class CartelTiendaScript : MonoBehaviour 
{
	/// <summary>
	/// The poster sprite renderer.
	/// </summary>
	public SpriteRenderer spriteRenderer;
	/// <summary>
	/// The sprites.
	/// </summary>
	public Sprite[] sprites;
	
	/// <summary>
	/// Raises the awake event, set target frame rate 600.
	/// </summary>
	void Awake()
	{
		Application.targetFrameRate = 600;
	}
	
	/// <summary>
	/// Sets the poster.
	/// </summary>
	public void SetPoster(int poster)
	{
		// poster must be a valid index into sprites.
		spriteRenderer.sprite = sprites [poster];
	}
}
