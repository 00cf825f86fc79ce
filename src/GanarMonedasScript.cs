using UnityEngine;
using System.Collections;

/// <summary>
/// Coin-shower effect: coins fall from the top at random widths and are destroyed below the screen.
/// </summary>
public class GanarMonedasScript : MonoBehaviour 
{
	/// <summary>
	/// The money.
	/// </summary>
	public Transform money;
	/// <summary>
	/// The sound.
	/// </summary>
	public AudioSource sound;
	
	/// <summary>
	/// The money list.
	/// </summary>
	private ArrayList moneyList;
	/// <summary>
	/// The screen width.
	/// </summary>
	private float screenWidth;
	/// <summary>
	/// The screen height.
	/// </summary>
	private float screenHeight;
	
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
		moneyList = new ArrayList();
		screenWidth = CameraUtil.HalfCameraWidth();
		screenHeight = CameraUtil.HalfCameraHeight();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Destroyed entries stay in the list and turn null, hence the null check.
		foreach(Transform m in moneyList)
		{
			if (m != null)
			{
				if (m.position.y < -screenHeight)
				{
					Destroy(m.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Start the animation controling the number of money by second randomly.
	/// </summary>
	public void StartAnimation()
	{
		gameObject.SetActive(true);
		// Coins still falling from an earlier shower stay in the list, so Update still destroys them.
		if (moneyList == null)
		{
			moneyList = new ArrayList();
		}
		// 0.05 s between coins gives about 20 coins per second.
		InvokeRepeating ("CreateMoney", 0f, 0.05f);
		
		// Pitch 5 and looping during the shower; StopAnimation restores pitch 1 and plays the
		// sound once more.
		sound.pitch = 5;
		sound.loop = true;
		sound.Play();
	}
	
	/// <summary>
	/// Stops the animation.
	/// </summary>
	public void StopAnimation()
	{
		CancelInvoke("CreateMoney");
		sound.Stop();
		sound.pitch = 1;
		sound.loop = false;
		sound.Play();
	}
	
	/// <summary>
	/// Creates the money.
	/// </summary>
	private void CreateMoney()
	{
		// x spans the full camera width, from -half to +half width around the template.
		Transform instantiatedMoney = Instantiate(money, new Vector3(money.position.x + Random.Range(-screenWidth, screenWidth), money.position.y, money.position.z), Quaternion.identity) as Transform;
		instantiatedMoney.GetComponent<Rigidbody2D>().gravityScale = 1;
		instantiatedMoney.parent = transform.parent;
		moneyList.Add(instantiatedMoney);
	}
}
