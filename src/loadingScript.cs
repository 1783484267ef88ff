/*
 * On the first load it shows one item and on later loads two others, then loads the scene whose
 * index is in whatToLoad in the background.
 */
using UnityEngine;
using System.Collections;

public class loadingScript : MonoBehaviour {
	public static int whatToLoad = 1;
	public GameObject[] items;
	static bool atStart=false;
	
	IEnumerator Start()
	{
			if(!atStart)
			{
			  atStart=true;
			 items[0].SetActive(true);
			}
			else
			{
			items[1].SetActive(true);
			items[2].SetActive(true);
			
			}
		AsyncOperation async = Application.LoadLevelAsync(whatToLoad);
		yield return async;
	}
}
