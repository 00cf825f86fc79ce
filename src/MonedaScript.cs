using UnityEngine;

/// <summary>
/// A recycled coin that scrolls left and reappears at the right edge.
/// </summary>
public class MonedaScript : MonoBehaviour 
{
	/// <summary>
	/// The game controller script.
	/// </summary>
	public GameControllerScript gameController;
	/// <summary>
	/// The sprite.
	/// </summary>
	public SpriteRenderer sprite;
	/// <summary>
	/// The circle collider 2D.
	/// </summary>
	public CircleCollider2D circleCollider;
	/// <summary>
	/// The speed.
	/// </summary>
	public Vector3 speed;
	/// <summary>
	/// The sound.
	/// </summary>
	public AudioSource sound;
	
	/// <summary>
	/// The margin.
	/// </summary>
	private float margin;
	/// <summary>
	/// The show always.
	/// </summary>
	private bool showAlways;
	/// <summary>
	/// The tutorial.
	/// </summary>
	private bool tutorial;
	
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
		speed = new Vector3(-8, 0, 0);
		margin = CameraUtil.CameraWidth() * 1.5f;
		// At start a coin shows with chance 1 in 3; later respawns use 1 in 2.
		int activate = Random.Range (0, 3);
		
		if (activate == 0) 
		{
			sprite.enabled = true;
			circleCollider.enabled = true;
		} 
		else 
		{
			sprite.enabled = false;
			circleCollider.enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// While the tutorial flag is set the coin neither moves nor respawns.
		if (gameController.GetGameState () != GameState.PLAY || tutorial) 
		{
			return;
		}
		
		if (transform.position.x < -20f) 
		{
			int activate = Random.Range (0, 2);
			
			// In always-show mode the coin reappears at the middle height every time.
			if (showAlways)
			{
				sprite.enabled = true;
				circleCollider.enabled = true;
				
				transform.position = new Vector3(margin, -2.18f, transform.position.z);
			}
			else
			{
				if (activate == 0) 
				{
					sprite.enabled = true;
					circleCollider.enabled = true;
				} 
				else 
				{
					sprite.enabled = false;
					circleCollider.enabled = false;
				}
				
				// Three lanes: -4, -2.18 and 1.5.
				int moneyPosition = Random.Range(0, 3);
				
				switch (moneyPosition)
				{
					case 0:
						transform.position = new Vector3(margin, -4f, transform.position.z);
						
						break;
						
					case 1:
						transform.position = new Vector3(margin, -2.18f, transform.position.z);
						
						break;
						
					case 2:
						transform.position = new Vector3(margin, 1.5f, transform.position.z);
						
						break;
						
					default:
						transform.position = new Vector3(margin, -2.18f, transform.position.z);
						
						break;
				}
			}
		}
		
		transform.position = transform.position + speed * Time.deltaTime;
	}
	
	/// <summary>
	/// Raises the collision enter2 d event.
	/// </summary>
	/// <param name='collision'>
	/// Collision.
	/// </param>
	void OnCollisionEnter2D(Collision2D collision)
	{
		// A hidden coin (renderer disabled) can't be collected, which also stops double counting.
		if (gameController.GetGameState() == GameState.LOSE || !transform.GetComponent<SpriteRenderer>().enabled)
			return;
		
		if ((collision.gameObject.name.Equals("Ballena") || collision.gameObject.name.Equals("Burbuja")) && transform.GetComponent<SpriteRenderer>().enabled) 
		{
			circleCollider.enabled = false;
			sprite.enabled = false;
			gameController.IncrementMoney();
			sound.Play();
		}
	}
	
	/// <summary>
	/// Shows the always.
	/// </summary>
	/// <param name='show'>
	/// Show.
	/// </param>
	public void ShowAlways(bool show)
	{
		if (show)
		{
			// Always-show mode is faster (-17 vs -8) and respawns close to the centre, at one
			// twentieth of the camera width.
			speed = new Vector3(-17, 0, 0);
			margin = CameraUtil.CameraWidth() / 20f;
		}
		else
		{
			speed = new Vector3(-8, 0, 0);
			margin = CameraUtil.CameraWidth() * 1.5f;
		}
		
		showAlways = show;
	}
	
	/// <summary>
	/// Activates the tutorial.
	/// </summary>
	/// <param name='activate'>
	/// Activate.
	/// </param>
	public void ActivateTutorial(bool activate)
	{
		tutorial = activate;
	}
}
