// Stand-in for UnityEngine's rendering parts: there is no renderer, so these only hold their values.
namespace UnityEngine {
	public class Material {
		public Color color = Color.white;
	}

	public class MeshRenderer : Component {
		Material instance;

		// Each renderer has its own material, as Unity's renderer.material.
		public Material material { get { return instance ?? (instance = new Material ()); } set { instance = value; } }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }

		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	public class Light : Behaviour {
		public Color color = Color.white;
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
	}

	public class Canvas : Behaviour {
		public float scaleFactor = 1f;
	}
}
