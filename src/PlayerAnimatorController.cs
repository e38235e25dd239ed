/*
 * Plays the player's animations by setting triggers on the Animator on the same object, and swaps
 * the swim particles with the trail object. Idle animation runs as a coroutine that picks a random
 * idle trigger every five seconds. PlaySlideAni and StopAllCroutine stop every coroutine on this
 * component, which also cancels a pending swim-effect hide.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayerAnimatorController : MonoBehaviour
{

    private Animator playerAnimator;

    public GameObject trailObj;
    public ParticleSystem swimWaterEffect;
    public ParticleSystem collisionEffect;


    private void Awake()
    {
        // A missing Animator is only logged here; later calls that use it will throw.
        this.playerAnimator = this.transform.GetComponent<Animator>();
        if (playerAnimator == null)
        {
            Debug.LogError("animator  null");
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {

    }

    public void ChangeAvata(Avatar ava)
    {
        if (this.playerAnimator == null)
        {
            Debug.Log("jijiiji");
        }
        this.playerAnimator.avatar = ava;
    }



    public void PlaySlideAni()
    {
        // Stops the idle loop before sliding, and also any pending WaitHideEffect.
        this.StopAllCoroutines();
        this.playerAnimator.SetTrigger("slideTrigger");
    }



    public void PlayJumpAni()
    {
        this.playerAnimator.SetTrigger("jumpTrigger");
    }


    public void PlayFallOffAni()
    {
        this.playerAnimator.SetTrigger("fallOffTrigger");
    }

    public void PlayPlayerIdle()
    {
        // Each call starts another loop, so repeated calls without stopping them stack several
        // idle loops.
        this.StartCoroutine(this.WaitChangeIdleState());
    }

    public void PlayIdle1()
    {
        this.playerAnimator.SetTrigger("idle1Trigger");
    }

    public void StopAllCroutine()
    {
        this.StopAllCoroutines();
    }

    IEnumerator WaitChangeIdleState()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);
            // The integer Range excludes its upper bound, so values 0..4 give each of the five
            // idle triggers an equal chance.
            int numRan = UnityEngine.Random.Range(0, 5);
            if (numRan == 0)
            {
                this.playerAnimator.SetTrigger("idle2Trigger");
            }
            else if (numRan == 1)
            {
                this.playerAnimator.SetTrigger("idle3Trigger");
            }
            else if (numRan == 2)
            {
                this.playerAnimator.SetTrigger("idle4Trigger");
            }
            else if (numRan == 3)
            {
                this.playerAnimator.SetTrigger("idle5Trigger");
            }
            else if (numRan == 4)
            {
                this.playerAnimator.SetTrigger("idle6Trigger");
            }
        }
    }

    public void PlayChange()
    {
        this.playerAnimator.SetTrigger("changeTrigger");
    }



    public void PlayFallHole()
    {
        this.playerAnimator.SetTrigger("fallHoleTrigger");
    }


    public void PlaySwimEffect()
    {
        this.swimWaterEffect.gameObject.SetActive(true);
        this.trailObj.SetActive(false);
    }


    public void StopSwimEffect()
    {
        // The trail comes back and the swim particles hide after a 0.1 second delay.
        this.StartCoroutine(this.WaitHideEffect());
    }

    public void PlayCollsionEffect()
    {
        this.collisionEffect.gameObject.SetActive(true);
        // The object is activated first so that Play runs on an active particle system.
        this.collisionEffect.Play();
    }

    IEnumerator WaitHideEffect()
    {
        yield return new WaitForSeconds(0.1f);
        this.swimWaterEffect.gameObject.SetActive(false);
        this.trailObj.SetActive(true);
    }
}
