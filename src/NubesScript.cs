/*
 * Fills the sky at start by cloning the template cloud at scattered positions. SetLevel shows or
 * hides a sun whose sprite depends on the level.
 */
using UnityEngine;

public class NubesScript : MonoBehaviour 
{
	/// <summary>
	/// The nube.
	/// </summary>
	public Transform nube;
	/// <summary>
	/// The sol.
	/// </summary>
	public Transform sun;
	
	/// <summary>
	/// The sun sprite.
	/// </summary>
	private Sprite[] sunSprite;
	
	private float speed;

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
		sunSprite = SplashControllerScript.instance.sunSprite;
		
		speed = -3f;
		
		float randomY = Random.Range(-0.1f, 0.1f);
		int randomZ = Random.Range(-1, 2);
		
		// Speed is fixed at -3, so the template keeps its x. Its y shifts by up to 0.1 either way,
		// and z becomes -1, 0 or 1 because the integer upper bound is exclusive.
		nube.transform.position = new Vector3(speed > 0 ? -nube.transform.position.x : nube.transform.position.x, nube.transform.position.y + randomY, randomZ);
		
		nube.GetComponent<NubeScript>().GetRandomCloud();
		
		int numClouds = Random.Range (5, 15);
		// The loop is inclusive, so numClouds of 5 to 14 gives 6 to 15 clones.
		for (int i = 0; i <= numClouds; i++)
		{
			float randomJump = Random.Range(-1f, 1f);
			randomY = Random.Range(-1f, 1f);
			randomZ = Random.Range(-1, 2);
			
			// For example, i = 2 and randomJump = 0.5 put the clone at the template x + (-3 × 0.5
			// × 2) + 2, which is 1 to the left.
			Transform o = Instantiate(nube, new Vector3(nube.transform.position.x + speed * randomJump * i + 2, nube.transform.position.y + randomY, randomZ), Quaternion.identity) as Transform;
			o.transform.parent = transform;
		}
	}
	
	/// <summary>
	/// Sets the level.
	/// </summary>
	public void SetLevel(int level)
	{
		// Levels 3, 5, 6 and 7 use sunSprite slots 0 to 3. This relies on Start having already
		// filled sunSprite.
		if (level == 3)
		{
			sun.GetComponent<SpriteRenderer>().sprite = sunSprite[0];
			sun.gameObject.SetActive(true);
		}
		else if (level == 5)
		{
			sun.GetComponent<SpriteRenderer>().sprite = sunSprite[1];
			sun.gameObject.SetActive(true);
		}
		else if (level == 6)
		{
			sun.GetComponent<SpriteRenderer>().sprite = sunSprite[2];
			sun.gameObject.SetActive(true);
		}
		else if (level == 7)
		{
			sun.GetComponent<SpriteRenderer>().sprite = sunSprite[3];
			sun.gameObject.SetActive(true);
		}
		else
		{
			sun.gameObject.SetActive(false);
		}
	}
}
