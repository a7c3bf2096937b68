// Stand-in for the game engine's rendering, sound and immediate-mode GUI: materials hold their
// named properties, particles and sounds hold their state, and GUI.Label and GUI.Button record what
// a frame draws (nothing is drawn). A button returns true when the host pressed its caption.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Font : Object { }

	public class Shader : Object
	{
		static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public static Shader Find(string name)
		{
			if (!s_Shaders.ContainsKey(name))
				s_Shaders[name] = new Shader { name = name };
			return s_Shaders[name];
		}
	}

	public class Material : Object
	{
		Dictionary<string, float> m_Floats = new Dictionary<string, float>();
		Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();

		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; name = string.Empty; }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public float GetFloat(string property) { return m_Floats.ContainsKey(property) ? m_Floats[property] : 0f; }
		public void SetFloat(string property, float value) { m_Floats[property] = value; }
		public Color GetColor(string property) { return m_Colors.ContainsKey(property) ? m_Colors[property] : Color.white; }
		public void SetColor(string property, Color value) { m_Colors[property] = value; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class Projector : Behaviour
	{
		public float orthographicSize = 10f;
	}

	public struct Particle
	{
		public float energy;
		public float startEnergy;
		public Vector3 velocity;
	}

	public class ParticleEmitter : Behaviour
	{
		Particle[] m_Particles = new Particle[0];

		public float energy = 5f;

		public Particle[] particles { get { return (Particle[])m_Particles.Clone(); } set { m_Particles = (Particle[])value.Clone(); } }

		public void Emit(int count)
		{
			List<Particle> list = new List<Particle>(m_Particles);
			for (int i = 0; i < count; i++)
				list.Add(new Particle { energy = energy, startEnergy = energy });
			m_Particles = list.ToArray();
		}

		// Particles age with game time; those whose energy runs out are gone.
		void Update()
		{
			List<Particle> list = new List<Particle>();
			foreach (Particle p in m_Particles)
			{
				Particle q = p;
				q.energy -= Time.deltaTime;
				if (q.energy > 0) list.Add(q);
			}
			m_Particles = list.ToArray();
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1f;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();

		public GUIStyle label = new GUIStyle { name = "label" };

		public GUIStyle GetStyle(string styleName)
		{
			if (styleName == "label") return label;
			if (!m_Styles.ContainsKey(styleName))
				m_Styles[styleName] = new GUIStyle { name = styleName };
			return m_Styles[styleName];
		}
	}

	public static class GUI
	{
		// What the last OnGUI pass drew, labels and buttons alike.
		public static List<string> drawn = new List<string>();
		// The button caption the host pressed for this frame.
		public static string pressed;

		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(text);
			return text == pressed;
		}
	}
}
