/*
 * Turns device tilt into a clamped aim rotation. Each frame the pitch and yaw offsets ease toward
 * their targets, and tilt changes since the last frame are added. The local rotation then slerps
 * toward the result. Input snapshots are taken even while Time.timeScale is zero, so tilt during a
 * pause is not applied afterwards.
 */
using UnityEngine;

public class UserAimController : MonoBehaviour {
	float	AccelerationRotateRatio	=	100.0f;
	float	AimOffsetApplySpeed		=	3.0f;
	float	AimRestoreSpeed_		=	0.1f;
	
	public	bool	InvertLeftRight		=	false;
	public	bool	InvertUpDown		=	false;
	float	LeftRightAngleOffset_;
	
	public	float	MaxLeftRightAngleOffset	=45;
	public	float	MaxUpDownAngleOffset	=	45;
	
	float	MouseRotateRatio	=	0.1f;
	
	Vector3	PrevInputAcceleration		=	new Vector3();
	Vector3	PrevMousePosition			=	Vector3.zero;
	
	float	TargetLeftRightAngleOffset_;
	float	TargetUpDownAngleOffset_;
	float	UpDownAngleOffset_;
	Quaternion	Angle_;
	void Start () {
		// Seeding the previous readings makes the first frame's deltas zero instead of the whole
		// current tilt.
		PrevInputAcceleration		=	Input.acceleration;
		PrevMousePosition			=	Input.mousePosition;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale	>	0)
		{
			UpdateRotateByAimOffset();
		}
		PrevInputAcceleration	=	Input.acceleration;
		PrevMousePosition		=	Input.mousePosition;
	}
	
	void	UpdateRotateByAcceleration()
	{
		// The pitch sign depends on whether acceleration.z is negative, and InvertUpDown flips it
		// again.
		float	up_down			=	(Input.acceleration.z >= 0 ? -1 : 1) * (!InvertUpDown ? 1 : -1);
		float	left_right			=	(!InvertLeftRight ? 1 : -1);
		
		// A change of 0.1 in acceleration.y, times the ratio of 100, adds 10 degrees before
		// clamping to plus or minus MaxUpDownAngleOffset.
		UpDownAngleOffset		=	UpDownAngleOffset + (Input.acceleration.y - PrevInputAcceleration.y) 
									*		AccelerationRotateRatio * up_down;
		
		if(UpDownAngleOffset < -MaxUpDownAngleOffset)
		{
			UpDownAngleOffset	=	-MaxUpDownAngleOffset;
		}
		if(UpDownAngleOffset >	MaxUpDownAngleOffset)
		{
			UpDownAngleOffset	=	MaxUpDownAngleOffset;
		}
		LeftRightAngleOffset	=	LeftRightAngleOffset + (Input.acceleration.x - PrevInputAcceleration.x)
									*		AccelerationRotateRatio * left_right;
		
		if(LeftRightAngleOffset < -MaxLeftRightAngleOffset)
		{
			LeftRightAngleOffset=	-MaxLeftRightAngleOffset;
		}
		if(LeftRightAngleOffset	>	MaxLeftRightAngleOffset)
		{
			LeftRightAngleOffset=	MaxLeftRightAngleOffset;
		}
	}
	
	void	UpdateRotateByAimOffset()
	{
		// AimRestoreSpeed is set to 2 on every call. At 60 frames per second lerpValue is about
		// 0.033, so the offsets move about 3% toward their targets per frame. Min caps it at 1
		// when a frame lasts half a second or more.
		AimRestoreSpeed		=	2;
		float	lerpValue	=	Mathf.Min(AimRestoreSpeed	*	Time.deltaTime, 1.0f);
		UpDownAngleOffset	=	UpDownAngleOffset 	* (1.0f - lerpValue) + TargetUpDownAngleOffset	* lerpValue;
		LeftRightAngleOffset=	LeftRightAngleOffset	* (1.0f - lerpValue) + TargetLeftRightAngleOffset* lerpValue;
		
		UpdateRotateByAcceleration();
		Quaternion Up_Down	=	Quaternion.AngleAxis(UpDownAngleOffset, Vector3.right);
		Quaternion left_right=	Quaternion.AngleAxis(LeftRightAngleOffset, Vector3.up);
		
		Angle_				=	Up_Down * left_right;
		// Rotation follows at Time.deltaTime times 3, about 5% of the remaining angle per frame at
		// 60 frames per second. Angle holds the unsmoothed target.
		gameObject.transform.localRotation	=	Quaternion.Slerp(gameObject.transform.localRotation,Up_Down * left_right,Time.deltaTime * AimOffsetApplySpeed);
	}
	
	void	UpdateRotateByMouseMove()
	{
		// Input.mousePosition.z is always 0, so the first factor is always -1. Moving the mouse 50
		// pixels up changes pitch by -5 degrees unless inverted.
		float	up_down			=	(Input.mousePosition.z >= 0 ? -1 : 1) * (!InvertUpDown ? 1 : -1);
		float	left_right			=	(!InvertLeftRight ? 1 : -1);
		
		UpDownAngleOffset		=	UpDownAngleOffset + (Input.mousePosition.y - PrevMousePosition.y) 
									*		MouseRotateRatio * up_down;
		
		if(UpDownAngleOffset < -MaxUpDownAngleOffset)
		{
			UpDownAngleOffset	=	-MaxUpDownAngleOffset;
		}
		if(UpDownAngleOffset >	MaxUpDownAngleOffset)
		{
			UpDownAngleOffset	=	MaxUpDownAngleOffset;
		}
		LeftRightAngleOffset	=	LeftRightAngleOffset + (Input.mousePosition.x - PrevMousePosition.x)
									*		MouseRotateRatio * left_right;
		
		if(LeftRightAngleOffset < -MaxLeftRightAngleOffset)
		{
			LeftRightAngleOffset=	-MaxLeftRightAngleOffset;
		}
		if(LeftRightAngleOffset	>	MaxLeftRightAngleOffset)
		{
			LeftRightAngleOffset=	MaxLeftRightAngleOffset;
		}
	}
	
	public	float	AimRestoreSpeed
	{
		get	{
			return	AimRestoreSpeed_;
		}
		set	{
			AimRestoreSpeed_	=	value;
		}
	}
	
	public	float	LeftRightAngleOffset
	{
		get	{
			return	LeftRightAngleOffset_;	
		}
		set	{
			LeftRightAngleOffset_	=	value;
		}
	}
	
	public	float	TargetLeftRightAngleOffset
	{
		get	{
			return	TargetLeftRightAngleOffset_;
		}
		set	{
			TargetLeftRightAngleOffset_	=	value;
		}
	}
	
	public	float	TargetUpDownAngleOffset
	{
		get	{
			return	TargetUpDownAngleOffset_;	
		}
		set	{
			TargetUpDownAngleOffset_		=	value;
		}
	}
	
	public	float	UpDownAngleOffset
	{
		get	{
			return	UpDownAngleOffset_;
		}
		set	{
			UpDownAngleOffset_		=	value;
		}
	}
	
	public	Quaternion	Angle
	{
		get{
			return	Angle_;
		}
		set{
			Angle_	=	value;
		}
	}
}
