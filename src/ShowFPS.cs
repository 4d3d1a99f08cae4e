/*
 * Shows the frame rate on a label, averaged over spans longer than updateInterval of real time, so
 * time scaling does not affect it.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{
    public UILabel label;
    float lastInterval;
    int frames = 0;
    float updateInterval = 1.0f;
    
    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if( timeNow > lastInterval + updateInterval )
        {
            // Example: 90 frames over 1.5 seconds reads as 60.00.
            float fps = frames / (timeNow - lastInterval);
            
            if( label != null )
                label.text = "FPS:  " + fps.ToString( "f2" );
            frames = 0;
            lastInterval = timeNow;
        }
    }
}
