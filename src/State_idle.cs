/*
 * Four concrete states, idle, walk, run and jump, do nothing but log a fixed message with the
 * event's data on enter, execute and exit, and idle's execute also logs a second line. Each
 * reports its C_state through _get_state_ID, which StateMachine compares to skip re-entering the
 * same state. Each also exposes that value as the constant CSTA, for use without an instance.
 */
using UnityEngine;

public class State_idle : State {
    /// <summary>
    /// Kept equal to the value returned by _get_state_ID below.
    /// </summary>
    public const C_state CSTA = C_state.idle;
    public override C_state _get_state_ID {get{ return C_state.idle; } }

    public override void _enter(State_event _Event) {        
        // Reads _Event.data, so every hook here throws if handed a null event; callers must pass a
        // State_event.
        Debug.Log("角色闲置-进入" + _Event.data);
    }

    public override void _execute(State_event _Event) {
        Debug.Log("角色闲置-执行" + _Event.data);
        Debug.Log("动画机进入闲置动画");
    }

    public override void _exit(State_event _Event) {
        Debug.Log("角色闲置-退出" + _Event.data);
    }
}

public class State_walk : State {
    public const C_state CSTA = C_state.walk;
    public override C_state _get_state_ID { get { return C_state.walk; } }

    public override void _enter(State_event _Event) {
        Debug.Log("角色行走-进入" + _Event.data);
    }

    public override void _execute(State_event _Event) {
        Debug.Log("角色行走-执行" + _Event.data);
    }

    public override void _exit(State_event _Event) {
        Debug.Log("角色行走-退出" + _Event.data);
    }
}

public class State_run : State {
    public const C_state CSTA = C_state.run;
    public override C_state _get_state_ID { get { return C_state.run; } }

    public override void _enter(State_event _Event) {
        Debug.Log("角色奔跑-进入" + _Event.data);
    }

    public override void _execute(State_event _Event) {
        Debug.Log("角色奔跑-执行" + _Event.data);
    }

    public override void _exit(State_event _Event) {
        Debug.Log("角色奔跑-退出" + _Event.data);
    }
}

public class State_jump : State {
    public const C_state CSTA = C_state.jump;
    public override C_state _get_state_ID { get { return C_state.jump; } }

    public override void _enter(State_event _Event) {
        Debug.Log("角色跳跃-进入" + _Event.data);
    }

    public override void _execute(State_event _Event) {
        Debug.Log("角色跳跃-执行" + _Event.data);
    }

    public override void _exit(State_event _Event) {
        Debug.Log("角色跳跃-退出" + _Event.data);
    }
}
