using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives one recycled power-up pickup plus the timers for a pickup bonus and an object bonus; both
/// timers share one countdown and one on-screen image.
/// </summary>
public class BonusScript : MonoBehaviour 
{
	/// <summary>
	/// The game controller script.
	/// </summary>
	public GameControllerScript gameController;
	/// <summary>
	/// The ballena script.
	/// </summary>
	public BallenaScript ballena;
	/// <summary>
	/// The bonus image.
	/// </summary>
	public Image bonusImage;
	/// <summary>
	/// The bonus time text.
	/// </summary>
	public Text bonusTimeText;
	/// <summary>
	/// The bonus time.
	/// </summary>
	private int bonusTime;
	/// <summary>
	/// The bonus container transform.
	/// </summary>
	public Transform bonusContainer;

	/// <summary>
	/// The bonus sprite.
	/// </summary>
	public SpriteRenderer bonusSprite;
	/// <summary>
	/// The bonus1 sprite.
	/// </summary>
	public Sprite bonus1;
	/// <summary>
	/// The bonus2 sprite.
	/// </summary>
	public Sprite bonus2;
	/// <summary>
	/// The bonus3 sprite.
	/// </summary>
	public Sprite bonus3;
	/// <summary>
	/// The bonus4 sprite.
	/// </summary>
	public Sprite bonus4;
	/// <summary>
	/// The bonus5 sprite.
	/// </summary>
	public Sprite bonus5;
	/// <summary>
	/// The bonus type.
	/// </summary>
	public BonusType bonus;
	/// <summary>
	/// The is active bonus.
	/// </summary>
	private bool activeBonus;
	/// <summary>
	/// The last state.
	/// </summary>
	private Collider2D lastState;
	/// <summary>
	/// The last state enabled.
	/// </summary>
	private bool lastStateEnabled;
	/// <summary>
	/// The object bonus type.
	/// </summary>
	private BonusType objectBonus;
	/// <summary>
	/// The tutorial collider3 transform.
	/// </summary>
	public Transform tutorialCollider3;
	/// <summary>
	/// The tutorial.
	/// </summary>
	public bool tutorial;
	/// <summary>
	/// The hide.
	/// </summary>
	private bool hide;
	/// <summary>
	/// The sound audio source.
	/// </summary>
	public AudioSource sound;
	/// <summary>
	/// The end sound audio source.
	/// </summary>
	public AudioSource endSound;
	/// <summary>
	/// The bonus sound audio source.
	/// </summary>
	public AudioSource bonusSound;
	/// <summary>
	/// The tutorial text.
	/// </summary>
	public Text tutorialText;
	/// <summary>
	/// The tutorial hand.
	/// </summary>
	public Image tutorialHand;
	/// <summary>
	/// The is mini tutorial.
	/// </summary>
	private bool miniTutorial;
	/// <summary>
	/// The right hand
	/// </summary>
	private bool right;
	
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
		// Starts with nothing offered and everything hidden; the first pickup is chosen only once
		// the object scrolls past x = -20.
		bonus = BonusType.NONE;
		bonusContainer.gameObject.SetActive (false);
		transform.GetComponent<Animator> ().SetBool ("animate", false);
		transform.GetComponent<SpriteRenderer>().enabled = false;
		bonusImage.gameObject.SetActive (false);
		tutorialCollider3.gameObject.SetActive (false);
		
