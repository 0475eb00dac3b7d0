// Stand-in for Unity's UI package: the controls hold their state, the player presses and types into them
// and `tree` prints it.
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		internal override string Describe() => $"Text \"{text}\"";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		internal override string Describe() => $"Image color {color}" + (sprite == null ? "" : " sprite " + sprite.name);
	}

	public class RawImage : Graphic
	{
		public Texture texture;
		internal override string Describe() => $"RawImage color {color}" + (texture == null ? "" : " texture " + texture.Describe());
	}

	public class Selectable : MonoBehaviour
	{
		// Explicit navigation: the control below this one.
		public Selectable selectOnDown;
		public Selectable FindSelectableOnDown() => selectOnDown;
	}

	public class Button : Selectable { }

	public class Toggle : Selectable
	{
		public bool isOn;
		internal override string Describe() => "Toggle " + (isOn ? "on" : "off");
	}

	public class Slider : Selectable
	{
		float current;
		public float maxValue = 1;
		public float value { get => current; set => current = Mathf.Clamp(value, 0, maxValue); }
		internal override string Describe() => $"Slider {value}/{maxValue}";
	}

	public class InputField : Selectable
	{
		string current = string.Empty;
		// The Text that shows the field's text.
		public Text textComponent;

		public string text
		{
			get => current;
			set { current = value ?? string.Empty; if (textComponent != null) textComponent.text = current; }
		}

		// Places the caret; there is no caret to show here.
		public void OnPointerClick(PointerEventData eventData) { }
		internal override string Describe() => $"InputField \"{text}\"";
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current => Engine.objects.Where(g => g.activeInHierarchy)
			.Select(g => g.GetComponent<EventSystem>()).FirstOrDefault(e => e != null);

		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) => currentSelectedGameObject = selected;
		// True while the player's `press` clicks the UI.
		public bool IsPointerOverGameObject() => Engine.pointerOverUI;
		internal override string Describe() => "EventSystem selected " + (currentSelectedGameObject == null ? "none" : currentSelectedGameObject.name);
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}
}
