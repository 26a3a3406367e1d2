/*
 * Makes a pet follow a target on the XZ plane. Init places the pet distance units behind the
 * target, facing the same way, and MoveTo only records a destination. Update starts the move once
 * the pet is idle and farther than distance from the target. Heights are raised by baseOffset and
 * clamped to at least 1.
 */
using UnityEngine;
using Assets.Core.Helper;

[RequireComponent(typeof(MotionControl))]
public class CheckerPetController : MonoBehaviour {
	private MotionControl _motionControl;
	private Transform _cachedTransform;
	private Transform _target;
	private float _distance;
	private float _baseOffset;
	private Vector3 _dest;
	private float _speed;
	private bool _autoToward;
	
	void Awake()
	{
		_motionControl = GetComponent<MotionControl>();
		_cachedTransform = transform;
	}


	public void Init(Transform target, float distance = 2.0f, float baseOffset = 0.6f)
	{
		_target = target;
		_distance = distance;
		_baseOffset = baseOffset;
		
		_cachedTransform.forward = target.forward;
		Vector3 pos = target.position + target.forward * -distance;
		pos.y += baseOffset;
		if (pos.y<1f)
		{
			pos.y = 1f;
		}
		
		_cachedTransform.position = pos;

		Transform _appearance = _cachedTransform.Find("Appearance");
		_motionControl.actions = _appearance.animation;
		DRAVEVANHelper.DoAction(_appearance.animation, _motionControl.stop, true, true);
	}
	
	public void MoveTo(Vector3 pos,float speed,bool autoToward)
	{
		Vector3 dir = (new Vector3(pos.x,0,pos.z) - new Vector3(_cachedTransform.position.x,0,_cachedTransform.position.z)).normalized;
		// Stops distance short of pos along the horizontal direction from the pet. A pet at x 0,
		// pos at x 4, distance 2 and baseOffset 0.6 give x 2, with y raised from 0.6 to 1.
		_dest = pos + dir * -_distance;
		_dest.y += _baseOffset;
		if (_dest.y<1f)
		{
			_dest.y = 1f;
		}
		
		_speed = speed;
		_autoToward = autoToward;
	}
	
	void Update()
	{
		if (!_motionControl.IsMoving())
		{
			Vector3 m = new Vector3(_cachedTransform.position.x,0,_cachedTransform.position.z);
			Vector3 t = new Vector3(_target.position.x, 0, _target.position.z);
			if (Vector3.Distance(m,t) > _distance)
			{
				_motionControl.MoveTo(_dest, _speed, _autoToward);
			}
		}
	}

}
