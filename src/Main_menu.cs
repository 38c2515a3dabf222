using UnityEngine;
using UnityEngine.SceneManagement;


public class Main_menu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Play()
    {
        SceneManager.LoadScene("Game");
    }
    public void Help()
    {
        SceneManager.LoadScene("Help");
    }
    public void Exit()
    {
        Application.Quit();
    }
}
