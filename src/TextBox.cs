/*
 * Speech bubble over the player. Say sets the text, font size and display time, then restarts the
 * coroutine that shows textBox and hides it after textLifeTime seconds. LateUpdate turns the
 * bubble to face the same way as the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextBox : MonoBehaviour
{
    private GameObject cam;
    public GameObject textBox;
    public Text sofiDialoge;
    public float textLifeTime;
    

    private void Start()
    {
        cam = FindObjectOfType<Camera>().gameObject;
        // Shows the bubble once at start with the inspector's text and textLifeTime.
        StartCoroutine(TextOnScreen());
    }
    private void LateUpdate()
    {
        // Looking at a point one camera-forward ahead aligns the bubble with the camera's
        // direction. Running in LateUpdate applies this after movement.
        textBox.transform.LookAt(transform.position + cam.transform.forward);
    }

    public void Say(string txt, int textSize, float lifeTime)
    {
        textLifeTime = lifeTime;
        sofiDialoge.text = txt;
        sofiDialoge.fontSize = textSize;
        // Stopping the previous coroutine keeps an older timer from hiding the new text early. It
        // also stops any other coroutine on this component.
        StopAllCoroutines();
        StartCoroutine(TextOnScreen());
    }

    IEnumerator TextOnScreen()
    {
        textBox.SetActive(true);
        yield return new WaitForSeconds(textLifeTime);
        textBox.SetActive(false);
    }
}
