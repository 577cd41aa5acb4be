/*
 * Reads virtual buttons once per frame and, for each Action whose button went down, plays its
 * animator state and starts the coroutine it names, such as Punch, Grab or Swing. Grab either
 * pulls a hit rigidbody to the player or carries the player onto a surface, then hands over to
 * Crawling. Grab, Crawling and Swing hide and restore the Drop, Jump, Dock and Swing button
 * objects while they run. FinishUpdateRope is shared by every rope coroutine: starting one clears
 * it, and setting it true ends every UpdateRope loop that is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CnControls;
using UnityStandardAssets.Characters.ThirdPerson;
/// <summary>
/// One input binding. In MyUpdate, an empty AnimationName skips the animation and an empty
/// CoroutineName skips the coroutine.
/// </summary>
[System.Serializable]
public class Action
{
    public string ButtonName;
    public string CoroutineName, AnimationName=string.Empty;
    public int layer;
    /// <summary>
    /// Passed to Animator.Play as the normalized start offset into the state, where 0 is the
    /// beginning and 1 the end.
    /// </summary>
    public float NormalizeTime;
}
public class Actions : MonoBehaviour {
    Animator m_Animator;
    /// <summary>
    /// Polled in array order every frame. Grab reads element 1's layer and AnimationName to time
    /// its web shot, so that element must be the grab animation.
    /// </summary>
    public Action[] AllActions;
    [Space(10)]
    [Header("Fighting")]
    [Space(3)]
    public LayerMask EnemyLayer;
    [Space(10)]
    [Header("Docking")]
    [Space(3)]
    public GameObject WebLine;
    /// <summary>
    /// Grab overwrites this with whatever it lerps: the hit object, or this transform.
    /// </summary>
    public Transform ShootPoint,Mover;
    public SimpleJoystick GroundedJoystick, CrawlJoystick;
    public LayerMask ShootLayer;
    /// <summary>
    /// Button objects toggled together: hidden while an action runs, and restored when it ends.
    /// </summary>
    public GameObject Dock, Jump, Drop;
    /// <summary>
    /// Loop condition for both UpdateRope coroutines. Each starter sets it false, and any code that
    /// sets it true stops every running rope loop.
    /// </summary>
    bool FinishUpdateRope;
    [Space(10)]
    [Header("Swing")]
    [Space(3)]
    public GameObject Rope;
    /// <summary>
    /// Spawn position for the Rope prefab in Swing.
    /// </summary>
    public Transform RefPoint;
    public GameObject Swingbtn;
    
	// Use this for initialization
	void Start () {
        m_Animator = GetComponent<Animator>();
        StartCoroutine(MyUpdate());
	}
    IEnumerator MyUpdate()
    {
        while (true)
        {
            // Every action is checked each frame, so two bindings whose buttons go down together
            // both fire.
            for (int i = 0; i < AllActions.Length; i++)
            {
                if (AllActions[i].ButtonName != string.Empty)
                {
                    if (CnInputManager.GetButtonDown(AllActions[i].ButtonName))
                    {
                        if (AllActions[i].AnimationName != string.Empty)
                        {
                            m_Animator.Play(AllActions[i].AnimationName, AllActions[i].layer, AllActions[i].NormalizeTime);
                        }
                        if (AllActions[i].CoroutineName != string.Empty)
                        {
                            // The string overload only finds IEnumerator methods on this
                            // component, so CoroutineName must match one, such as "Punch".
                            StartCoroutine(AllActions[i].CoroutineName);
                        }
                    }
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Finds colliders within 2 units on EnemyLayer and strikes only the first one with a living
    /// HealthManager. It turns the player to face that enemy, deals 10 damage through OnHit(), and
    /// plays the default reaction.
    /// </summary>
    IEnumerator Punch()
    {
        
        Collider[] Enemies = Physics.OverlapSphere(transform.position, 2, EnemyLayer.value);
        if(Enemies.Length > 0)
        {
            for (int i = 0; i < Enemies.Length; i++)
            {
                if (Enemies[i].GetComponent<HealthManager>() && !Enemies[i].GetComponent<HealthManager>().Dead)
                {
                    print("name: " + Enemies[i].name);
                    Vector3 dir = Enemies[i].transform.position - transform.position;
                    Quaternion toRotate = Quaternion.LookRotation(dir);
                    // Only the yaw of the look rotation is copied, so the player does not tilt
                    // toward a target that is higher or lower.
                    transform.eulerAngles = new Vector3(transform.eulerAngles.x, toRotate.eulerAngles.y, transform.eulerAngles.z);
                    if (Enemies[i].GetComponent<HealthManager>() != null)
                    {
                        Enemies[i].GetComponent<HealthManager>().OnHit();
                    }
                    if (Enemies[i].GetComponent<ReactionController>())
                    {
                        Enemies[i].GetComponent<ReactionController>().React();
                    }
                    // Stops after the first eligible enemy, so one punch hits one target.
                    break;
                }
            }
        }
        yield return null;
    }
    /// <summary>
    /// Turns the player to the camera's yaw, then waits each frame until the AllActions[1]
    /// animation passes 40% before casting a 30-unit ray from the camera. Once something is hit and
    /// the animation passes 80%, it lerps the mover from orgPos to dstPos. A miss gives up when the
    /// animation reaches its end.
    /// </summary>
    IEnumerator Grab()
    {
        bool Docked=false;
        bool Complete = true;
        bool gotHit = false;
        Vector3 orgPos = Vector3.zero, dstPos = Vector3.zero;
        Quaternion orgRot = Quaternion.identity, dstRot = Quaternion.identity;
        // The length of the vector does not change LookRotation; only the resulting yaw is kept.
        Vector3 LookRotation = Quaternion.LookRotation(Camera.main.transform.forward * 20).eulerAngles;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, LookRotation.y, transform.eulerAngles.z);
        Drop.SetActive(false);
        Jump.SetActive(false);
        Dock.SetActive(false);
        Swingbtn.SetActive(false);
        while (Complete)
        {
            if(!Docked)
            {
                WebLine.GetComponent<LineRenderer>().SetPosition(0, ShootPoint.position);
                // gotHit was set on an earlier frame, and docking waits until the animation passes
                // 80%.
                if (gotHit)
                {
                    if(m_Animator.GetCurrentAnimatorStateInfo(AllActions[1].layer).IsName(AllActions[1].AnimationName))
                    {
                        if (m_Animator.GetCurrentAnimatorStateInfo(AllActions[1].layer).normalizedTime > 0.8f)
                        {
                            Docked = true;
                        }
                    }
                    
                }
                // Past 40% of the animation, the web is cast from the camera position along its
                // view direction, up to 30 units on ShootLayer.
                if (m_Animator.GetCurrentAnimatorStateInfo(AllActions[1].layer).IsName(AllActions[1].AnimationName))
                {
                    if (m_Animator.GetCurrentAnimatorStateInfo(AllActions[1].layer).normalizedTime > 0.4f)
                    {
                        if (ShootPoint == null)
                        {
                            ShootPoint = transform;
                        }
                        RaycastHit hit;
                        if (Physics.Raycast(Camera.main.transform.position,Camera.main.transform.forward, out hit, 30, ShootLayer.value))
                        {
                            print("got hit");
                            WebLine.SetActive(true);
                            FinishUpdateRope = false;
                            // A hit with a rigidbody pulls that object toward the player. Without
                            // one, the player is carried to the hit point.
                            if (hit.rigidbody != null)
                            {
                                StartCoroutine(UpdateRope(ShootPoint, hit.rigidbody.transform));
                                // Made kinematic so physics does not fight the position lerp.
                                hit.rigidbody.isKinematic = true;
                                Mover = hit.transform;
                                orgPos = Mover.position;
                                // The target is fixed at hit time, 2 units in front of the player.
                                dstPos = transform.position + transform.forward * 2;
                            }
                            else
                            {
                                StartCoroutine(UpdateRope(ShootPoint, hit.point));
                                // The player's body stays kinematic through the move and the crawl
                                // that follows. Crawling turns physics back on when it ends.
                                GetComponent<Rigidbody>().isKinematic = true;
                                Mover = transform;
                                orgPos = transform.position;
                                dstPos = hit.point;
                                orgRot = transform.rotation;
                                // Crossing right with the surface normal gives a forward lying in
                                // the surface. For example, right (1,0,0) and a floor normal
                                // (0,1,0) give forward (0,0,1). A wall normal (0,0,-1) gives
                                // (0,1,0), so the player faces up the wall with the normal as up.
                                Vector3 relativePos = Vector3.Cross(transform.right, hit.normal);
                                dstRot = Quaternion.LookRotation(relativePos, hit.normal);
                                
                            }
                            gotHit = true;
                        }
                        else
                        {
                            // A miss restores the movement buttons, and the loop keeps raycasting
                            // until the animation has played to its end.
                            Drop.SetActive(false);
                            Jump.SetActive(true);
                            Dock.SetActive(true);
                            Swingbtn.SetActive(true);
                            // A normalizedTime of 1 or more means the animation has played
                            // through, so the miss ends Grab.
                            if (m_Animator.GetCurrentAnimatorStateInfo(AllActions[1].layer).normalizedTime >= 1)
                            {
                                Complete = false;
                            }
                        }
                    }
                    
                }
            }
            else
            {
                // t grows by scaled frame time, so the move takes about one second; at 60 fps that
                // is about 60 steps. Vector3.Lerp clamps t, so the last step overshooting 1 lands
                // exactly on dstPos.
                float t = 0;
                while (t < 1)
                {
                    t += Time.deltaTime;
                    Mover.position = Vector3.Lerp(orgPos, dstPos, t);
                    if (Mover == transform)
                    {
                        // Rotation is blended only when the player is the one moving. A pulled
                        // object keeps its own rotation.
                        Mover.rotation = Quaternion.Slerp(orgRot, dstRot, t);
                    }
                    yield return null;
                }
                WebLine.SetActive(false);
                // Ends the UpdateRope coroutine started at the hit.
                FinishUpdateRope = true;
                if(Mover != transform)
                {
                    // Returns the pulled object to physics, ragdolls it if it is an AI character,
                    // and restores the buttons.
                    Mover.GetComponent<Rigidbody>().isKinematic = false;
                    if (Mover.GetComponent<AICharacterControlTypeTwo>())
                    {
                        Mover.GetComponent<AICharacterControlTypeTwo>().StartRagdoll();
                    }
                    Drop.SetActive(false);
                    Jump.SetActive(true);
                    Dock.SetActive(true);
                    Swingbtn.SetActive(true);
                }
                else
                {
                    // The player is now on the surface: Crawling takes over, and Crawl plays on
                    // animator layer 1.
                    StartCoroutine(Crawling());
                    m_Animator.Play("Crawl", 1);
                }
                
                
                Complete = false;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Hands the camera target's ThirdPersonUserControl off, then moves the player in its own frame
    /// from the joystick axes each frame. It ends when Drop is pressed or no surface is found below
    /// or behind. On exit it restores the controls, the camera offset, physics, and an upright
    /// rotation.
    /// </summary>
    IEnumerator Crawling()
    {
        bool Complete = false;
        bool OnFloor=false;
        Vector3 targetRot = Quaternion.identity.eulerAngles;
        AIContoller.manager.playerCamera.targetOffset = Vector3.zero;
        AIContoller.manager.playerCamera.target.GetComponent<ThirdPersonUserControl>().enabled = false;
        Drop.SetActive(true);
        while (!Complete)
        {
            // At full deflection this turns 64 degrees per second and moves 0.5 units per second
            // along forward.
            transform.RotateAround(transform.position, transform.up, CnInputManager.GetAxis("HorizontalJoystick") * 64f * Time.deltaTime);
            transform.position += transform.forward * CnInputManager.GetAxis("VerticalJoystick") * 0.5f * Time.deltaTime;
            
            m_Animator.SetFloat("Forward", CnInputManager.GetAxis("VerticalJoystick"));
            m_Animator.SetFloat("Turn", CnInputManager.GetAxis("HorizontalJoystick"));
            if (CnInputManager.GetButtonDown("Drop"))
            {
                Drop.SetActive(false);
                Jump.SetActive(true);
                Dock.SetActive(true);
                Swingbtn.SetActive(true);
                Complete = true;
                
            }
            if (!OnFloor)
            {
                RaycastHit hitInfo;
                // A ray 0.3 units down from 0.1 above the origin: if the surface is still
                // underfoot, nothing changes.
                if(Physics.Raycast(transform.position + transform.up * 0.1f, -transform.up, out hitInfo, 0.3f, ShootLayer.value))
                {

                }
                else if(Physics.Raycast(transform.position + transform.up * 0.1f + -transform.up * 0.3f, -transform.forward, out hitInfo, 0.3f, ShootLayer.value))
                { 
                    // With nothing below, a backward ray from 0.2 under the origin looks for a
                    // face that turned away beneath the player, for example past an edge. The
                    // player is realigned to that face using the same cross-product rule as Grab.
                    Vector3 relativePos = Vector3.Cross(transform.right, hitInfo.normal);
                    transform.rotation = Quaternion.LookRotation(relativePos, hitInfo.normal);
                }
                else
                {
                    // Neither ray found a surface, so crawling ends.
                    Drop.SetActive(false);
                    Jump.SetActive(true);
                    Dock.SetActive(true);
                    Swingbtn.SetActive(true);
                    Complete = true;
                }
            }
            yield return new WaitForEndOfFrame();
        }
        Drop.SetActive(false);
        Jump.SetActive(true);
        Dock.SetActive(true);
        Swingbtn.SetActive(true);
        // Restores the camera offset to 2.6 units up and gives control back to the character.
        AIContoller.manager.playerCamera.targetOffset = new Vector3 (0,2.6f,0);
        AIContoller.manager.playerCamera.target.GetComponent<ThirdPersonUserControl>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        // targetRot is the identity's Euler angles (0,0,0), so this zeroes pitch and roll and
        // keeps only yaw.
        transform.eulerAngles = new Vector3(targetRot.x, transform.eulerAngles.y, targetRot.z);
        // Playing "None" on layer 1 replaces the Crawl state set by Grab.
        m_Animator.Play("None", 1);
    }
    /// <summary>
    /// Keeps the web line from the moving start point to a fixed world point until FinishUpdateRope
    /// is set.
    /// </summary>
    IEnumerator UpdateRope(Transform PointZero, Vector3 PointOne)
    {
        while (!FinishUpdateRope)
        {
            print("Update: ");
            WebLine.GetComponent<LineRenderer>().SetPosition(0, PointZero.position);
            WebLine.GetComponent<LineRenderer>().SetPosition(1, PointOne);
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Tracks two moving transforms. If either is destroyed (Unity's null check), it sets
    /// FinishUpdateRope and stops, which also ends any other rope loop.
    /// </summary>
    IEnumerator UpdateRope(Transform PointZero, Transform PointOne)
    {
        while (!FinishUpdateRope)
        {
            print("Updating Rope");
            if(PointZero == null || PointOne == null)
            {
                FinishUpdateRope = true;
                yield break;
            }
            WebLine.GetComponent<LineRenderer>().SetPosition(0, PointZero.position);
            WebLine.GetComponent<LineRenderer>().SetPosition(1, PointOne.position);
            yield return null;
        }
    }
    /// <summary>
    /// Spawns a rope at RefPoint, draws the web to the rope's first child, and fixes the player to
    /// the rope end's rigidbody for 1.4 seconds. It then plays the roll-and-jump from 20%, removes
    /// the joint, and destroys the rope one frame later.
    /// </summary>
    IEnumerator Swing()
    {
        bool complete = false;
        Drop.SetActive(false);
        Jump.SetActive(false);
        Dock.SetActive(false);
        Swingbtn.SetActive(false);
        GameObject RopeInst = Instantiate(Rope, RefPoint.position, transform.rotation);
        WebLine.SetActive(true);
        FinishUpdateRope = false;
        StartCoroutine(UpdateRope(ShootPoint, RopeInst.transform.GetChild(0)));
        FixedJoint fd = gameObject.AddComponent<FixedJoint>();
        // Requires the Rope prefab to carry an EndPoint whose endPoint has a Rigidbody.
        fd.connectedBody = RopeInst.GetComponent<EndPoint>().endPoint.GetComponent<Rigidbody>();
        yield return new WaitForSeconds(1.4f);
        Drop.SetActive(false);
        Jump.SetActive(true);
        Dock.SetActive(true);
        Swingbtn.SetActive(true);
        WebLine.SetActive(false);
        m_Animator.Play("Swing Roll And Jump", 1,0.2f);
        Destroy(fd);
        FinishUpdateRope = true;
        yield return null;
        Destroy(RopeInst);
        complete = true;
        while (!complete)
        {
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// Editor view: the red ray shows the camera's aim over 20 units, and the blue sphere shows
    /// Punch's 2-unit reach.
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawRay(Camera.main.transform.position, Camera.main.transform.forward * 20);
        Gizmos.color = Color.blue;
        Gizmos.DrawSphere(transform.position, 2);
    }
}
