// Stand-in for Unity's UI, SceneManagement and AI modules (Text, Button, Image; scenes loaded by build
// index or name; a NavMeshAgent that walks a straight line). Assertions and Serialization are imported
// by the game and nothing of them is used.

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	/// <summary>A load takes effect at the end of the frame, replacing the active scene.</summary>
	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.scene }; }
		public static void LoadScene(string sceneName) { LoadScene(Engine.SceneIndex(sceneName)); }
		public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex);
			return Engine.pendingLoad = new AsyncOperation();
		}
	}
}

namespace UnityEngine.AI
{
	/// <summary>Heads straight for the destination at speed 3.5 until within stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float stoppingDistance;
		public bool updatePosition = true, updateRotation = true;
		Vector3? destination;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			return true;
		}

		public float remainingDistance { get { return destination == null ? 0 : Vector3.Distance(transform.position, destination.Value); } }

		public Vector3 desiredVelocity
		{
			get { return remainingDistance > stoppingDistance ? (destination.Value - transform.position).normalized * 3.5f : Vector3.zero; }
		}

		internal override void Tick()
		{
			if (updatePosition)
				transform.position += desiredVelocity * Time.deltaTime;
		}
	}
}

namespace UnityEngine.Assertions
{
	internal static class Assert { }
}

namespace UnityEngine.Serialization
{
	internal static class FormerlySerializedAsAttribute { }
}
