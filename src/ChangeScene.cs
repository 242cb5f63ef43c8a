/*
 * Loads the scene at build index lvl as soon as an object tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public int lvl;
    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            SceneManager.LoadScene(lvl);
        }
    }
}
