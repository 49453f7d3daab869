// Stand-in for NGUI 2.x buttons (UIButton, UIButtonMessage), written from the game's calls. The host's click
// sends OnClick to the button's object, as NGUI's UICamera does; UIButtonMessage passes it on by SendMessage.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;

	void Awake()
	{
		if (tweenTarget == null) tweenTarget = gameObject;
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger { OnClick }

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Send();
	}

	// functionName(buttonObject) on every component of the target (this object when none is set)
	void Send()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		if (target == null) target = gameObject;
		target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
