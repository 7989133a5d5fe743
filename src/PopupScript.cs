/*
 * Animates a floating text popup. On Start it puts up to two text meshes on the Popups sorting
 * layer and moves the root up by m_distance over m_time. In the last half second it fades each
 * text to transparent, so the fade ends together with the move.
 */
using UnityEngine;
using System.Collections;

public class PopupScript : MonoBehaviour
{
    public Transform m_text1;
    public Transform m_text2;

    public GameObject m_root;

    MeshRenderer m_renderer1;
    MeshRenderer m_renderer2;

    TextMesh m_mesh1;
    TextMesh m_mesh2;
    public float m_time = 3f;

    public float m_distance = 3f;

    void Start()
    {
		if (m_text1)
        {
            m_renderer1 = m_text1.GetComponent<MeshRenderer>();
            m_mesh1 = m_text1.GetComponent<TextMesh>();
            m_renderer1.sortingLayerName = "Popups";
        }

		if (m_text2)
        {
            m_renderer2 = m_text2.GetComponent<MeshRenderer>();
            m_mesh2 = m_text2.GetComponent<TextMesh>();
            m_renderer2.sortingLayerName = "Popups";
        }

        StartCoroutine(StartAnim());
    }

    IEnumerator StartAnim()
    {
        LeanTween.moveLocalY(m_root, m_distance, m_time).setLoopOnce().setEase(LeanTweenType.linear);

        // Waits until half a second before the move ends, matching the 0.5-second fade below.
        yield return new WaitForSeconds(m_time - 0.5f);

		if (m_text1)
        {
            FadeOutToMesh(m_mesh1, 0f, 0.5f);
        }

		if (m_text2)
        {
            FadeOutToMesh(m_mesh2, 0f, 0.5f);
        }          
    }

    private void FadeOutToMesh(TextMesh mesh, float aopacity, float atime)
    {
        StartCoroutine(FadeOutToMeshCoroutine(mesh, aopacity, atime));
    }

    IEnumerator FadeOutToMeshCoroutine(TextMesh mesh, float aopacity, float atime)
    {
        float alpha = 1f;

        // t runs from 1 down past 0, so alpha goes from 1 toward aopacity. With atime 0.5 at 60
        // frames per second, t drops by about 0.033 each frame, which takes roughly 30 frames.
        float t = 1;
        while (t >= 0)
        {
            Color newColor = mesh.color;
            newColor.a = Mathf.Lerp(aopacity, alpha, t);
            mesh.color = newColor;
            yield return null;
            t -= Time.deltaTime / atime;
        }

        // The last frame inside the loop used a t of 0 or more, so alpha is finally forced to 0
        // whatever aopacity was.
        Color newColorend = mesh.color;
        newColorend.a = 0f;
        mesh.color = newColorend;
    }
}
