/*
 * Controls an enemy guard that chases and attacks the player with a NavMeshAgent, takes hits from
 * the player's hand, and falls as a ragdoll when it dies. Each frame Update picks one mode. The
 * guard attacks while startAttack is set and it is alive. Otherwise it walks to otherTarget while
 * canReachToOtherTarget holds, then heads back to its start. Kills are counted on the
 * ScriptManager, and the kill that reaches the total slows time and opens the next objective.
 */
using System.Collections;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.AI;

public class FightingScript : MonoBehaviour {
    Animator anim;
    NavMeshAgent agent;
    private float startHealth;
    public float health = 100f;
    public float damage = 8.0f;
    public float range = 1.3f;
    public float maxRange = 10f;
	public float weaponDamageToPlayer ; 
    public float handDamageToPlayer = 2f;
	[HideInInspector]
	public bool die;
	/// <summary>
	/// One clip is picked at random for each hit, so the array must not be empty.
	/// </summary>
	public AudioClip [] hitSounds;
	public Transform	 player;
    public Transform otherTarget;
	public GameObject healthBar;
	public GameObject gameManager;
	public GameObject bloodObj;
	public bool isBoss;
	public string animName = string.Empty;
    public bool canPatrol;
    public bool canReachToOtherTarget;
    public bool canCheckCrouch;
    public bool startAttack;
	[HideInInspector]
	public GameObject objectToOpen;
    private PlayerHealth pHController;
    vTopDownController pController;
    [HideInInspector]
    public SWS.splineMove splineObj;
    /// <summary>
    /// An empty object left at the spawn point, used as the target for the walk back.
    /// </summary>
    GameObject currentPos;
    /// <summary>
    /// Set once the walk back has started, so the guard returns home only once.
    /// </summary>
    bool isReturned;
    

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // Starts with the ragdoll off: child bodies are kinematic and child colliders are
        // triggers. The root's own Rigidbody and collider are left as they are.
        SwitchRagdoll(transform.GetComponentsInChildren<Rigidbody>(), transform.GetComponentsInChildren<Collider>(), false);
        startHealth = health;
        pHController = player.GetComponent<PlayerHealth>();
        pController = player.GetComponent<vTopDownController>();      
        if (canPatrol){
            splineObj = GetComponent<SWS.splineMove>();
           
        }
        if (!string.IsNullOrEmpty(animName))
        {
            anim.SetBool(animName, true);
        }
        currentPos = new GameObject();
        currentPos.transform.position = this.transform.position;

    }
    private void CalculateDamageBasedOnLevel() {
        int level = gameManager.GetComponent<ScriptManager>().level;
        handDamageToPlayer +=(level/2);

    }
    // Update is called once per frame
    void Update () {        
        float dist = Vector3.Distance(transform.position, player.position);
        // Between range and maxRange, each frame sets startAttack by crouching: a standing player
        // is noticed, and a crouching one makes the guard stop the chase.
        if (dist > range && dist < maxRange && canCheckCrouch) {
             CheckPlayerCrouch();
        }
        if (player && startAttack && !die) {
            if (!agent.enabled) {
                agent.enabled = true;
            }
            if (pHController.playerHealth > 0) {
               
                SetFollow(dist);
                
            } else {
                agent.Stop();
                anim.SetBool("attack", false);
                anim.SetBool("run", false);
            }
        } else if (otherTarget && canReachToOtherTarget) {
            // The walk ends within 1 unit of the target. The first time, the guard waits 6 s and
            // is then sent back to currentPos.
            if (Vector3.Distance(transform.position,otherTarget.position)>1.0f) {
                if (!agent.enabled) {
                    agent.enabled = true;
                }

                anim.SetBool(animName, false);
                anim.SetBool("run", true);
                agent.Resume();
                agent.SetDestination(otherTarget.position);
            }
            else {
                anim.SetBool("run", false);
                agent.Stop();
                canReachToOtherTarget = false;
                if (!isReturned) {
                    StartCoroutine(ReturnToOrigPos());
                }
                else {
                    anim.SetBool(animName, true);
                }
            }
            
        }
        IncreaseTimeScale();
    }
    private void CheckRayCastHit() {
    }
    private void CheckPlayerCrouch() {
        if (!pController.crouch) {
            startAttack = true;
        }
        else {
            startAttack = false;
        }
    }
    IEnumerator ReturnToOrigPos()
    {
        yield return new WaitForSeconds(6f);
        canReachToOtherTarget  = true;
        isReturned = true;
        otherTarget = currentPos.transform;
    }
    private void SetFollow(float dist) {
        // With range 1.3 and maxRange 10: at 1.0 the guard stops and attacks, at 5 it runs toward
        // the player, and at exactly 1.3 or beyond 10 nothing changes.
        if (dist < range) {           
            agent.Stop();
            transform.LookAt(player);
            ToggleAttack(true);
        } else if (dist > range && dist < maxRange) {
            transform.LookAt(player);
            agent.SetDestination(player.position);
            agent.Resume();
            ToggleAttack(false);
        }
    }

    private void OnTriggerEnter(Collider other) {
        // A hit also sets startAttack, though a crouch check may clear it on a later frame.
        if (other.gameObject.tag.Equals("PlayerHand")) {
			print(other.gameObject);
            ApplyDamage(damage);
            startAttack = true;
        }
        else if (other.name.Equals("Seat")) {
            anim.applyRootMotion = false;
            transform.position = other.transform.position;
            anim.SetBool("walk", false);
        }
    }
    
    private void ToggleAttack(bool isAttack) {
        anim.SetBool("attack", isAttack);
        anim.SetBool("run", !isAttack);
        anim.SetBool(animName, false);
    }
    private void ApplyDamage(float damage) {
        health -= damage;
        BloodEffect();
        HitSound();
        if (health <= 0) {
            health = 0;
            Die();
        }
        else {
            anim.SetTrigger("attacked");
        }
        // The bar width is the share of health left: 100 start health minus 8 damage gives 0.92.
        // Clamping at 0 keeps the scale from going negative.
        healthBar.transform.localScale = new Vector3(health / startHealth, 1f, 1.5f);
        
    }
    public void Die() {
        // die stops a second death, so each guard adds to the kill count once.
        if (!die) {
            SetDieScene();
            SwitchRagdoll(transform.GetComponentsInChildren<Rigidbody>(), transform.GetComponentsInChildren<Collider>(), true);
            CheckLastKilled();
            Destroy(this.gameObject, 5f);
            die = true;
            healthBar.transform.parent.gameObject.SetActive(false);
        }
    }
    private void CheckLastKilled() {
		ScriptManager mgr = gameManager.GetComponent<ScriptManager>();
		mgr.killCount++;
		// killCount is shared by all guards through the ScriptManager. The kill that reaches
		// totalKillCount shows the player's Arrow child and sets the time scale to 0.4.
		if(mgr.killCount >= mgr.totalKillCount) {
           player.FindChild("Arrow").gameObject.SetActive(true);
            Time.timeScale = .4f;
            mgr.StartCoroutine(RestoreTimeScale());
            if (objectToOpen) {
                GameObject.Find("DestinationLight").transform.position = objectToOpen.transform.position;
                objectToOpen.SetActive(true);
            }
            
		} 
	}
	/// <summary>
	/// Runs on the ScriptManager, so the slow motion eases back to 1 even after every guard is
	/// destroyed.
	/// </summary>
	IEnumerator RestoreTimeScale() {
		while (Time.timeScale < 1) {
			yield return null;
			IncreaseTimeScale();
		}
	}
	private void BloodEffect() {
		GameObject blood = Instantiate(bloodObj,transform.position+new Vector3(0,2,0),transform.rotation);
		Destroy(blood, 2f);
	}
	private void HitSound() {
		AudioSource hit = GetComponent<AudioSource>();
		hit.clip = hitSounds[Random.Range(0,hitSounds.Length)];
		hit.Play();
	}
	private void SwitchRagdoll(Rigidbody [] rbs, Collider[] cols,bool onOff) {
		foreach (Rigidbody rb in rbs) {
			if(rb != GetComponent<Rigidbody>()) {
				rb.isKinematic = !onOff;
			}
		}
		foreach (Collider col in cols) {
			if(col.gameObject != this.gameObject) {
				col.isTrigger = !onOff;
			}
		}
	}
    private void SetDieScene() {
        GetComponent<NavMeshAgent>().enabled = false;
        anim.enabled = false;
        GetComponent<BoxCollider>().enabled = false;
        GetComponent<SphereCollider>().enabled = false;
    }
    private void IncreaseTimeScale() {
        if (Time.timeScale < 1 && Time.timeScale > 0)
        {
            // Each call moves timeScale up to 0.08 × deltaTime toward 1. Update runs this for each
            // guard and RestoreTimeScale runs it too, so slow motion ends sooner when more callers
            // are active. A scale of exactly 0 is left alone, so a paused game stays paused.
            Time.timeScale = Mathf.MoveTowards(Time.timeScale, 1.0f, 0.08f * Time.deltaTime);
        }
    }
}
