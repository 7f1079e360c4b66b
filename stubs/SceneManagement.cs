// Stand-in for Unity's UnityEngine.SceneManagement, not Unity itself: the scene members that src/ calls.
namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		public static Scene GetActiveScene () {
			return new Scene { name = Host.scene };
		}

		// As in Unity, the load takes effect at the end of the frame; the last call wins.
		public static void LoadScene (string name) {
			Host.next = name;
		}
	}
}
