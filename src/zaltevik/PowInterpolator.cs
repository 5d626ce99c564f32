/*
 * Gives an eased value of step raised to a fixed power, which the float, Vector2 or Vector3 helper
 * then maps onto its endpoints.
 */
using UnityEngine;

namespace zaltevik
{
	// Simple Float Interpolator
	public class PowInterpolator : Interpolator
	{
		// members for interpolation
		private float pow;
		
		public PowInterpolator()
		{
		}
		
		public PowInterpolator(
			float _duration,
			float _start, float _end,
			float _pow,
			Interpolator.OnFinished _cb) : base(_duration, _cb)
		{
			initPowInterpolator(_pow);
			defineFloatInterpolator(_start, _end);
		}
		
		public PowInterpolator(
			float _duration,
			Vector2 _start, Vector2 _end, 
			float _pow,
			Interpolator.OnFinished _cb) : base(_duration, _cb)
		{
			initPowInterpolator(_pow);
			defineVector2Interpolator(_start, _end);
		}
		
		public PowInterpolator(
			float _duration,
			Vector3 _start, Vector3 _end,
			float _pow,
			Interpolator.OnFinished _cb) : base(_duration, _cb)
		{
			initPowInterpolator(_pow);
			defineVector3Interpolator(_start, _end);
		}
		
		private void initPowInterpolator(float _pow)
		{
			pow = _pow;
		}
		
		public override void computeNextInterpolatedValue()
		{
			// A power of 2 uses a plain multiply; other powers go through Mathf.Pow. For example,
			// power 3 at step .5 gives .125, so the motion starts slow and speeds up, while a
			// power below 1 starts fast.
			if(pow == 2)
			{
				interpolatedValue = step * step;
			}
			else
			{
				interpolatedValue = Mathf.Pow(step, pow);
			}
		}
	}
}
