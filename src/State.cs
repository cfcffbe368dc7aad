/*
 * Character-state contract: enter, execute and exit hooks plus an ID; State_event carries one
 * string.
 */
using UnityEngine;

public abstract class State {
    public abstract void _enter(State_event _Event);
    public abstract void _execute(State_event _Event);
    public abstract void _exit(State_event _Event);
    public abstract C_state _get_state_ID { get; }
}

public class State_event {
    public string data;
}
