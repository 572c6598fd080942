using UnityEngine;

/// <summary>
/// Plays the player's animation states.
/// </summary>
public class PlayerAnimation : MonoBehaviour
{
	private Animator anim;

	void Awake()
	{
		anim = GetComponent<Animator>();
	}

	public void RunAnimation()
	{
		anim.Play("Run");
	}

	public void JumpAnimation()
	{
		anim.Play("Jump");
	}

	public void FastRunAnimation()
	{
		anim.Play("FastRun");
	}

	public void SlowRunAnimation()
	{
		anim.Play("SlowRun");
	}

	/// <summary>
	/// True while the state of that name plays.
	/// </summary>
	public bool GetCurrentAnimationState(string name)
	{
		return anim.GetCurrentAnimatorStateInfo(0).IsName(name);
	}
}
