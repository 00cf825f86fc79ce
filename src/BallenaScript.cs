/*
 * Drives the player's whale. Start picks the sprite and animator controller from the saved whale
 * choice and sets up the optional tutorial. In PLAY state, each frame reads a one-finger swipe and
 * fires jump, dive or speed-up animation triggers. Collisions spawn a short-lived splash on waves
 * and pause the game at tutorial markers. Against the enemy whale they either spend the shield or
 * switch the game to LOSE. The tutorial is a step counter advanced by correct swipes and by
 * chained delayed ActivateTutorial calls, with tutorialKey gating input throughout.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BallenaScript : MonoBehaviour {

	private LanguageManager languageManager;
	public GameControllerScript gameController;
	public Transform splash, bubble, sea;
	private Sprite[] sprites;
	private RuntimeAnimatorController[] controllers;
	private BoxCollider2D seaCollider;
   	private Animator animator;
   	/// <summary>
   	/// Splash currently shown. It is non-null only from a wave collision until DestroySplash runs
   	/// 0.4 s later; while set, further wave hits spawn nothing and Update keeps the sea collider
   	/// off.
   	/// </summary>
   	private Transform newSplash;
	public BonusScript bonusScript;
	public Transform ballenaEnemigo;
	public MonedaScript monedaScript;

	public bool activeShield;

	public Text tutorialText;
	public Image tutorialHand;
	/// <summary>
	/// Gates swipe input: Move runs only while this is true. During the tutorial it opens at each
	/// marker and closes after each accepted swipe; EnableKeys sets it from outside.
	/// </summary>
	private bool tutorialKey;
	private bool tutorial;
	/// <summary>
	/// Step 0 waits for a swipe up, 1 for a swipe down, 2 for a swipe right. Steps 3 to 6 are the
	/// closing sequence run by delayed ActivateTutorial calls.
	/// </summary>
	private int tutorialStep;

	public Vector2 startPos,direction;
	public bool directionChosen, beganChosen;
	/// <summary>
	/// Minimum swipe length in screen pixels along the dominant axis; set to 20 in Start.
	/// </summary>
	float dragDistance;

	// Sounds
	public AudioSource jumpSound, diveSound, speedUpSound, hitSound, initSound;

	/**
	 * Se pone antes del Start, sólo una vez
	 */
	private void Awake () {
		// Asks the engine for up to 600 frames per second, so the swipe polling in Update is not
		// held to a lower default cap.
		Application.targetFrameRate=600;
	}

	/// <summary>
	/// True from Start until the whale first reaches its idle animation in PLAY. Update uses it to
	/// play the intro sound and apply the purchased object only once per run.
	/// </summary>
	private bool firstTime;

	void Start () {
		languageManager = LanguageManager.Instance;

		// Sprites and controllers are parallel arrays indexed by the same whale slot.
		sprites = SplashControllerScript.instance.whaleSprite;
		controllers = SplashControllerScript.instance.whaleControllers;

		dragDistance=20;

		tutorial = CustomPlayerPrefs.GetInt("TUTORIAL")==1;
		if(tutorial){
			tutorialStep=0;

			tutorialKey=false;
			bonusScript.tutorial=true;

			ballenaEnemigo.GetComponent<BallenaEnemigoScript>().tutorial=true;
			monedaScript.ActivateTutorial(true);

			tutorialHand.gameObject.SetActive(false);
		}else{
			// Outside the tutorial, input is enabled from the start.
			tutorialKey=true;
		}

		splash.gameObject.SetActive(false);
      	animator = transform.GetComponent<Animator>();
		
		// Values under 20 index the arrays directly. The listed codes map onto slots 11 to 19,
		// e.g. 31 goes to slot 14. Any other value of 20 or more keeps the sprite and controller
		// already on the object.
		int whale = CustomPlayerPrefs.GetInt("WHALE_SELECTED");
		if(whale<20){
			transform.GetComponent<SpriteRenderer>().sprite=sprites[whale];
			animator.runtimeAnimatorController=controllers[whale];
		}else{
			switch(whale){
				case 21:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[11];
					animator.runtimeAnimatorController=controllers[11];
				break;
				case 22:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[12];
					animator.runtimeAnimatorController=controllers[12];
				break;
				case 23:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[13];
					animator.runtimeAnimatorController=controllers[13];
				break;
				case 31:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[14];
					animator.runtimeAnimatorController=controllers[14];
				break;
				case 32:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[15];
					animator.runtimeAnimatorController=controllers[15];
				break;
				case 33:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[16];
					animator.runtimeAnimatorController=controllers[16];
				break;
				case 41:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[17];
					animator.runtimeAnimatorController=controllers[17];
				break;
				case 51:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[18];
					animator.runtimeAnimatorController=controllers[18];
				break;
				case 61:
					transform.GetComponent<SpriteRenderer>().sprite=sprites[19];
					animator.runtimeAnimatorController=controllers[19];
				break;
			}
		}

		seaCollider = sea.GetComponent<BoxCollider2D>();
		// The sea collider stays off until Update turns it on during non-idle animations.
		seaCollider.enabled = false;

		firstTime=true;
	}

	/**
	 * Se ejecuta todos los cuadros que hay que pintar
	 */
	void Update () {

		// INIT lasts one frame: it starts the intro animation, holds the whale against gravity and
		// moves the game to PLAY.
		if(gameController.GetGameState().Equals(GameState.INIT)){
			seaCollider.enabled = false;
			animator.enabled = true;
			animator.SetTrigger("iniciar");
			GetComponent<Rigidbody2D>().gravityScale=0;
			gameController.SetGameState(GameState.PLAY);

			// Tutorial runs skip the purchased object. Otherwise, a PURCHASED_OBJECT of 1, 2 or 3
			// indexes the array to MULTIPLIER, INVISIBLE or SHIELD.
			if(tutorial){
				Invoke("ActivateTutorial",1.6f);
			}else if(firstTime && CustomPlayerPrefs.GetInt("PURCHASED_OBJECT")!=0){
				// A new run, not a continue, starts with the object bought in the Objects scene.
				bonusScript.ActivateObjectBonus(new BonusType[]{BonusType.NONE,BonusType.MULTIPLIER,BonusType.INVISIBLE,BonusType.SHIELD}[CustomPlayerPrefs.GetInt("PURCHASED_OBJECT")]);
			}

			// Returning here means no input is read on the INIT frame.
			return;
		}

		if(!gameController.GetGameState().Equals(GameState.PLAY)) return;

		// While any state other than idle plays, swipes are ignored and the sea collider is on
		// unless a splash is showing.
		if(!animator.GetCurrentAnimatorStateInfo(0).IsName("Ballena_Sprite_")){
			if(newSplash!=null){
				seaCollider.enabled = false;
			}else{
				seaCollider.enabled = true;
			}
			return;
		}

		// Plays the intro sound on the first frame the idle state is reached.
		if(firstTime){
			firstTime=false;
			initSound.Play();
		}


		if(!tutorialKey) return;

		Move();
	}

	private void Move()
	{
		if(Input.touchCount > 0)
		{
			// Only the first touch is read; extra fingers are ignored.
			Touch touch = Input.GetTouch(0);
			switch(touch.phase)
			{
			case TouchPhase.Began:
				{
					startPos=touch.position;
					directionChosen=false;
					beganChosen=true;
					break;
				}
			case TouchPhase.Moved:
				{   
					// If Began fell on a frame when Move wasn't called, the first Moved frame
					// becomes the start point instead.
					if(!beganChosen){
						beganChosen=true;
						startPos=touch.position;
					}
					direction=touch.position-startPos;
					break;
				}
			case TouchPhase.Ended:
				{
					// Ended commits the direction measured at the last Moved frame.
					directionChosen=true;
					break;
				}
			}
		}

		if(directionChosen)
		{
			directionChosen = false;
			beganChosen = false;

			float x=direction.x;
			float y=direction.y;
			// A tap with no movement leaves direction at zero and does nothing.
			if(x==0 && y==0){
				return;
			}

			// The dominant axis decides the action. For example, (30, -50) is vertical with y
			// below -20, so it dives. A leftward swipe matches no case and is ignored.
			if(Mathf.Abs(x)>Mathf.Abs(y)){
				if(x>dragDistance){
					SpeedUp();
				}
			}else{
				// Random.Range with ints excludes the upper bound, so type is 0 to 4 and the
				// alternate animation plays one time in five.
				int type = Random.Range(0,5);
				if(y>dragDistance){
					Jump(type);
				}else if(y<-dragDistance){
					Dive(type);
				}
			}
			// Cleared so a later tap without movement doesn't replay this swipe.
			direction=Vector2.zero;
		}
	}

	/**
     * CONTROLES Y ANIMACIONES
     */
	private void Jump(int type){
		// In the tutorial, only step 0 accepts a jump. Time is restored to 1 before the Invoke,
		// because Invoke delays run on scaled time and would never fire while the marker pause
		// holds timeScale at 0.
		if(tutorial){

			if(tutorialStep==0){
				Time.timeScale=1f;

				tutorialStep=1;
				tutorialKey=false;
				animator.SetTrigger(type==4? "saltar2":"saltar");
				Invoke("ActivateTutorial",0.5f);
				tutorialText.text=languageManager.GetTextValue("good");
				tutorialHand.gameObject.SetActive(false);
				jumpSound.Play();
			}

		}else{
			animator.SetTrigger(type==4? "saltar2":"saltar");
			jumpSound.Play();
		}
	}
	private void Dive(int type){
		if(tutorial){

			// Same pattern as Jump, accepted only at step 1.
			if(tutorialStep==1){
				Time.timeScale=1f;

				tutorialStep=2;
				tutorialKey=false;
				animator.SetTrigger(type==4? "bucear2":"bucear");
				Invoke("ActivateTutorial",0.5f);
				tutorialText.text=languageManager.GetTextValue("amazing");
				tutorialHand.gameObject.SetActive(false);
				diveSound.Play();
			}

		}else{
			animator.SetTrigger(type==4? "bucear2":"bucear");
			diveSound.Play();
		}
	}
	private void SpeedUp(){
		if(tutorial){

			// Same pattern, accepted only at step 2, and leads into the closing steps.
			if(tutorialStep==2){
				Time.timeScale=1f;

				tutorialStep=3;
				tutorialKey=false;
				animator.SetTrigger("acelerar");
				tutorialText.text=languageManager.GetTextValue("awesome");
				Invoke("ActivateTutorial",1f);
				tutorialHand.gameObject.SetActive(false);
				speedUpSound.Play();
			}

		}else{
			animator.SetTrigger("acelerar");
			speedUpSound.Play();
		}
	}

	void OnCollisionEnter2D(Collision2D collision){
		// Collisions are ignored after losing and during the INIT frame.
		if(gameController.GetGameState().Equals(GameState.LOSE) || gameController.GetGameState().Equals(GameState.INIT)) return;

		if(collision.gameObject.name.Equals("Olas")){
			if(newSplash==null){
				// The splash is parented to the whale so it follows it, and is removed after 0.4
				// s.
				newSplash= Instantiate(splash,splash.position,splash.rotation) as Transform;
	            newSplash.localScale= new Vector3(.75f,.75f,1);
	            newSplash.gameObject.SetActive(true);
	            newSplash.GetComponent<Animator>().SetBool("stop", true);
	            newSplash.parent=transform;

	            Invoke("DestroySplash",0.4f);
			}
		}

		//Si es modo tutorial, se pausa y espera a tocar la pantalla
		if(tutorial && tutorialStep<3){
			if(collision.gameObject.name.Equals("Tutorial1")){
				tutorialText.text=languageManager.GetTextValue("swipeup");
				
				Time.timeScale=0;
				tutorialKey=true;

				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().ActivateTutorial1(false);
				tutorialHand.gameObject.SetActive(true);
				
			}else if(collision.gameObject.name.Equals("Tutorial2")){
				tutorialText.text=languageManager.GetTextValue("swipedown");

				Time.timeScale=0;
				tutorialKey=true;

				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().ActivateTutorial2(false);
				tutorialHand.gameObject.SetActive(true);
				tutorialHand.GetComponent<Animator>().SetInteger("step",2);
			}else if(collision.gameObject.name.Equals("Tutorial3")){
				tutorialText.text=languageManager.GetTextValue("tapspeed");

				Time.timeScale=0;
				tutorialKey=true;

				tutorialHand.gameObject.SetActive(true);
				tutorialHand.GetComponent<Animator>().SetInteger("step",3);
			}
			return;
		}

		// The shield absorbs one enemy hit instead of losing.
		if(activeShield && collision.gameObject.name.Equals("BallenaEnemigo")){
			DesactivateBonus(BonusType.SHIELD);
		}else if(collision.gameObject.name.Equals("BallenaEnemigo")){
			gameController.SetGameState(GameState.LOSE);
			seaCollider.enabled = false;
			animator.enabled = false;
			// Gravity drops the whale once the animator no longer drives it.
			GetComponent<Rigidbody2D>().gravityScale=1;
			// Undoes the SLOW bonus's 0.7 time scale on losing.
			if(bonusScript.bonus.Equals(BonusType.SLOW)){
				Time.timeScale=1;
			}
			hitSound.Play();
		}

	}

	private void DestroySplash(){
		if(newSplash!=null){
			Destroy(newSplash.gameObject);
			newSplash=null;
		}
	}

	/// <summary>
	/// SHIELD turns off the whale's own collider. INVISIBLE fades the whale and its direct children
	/// with a SpriteRenderer to 20% alpha and disables the enemy's collider.
	/// </summary>
	public void ActivateBonus(BonusType bonus){
		switch(bonus){
			case BonusType.SHIELD:
				transform.GetComponent<Collider2D>().enabled = false;
				bubble.gameObject.SetActive(true);
				activeShield=true;
				break;
			case BonusType.INVISIBLE:
				Color color = new Color(1,1,1,.2f);
				ballenaEnemigo.GetComponent<Collider2D>().enabled = false;
				transform.GetComponent<SpriteRenderer>().color=color;
				for(int i=0;i<transform.childCount;i++){
		         	Transform child = transform.GetChild(i);
		         	if(child.GetComponent<SpriteRenderer>()!=null){
				 		child.GetComponent<SpriteRenderer>().color=color;
				 	}
		       	}
				break;
			case BonusType.MONEY:
				monedaScript.ShowAlways(true);
				break;
			case BonusType.MULTIPLIER:
				gameController.SetDoubleScore(true);
				break;
			case BonusType.SLOW:
				Time.timeScale = 0.7f;
				break;
		}
	}

	public void DesactivateBonus(BonusType bonus){
		switch(bonus){
			case BonusType.SHIELD:
				bubble.GetComponent<Animator>().SetTrigger("remove");
				// The bubble's remove animation gets 1 s before ActivateWhaleCollider hides it and
				// restores the collider; activeShield stays true until then.
				Invoke("ActivateWhaleCollider",1f);
				hitSound.Play();
				break;
			case BonusType.INVISIBLE:
				Color color = new Color(1,1,1,1);
				transform.GetComponent<SpriteRenderer>().color=color;
				for(int i=0;i<transform.childCount;i++){
		         	Transform child = transform.GetChild(i);
		         	if(child.GetComponent<SpriteRenderer>()!=null){
		         		child.GetComponent<SpriteRenderer>().color=color;
		         	}
		       	}
		       	// Restores the enemy's collider that INVISIBLE disabled.
		       	ballenaEnemigo.GetComponent<Collider2D>().enabled = true;
				break;
			case BonusType.MONEY:
				monedaScript.ShowAlways(false);
				break;
			case BonusType.MULTIPLIER:
				gameController.SetDoubleScore(false);
				break;
			case BonusType.SLOW:
				Time.timeScale = 1f;
				break;
		}
	}

	private void ActivateWhaleCollider(){
		bubble.gameObject.SetActive(false);
		transform.GetComponent<Collider2D>().enabled = true;
		activeShield=false;
	}

	private void ActivateTutorial(){

		// Steps 0 to 2 set up the next challenge and wait for a swipe. From 3 onward each step
		// schedules the next, after 1, 5 and 1.5 s.
		switch(tutorialStep){
			case 0:
				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().ActivateTutorial1(true);
				tutorialText.text=languageManager.GetTextValue("welcome");
				tutorialText.gameObject.SetActive(true);
				break;
			case 1:
				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().ActivateTutorial2(true);
				break;
			case 2:
				bonusScript.ActivateTutorial3(true);
				break;
			case 3:
				bonusScript.ActivateTutorial3(false);
				tutorialStep=4;
				Invoke("ActivateTutorial",1f);
				break;
			case 4:
				tutorialKey=true;
				// From here swipes take the non-tutorial branches. The multiplier text uses one
				// decimal, e.g. 1.5 becomes "1.5)".
				tutorial=false;
				float multiplier = CustomPlayerPrefs.GetFloat("MULTIPLIER");
				tutorialText.text=languageManager.GetTextValue("tutorialinfo")+multiplier.ToString("F1")+")";
				
				tutorialStep=5;
				Invoke("ActivateTutorial",5f);
				break;
			case 5:
				tutorialText.text=languageManager.GetTextValue("tutorialfinish");
				tutorialStep=6;
				Invoke("ActivateTutorial",1.5f);
				break;
			case 6:
				tutorialText.gameObject.SetActive(false);
				bonusScript.tutorial=false;
				ballenaEnemigo.GetComponent<BallenaEnemigoScript>().tutorial=false;
				// Clearing the flag and reloading the scene makes the next Start run without the
				// tutorial.
				CustomPlayerPrefs.SetInt("TUTORIAL",0);
				SceneManager.LoadScene("Game");
				break;
		}
	}

	/// <summary>
	/// Lets other scripts open or close swipe input.
	/// </summary>
	public void EnableKeys(bool enable){
		tutorialKey=enable;
	}
}
