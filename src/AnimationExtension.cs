/*
 * Returns the names of all AnimationStates on an Animation component, in the order the component
 * enumerates them.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AnimationExtension
{
	public static string[] GetAnimationNames(this Animation animation)
	{
		List<string> animationNameList = new List<string>();
		foreach (AnimationState animationState in animation)		
		{
			animationNameList.Add(animationState.name);
		}
		return animationNameList.ToArray();
	}
}
