/*
 * With under 512 MB of memory at quality level 1, drops one quality level, applying expensive
 * changes.
 */
using UnityEngine;

public class GraphicSetter : MonoBehaviour {

	// Use this for initialization
	public void Awake () {
		
        if(SystemInfo.systemMemorySize < 512 && QualitySettings.GetQualityLevel() == 1)
        {
            QualitySettings.DecreaseLevel(true);
        }
	}
}
