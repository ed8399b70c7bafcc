using UnityEngine;

public class IndicatorDistance : MonoBehaviour
{
    // Set while the level's map is shown; LevelControl closes the map on a tap or Escape.
    public static bool isShowingMap = false;
}
