/*
 * Extension methods that forward to GameObject.SetActive and activeSelf.
 */
using UnityEngine;

//Unity3.x/4.x激活接口统一
public static class UnityVersionUtil {

	public static void SetActiveRecursive(this GameObject go, bool state){
		go.SetActive(state);
	}

	public static bool IsActive(this GameObject go){
		return go.activeSelf;
	}
}
