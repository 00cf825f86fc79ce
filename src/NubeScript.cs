using UnityEngine;

public class NubeScript : MonoBehaviour 
{
	/// <summary>
	/// The game controller script.
	/// </summary>
	public GameControllerScript gameController;
	/// <summary>
	/// The animator.
	/// </summary>
	public Animator animator;
	/// <summary>
	/// The splash controller script.
	/// </summary>
	private SplashControllerScript splashController;
	/// <summary>
	/// The level of world of nube.
	/// </summary>
	public int level;
	
	/// <summary>
	/// The speed.
	/// </summary>
	private Vector3 speed;
	/// <summary>
	/// The width of the screen.
	/// </summary>
	private float screenWidth;
	/// <summary>
	/// Random factor from 1 to 1.5, drawn again on each wrap.
	/// </summary>
	private float speedVariation;
	private bool play;
	
	/// <summary>
	/// Raises the awake event, set target frame rate 600.
	/// </summary>
	void Awake()
	{
		Application.targetFrameRate = 600;
		splashController = SplashControllerScript.instance;
		speed = new Vector3(-0.5f, 0, 0);
	}
	
	// Use this for initialization
	void Start () 
	{
		screenWidth = CameraUtil.CameraWidth();
		GetRandomCloud();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Clouds drift at -0.5 outside PLAY and -2.5 during it; play makes the switch only on a
		// change.
		if (gameController != null && gameController.GetGameState() == GameState.PLAY)
		{
			if (!play)
			{
				play = true;
				speed = new Vector3(-2.5f, 0, 0);
			}
		}
		else if (play)
		{
			play = false;
			speed = new Vector3(-0.5f, 0, 0);
		}
		
		transform.position = transform.position + speed * Time.deltaTime * speedVariation;
		
		if (transform.position.x < -screenWidth) 
		{
			GetRandomCloud();
			// It wraps from -1 screen width to +1.
			transform.position = new Vector3(screenWidth, transform.position.y, transform.position.z);
		}
	}
	
	/// <summary>
	/// Gets a random cloud.
	/// </summary>
	public void GetRandomCloud()
	{
		speedVariation = Random.Range(1f, 1.5f);
		// Each clouds array needs at least 6 sprites.
		int cloud = Random.Range (0, 6);
		Sprite cloudSprite;
		
		switch (level)
		{
			case 1:
				cloudSprite = splashController.clouds1[cloud];
			
				break;
		
			case 2:
				cloudSprite = splashController.clouds2[cloud];
			
				break;
			
			case 3:
				cloudSprite = splashController.clouds3[cloud];
			
				break;
			
			case 4:
				cloudSprite = splashController.clouds4[cloud];
			
				break;
			
			case 5:
				cloudSprite = splashController.clouds5[cloud];
			
				break;
		
			case 6:
				cloudSprite = splashController.clouds6[cloud];
			
				break;
			
			case 7:
				cloudSprite = splashController.clouds7[cloud];
			
				break;
			
			case 8:
				// Level 8 stops the cloud animation; nothing here turns it back on for other
				// levels.
				animator.SetBool("stop", true);
				cloudSprite = splashController.clouds8[cloud];
			
				break;
			default:
				cloudSprite = splashController.clouds1[cloud];
			
				break;
		}
		
		gameObject.GetComponent<SpriteRenderer>().sprite = cloudSprite;
	}
	
	/// <summary>
	/// Sets the level.
	/// </summary>
	public void SetLevel(int level)
	{
		this.level = level;
		GetRandomCloud();
	}
}
