using UnityEngine;

/// <summary>Moves a character to a place at a speed, playing its move action on the way and its stop action there;
/// its object hears OnMotionBegan and OnMotionEnded(reached).</summary>
public class MotionControl : MonoBehaviour
{
    public float gravity = 9.8f;
    public string stop = "stand";
    public string move = "run";
    public Animation actions;

    private Vector3 _dest;
    private float _speed;
    private bool _moving;

    public bool IsMoving()
    {
        return _moving;
    }

    public void MoveTo(Vector3 dest, float speed, bool autoToward)
    {
        _dest = dest;
        _speed = speed;
        _moving = true;
        actions.Play(move);
        SendMessage("OnMotionBegan", SendMessageOptions.DontRequireReceiver);
    }

    void Update()
    {
        if (_moving)
        {
            transform.position = Vector3.MoveTowards(transform.position, _dest, _speed * Time.deltaTime);
            if (transform.position == _dest)
            {
                _moving = false;
                actions.Play(stop);
                SendMessage("OnMotionEnded", true, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