		int maxScore = CustomPlayerPrefs.GetInt ("MAX_SCORE");
		// Players whose best score is under 20 get the short tutorial hint.
		if (maxScore < 20) {
			miniTutorial = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Outside PLAY (or while hidden) the pickup is made inert every frame, and any hint text
		// not owned by the full tutorial is hidden.
		if (gameController.GetGameState() != GameState.PLAY || hide) 
		{
			// The collider state is remembered only once per loss, so the restore on returning to
			// PLAY brings back what it was before the loss.
			if (gameController.GetGameState() == GameState.LOSE && lastState == null)
			{
				lastState = transform.GetComponent<Collider2D>();
				lastStateEnabled = transform.GetComponent<Collider2D>().enabled;
			}
			
			transform.GetComponent<Collider2D>().enabled = false;
			transform.GetComponent<Animator> ().SetBool ("animate", false);
			bonusImage.gameObject.SetActive (false);
			
			if (miniTutorial && !tutorial)
			{
				tutorialText.gameObject.SetActive(false);
			}
			
			sound.Stop();

			return;
		}
		else if (gameController.GetGameState() == GameState.PLAY && lastState != null)
		{
			if (bonus.Equals(BonusType.MULTIPLIER) || bonus.Equals(BonusType.MONEY) || bonus.Equals(BonusType.SLOW))
			{
				CancelInvoke("FinishBonus");
				ballena.DesactivateBonus(bonus);
				bonusImage.gameObject.SetActive (false);
				
				activeBonus = false;
			}
			
			if (objectBonus.Equals(BonusType.MULTIPLIER) || objectBonus.Equals(BonusType.MONEY) || objectBonus.Equals(BonusType.SLOW))
			{
				CancelInvoke("FinishObjectBonus");
				ballena.DesactivateBonus(objectBonus);
				bonusImage.gameObject.SetActive (false);
				
				activeBonus = false;
			}
			
			// Clearing lastState makes this restore run only once per loss.
			transform.GetComponent<Collider2D>().enabled = lastStateEnabled;
			lastState = null;
		}
		
		// Past x = -20 the pickup is rerolled every frame it stays there, not once.
		if (transform.position.x < -20f) 
		{
			transform.GetComponent<Animator> ().SetBool ("animate", false);
			
			// While a timed bonus runs, no new pickup is offered, so two pickup timers never
			// overlap.
			if (activeBonus) {
				transform.GetComponent<Collider2D> ().enabled = false;
				transform.GetComponent<SpriteRenderer>().enabled = false;
				bonusContainer.gameObject.SetActive (false);
				
				return;
			}
			
			// One chance in three (value 0) to offer a pickup.
			int activate = Random.Range(0, 3);
			
			if (tutorial)
			{
				activate = 0;
			}
			
			// Show the tutorial in the moment se gets 5 points
			if (miniTutorial && !right && !tutorial)
			{
				if (gameController.GetScore() >= 5)
				{
					right = true;
					Invoke ("ShowRightHand", 1f);
					activate = 0;
				} 
				else
				{
					activate = 1;
				}
			}
			
			if (activate == 0) 
			{
				transform.GetComponent<Collider2D> ().enabled = true;
				bonusContainer.gameObject.SetActive (true);
				transform.GetComponent<SpriteRenderer>().enabled = true;
				
				int bonusType;
				
				if (tutorial)
				{
					bonusType = 0;
				}
				else if (ballena.activeShield)
				{
					// With a shield already on, value 0 (shield) is excluded, so only values 1 to
					// 4 can come up.
					bonusType = Random.Range(1, 5);
				}
				else
				{
					bonusType = Random.Range(0, 5);
				}
				
				switch(bonusType)
				{
				case 0:
					bonusSprite.sprite = bonus1;
					bonus = BonusType.SHIELD;
					
					break;
				case 1:
					bonusSprite.sprite = bonus2;
					bonus = BonusType.INVISIBLE;
					
					break;
				case 2:
					bonusSprite.sprite = bonus3;
					bonus = BonusType.MONEY;
					
					break;
				case 3:
					bonusSprite.sprite = bonus4;
					bonus = BonusType.MULTIPLIER;
					
					break;
				case 4:
					bonusSprite.sprite = bonus5;
					bonus = BonusType.SLOW;
					
					break;
				default:
					bonusSprite.sprite = bonus1;
					bonus = BonusType.SHIELD;
					
					break;
				}
			} 
			else 
			{
				bonus = BonusType.NONE;
				transform.GetComponent<Collider2D> ().enabled = false;
				transform.GetComponent<SpriteRenderer>().enabled = false;
				bonusContainer.gameObject.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Shows the right hand.
	/// </summary>
	void ShowRightHand()
	{
		// Text is emptied but kept active, since the hint's visibility follows the text object;
		// the hand animation runs step 3 for 2.5 s.
		tutorialText.text = string.Empty;
		tutorialText.gameObject.SetActive(true);
		tutorialHand.GetComponent<Animator>().SetInteger("step", 3);
		Invoke ("HideHand", 2.5f);
	}
	
	/// <summary>
	/// Hides the hand.
	/// </summary>
	void HideHand()
	{
		tutorialText.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Raises the collision enter2 d event.
	/// </summary>
	/// <param name='collision'>
	/// Collision.
	/// </param>
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (!gameController.GetGameState().Equals (GameState.LOSE))
		{	
			// A shield pickup is ignored while a shield is already on, and nothing is picked up
			// while a timed bonus runs.
			if (transform.GetComponent<SpriteRenderer>().enabled && !activeBonus && !(ballena.activeShield && bonus.Equals(BonusType.SHIELD))) 
			{
				if (collision.gameObject.name.Equals ("Ballena") || collision.gameObject.name.Equals("Burbuja")) 
				{
					// Collection counts only while the whale plays its accelerate animation state.
					if (collision.transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BallenaAcelerarAnimator")) 
					{	
						// A running object bonus (other than shield) is ended at once so a new
						// non-shield bonus replaces it; the shared countdown is forced to 0 first
						// so FinishObjectBonus ends it instead of ticking.
						if (!bonus.Equals(BonusType.SHIELD) && !objectBonus.Equals(BonusType.NONE) && !objectBonus.Equals(BonusType.SHIELD))
						{
							bonusTime = 0;
							FinishObjectBonus();
						}
						
						transform.GetComponent<Collider2D>().enabled = false;
						bonusContainer.gameObject.SetActive (false);
						transform.GetComponent<Animator> ().SetBool ("animate", true);
						
						switch(bonus)
						{
							case BonusType.INVISIBLE:
								bonusImage.sprite = bonus2;
								
								break;
							case BonusType.MONEY:
								bonusImage.sprite = bonus3;
								
								break;
							case BonusType.MULTIPLIER:
								bonusImage.sprite = bonus4;
								
								break;
							case BonusType.SLOW:
								bonusImage.sprite = bonus5;
								
								break;
							default:
							
								break;
						}
						
						// Shield has no timer; every other bonus lasts 10 ticks.
						if (!bonus.Equals(BonusType.SHIELD))
						{
							bonusTime = 10;
							bonusTimeText.text = bonusTime.ToString() + "s";
							bonusImage.gameObject.SetActive (true);
							activeBonus = true;
							
							// Slow ticks every 0.7 s, so its 10 ticks take 7 s of real time
							// instead of 10.
							if (bonus.Equals(BonusType.SLOW))
							{
								InvokeRepeating ("FinishBonus", 0.7f, 0.7f);
							}
							else
							{
								InvokeRepeating ("FinishBonus", 1f, 1f);
							}
						}
						
						ballena.ActivateBonus(bonus);
						bonusSound.Play();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Activates the object bonus.
	/// </summary>
	/// <param name='bonusType'>
	/// Bonus type.
	/// </param>
	public void ActivateObjectBonus(BonusType bonusType)
	{
		// A running object bonus is ended first, as a pickup ends it, so two countdowns never stack.
		if (!objectBonus.Equals(BonusType.NONE) && !objectBonus.Equals(BonusType.SHIELD))
		{
			bonusTime = 0;
			FinishObjectBonus();
		}
		
		objectBonus = bonusType;
		
		// An object bonus replaces a running pickup bonus the same way, by zeroing the countdown
		// and finishing it at once.
		if (!objectBonus.Equals(BonusType.SHIELD) && activeBonus)
		{
			bonusTime = 0;
			FinishBonus();
		}
		
		// Only multiplier and invisibility set an image here; for other types the image keeps its
		// previous sprite.
		switch(objectBonus)
		{
			case BonusType.MULTIPLIER:
			bonusImage.sprite = bonus4;
			
			break;
			case BonusType.INVISIBLE:
			bonusImage.sprite = bonus2;
			
			break;
		}
		
		if (!objectBonus.Equals(BonusType.SHIELD))
		{
			bonusTime = 10;
			bonusTimeText.text = bonusTime.ToString() + "s";
			bonusImage.gameObject.SetActive (true);
			InvokeRepeating ("FinishObjectBonus", 1f, 1f);
		}
		
		ballena.ActivateBonus(objectBonus);
		bonusSound.Play();
	}
	
	/// <summary>
	/// Finishs the bonus.
	/// </summary>
	private void FinishBonus()
	{
		// Each tick plays a sound during PLAY and shows the seconds left; when it reaches 0 on a
		// later tick, the bonus ends.
		if (bonusTime > 0) 
		{
			if (gameController.GetGameState() == GameState.PLAY)
			{
				sound.Play();	
			}
			
			bonusTime--;
			bonusTimeText.text = bonusTime.ToString() + "s";
		} 
		else 
		{
			CancelInvoke("FinishBonus");
			
			ballena.DesactivateBonus(bonus);
			bonusImage.gameObject.SetActive (false);
			bonus = BonusType.NONE;
		
			activeBonus = false;
		
			if (gameController.GetGameState() == GameState.PLAY)
			{
				endSound.Play();
			}
		}
	}
	
	/// <summary>
	/// Finishs the object bonus.
	/// </summary>
	private void FinishObjectBonus()
	{
		// Same countdown as FinishBonus but for objectBonus; it leaves activeBonus alone.
		if (bonusTime > 0) 
		{
			if (gameController.GetGameState() == GameState.PLAY)
			{
				sound.Play();	
			}
			
			bonusTime--;
			bonusTimeText.text = bonusTime.ToString() + "s";
		} 
		else 
		{
			CancelInvoke("FinishObjectBonus");
			
			ballena.DesactivateBonus(objectBonus);
			bonusImage.gameObject.SetActive (false);
			objectBonus = BonusType.NONE;
			
			if (gameController.GetGameState() == GameState.PLAY)
			{
				endSound.Play();
			}
		}
	}
	
	/// <summary>
	/// Activates the tutorial3.
	/// </summary>
	/// <param name='activate'>
	/// Activate.
	/// </param>
	public void ActivateTutorial3(bool activate)
	{
		// Hiding the pickup also sets hide, which keeps Update in its inert branch.
		tutorialCollider3.gameObject.SetActive(activate);
		transform.GetComponent<SpriteRenderer>().enabled = activate;
		hide = !activate;
	}
}
