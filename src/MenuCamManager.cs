/*
 * Switches between a menu camera and the gameplay camera by Cinemachine priority, along with
 * player input, cursor state and the menu canvas. The game starts on the menu with the cursor
 * shown.
 */
using Cinemachine;
using UnityEngine;

public class MenuCamManager : MonoBehaviour
{
    public CinemachineVirtualCamera Menu;
    public CinemachineVirtualCamera Main;
    public PlayerDisabler PlayerDisabler;
    public Canvas Canvas;
    // Start is called before the first frame update
    void Start()
    {
        Menu.Priority = 1;
        Main.Priority = 0;
        Cursor.visible = true;
    }

    // Update is called once per frame
    void Update()
    {   
    
    }

   

    public void SwitchToMain()
        {
        PlayerDisabler.PlayerEnabled();
        Menu.Priority = 0;
        Main.Priority = 1;
        Cursor.visible = false;
        // Locking keeps the hidden cursor centred in the game window for mouse look.
        Cursor.lockState = CursorLockMode.Locked;
        Canvas.enabled = false;
        }

    public void SwitchToMenu()
        {
        PlayerDisabler.PlayerDisabled();
        Menu.Priority = 1;
        Main.Priority = 0;
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        Canvas.enabled = true;
        }


    public void QuitGame()
    {
        Application.Quit();
    }
}
