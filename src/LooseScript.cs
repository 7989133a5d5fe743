/*
 * Puts a text label on the Popups sorting layer, keeps it as it is for 2.5 seconds, then fades its
 * alpha from 1 to 0 over one second in a coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class LooseScript : MonoBehaviour {

	public Transform m_text1;
	public GameObject m_root;

	private MeshRenderer m_renderer1;
	private TextMesh m_mesh1;

	// Use this for initialization
	void Start () 
	{
		m_renderer1 = m_text1.GetComponent<MeshRenderer>();
		m_mesh1 = m_text1.GetComponent<TextMesh>();
		
		m_renderer1.sortingLayerName = "Popups";
		
		StartCoroutine(StartAnim());
	}

	IEnumerator StartAnim()
	{
		yield return new WaitForSeconds(2.5f);
		
		StartCoroutine(FadeOutToMeshCoroutine(m_mesh1, 0.0f, 1.0f));
	}

	void FadeOutToMesh(TextMesh mesh, float aopacity, float atime)
	{
		StartCoroutine(FadeOutToMeshCoroutine(mesh, aopacity, atime));
	}

	IEnumerator FadeOutToMeshCoroutine(TextMesh mesh, float aopacity, float atime)
	{
		float alpha = 1.0f;
	
		// t falls from 1 by frame time divided by atime, so alpha moves from 1 toward aopacity;
		// the final assignment forces alpha to 0, since the last frame may stop short.
		for(float t = 1.0f; t >= 0f; t -= Time.deltaTime / atime)
		{
			Color newColor = mesh.color;
			newColor.a = Mathf.Lerp(aopacity, alpha, t);
			mesh.color = newColor;
			yield return null;
		}

		Color newColorend = mesh.color;
		newColorend.a = 0.0f;
		mesh.color = newColorend;
	}
}
