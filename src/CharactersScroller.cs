using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Lays the child avatars out on a ring of RotatorRadius around the carousel's root, with one of them at the
/// front point (0, 0, -RotatorRadius), and turns the ring one avatar at a time.
/// </summary>
public class CharactersScroller : MonoBehaviour
{
    private const float TurnSeconds = 0.25f;

    [SerializeField]
    private float _rotatorRadius;
    private float _front;
    private int _target;
    private bool _turning;

    public float RotatorRadius { get { return _rotatorRadius; } }

    private void Awake()
    {
        Layout();
    }

    /// <summary>
    /// The left arrow, or a swipe to the left: the next child comes to the front.
    /// </summary>
    public void TurnLeft()
    {
        Turn(1);
    }

    /// <summary>
    /// The right arrow, or a swipe to the right: the previous child comes to the front.
    /// </summary>
    public void TurnRight()
    {
        Turn(-1);
    }

    private void Turn(int step)
    {
        _target += step;
        if (!_turning)
            StartCoroutine(Rotate());
    }

    /// <summary>
    /// Moves the ring toward the target a little each frame, so that each avatar passes through the front zone.
    /// </summary>
    private IEnumerator Rotate()
    {
        _turning = true;
        while (_front != _target)
        {
            float move = Time.deltaTime / TurnSeconds;
            _front = Math.Abs(_target - _front) <= move ? _target : _front + Math.Sign(_target - _front) * move;
            Layout();
            yield return null;
        }
        _turning = false;
    }

    /// <summary>
    /// Child i stands (i - front) steps round the ring from the front point.
    /// </summary>
    private void Layout()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            double angle = 2 * Math.PI * (i - _front) / transform.childCount;
            transform.GetChild(i).position = new Vector3((float)(_rotatorRadius * Math.Sin(angle)), 0, (float)(-_rotatorRadius * Math.Cos(angle)));
        }
    }
}
