/*
 * Keyboard driving that writes straight to one Engine, with no networking.
 */
using UnityEngine;

public class TempControl : MonoBehaviour {

    public Engine engine;

    void Update()
    {
        // Gas follows the held key every frame. W wins if both keys are held, and releasing both
        // sets 0.
        if(Input.GetKey(KeyCode.W))
        {
            engine.gas = 1f;
        }
        else if(Input.GetKey(KeyCode.S))
        {
            engine.gas = -1f;
        }
        else
        {
            engine.gas = 0f;
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            engine.HandBreak(1f);
        }
        else if(Input.GetKeyUp(KeyCode.Space))
        {
            engine.HandBreak(0f);
        }
    }

}
