/*
 * At Start, marks the listed objects to survive scene loads, then after jump_delay seconds loads
 * Main and records it in Game_manager.last_scene_name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Dont_destory : MonoBehaviour
{
    public GameObject[] gameObjects_dont_destory;
    public float jump_delay;
    public void _jump_to_main_stage()
    {
        SceneManager.LoadScene("Main");
        Game_manager.last_scene_name = "Main";
    }
    private void Start()
    {
        foreach (var item in gameObjects_dont_destory)
        {
            DontDestroyOnLoad(item);
        }
        Invoke("_jump_to_main_stage", jump_delay);
    }
}
