using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	/// <summary>
	/// The player's control: hands the attack buttons to the player's PlayerFightingMech each frame.
	/// </summary>
	[RequireComponent(typeof (PlayerFightingMech))]
	public class ThirdPersonUserControl : MonoBehaviour
	{
		private PlayerFightingMech m_FighterCharacter;

		private void Start()
		{
			m_FighterCharacter = GetComponent<PlayerFightingMech>();
		}

		private void Update()
		{
			m_FighterCharacter.Fight(m_FighterCharacter.GetInputHit());
		}
	}
}
