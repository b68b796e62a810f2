using UnityEngine;
using System;

[Serializable]
public class MainMenuNew : MonoBehaviour
{
    // The global sound flag, which the other menus follow.
    public static bool IsSound = true;
}
