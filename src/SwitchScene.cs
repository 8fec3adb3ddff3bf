/*
 * Button handlers that asynchronously load scene build index 1, or index 0.
 */
using UnityEngine;

public class SwitchScene : MonoBehaviour
{
    public void AccessRecognitionScene()
    {
        Application.LoadLevelAsync(1);


    }

    public void RecognitionSceneBackToMain()
    {

        Application.LoadLevelAsync(0);
    }
}
