/*
 * Drives one platform: checker methods set type flags that choose the mesh texture, and a
 * collision from the player plays a landing animation and reports step time. On the first
 * collision since reset it updates the score bar and may mark the goal. RestGroundColl clears the
 * flags and freezes the Rigidbody. A sinking platform later loosens that freeze in SinkGo and
 * moves down at a fixed velocity, while Update keeps it from going below world y = -3. CollCheck
 * is shared between the collision handler and the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundCollCheck : MonoBehaviour
{
    public bool SafeGround;
    public bool SinkGround;
    public bool SinkFGround;
    public bool MoveHGround;
    public bool MoveVGround;
    public GameObject Ground;
    Animator Ground_BouncingAnim;
    Rigidbody Rb;
    Animator _GroundAnim;
    public Transform PlayerPos;
    public bool CollCheck;
    bool GameOverBool;
    Transform ThisObject;
    public GameObject GroundMesh;
    public Texture NormalGTex;
    public Texture SafeGTex;
    public Texture SinkGTex;
    public Texture SinkFGTex;
    public Texture MoveHGTex;
    public Texture MoveVGTex;
    Renderer m_Renderer;

    void Awake()
    {
        // Runs before Start, so RestGroundColl looks up its own Animator and Rigidbody instead of
        // relying on the fields Start fills.
        RestGroundColl();
    }
    void Start()
    {
        Rb = this.gameObject.GetComponent<Rigidbody>();
        Ground_BouncingAnim = Ground.GetComponent<Animator>();
        _GroundAnim = this.gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Returns the platform to idle: it clears the contact flag and every type flag except
    /// SafeGround, disables this object's Animator and recentres the object on its parent. The
    /// Rigidbody is made heavy, gravity-free, still and fully frozen.
    /// </summary>
    public void RestGroundColl()
    {
        CollCheck = false;
        SinkGround = false;
        SinkFGround = false;
        MoveHGround = false;
        MoveVGround = false;
        _GroundAnim = this.gameObject.GetComponent<Animator>();
        _GroundAnim.enabled = false;
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        Rb = this.gameObject.GetComponent<Rigidbody>();
        Rb.mass = 1000;
        Rb.useGravity = false;
        Rb.velocity = new Vector3(0, 0, 0);
        // FreezeAll holds the platform in place until SinkGo relaxes it to FreezeRotation after a
        // delayed contact.
        Rb.constraints = RigidbodyConstraints.FreezeAll;
    }

    public void RestGroundAnim()
    {
        Ground_BouncingAnim = Ground.GetComponent<Animator>();
        Ground_BouncingAnim.SetTrigger("Start");
    }
    void Update()
    {
        // Clamps world height at -3 each frame, so a sinking platform stops there even though its
        // downward velocity stays set.
        if (this.gameObject.transform.position.y <= -3f)
        {
            this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, -3f, this.gameObject.transform.position.z);
        }        
    }

    public void SafeGroundChecker(bool IsSafeGround)
    {
        // A safe platform is shifted 20 units down in local space; passing false leaves the
        // position as it is, unlike the other checkers, which recentre it.
        SafeGround = IsSafeGround; float ObjDist = 20;
        if (SafeGround)
        {
            this.gameObject.transform.localPosition = new Vector3(0, -ObjDist, 0);
        }
        TextureSet();
    }
    public void SinkG_Checker(bool IsSinkG)
    {
        // Each checker sets one flag, zeroes velocity, recentres the object and refreshes the
        // texture; flags set by earlier calls stay set unless the caller clears them.
        SinkGround = IsSinkG; Rb.velocity = new Vector3(0, 0, 0);
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        TextureSet();
    }
    public void SinkFG_Checker(bool IsSinkFG)
    {
        SinkFGround = IsSinkFG; Rb.velocity = new Vector3(0, 0, 0);
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        TextureSet();
    }
    public void MoveHG_Checker(bool IsMoveHG)
    {
        MoveHGround = IsMoveHG; Rb.velocity = new Vector3(0, 0, 0);
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        TextureSet();
    }

    public void MoveVG_Checker(bool IsMoveVG)
    {
        MoveVGround = IsMoveVG; Rb.velocity = new Vector3(0, 0, 0);
        this.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        TextureSet();
    }
    public void TextureSet()
    {
        // SafeGround overrides every other flag. Otherwise a texture is chosen only when at most
        // one of the four type flags is set; with two or more set, the material keeps its current
        // texture.
        m_Renderer = GroundMesh.gameObject.GetComponent<Renderer>();
        if (SafeGround) { m_Renderer.material.mainTexture = SafeGTex; }
        if (!SafeGround)
        {
            if (!SinkGround && !SinkFGround && !MoveHGround && !MoveVGround) { m_Renderer.material.mainTexture = NormalGTex; }
            if (SinkGround && !SinkFGround && !MoveHGround && !MoveVGround) { m_Renderer.material.mainTexture = SinkGTex; _GroundAnim.enabled = false; }
            if (!SinkGround && SinkFGround && !MoveHGround && !MoveVGround) { m_Renderer.material.mainTexture = SinkFGTex; }
            if (!SinkGround && !SinkFGround && MoveHGround && !MoveVGround) { m_Renderer.material.mainTexture = MoveHGTex; }
            if (!SinkGround && !SinkFGround && !MoveHGround && MoveVGround) { m_Renderer.material.mainTexture = MoveVGTex; }
        }       
    }

    //접근 시 충격 Anim
    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.tag == "PlayerDist"){
            Ground_BouncingAnim.SetTrigger("Set");
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            Ground_BouncingAnim.SetTrigger("Landing"); 

            ScoreCtrlAddCtrl.Instance.StepTimeGet();
        }
        // The score updates run once per reset for any colliding object, not only the player,
        // because CollCheck is set here and only RestGroundColl clears it.
        if (!CollCheck)
        {
            if (collision.gameObject.tag == "Player" && SafeGround)
            {
                // A safe platform at a world x other than 0 counts as the goal; one at x = 0 does
                // not.
                if (this.transform.position.x != 0)
                {
                    GlobalData.IsGoalIn = true;
                }
            }
            ScoreCtrl.Instance.BarCheck(1); ScoreCtrl.Instance.ScoreCheck(0);
            CollCheck = true;
        }

        if (SafeGround || MoveHGround || MoveVGround)
        {
            Rb.useGravity = false;
            Rb.velocity = new Vector3(0, 0, 0);
        }
       
        // With only SinkGround set the platform sinks at 0.4 units per second, with only
        // SinkFGround at 0.8, and with neither it is held still; with both set, nothing here
        // changes it.
        if (!SafeGround && CollCheck && GlobalData.PlayGameBool)
        {
            if (SinkGround && !SinkFGround) { StartCoroutine(SinkGo(-0.4f)); }//침몰
            if (!SinkGround && SinkFGround) //빠른침몰
            {
                StartCoroutine(SinkGo(-0.8f));
            }
            if (!SinkGround && !SinkFGround)
            {
                Rb.useGravity = false;
                Rb.velocity = new Vector3(0, 0, 0);
            }
        }  
    }
    IEnumerator SinkGo(float Speed)
    {
        // After one second the sink starts only if CollCheck is still true, so a reset during the
        // wait prevents it; gravity stays off, so the speed stays constant.
        yield return new WaitForSeconds(1f);
        if (CollCheck)
        {
            // Frees the position RestGroundColl froze, so the platform can move down.
            Rb.constraints = RigidbodyConstraints.FreezeRotation;
            Rb.velocity = new Vector3(0, Speed, 0);
        }
    }
}
