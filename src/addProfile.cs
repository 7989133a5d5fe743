/*
 * An empty MonoBehaviour with an empty constructor, adding no behaviour to its GameObject.
 */
using UnityEngine;

public class addProfile : MonoBehaviour {
    
	public  addProfile(){
	}
}
