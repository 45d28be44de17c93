using UnityEngine;

/// <summary>
/// Shakes the camera briefly, then puts it back where it was.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float duration = 0.2f;
    public float magnitude = 0.1f;

    private float _shakeTimeLeft;
    private Vector3 _originalPosition;

    public void DoShake()
    {
        if (_shakeTimeLeft <= 0)
            _originalPosition = transform.localPosition;

        _shakeTimeLeft = duration;
    }

    // Late, so the shake goes on top of the camera's follow.
    void LateUpdate()
    {
        if (_shakeTimeLeft <= 0) return;

        _shakeTimeLeft -= Time.deltaTime;

        if (_shakeTimeLeft > 0)
            transform.localPosition = _originalPosition + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0) * magnitude;
        else
            transform.localPosition = _originalPosition;
    }
}
