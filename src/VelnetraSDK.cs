using UnityEngine;

/// <summary>
/// Start scene object that outlives the screens; coroutines that must keep running go on it.
/// </summary>
public class VelnetraSDK : MonoBehaviour
{
    private static VelnetraSDK self = null;
    public static VelnetraSDK Self
    {
        get { return self; }
    }

    void Awake()
    {
        if (self == null) self = this;
    }
}
