/*
 * Each frame, turns the object a little about a random axis that is replaced on a fixed cycle,
 * tips its up direction back toward world up, optionally adds a roll, and moves it forward. Every
 * step scales by the constant LimitElapsedTime of 0.04 instead of the real frame time, so rates
 * are per Update: with Speed 100 the object moves 4 units each frame.
 */
using System;
using UnityEngine;

public class DodgerControl : MonoBehaviour
{
	public float RollTurnPower = 400.0f;
	public float TurnCycleTimeRatio = 1.0f;

	//此数值越大回转速度越快
	public float TurnSpeed = 1.0f;

	//此数值越大, 一次回转循环的时间就越长, 而回转力也会变弱一些
	public float TurnCycleTime = 3.0f;

	//此数值越大速度越快
	public float Speed = 100.0f;

	private Vector3 RotationAxis_;
	private float	ElapsedTurnCycleTime;

	//消除加载闪烁波动末尾阶段的最大差额
	private float	LimitElapsedTime = 0.04f;

	//回转方向
	public bool		IsUsingRollTurnDodge = false;


	public System.Collections.ArrayList PlanePosList;


	//用于改变按下上下方向键时机体的回转情况
	private float	MovementDown = 0.0f;
	private float	MovementDownDuration = 0.0f;
	public void SetMovementDown(float movementDown, float movementDownDuration) {
		MovementDown = movementDown;
		MovementDownDuration = movementDownDuration;
	}

	public Vector3 RotationAxis {
		get { return RotationAxis_; }
	}

	public DodgerControl() {
		PlanePosList = new System.Collections.ArrayList();
	}

	// Use this for initialization
	void Start () {
		// Starting 0.1 short of the cycle makes the first axis appear early: with the defaults,
		// 2.9 plus 0.04 per frame passes 3.0 on the third Update.
		ElapsedTurnCycleTime = TurnCycleTime - 0.1f;
	}

	// Update is called once per frame
	void Update () {

		//解决不同机材性能波动的40毫秒
		float limitElapsedTime = LimitElapsedTime;
		
		float turnSpeed = TurnSpeed;

		if (MovementDownDuration > 0.0f) {
			MovementDownDuration -= limitElapsedTime;
			// Example: MovementDown 0.5 halves the turn rate until the duration, reduced by 0.04
			// per frame, is no longer positive; a duration of 0.2 lasts about five frames.
			turnSpeed = (1.0f - MovementDown) * TurnSpeed;
		}

		//产生规定时间 回转翼
		ElapsedTurnCycleTime += limitElapsedTime;
		if (ElapsedTurnCycleTime > TurnCycleTime * TurnCycleTimeRatio) {

			// The int overload of Random.Range gives -100 to 99 per component before normalizing.
			RotationAxis_.x = UnityEngine.Random.Range(-100, 100);
			RotationAxis_.y = UnityEngine.Random.Range(-100, 100);
			RotationAxis_.z = UnityEngine.Random.Range(-100, 100);
			RotationAxis_.Normalize();

			ElapsedTurnCycleTime = 0.0f;
		}
		//旋转
		transform.rotation *= Quaternion.AngleAxis(turnSpeed * limitElapsedTime , RotationAxis_);

		//恢复x，z轴参考Y轴方向垂直的水平方向
		Quaternion fromToRot = Quaternion.FromToRotation(gameObject.transform.up, Vector3.up);

		// 为了使机体回到垂直于地面的方向上，开始计算，中间为回到0的times次数
		fromToRot = Quaternion.Slerp ( Quaternion.identity, fromToRot, limitElapsedTime * 0.5f);

		// Each frame applies only 2% (0.04 × 0.5) of the turn that would bring up back to world
		// up, so levelling is gradual.
		transform.rotation *= fromToRot;

		//回转方向
		if (IsUsingRollTurnDodge) {
			// With the default RollTurnPower of 400 this adds 16 degrees per frame about local
			// forward.
			Quaternion rollRotation = Quaternion.AngleAxis(RollTurnPower * limitElapsedTime, Vector3.forward);
			transform.rotation *= rollRotation;
		}

		//移动
		transform.position += gameObject.transform.forward * Speed * limitElapsedTime;
	}
}
