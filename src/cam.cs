/*
 * Sets the orthographic camera size at startup from the screen's width-to-height ratio, so the
 * view fits each listed portrait aspect.
 */
using UnityEngine;

public class cam : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //iphone6vs<-9/16=0.56

        EnableCam();
    }
    void EnableCam()
    {
        float screenRatio = (float)Screen.width / Screen.height;
        // Rounds the ratio to two decimals. For example, 750×1334 gives 0.5622, which rounds to
        // 0.56 and size 5.56; a 2:3 screen gives 0.67 and size 4.66; any other ratio gets 5.
        float roundedRatio = Mathf.Round(screenRatio * 100) / 100;
        if(roundedRatio==0.67f)
        {
            GetComponent<Camera>().orthographicSize = 4.66f;
        }else if(roundedRatio == 0.6f)
        {
            GetComponent<Camera>().orthographicSize = 5.17f;
        }else if(roundedRatio == 0.56f)
        {
            GetComponent<Camera>().orthographicSize = 5.56f;
        }
        else if (roundedRatio == 0.59f)
        {
            GetComponent<Camera>().orthographicSize = 5.5f;
        }
        else if (roundedRatio == 0.62f)
        {
            GetComponent<Camera>().orthographicSize = 5f;
        }
        else
        {
            GetComponent<Camera>().orthographicSize = 5f;
        }
        
    }
}
