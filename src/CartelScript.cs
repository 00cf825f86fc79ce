/*
 * Shows a poster sprite for the saved WHALE_SELECTED id, taken from the shared cartelSprites array
 * on SplashControllerScript.
 */
using UnityEngine;

public class CartelScript : MonoBehaviour 
{
	/// <summary>
	/// The poster sprite renderer.
	/// </summary>
	public SpriteRenderer spriteRenderer;
	
	/// <summary>
	/// Raises the awake event, set target frame rate 600.
	/// </summary>
	void Awake()
	{
		Application.targetFrameRate = 600;
	}
	
	// Use this for initialization
	void Start () 
	{
		Sprite[] allSprites = SplashControllerScript.instance.cartelSprites;
		int whaleSelected = CustomPlayerPrefs.GetInt("WHALE_SELECTED");
		
		// Ids below 20 index the array directly. Ids 21–23 and 31–33 map to slots 11–16, so 32
		// picks slot 15. Any other id leaves the sprite set in the scene.
		if (whaleSelected < 20)
		{
			spriteRenderer.sprite = allSprites[whaleSelected];
		}
		else 
		{
			switch (whaleSelected)
			{
				case 21:
				spriteRenderer.sprite = allSprites[11];
				
				break;
				case 22:
				spriteRenderer.sprite = allSprites[12];
				
				break;
				case 23:
				spriteRenderer.sprite = allSprites[13];
				
				break;
				case 31:
				spriteRenderer.sprite = allSprites[14];
				
				break;
				case 32:
				spriteRenderer.sprite = allSprites[15];
				
				break;
				case 33:
				spriteRenderer.sprite = allSprites[16];
				
				break;
				default:
				
				break;
			}
		}
	}
}
