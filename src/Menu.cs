using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        // Focus on buttons for gamepad
        GameObject.Find("TwoPlayerButton").GetComponent<Button>().Select();
    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Both buttons load the same scene at build index 1.
    /// </summary>
    public void StartOnePlayer()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
    }

    public void StartTwoPlayer()
    {
        SceneManager.LoadScene(1);
    }
}
