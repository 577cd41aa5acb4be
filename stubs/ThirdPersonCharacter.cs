// Stand-in for Standard Assets' third person character: an empty component, since nothing of it is called.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour { }
}
