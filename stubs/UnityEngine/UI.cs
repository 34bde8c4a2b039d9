// Stand-in for the Unity engine's UI and event system: Text, Image, RawImage, the pointer handler
// interfaces and PointerEventData (events are raised by Host.Click, Press and Release).
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
	}

	public class Image : Behaviour
	{
		float fill = 1;
		public Sprite sprite { get; set; }
		public Color color { get; set; } = new Color(1, 1, 1, 1);
		/// <summary>Kept within 0..1.</summary>
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class RawImage : Behaviour
	{
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

// The scripts only import this namespace.
namespace UnityEngine.SocialPlatforms
{
	internal static class Imported { }
}
