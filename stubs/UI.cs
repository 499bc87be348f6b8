// Stand-in for Unity's UI (Image, Text, Button, CanvasGroup) and its event system: raycasts
// against Images on screen, and a released tap on a Button invokes its onClick.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine {
	public class CanvasGroup : Behaviour {
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class Button : Behaviour {
		public UnityEvent onClick = new UnityEvent ();
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public Vector2 position;
		public PointerEventData (EventSystem eventSystem) { }
	}

	public struct RaycastResult {
		public GameObject gameObject;
	}

	public class EventSystem : MonoBehaviour {
		public static EventSystem current { get; private set; }

		void Awake () { current = this; }

		/// <summary>Active Images with raycastTarget whose rect holds the point, topmost first.</summary>
		public void RaycastAll (PointerEventData eventData, List<RaycastResult> raycastResults) {
			raycastResults.Clear ();
			foreach (GameObject go in Runtime.DrawOrder ().Reverse ()) {
				Image image = go.GetComponent<Image> ();
				if (image == null || !image.enabled || !image.raycastTarget || !go.activeInHierarchy) continue;
				image.rectTransform.ScreenRect (out Vector2 center, out Vector2 size);
				Vector2 d = eventData.position - center;
				if (Mathf.Abs (d.x) <= size.x / 2f && Mathf.Abs (d.y) <= size.y / 2f) {
					raycastResults.Add (new RaycastResult { gameObject = go });
				}
			}
		}

		/// <summary>A tap released on a Button invokes its onClick.</summary>
		void Update () {
			if (!Input.GetMouseButtonUp (0)) return;
			List<RaycastResult> hits = new List<RaycastResult> ();
			RaycastAll (new PointerEventData (this) { position = Input.mousePosition }, hits);
			Button button = hits.Select (h => h.gameObject.GetComponentInParent<Button> ()).FirstOrDefault ();
			if (button != null && button.enabled) {
				button.onClick.Invoke ();
			}
		}
	}
}
