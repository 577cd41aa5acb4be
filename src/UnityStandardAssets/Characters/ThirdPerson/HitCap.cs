using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Serialization;


namespace UnityStandardAssets.Characters.ThirdPerson
{
    /// <summary>
    /// On trigger contact, switches off its own capsule so a swing lands once. It then passes its
    /// HitPacket to any HealthManager and its Reaction to any ReactionController on the other
    /// collider.
    /// </summary>
    public class HitCap : MonoBehaviour {

		private CapsuleCollider ThisCap;
		public HitPacket HitPacket;
		public HitType Reaction;

		void Start () {
			ThisCap = GetComponent<CapsuleCollider> ();

		
		}

		void OnTriggerEnter(Collider col)
		{

			// This happens on any trigger contact, even with objects that have neither component.
			if (ThisCap)
				ThisCap.enabled = false;
			if (col.GetComponent<HealthManager> () != null) {

				col.GetComponent<HealthManager> ().OnHit (this.HitPacket);

			}
			if (col.GetComponent<ReactionController> ()) {
				col.GetComponent<ReactionController> ().React (this.Reaction);
			}
		}

      
    }
}
