using UnityEngine;

/// <summary>
/// The size of the main camera's view in world units.
/// </summary>
public class CameraUtil {

	public static float HalfCameraHeight () {
		return Camera.main.orthographicSize;
	}

	public static float HalfCameraWidth () {
		return HalfCameraHeight () * Camera.main.aspect;
	}

	public static float CameraWidth () {
		return HalfCameraWidth () * 2f;
	}
}
