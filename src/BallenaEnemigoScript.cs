using UnityEngine;

/// <summary>
/// The enemy whale: it swims left with the waves, gives the player a point once it has passed and comes
/// back at the right edge in a lane that a jump or a dive clears.
/// </summary>
public class BallenaEnemigoScript : MonoBehaviour 
{
	/// <summary>
	/// The lane that a jump clears.
	/// </summary>
	private const float JUMP_LANE = -2.18f;
	/// <summary>
	/// The lane that a dive clears.
	/// </summary>
	private const float DIVE_LANE = 0f;
	
	/// <summary>
	/// The game controller script.
	/// </summary>
	public GameControllerScript gameController;
	/// <summary>
	/// The tutorial's jump trigger.
	/// </summary>
	public Transform tutorial1;
	/// <summary>
	/// The tutorial's dive trigger.
	/// </summary>
	public Transform tutorial2;
	/// <summary>
	/// While set, the enemy waits until a tutorial step sends it.
	/// </summary>
	public bool tutorial;
	
	/// <summary>
	/// The speed, the waves' speed.
	/// </summary>
	private Vector3 speed;
	/// <summary>
	/// Where it comes back, past the right edge.
	/// </summary>
	private float margin;
	/// <summary>
	/// A tutorial step sent it.
	/// </summary>
	private bool tutorialSent;
	
	// Use this for initialization
	void Start () 
	{
		speed = new Vector3(-8, 0, 0);
		margin = CameraUtil.CameraWidth() * 1.5f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (gameController.GetGameState() != GameState.PLAY || (tutorial && !tutorialSent)) 
		{
			return;
		}
		
		transform.position = transform.position + speed * Time.deltaTime;
		
		// Passed: a point for the player, and the enemy comes back in one of the two lanes.
		if (transform.position.x < -20f) 
		{
			gameController.IncrementScore();
			tutorialSent = false;
			
			transform.position = new Vector3(margin, Random.Range(0, 2) == 0 ? JUMP_LANE : DIVE_LANE, transform.position.z);
		}
	}
	
	/// <summary>
	/// Shows the jump trigger and sends the enemy in the lane that a jump clears; false hides the trigger.
	/// </summary>
	public void ActivateTutorial1(bool activate)
	{
		ActivateTutorial(tutorial1, JUMP_LANE, activate);
	}
	
	/// <summary>
	/// Shows the dive trigger and sends the enemy in the lane that a dive clears; false hides the trigger.
	/// </summary>
	public void ActivateTutorial2(bool activate)
	{
		ActivateTutorial(tutorial2, DIVE_LANE, activate);
	}
	
	private void ActivateTutorial(Transform trigger, float lane, bool activate)
	{
		trigger.gameObject.SetActive(activate);
		
		if (activate)
		{
			tutorialSent = true;
			transform.position = new Vector3(margin, lane, transform.position.z);
		}
	}
}
