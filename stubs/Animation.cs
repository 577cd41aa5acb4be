// Stand-in for Unity's Animator and legacy Animation: named states and clips that each last one second
// of scaled time while enabled; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime;

		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		internal Dictionary<int, AnimatorStateInfo> layers = new Dictionary<int, AnimatorStateInfo>();
		internal Dictionary<string, object> parameters = new Dictionary<string, object>();

		internal override void OnCopied()
		{
			layers = new Dictionary<int, AnimatorStateInfo>();
			parameters = new Dictionary<string, object>();
		}

		internal override void Tick()
		{
			foreach (int layer in new List<int>(layers.Keys))
				layers[layer] = new AnimatorStateInfo { state = layers[layer].state, normalizedTime = layers[layer].normalizedTime + Time.deltaTime };
		}

		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		/// <summary>
		/// The trigger stays true here, because nothing resets it; in Unity, a transition that
		/// consumes a trigger resets it.
		/// </summary>
		public void SetTrigger(string name) { parameters[name] = true; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			layers.TryGetValue(layerIndex, out AnimatorStateInfo info);
			return info;
		}

		/// <summary>Starts the state on layer 0 from its beginning.</summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName, 0, 0); }

		public void Play(string stateName, int layer, float normalizedTime = 0)
		{
			layers[layer] = new AnimatorStateInfo { state = stateName, normalizedTime = normalizedTime };
		}
	}

	public enum QueueMode { CompleteOthers }

	public class Animation : Behaviour
	{
		internal string clip;
		internal float time;
		internal Queue<string> queued = new Queue<string>();

		internal override void OnCopied() { queued = new Queue<string>(); }

		internal override void Tick()
		{
			time += Time.deltaTime;
			if (time >= 1 && queued.Count > 0)
			{
				clip = queued.Dequeue();
				time = 0;
			}
		}

		public void Play(string animation)
		{
			clip = animation;
			time = 0;
			queued.Clear();
		}

		/// <summary>
		/// fadeLength is ignored and the clip cuts in at once, whereas Unity fades over that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) { Play(animation); }

		/// <summary>The clip starts when the current one ends.</summary>
		public void CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { queued.Enqueue(animation); }
	}
}
