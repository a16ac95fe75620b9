// Stand-in for UnityEngine's rendering types (Renderer, Material, Shader, Texture, Font, FontStyle, Skybox): they keep their state and draw nothing.
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
	}

	public class Font : Object {
	}

	public enum FontStyle {
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public class Shader : Object {
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		static readonly List<string> properties = new List<string>();

		public static Shader Find (string name) {
			Shader shader;
			// Any name gives a shader here, made and cached on first use, while Unity returns null
			// for a shader it cannot find.
			if (!found.TryGetValue(name, out shader) || shader == null) {
				shader = new Shader();
				shader.name = name;
				found[name] = shader;
			}
			return shader;
		}

		public static int PropertyToID (string name) {
			int id = properties.IndexOf(name);
			if (id < 0) {
				properties.Add(name);
				id = properties.Count - 1;
			}
			return id;
		}

		internal static string PropertyName (int id) {
			return id >= 0 && id < properties.Count ? properties[id] : "#" + id;
		}

		internal static void Reset () {
			found.Clear();
		}
	}

	public class Material : Object {
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public Shader shader;
		public Color color = new Color(1f, 1f, 1f);
		public Vector2 mainTextureOffset = new Vector2(0f, 0f);
		public Vector2 mainTextureScale = new Vector2(1f, 1f);

		Material () : this(Shader.Find("Diffuse")) {
		}

		public Material (Shader shader) {
			this.shader = shader;
			name = shader != null ? shader.name : string.Empty;
		}

		public Material (Material source) {
			name = source.name;
			shader = source.shader;
			color = source.color;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			textures = new Dictionary<string, Texture>(source.textures);
		}

		public Texture mainTexture {
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetTexture (string propertyName, Texture texture) {
			textures[propertyName] = texture;
		}

		public void SetTexture (int nameID, Texture texture) {
			SetTexture(Shader.PropertyName(nameID), texture);
		}

		public Texture GetTexture (string propertyName) {
			Texture texture;
			return textures.TryGetValue(propertyName, out texture) ? texture : null;
		}

		// The colour between start's and end's, t clamped to 0..1.
		public void Lerp (Material start, Material end, float t) {
			// Only the colour is blended here.
			t = t < 0f ? 0f : t > 1f ? 1f : t;
			Color a = start.color, b = end.color;
			color = new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public class Renderer : Component {
		Material own;

		public bool enabled = true;

		// Made the first time it is asked for, unless one was set.
		public Material material {
			get {
				// Unity copies the renderer's shared material; this stub makes a new Diffuse one
				// named after the GameObject.
				if (own == null) {
					own = new Material(Shader.Find("Diffuse"));
					own.name = gameObject.name + " (Instance)";
				}
				return own;
			}
			set { own = value; }
		}
	}

	public class Skybox : Behaviour {
		public Material material;
	}
}
