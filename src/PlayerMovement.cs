/*
 * Moves the player on a NavMeshAgent and plays its legacy Animation clips and footstep sound.
 * Awake puts the attack clips on the chest so they blend over the legs, and Update keeps the body
 * turned toward movementDirection with a base clip looping. Other components call Move, Idle and
 * the attack methods, and PlayerUse calls StopAttack when its attack timer runs out. Move reads
 * playerSystem, so Awake must run first.
 */
using UnityEngine;
using UnityEngine.AI;

public class PlayerMovement : MonoBehaviour
{
    private PlayerSystem playerSystem;
    private Animation animationComponent;
    private NavMeshAgent navMeshAgent;
    public Transform upperBody;
    public Transform movementDirection;
    public AudioSource stepsSound;
    private float movingSoundTimer = 0.5f;

    public void Awake()
    {
        playerSystem = GetComponent<PlayerSystem>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        upperBody = GameObject.FindGameObjectWithTag("Chest").GetComponent<Transform>();
        animationComponent = GameObject.FindWithTag("Character").GetComponent<Animation>();
        // Each attack clip goes on layer 1 with the chest as its mixing transform. It then moves
        // only the upper body above the layer-0 Idle or Run clip instead of replacing it.
        animationComponent["Swing One"].layer = 1;
        animationComponent["Swing One"].AddMixingTransform(upperBody);
        animationComponent["Swing Two"].layer = 1;
        animationComponent["Swing Two"].AddMixingTransform(upperBody);
        animationComponent["Punch One"].layer = 1;
        animationComponent["Punch One"].AddMixingTransform(upperBody);
        animationComponent["Punch Two"].layer = 1;
        animationComponent["Punch Two"].AddMixingTransform(upperBody);
        animationComponent["Shot"].layer = 1;
        animationComponent["Shot"].AddMixingTransform(upperBody);
    }

    private void Update()
    {
        transform.localEulerAngles = movementDirection.localEulerAngles;

        // Falls back to Idle whenever neither base clip is playing, so the legs never freeze after
        // a run stops.
        if(!animationComponent.IsPlaying("Idle") && !animationComponent.IsPlaying("Run"))
        {
            animationComponent.Play("Idle");
        }
    }

    public void Move()
    {
        // The speed stat is divided by 10 to give units per second: the default 120 moves 12 units
        // a second, scaled by frame time.
        navMeshAgent.Move(movementDirection.transform.forward * (playerSystem.playerSpeedAmount / 10f) * Time.deltaTime);
        animationComponent.Play("Run");
        PlayMovingSound();
    }

    public void Idle()
    {
        animationComponent.Play("Idle");
    }

    public void Swing()
    {
        // Calls made while a swing is playing alternate between Swing One and Swing Two, giving a
        // two-hit chain. Punch works the same way.
        if(!animationComponent.IsPlaying("Swing One") && !animationComponent.IsPlaying("Swing Two"))
        {
			animationComponent.Play("Swing One");
        }
        else if(animationComponent.IsPlaying("Swing Two"))
        {
            animationComponent.Stop("Swing Two");
            animationComponent.Play("Swing One");
        }
        else if(animationComponent.IsPlaying("Swing One"))
        {
            animationComponent.Stop("Swing One");
            animationComponent.Play("Swing Two");
        }
    }

    public void Punch()
    {
        if (!animationComponent.IsPlaying("Punch One") && !animationComponent.IsPlaying("Punch Two"))
        {
            animationComponent.Play("Punch One");
        }
        else if (animationComponent.IsPlaying("Punch Two"))
        {
            animationComponent.Stop("Punch Two");
            animationComponent.Play("Punch One");
        }
        else if (animationComponent.IsPlaying("Punch One"))
        {
            animationComponent.Stop("Punch One");
            animationComponent.Play("Punch Two");
        }
    }

    public void Shot()
    {
        // Stopping first rewinds the clip, so each shot restarts it from the beginning even in
        // mid-play.
        animationComponent.Stop("Shot");
        animationComponent.Play("Shot");
    }

    public void StopAttack()
    {
        animationComponent.Stop("Swing One");
        animationComponent.Stop("Swing Two");
        animationComponent.Stop("Punch One");
        animationComponent.Stop("Punch Two");
        animationComponent.Stop("Shot");
    }

    private void PlayMovingSound()
    {
        // Counts frame time down so a step sound plays about every half second of continuous
        // movement, however often Move is called.
        movingSoundTimer -= Time.deltaTime;

        if(movingSoundTimer < 0)
        {
            stepsSound.Play();
            movingSoundTimer = 0.5f;
        }
    }
}
