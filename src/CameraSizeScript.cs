using UnityEngine;

/// <summary>
/// On the Splash camera; the game only switches it off once the Game scene has its own camera.
/// </summary>
public class CameraSizeScript : MonoBehaviour {
}
