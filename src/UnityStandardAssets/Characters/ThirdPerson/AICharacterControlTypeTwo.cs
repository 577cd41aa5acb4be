/*
 * Moves a NavMeshAgent-driven character toward its target once the target comes within Range. When
 * it is at the stopping distance, it turns toward the target and starts attacks through
 * PlayerFightingMech. Otherwise it stops fighting and tells the character it is out of range.
 * Movement is handed to ThirdPersonCharacterTwo as the agent's desired velocity, because the agent
 * only plans the path and does not rotate the body.
 */
using System;
using UnityEngine;
using UnityEngine.AI;


namespace UnityStandardAssets.Characters.ThirdPerson
{
	[RequireComponent(typeof (NavMeshAgent))]
	[RequireComponent(typeof (ThirdPersonCharacterTwo))]
	public class AICharacterControlTypeTwo : MonoBehaviour
	{

        public Transform target;
		private PlayerFightingMech m_FighterCharacter;

		/// <summary>
		/// Straight-line distance in world units between this transform and the target.
		/// </summary>
		public float Range;
		public int[] OverriddenHits;
		/// <summary>
		/// When true, seen stays set after the target leaves Range. StartFollow can also set it
		/// without any range check.
		/// </summary>
		public  bool FollowOnceSeen;

		private bool seen;



        public NavMeshAgent agent { get; private set; } // the navmesh agent required for the path finding
        public ThirdPersonCharacterTwo character { get; private set; } // the character we are controlling
        

		private void Start()
		{
			agent = GetComponentInChildren<NavMeshAgent>();
			character = GetComponent<ThirdPersonCharacterTwo>();
			m_FighterCharacter=GetComponent<PlayerFightingMech>();
			// The agent's rotation is turned off so that turning comes from
			// ThirdPersonCharacterTwo's Move and the look rotation below.
			agent.updateRotation = false;
			agent.updatePosition = true;

		}


        
		private void Update()
		{
			if (target != null && Vector3.Distance(transform.position, target.transform.position) <= Range)
				seen = true;
			else if (!FollowOnceSeen)
			{
				seen = false;
			}


            if (target != null && seen)
            {
                agent.SetDestination(target.position);
                if (agent.remainingDistance <= agent.stoppingDistance && seen)
				{
					Quaternion From=Quaternion.LookRotation(target.transform.position-transform.position);
					// Each frame it closes a fraction of the remaining angle equal to deltaTime*2,
					// about 3% at 60 frames per second.
					Quaternion To=Quaternion.Lerp(transform.rotation,From,Time.deltaTime*2);
					transform.rotation=To;
						
					

					if(m_FighterCharacter)
					{
					// With an empty OverriddenHits the next attack is drawn from all of HitValues.
					// A new hit is queued every frame, but Fight only starts it when no attack is
					// running and the hit delay has passed.
					if (OverriddenHits.Length<=0)
						m_FighterCharacter.GenerateHit();
					else
						m_FighterCharacter.GenerateHit(OverriddenHits);

							m_FighterCharacter.Fight(true);
					}
					character.InRangeEnemy();


				}
				else
				{
						if (m_FighterCharacter) {
							m_FighterCharacter.Fight(false);
						}
						character.OutOfEnemyRange ();
				}

                    // The desired velocity is passed on even when in range, so the character keeps
                    // following as the agent's path allows.
                    character.Move(agent.desiredVelocity, false, false);
            }
            else
            { 
                character.Move(Vector3.zero, false, false);
                character.OutOfEnemyRange();
				
				if(m_FighterCharacter)
				{
					m_FighterCharacter.Fight(false);
				}

            }
            
        }


        public void StartFollow()
        {
            seen = true;
        }
        public void SetTarget(Transform target)
        {
            this.target = target;
        }
        /// <summary>
        /// Hands the body to physics: the animator, the agent and this AI stop driving it.
        /// </summary>
        public void StartRagdoll()
        {
            GetComponent<Animator>().enabled = false;
            agent.enabled = false;
            enabled = false;
        }
    }
}
