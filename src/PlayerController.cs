using UnityEngine;

/// <summary>
/// Runs the player forward at translateSpeed, eased toward the speed of the HUD's held run button.
/// </summary>
public class PlayerController : MonoBehaviour
{
	public float translateSpeed;
	public PlayerAnimation playerAnimation;
	public Rigidbody playerRigidbody;
	public BoxCollider playerCollider;
	[HideInInspector]
	public bool isTutorialRunning;
	[HideInInspector]
	public float accelerometerRefrenceVal;

	private EventHandler handle;

	void Awake()
	{
		handle = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
	}

	void FixedUpdate()
	{
		// Fast needs stamina left; the booster needs none.
		float targetSpeed = handle.originalSpeed;
		if (handle.isSpeedBoostActive || (handle.isFastBtnPressed && handle.staminaBar.fillAmount > 0))
		{
			targetSpeed = handle.fastBtnSpeed;
			playerAnimation.FastRunAnimation();
		}
		else if (handle.isSlowBtnPressed)
		{
			targetSpeed = handle.slowBtnSpeed;
		}
		translateSpeed = Mathf.Lerp(translateSpeed, targetSpeed, Time.fixedDeltaTime);
		playerRigidbody.MovePosition(transform.position + transform.forward * translateSpeed * Time.fixedDeltaTime);
	}

	public void onSlowBtnRunDown()
	{
		playerAnimation.SlowRunAnimation();
	}

	public void onFastRunBtnUp()
	{
		playerAnimation.RunAnimation();
	}

	public void onSlowRunBtnUp()
	{
		playerAnimation.RunAnimation();
	}
}
