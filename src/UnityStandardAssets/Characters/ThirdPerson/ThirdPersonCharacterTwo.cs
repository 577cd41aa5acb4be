using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	/// <summary>
	/// The enemy's character: turns the AI's moves and range into the Animator's parameters.
	/// </summary>
	[RequireComponent(typeof (Animator))]
	public class ThirdPersonCharacterTwo : MonoBehaviour
	{
		Animator m_Animator;

		void Start()
		{
			m_Animator = GetComponent<Animator>();
		}

		/// <summary>
		/// The velocity is taken in the character's own frame: its forward part is "Forward" and its
		/// heading, in radians from straight ahead, is "Turn".
		/// </summary>
		public void Move(Vector3 move, bool crouch, bool jump)
		{
			Vector3 right = transform.right, forward = transform.forward;
			float x = move.x * right.x + move.y * right.y + move.z * right.z;
			float z = move.x * forward.x + move.y * forward.y + move.z * forward.z;
			m_Animator.SetFloat("Forward", z);
			m_Animator.SetFloat("Turn", (float)Math.Atan2(x, z));
		}

		public void InRangeEnemy()
		{
			m_Animator.SetBool("InRange", true);
		}

		public void OutOfEnemyRange()
		{
			m_Animator.SetBool("InRange", false);
		}
	}
}
