/*
 * Swaps the "1st" and "2nd" TextMesh labels between this object's first child and the other
 * collider root's second child as this object leaves triggers named "Collider Enter" and "Collider
 * Exit".
 */
using UnityEngine;

public class PositionScript : MonoBehaviour {

		bool check1, check2;
		void Start () {
			
		}
		
		void Update () {
			
		}

		/// <summary>
		/// check1 is set by the first Enter exit and check2 by an Exit exit, which also clears
		/// check1; either flag makes the next Enter exit restore this object to "1st" and clear
		/// both flags.
		/// </summary>
		void OnTriggerExit(Collider other){
		if(other.transform.name.Equals("Collider Enter") && !check1 && !check2){
			check1 = true;
			this.transform.GetChild(0).GetComponent<TextMesh>().text = "2nd";
			other.transform.root.GetChild(1).GetComponent<TextMesh>().text = "1st";
			}
		else if(other.transform.name.Equals("Collider Exit")){
			check1 = false;
			check2 =true;
			}
		else if(other.transform.name.Equals("Collider Enter") && check2 ){
			check1 = false;
			check2 = false;
			this.transform.GetChild(0).GetComponent<TextMesh>().text = "1st";
			other.transform.root.GetChild(1).GetComponent<TextMesh>().text = "2nd";
			}
		else if(other.transform.name.Equals("Collider Enter") && check1){
			check1 = false;
			check2 =false;
			this.transform.GetChild(0).GetComponent<TextMesh>().text = "1st";
			other.transform.root.GetChild(1).GetComponent<TextMesh>().text = "2nd";
			}
			
		}




}
