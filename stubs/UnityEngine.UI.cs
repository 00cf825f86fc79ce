// Stand-in for Unity's UI package (UnityEngine.UI): Text, Image and Button as the game's scripts use them.
// Nothing is drawn; the host reads the texts and clicks the buttons.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : UnityEvent { }

		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public bool interactable = true;
		public Image image { get { return GetComponent<Image> (); } }

		/// <summary>Moves the UI focus; nothing here shows focus.</summary>
		public void Select () { }
		public bool IsActive () { return isActiveAndEnabled; }
	}
}
