/*
 * Gives an eased value equal to the step, so float, Vector2 or Vector3 endpoints move at constant
 * speed over the duration; the finish callback may be omitted here.
 */
using UnityEngine;

namespace zaltevik
{
	// Float Interpolator
	[System.Serializable]
	public class LinearInterpolator : Interpolator
	{
		public LinearInterpolator()
		{
		}
		
		public LinearInterpolator(float _duration, float _start, float _end, Interpolator.OnFinished _cb = null)
			: base(_duration, _cb)
		{
			defineFloatInterpolator(_start, _end);
		}
		
		public LinearInterpolator(float _duration, Vector2 _start, Vector2 _end, Interpolator.OnFinished _cb = null)
			: base(_duration, _cb)
		{
			defineVector2Interpolator(_start, _end);
		}
		
		
		public LinearInterpolator(float _duration, Vector3 _start, Vector3 _end, Interpolator.OnFinished _cb = null) 
			: base(_duration, _cb)
		{
			defineVector3Interpolator(_start, _end);
		}
		
		public override void computeNextInterpolatedValue()
		{
			// The base isFinished clamps step to exactly 1 on the last frame, so the value ends
			// exactly on the end point.
			interpolatedValue = step;
		}
	}
}
