/*
 * Holds one active State, enters a new one through ChangeState and runs its _execute once per
 * _Update call with the event stored at entry.
 */
using UnityEngine;
 
public class StateMachine {
    private State currentState;     //当前状态
    private State previousState;    //先前状态
    private State_event dataEvent;  //状态传递事件

    private bool isstop;

    public State CurrentState {
        get {
            return currentState;
        }
    }

    public State PreviousState {
        get {
            return previousState;
        }
    }

    public bool _Isstop { 
        get { return isstop; } 
        set { isstop = value; } 
    }

    //修改状态
    public void ChangeState(State state, State_event data, State_event previousData = null) {
        //当待赋予的状态与当前状态相同时，直接退出
        if (currentState != null && state._get_state_ID == currentState._get_state_ID) {
            // Requests for a state with the same ID are ignored, so _enter never runs twice in a
            // row for one state.
            return;
        }

        //先退出上一个状态
        previousState = currentState;
        if (previousState != null) {
            previousState._exit(previousData ?? dataEvent);
        }

        //待赋予的状态赋予当前状态
        currentState = state;
        // Kept so that _Update can pass the entry event to every _execute call.
        dataEvent = data;

        //进入当前状态
        currentState._enter(data);
    }

    //控制状态逻辑，状态的每一帧逻辑
    public void _Update() {
        if (currentState == null) {
            Debug.Log("当前没有状态可以执行");
            return;
        }

        // Stopping pauses execution without leaving the current state.
        if (_Isstop) {
            Debug.Log("状态机已经停止");
            return;
        }
       
        currentState._execute(dataEvent);
    }
}
