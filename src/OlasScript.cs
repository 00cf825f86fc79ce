using UnityEngine;

/// <summary>
/// Two wave strips that take turns leading; the store poster moves with them until it leaves the
/// screen.
/// </summary>
public class OlasScript : MonoBehaviour 
{
	/// <summary>
	/// The width of the waves sprite.
	/// </summary>
	private const float OLA_WIDTH = 20.25f;
	
	/// <summary>
	/// The game controller script.
	/// </summary>
	public GameControllerScript gameController;
	/// <summary>
	/// The waves1.
	/// </summary>
	public Transform olas1;
	/// <summary>
	/// The waves2.
	/// </summary>
	public Transform olas2;
	/// <summary>
	/// The poster.
	/// </summary>
	public Transform cartel;
	/// <summary>
	/// The logo.
	/// </summary>
	public Transform logo;
	/// <summary>
	/// The speed.
	/// </summary>
	public Vector3 speed;
	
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
		// The logo appears only on a new game when TUTORIAL is 1.
		if (CustomPlayerPrefs.GetString("NEW_GAME").Equals("NEW_GAME_PLAY"))
		{
			if (CustomPlayerPrefs.GetInt("TUTORIAL") == 1)
			{
				logo.gameObject.SetActive(true);
			}
			else
			{
				logo.gameObject.SetActive(false);
			}
		}
		
		speed = new Vector3(-8, 0, 0);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (gameController.GetGameState() != GameState.PLAY)
		{
			return;
		}
		
		// A strip past -20 jumps to one width (20.25) after the other, so the two never leave a
		// gap.
		if (olas1.position.x < -20f)
		{
			olas1.position = new Vector3(olas2.position.x + OLA_WIDTH, olas1.position.y, olas1.position.z);
		}
		
		if (olas2.position.x < -20f)
		{
			olas2.position = new Vector3(olas1.position.x + OLA_WIDTH, olas2.position.y, olas2.position.z);
		}
		
		olas1.position = olas1.position + speed * Time.deltaTime;
		olas2.position = olas2.position + speed * Time.deltaTime;
		
		// After Destroy the reference compares equal to null, so the poster stops moving after it
		// is removed.
		if (cartel != null)
		{
			cartel.position = cartel.position + speed * Time.deltaTime;
			
			if (cartel.position.x < -15f)
			{
				Destroy(cartel.gameObject);
			}
		}
	}
}
