using UnityEngine.SceneManagement;
using UnityEngine;

public class ZeldaTransition : MonoBehaviour
{
    //Loads up scenes for start of the game.
    public void StartGame(){
        SceneManager.LoadScene("DungeonScene");
    }
    public void StartGold(){
        SceneManager.LoadScene("Gold");
    }
    public void MainMenu(){
        SceneManager.LoadScene("Opening_Menu");
    }
}
