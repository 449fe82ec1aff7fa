/*
 * Exercises self-interaction: the handler for the Start action is registered in InnerAwake, as
 * AddActionHandler requires, and InnerStart then sends a Start carrying the object's name to its
 * own GameObject.
 */
using UnityEngine;
using Framework.Entities;
using Framework.Experiments;
using Framework.ActorComponents;

public class Start : CoreAction
{
	public string name;
	
	public Start(CoreBehaviour sender, string name) : base(sender)
	{
		this.name = name;
	}
}

[AddComponentMenu("Scripts/Framework/Component Test")]
public class ComponentTest : CoreBehaviour 
{
	protected override void InnerAwake()
	{
		AddActionHandler<Start>(ReceiveStartedAction);
	}

	protected override void InnerStart()
	{
		SelfInteract(new Start(this, name));
	}

	protected override void InnerUpdate()
	{

	}

	protected void Log(string message)
	{
		Debug.Log(message);
	}

	void ReceiveStartedAction(Start started)
	{
		Log("Recevied started action.");
	}
}
