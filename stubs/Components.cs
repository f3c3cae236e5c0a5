// Stands in for the Unity engine: the components that draw, sound and collide, without a
// renderer, a mixer or a physics engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Renderer : Behaviour {
		public Material material;
		public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		// The sprite's size, set by the host.
		public Vector2 size = Vector2.one;
		public override Bounds bounds => new Bounds(transform.position, new Vector3(size.x * transform.localScale.x, size.y * transform.localScale.y, 0));
	}

	public class MeshRenderer : Renderer {
		// Follows the text of a TextMesh on the same object, at a fixed character size.
		public override Bounds bounds {
			get {
				TextMesh tm = GetComponent<TextMesh>();
				if (tm == null) {
					return base.bounds;
				}
				string[] lines = tm.text.Split('\n');
				return new Bounds(transform.position, new Vector3(lines.Max(l => l.Length) * .1f, lines.Length * .2f, 0));
			}
		}
	}

	public class TextMesh : Component {
		public string text = string.Empty;
		public Font font;
		public Color color = Color.white;
	}

	public class Font : Object {
		public Material material = new Material();
	}

	public class Material : Object {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		Color[] pixels;
		int width;
		public Texture2D(int width, int height) {
			this.width = width;
			pixels = new Color[width * height];
		}
		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
		// Nothing to upload: there is no graphics card.
		public void Apply() { }
	}

	public static class GUI {
		public static Color color = Color.white;
		public static int depth;
		// Nothing to draw on: there is no screen.
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public class Camera : Behaviour {
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled);
	}

	public class Animator : Behaviour {
		Dictionary<string, float> floats = new Dictionary<string, float>();
		// The state last played.
		public string state;
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) => floats.GetValueOrDefault(name);
		public void Play(string stateName) { state = stateName; }
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		// The box around the object's position that the host tests for overlaps.
		public Vector2 size = Vector2.one;
	}

	public class CapsuleCollider2D : Collider2D {
	}

	public class Rigidbody2D : Component {
		public bool isKinematic;
		// Forces move nothing: physics is not simulated.
		public void AddForce(Vector2 force) { }
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
	}
}

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text = string.Empty;
		public Font font;
		public Material material;
	}
}
