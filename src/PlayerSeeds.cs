/*
 * Activates or deactivates the first matching seed object in array order, one per call.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSeeds : MonoBehaviour {
	public GameObject[] mySeeds;
	/// <summary>
	/// After a call, i is the index of the seed that changed, or mySeeds.Length if no seed changed.
	/// </summary>
	public int i = 0;
	public virtual void  HideSeed (){
		for (i = 0; i < mySeeds.Length;i++) {
			if(mySeeds[i].activeInHierarchy){
				mySeeds[i].SetActive(false);
				break;
			}
		}
	}

	public virtual void  ShowSeed (){
		for (i = 0; i < mySeeds.Length;i++) {
			if(!mySeeds[i].activeInHierarchy){
				mySeeds[i].SetActive(true);
				break;
			}
		}
	}
}
