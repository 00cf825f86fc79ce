using UnityEngine;

/// <summary>
/// Fills a row with copies of the template mountain, all at the same speed.
/// </summary>
public class MontanasScript : MonoBehaviour 
{
	/// <summary>
	/// The montana.
	/// </summary>
	public Transform montana;
	/// <summary>
	/// The speed.
	/// </summary>
	public float speed;
	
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
		montana.GetComponent<MontanaScript>().speed = new Vector3(speed, 0, 0);
		// The sprite that is returned isn't assigned here.
		montana.GetComponent<MontanaScript>().GetMontana();
		
		// Creates 10 to 19 copies, 5 units apart, starting 5 units right of the template.
		int numMontanas = Random.Range(10, 20);
		
		for (int i = 1; i <= numMontanas; i++)
		{
			Transform o = Instantiate(montana, new Vector3(montana.transform.position.x + i * 5, montana.transform.position.y, montana.transform.position.z), Quaternion.identity) as Transform;
			o.GetComponent<MontanaScript>().speed = new Vector3(speed, 0, 0);
			o.transform.parent = transform;
		}
	}
}
