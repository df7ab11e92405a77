// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the widgets hold their values (there is no renderer).
namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Image : Graphic {}

	public class Text : Graphic {
		public string text = "";
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}

	public class ScrollRect : Behaviour {
		public RectTransform content;
		public Vector2 velocity;
	}
}

namespace UnityEngine.EventSystems {
	public class EventSystem : Behaviour {
		public int pixelDragThreshold = 10;
	}
}
