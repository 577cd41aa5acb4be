/*
 * Plays one attack at a time. NextHit is chosen by GenerateHit for AI or GetInputHit for buttons,
 * and Fight starts it by crossfading to its animator state and enabling its collider. Later Fight
 * calls watch the state's normalized time to spawn the energy ball, show the shock effect and end
 * the hit. Indices 3 and 4 of HitValues are treated as the energy ball and electric shock. CanHit
 * together with an Invoke of AllowHit keeps HitDelay seconds between attack starts.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Serialization;
using Random = UnityEngine.Random;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	 /// <summary>
	 /// One attack: the animator state to play, its crossfade duration, the collider enabled while
	 /// it plays, and the reaction handed to that collider's HitCap.
	 /// </summary>
	 [Serializable]
	public class hitInfo
	{
		public HitType Hit;
		public string HitState;
		public float TransDuration;
		public CapsuleCollider AssociatedCollider;
		public  HitCap AssociatedHitCap;

	}

	public class PlayerFightingMech : MonoBehaviour {

		[SerializeField]  public Animator PlayerAnimator;
		public string FightingTrigger;
		public string HitNumber;
		public int FightingLayer;
		public float HitDelay;

		public hitInfo[] HitValues;

		public GameObject EnergyBall;
		public GameObject ElectricShock;

		private GameObject EnergyBall_instance;


		private bool CanFireBall;


		/// <summary>
		/// Index into HitValues of the attack in progress, or -1 when idle.
		/// </summary>
		public int hit;
		/// <summary>
		/// Queued attack index; set to -1 once Fight consumes it.
		/// </summary>
		private int NextHit;
		private bool CanHit;

		void Start () 
		{
			hit = -1;
			CanHit = true;
			if (!PlayerAnimator) {
		
				PlayerAnimator = GetComponent<Animator> ();
			}

			CanFireBall = true;
		
		}

		public void GenerateHit(int[] OverridenHits)
		{
			// The integer Random.Range excludes its upper bound, so any element can be chosen; the
			// array must not be empty.
			NextHit = OverridenHits [UnityEngine.Random.Range (0, OverridenHits.Length)];
		}

		public void GenerateHit()
		{
			NextHit = UnityEngine.Random.Range(0, HitValues.Length);
		}


		/// <summary>
		/// Checked in priority order: energy ball, punch, kick, shock. A punch picks index 0 or 1
		/// at random. Returns true only when NextHit was set.
		/// </summary>
		public bool GetInputHit()
		{
			bool Punch = false;
			bool kick = false;
			bool Energyball = false;
			bool electricshock = false;
			Punch=CnControls.CnInputManager.GetButtonDown("Punch");
			kick= CnControls.CnInputManager.GetButtonDown("kick");
			Energyball= CnControls.CnInputManager.GetButtonDown("Energyball");
			electricshock = CnControls.CnInputManager.GetButtonDown ("ElectricShock");

			if (Energyball) {
				NextHit = 3;
				return true;
			} else if (Punch) {
				NextHit = Random.Range (0, 2);
				return true;
			} else if (kick) {
				NextHit = 2;
				return true;
			}else if (electricshock) {
				NextHit = 4;
				return true;
			}

			return false;
		}




		void ActivateHands()
		{
		}
		void ActivateEffect()
		{

		}

		public void Fight(bool Hit)
		{

			// Applies only while the animator's fighting layer is in the current hit's state.
			if (hit >= 0 && hit < HitValues.Length) {

				if (PlayerAnimator.GetCurrentAnimatorStateInfo (FightingLayer).IsName (HitValues [hit].HitState)) {


					// Past 74% of the state the hit ends: the collider goes off, HitNumber is set
					// to -1, hit returns to idle, and the projectile flag resets.
					if (PlayerAnimator.GetCurrentAnimatorStateInfo (FightingLayer).normalizedTime > 0.74) {
						HitValues [hit].AssociatedCollider.enabled = false;
						PlayerAnimator.SetInteger (HitNumber, -1);
						hit = -1;
						CanFireBall = true;
						if(ElectricShock)
							ElectricShock.SetActive (false);
					} else {

						// CanFireBall makes each effect fire once per hit. The energy ball spawns
						// at the collider once the state passes 62%, and the shock shows almost
						// immediately at 1%.
						if (CanFireBall && hit == 3) {

							if (PlayerAnimator.GetCurrentAnimatorStateInfo (FightingLayer).normalizedTime > 0.62) {
						
									CanFireBall = false;
									Instantiate (EnergyBall, HitValues [hit].AssociatedCollider.transform.position, this.transform.rotation);
							}
						}
						if (CanFireBall && hit == 4) {

							if (PlayerAnimator.GetCurrentAnimatorStateInfo (FightingLayer).normalizedTime > 0.01) {
							
								CanFireBall = false;
								ElectricShock.SetActive (true);
							}	
						}
					}

					// Returning here keeps a new attack from starting while one is playing.
					return;



				}
			}
				// hit > -1 here means the state has not been entered yet, for example during the
				// crossfade, so nothing new starts.
				if (hit > -1 || !CanHit) {

					return;
				}

		
				if (Hit) {

					// With Hit false nothing is consumed, and hit stays -1, so the method returns
					// below.
					hit = NextHit;
					NextHit = -1;



					CanHit = false;

					Invoke ("AllowHit", HitDelay);

				}

				if (hit < 0) {

					// NextHit is -1 if no GenerateHit or GetInputHit call came after the last
					// attack was consumed.
					return;
				}

				PlayerAnimator.CrossFade (HitValues [hit].HitState, HitValues [hit].TransDuration);
				HitValues [hit].AssociatedCollider.enabled = true;
				// The first time, the HitCap is looked up on the collider and cached, so later
				// hits can set its Reaction directly.
				if (HitValues [hit].AssociatedHitCap) {
					HitValues [hit].AssociatedHitCap.Reaction = HitValues [hit].Hit;
				} else if (HitValues [hit].AssociatedCollider.GetComponent<HitCap> ()) {
					HitValues [hit].AssociatedHitCap = HitValues [hit].AssociatedCollider.GetComponent<HitCap> ();
					HitValues [hit].AssociatedHitCap.Reaction = HitValues [hit].Hit;

				}
			
		}

		public void UpdateEnergyBall(bool hit)
		{
		}

		void OnAnimatorUpdate ()
		{
		

		}

		void AllowHit ()
		{
			CanHit = true;
		}

	}
}
