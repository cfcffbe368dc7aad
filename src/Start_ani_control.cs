/*
 * Animator state behaviour: on entering it finds the Main Camera's Dont_destory component, and on
 * leaving it calls _jump_to_main_stage on it.
 */
using UnityEngine;

public class Start_ani_control : StateMachineBehaviour
{
    public Dont_destory Dont_Destory_this;
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Dont_Destory_this = GameObject.Find("Main Camera").GetComponent<Dont_destory>();
    }

    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        Dont_Destory_this._jump_to_main_stage();
    }
}
