/*
 * showhole activates this object through NGUITools; nothing here hides it again.
 */
using UnityEngine;

//座舱玻璃上的枪眼，显示后保留(UIController.holesnum只增不减)
public class UIhole : MonoBehaviour {
	
	public void showhole()
	{
		NGUITools.SetActive(this.gameObject,true);
	}
}
