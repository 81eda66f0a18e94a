/*
 * Drives a target Animator by state name, either jumping straight to a state with Play or blending
 * into it with CrossFade, and keeps inspector lists of states and clips alongside.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimatorStatePreview : MonoBehaviour 
{
	public Animator targetAnimator;
	public List<string> stateList = new List<string>();
	public List<AnimationClip> animationClips = new List<AnimationClip>();
	public float crossfadeTime = 0.5f;

	//播放切换
	public void PlayState(string stateName)
	{
		//播放动画切换
		targetAnimator.Play (stateName);
	}
	/// <summary>
	/// Animator.CrossFade reads this duration as a fraction of the state's length, not as seconds.
	/// </summary>
	public void CrossState(string stateName,float transitionDuration)
	{
		//过渡动画切换
		targetAnimator.CrossFade (stateName,transitionDuration);
	}
	
	public static List<T> GetSelectedTypeObject<T>() where T : UnityEngine.Object
	{
		List<T> result = new List<T>();

		return result;
	}

	//从路径中获取文件的名字
	static string GetFileName(string source)
	{
		// Keeps the text after the last forward slash, or after the last backslash only when there
		// is no forward slash, so "Assets/Anim/run.anim" gives "run.anim".
		if (source.LastIndexOf ("/") != -1) {
			source = source.Substring(source.LastIndexOf("/")+1);
		} else if (source.LastIndexOf ("\\") != -1) {
			source = source.Substring(source.LastIndexOf("\\")+1);
		}
		return source;
	}
}
