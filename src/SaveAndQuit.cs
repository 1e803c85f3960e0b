/*
 * Menu actions: Quit loads the Menu scene, SaveQuit saves through GameSaveLoad first, and Destroy
 * removes this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SaveAndQuit : MonoBehaviour
{
    public void Quit()
    {
        SceneManager.LoadScene("Menu");
    }

    public void SaveQuit()
    {
        // While a TutoManager exists, SaveQuit does nothing, so neither the save nor the scene
        // change happens.
        if (FindObjectOfType<TutoManager>() == null)
        {
            FindObjectOfType<GameSaveLoad>().Save();
            SceneManager.LoadScene("Menu");
        }
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }
}
