using UnityEngine;

/// <summary>
/// A background mountain that scrolls only during PLAY and wraps from left to right.
/// </summary>
public class MontanaScript : MonoBehaviour 
{
	/// <summary>
	/// The game controller script.
	/// </summary>
	public GameControllerScript gameController;
	/// <summary>
	/// The splash controller script.
	/// </summary>
	private SplashControllerScript splashController;
	/// <summary>
	/// The speed.
	/// </summary>
	public Vector3 speed;
	/// <summary>
	/// The color.
	/// </summary>
	public Color color;
	/// <summary>
	/// The level.
	/// </summary>
	public int level;
	
	/// <summary>
	/// The width of the screen.
	/// </summary>
	private float screenWidth;
	
	/// <summary>
	/// Raises the awake event, set target frame rate 600.
	/// </summary>
	void Awake()
	{
		Application.targetFrameRate = 600;
		splashController = SplashControllerScript.instance;
	}
	
	// Use this for initialization
	void Start () 
	{
		screenWidth = CameraUtil.CameraWidth();
		gameObject.GetComponent<SpriteRenderer>().color = color;
		gameObject.GetComponent<SpriteRenderer>().sprite = GetMontana();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (gameController.GetGameState() != GameState.PLAY) 
		{
			return;
		}
		
		transform.position = transform.position + speed * Time.deltaTime;
		
		if (transform.position.x < -screenWidth) 
		{
			gameObject.GetComponent<SpriteRenderer>().sprite = GetMontana();
			// It wraps at -1 screen width to +3 screen widths, so a loop covers 4 widths.
			transform.position = new Vector3(screenWidth*3, transform.position.y, transform.position.z);
		}
	}
	
	/// <summary>
	/// Gets the montana.
	/// </summary>
	/// <returns>
	/// The montana.
	/// </returns>
	public Sprite GetMontana()
	{
		// Each mountains array for levels 1 to 8 needs at least 8 sprites; levels outside 1 to 8
		// use set 1.
		int sprite = Random.Range (0, 8);
		
		switch (level)
		{
			case 1:
				return splashController.mountains1[sprite];
				
			case 2:
				return splashController.mountains2[sprite];
				
			case 3:
				return splashController.mountains3[sprite];
				
			case 4:
				return splashController.mountains4[sprite];
				
			case 5:
				return splashController.mountains5[sprite];
			
			case 6:
				return splashController.mountains6[sprite];
				
			case 7:
				return splashController.mountains7[sprite];
				
			case 8:
				return splashController.mountains8[sprite];
				
			default:
				return splashController.mountains1[sprite];
		}
	}
	
	/// <summary>
	/// Sets the level.
	/// </summary>
	public void SetLevel(int level)
	{
		this.level = level;
		gameObject.GetComponent<SpriteRenderer>().sprite = GetMontana();
	}
}
