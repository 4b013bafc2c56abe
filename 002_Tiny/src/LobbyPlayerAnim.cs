/*
 * Called from an idle animation event; Random.Range(0, 10) yields 0–9, so 6–9 (40%) triggers
 * idle03 and 0–5 (60%) idle02.
 */
using UnityEngine;

class LobbyPlayerAnim : MonoBehaviour
{
    Animator animator;
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void OnPlayerIdleAnimEvent()
    {
        if (animator == null)
        {
            return;
        }
        int ran = Random.Range(0, 10);
        if (ran > 5)
        {
            animator.SetTrigger("idle03");
        }
        else
        {
            animator.SetTrigger("idle02");
        }
    }


}
