using UnityEngine;
using System.Collections;

/// <summary>
/// One hexagon tile of a Bridge_Door_Script. ScatterMe sends it off to a random spot near its place
/// while MoveOut is set; PlaceMe brings it back into its place while MoveIn is set. The place is
/// where the tile was built.
/// </summary>
[System.Serializable]
public class Bridge_Door_Chunks : MonoBehaviour {
	public bool MoveIn;
	public bool MoveOut;
	public float ScatterDistance = 3;
	public float mySpeed = 10;

	private Vector3 HomePosition;
	// Counts orders, so that a run stops once a newer order has been given.
	private int Order;

	public virtual void Awake () {
		HomePosition = transform.position;
	}

	public virtual IEnumerator ScatterMe () {
		int myOrder = ++Order;
		Vector3 target = HomePosition + new Vector3(Random.Range(-ScatterDistance, ScatterDistance), Random.Range(-ScatterDistance, ScatterDistance), Random.Range(-ScatterDistance, ScatterDistance));
		// Ends on reaching the spot, where the tile is left to float.
		while(MoveOut && myOrder == Order) {
			transform.position = Vector3.MoveTowards(transform.position, target, mySpeed * Time.deltaTime);
			if(transform.position == target) break;
			yield return null;
		}
	}

	public virtual IEnumerator PlaceMe () {
		int myOrder = ++Order;
		while(MoveIn && myOrder == Order && transform.position != HomePosition) {
			transform.position = Vector3.MoveTowards(transform.position, HomePosition, mySpeed * Time.deltaTime);
			yield return null;
		}
	}
}
