/// <summary>
/// Spins the attached object without stopping about its own up axis, one small step per physics
/// update.
/// </summary>
[System.Serializable]
public class RotateCar : UnityEngine.MonoBehaviour
{
    [System.NonSerialized]
    public static UnityEngine.Transform target;
    private float RotationAngle = 1f;
    private bool rotate = true;
    private float direction = 0.1f;
    private UnityEngine.Vector3 endPosition = UnityEngine.Vector3.zero;
    private UnityEngine.Vector3 startPosition = UnityEngine.Vector3.zero;
    private float startPosX;
    private float endPosX;
    private float deltaX;

    public virtual void FixedUpdate()
    {
        // Turns 0.1 degrees per fixed step. At Unity's default 0.02 s step that is 5 degrees per
        // second, a full turn every 72 seconds.
        transform.Rotate(UnityEngine.Vector3.up, direction);
    }

    public virtual void Main()
    {
    }
}
