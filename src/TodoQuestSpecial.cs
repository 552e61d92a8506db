/*
 * A to-do type that adds nothing to the base behaviour.
 */
using UnityEngine;

public class TodoQuestSpecial : TodoType
{
	public TodoQuestSpecial()
	{

	}
}
