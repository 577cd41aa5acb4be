/*
 * Plays hit reactions and handles death for a character's Animator and AudioSource. React picks a
 * reaction, cross-fades to its state, plays its clip, and keeps Reacting true until that state
 * passes 95%. OnDeath triggers Die and removes the movement and control components. It reports an
 * enemy kill or schedules a player failure, then destroys this controller; isdead blocks any
 * reaction after death.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

[System.Serializable]
public class Reaction
{
    public string Name;
    public HitType Type;
    public string State;
    [Range(0,1)]
    public float TransDuration;
    public string DeathState;
    public AudioClip Clip;
}
public class ReactionController : MonoBehaviour 
{
    public Animator ThisAnimator;
    public AudioSource ThisAudioSource;
    public int ReactionLayer = 0;
    public Reaction Default;
    /// <summary>
    /// Searched in order by HitType. The first entry whose type matches is used.
    /// </summary>
    public Reaction[] AllReactions;
    [HideInInspector]
    public bool Reacting = false;
    /// <summary>
    /// Set by OnDeath; every React overload and OnDeath itself return early once it is set.
    /// </summary>
    bool isdead;
    Reaction LastReaction;
    // Use this for initialization
    void Start () 
    {
        Reacting = false;
        isdead = false;

        //if No audio sorce is set for the reaction then get it
        if (!ThisAudioSource)
            ThisAudioSource = GetComponent<AudioSource>();

        //if no animtor is set for the reaction then let's get it
        if (!ThisAnimator)
            ThisAnimator = GetComponent<Animator>();
    }
	// Update is called once per frame
	void Update () 
    {
        AnimatorUpdate();
    }
    void AnimatorUpdate()
    {
        if (ThisAnimator && Reacting)
        {
            // Reacting clears only when the current state on ReactionLayer is the last reaction's
            // state and past 95%. If the animator moves elsewhere first, the flag stays set until
            // that state plays again.
            if (ThisAnimator.GetCurrentAnimatorStateInfo(ReactionLayer).IsName(LastReaction.State))
            {
                if (ThisAnimator.GetCurrentAnimatorStateInfo(ReactionLayer).normalizedTime > 0.95f)
                    Reacting = false;
            }
        }
    }
    public void React(HitType hit)
    {
        if (isdead)
            return;
        for (int i = 0; i < AllReactions.Length; i++)
        {
            if (AllReactions[i].Type == hit)
            {
                if (ThisAnimator)
                {
                    // TransDuration is limited to 0 to 1 and used as a fraction of the state's
                    // length.
                    ThisAnimator.CrossFade(AllReactions[i].State, AllReactions[i].TransDuration);
                    Reacting = true;
                }

                if (ThisAudioSource && AllReactions[i].Clip)
                    ThisAudioSource.PlayOneShot(AllReactions[i].Clip);

                LastReaction = AllReactions[i];
                // Returns at the first match, so later entries with the same type never play.
                return;
            }
        }
        // No entry matched, so the Default reaction plays instead.
        React();
    }
    public void React(Reaction reaction)
    {
        if (isdead)
            return;
        if (ThisAnimator)
        {
            ThisAnimator.CrossFade(reaction.State, reaction.TransDuration);
            Reacting = true;
        }

        if (ThisAudioSource && reaction.Clip)
            ThisAudioSource.PlayOneShot(reaction.Clip);

        LastReaction = reaction;
    }
    public void React()
    {
        if (isdead)
            return;
        if (ThisAnimator)
        {
            ThisAnimator.CrossFade(Default.State, Default.TransDuration);
            Reacting = true;
        }

        if (ThisAudioSource && Default.Clip)
            ThisAudioSource.PlayOneShot(Default.Clip);
        LastReaction = Default;
    }
    public void OnDeath()
    {
        // HealthManager sends OnDeath on every hit after death, so this guard keeps the death
        // handling to once.
        if (isdead)
            return;
        ThisAnimator.SetTrigger("Die");
        isdead = true;
        if (GetComponent<PlayerFightingMech>())
        {
            Destroy(GetComponent<PlayerFightingMech>());
         
        }
        if (GetComponent<AICharacterControlTypeTwo>())
        {
            
            Destroy(GetComponent<AICharacterControlTypeTwo>());
            // An AI character counts as an enemy, and the kill is reported to the objectives once.
            ObjectivesHandler.instance.EnemyKilled();
        }
        if (GetComponent<UnityEngine.AI.NavMeshAgent>())
        {
            Destroy(GetComponent<UnityEngine.AI.NavMeshAgent>());
        }

        if (GetComponent<ThirdPersonUserControl>())
        {
            Destroy(GetComponent<ThirdPersonUserControl>());
            // A player-controlled character shows the fail panel 2 seconds of scaled time later.
            GameManager.instance.OnFailAfter(2);
        }
        if (GetComponent<ThirdPersonCharacter>())
        {
            Destroy(GetComponent<ThirdPersonCharacter>());
        }
        // Removing this controller means later OnDeath messages find no receiver here.
        Destroy(this);
    }
}
