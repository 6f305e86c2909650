/*
 * Writes value as a string into the DialogueLua variable named by variable each time the task
 * updates.
 */
using PixelCrushers.DialogueSystem;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Controllers.Npc;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class SetDataVariable : Conditional {
	public string variable;
	public string value;
    
	public override TaskStatus OnUpdate()
	{

		// Nothing is written when either field is empty or the variable does not exist yet, but
		// the task still returns Success.
		if (string.IsNullOrEmpty(variable)==false & string.IsNullOrEmpty(value)==false)
		{
		    if (PixelCrushers.DialogueSystem.DialogueLua.DoesVariableExist(variable) == true)
		    {
		        PixelCrushers.DialogueSystem.DialogueLua.SetVariable(variable,value);
		    }
		}

		return TaskStatus.Success;
	}
}
