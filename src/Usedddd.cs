using UnityEngine;

/// <summary>
/// State machine behaviour with one string field and an empty OnStateEnter.
/// </summary>
public class Usedddd : StateMachineBehaviour {
    public string DDDD;
	public override void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		
	}
}
