/*
 * Eases a value from 0 toward 1 with a damped sine, value = 1 + sin(omega·step -
 * π/2)·e^(-damping·step), so it overshoots and settles around 1. Each isFinished call advances
 * step through the base class until the envelope falls below deltaAttenuation. The float, Vector2
 * or Vector3 helper then maps the value onto the given endpoints.
 */
using UnityEngine;

namespace zaltevik
{
	// Simple Float Interpolator
	[System.Serializable]
	public class ElasticInterpolator : Interpolator
	{
		// members for interpolation
		private float 	X0 = 1;
		/// <summary>
		/// -π/2 makes the sine start at -1, so at step 0 the value is 1 + (-1)(1) = 0, the start
		/// point.
		/// </summary>
		private float 	phasis = -1.57079632F;
		
		// members for amortissement
		private float	damping;
		private float	omega;
		private float	attenuation = 1; // = Exp(-ksi . etha) = attenuation factor
		
		/// <summary>
		/// Finishing needs e^(-damping·step) &lt; .005, that is damping·step &gt; about 5.3; with
		/// damping 10 this happens once step passes about .53, which can be before or after step
		/// reaches 1.
		/// </summary>
		private float deltaAttenuation = 0.005f;	// The gap for checking small value
		
		public ElasticInterpolator()
		{
		}
		
		public ElasticInterpolator(
			float _duration,
			float _start, float _end,
			float _damping, float _omega,
			Interpolator.OnFinished _cb) : base(_duration, _cb)
		{
			initElasticInterpolator(_damping, _omega);
			
			defineFloatInterpolator(_start, _end);
		}
		
		public ElasticInterpolator(
			float _duration,
			Vector2 _start, Vector2 _end,
			float _damping, float _omega,
			Interpolator.OnFinished _cb) : base(_duration, _cb)
		{
			initElasticInterpolator(_damping, _omega);
			
			defineVector2Interpolator(_start, _end);
		}
		
		public ElasticInterpolator(
			float _duration,
			Vector3 _start, Vector3 _end,
			float _damping, float _omega,
			Interpolator.OnFinished _cb) : base(_duration, _cb)
		{
			initElasticInterpolator(_damping, _omega);
			
			defineVector3Interpolator(_start, _end);
		}
		
		private void initElasticInterpolator(float _damping, float _omega)
		{
			damping = _damping;
			omega = _omega;
		}

		public override void computeNextInterpolatedValue()
		{
			// With damping 0 or below, attenuation never drops under the threshold, so isFinished
			// never returns true.
			attenuation = Mathf.Exp(-damping * step);
	    	interpolatedValue = X0 * (1 + Mathf.Sin(omega * step + phasis) * attenuation);
			
			// Snaps to exactly 1 so the last frame lands on the end value instead of a tiny
			// leftover wobble.
			if (attenuation < deltaAttenuation)
			{
				// to avoid small freeze at the end
				interpolatedValue = 1;
			}
		}
		
		public override void reset()
		{
			step = 0;
			attenuation = 1;
		}
		
		/// Test if the element reach its interpolated value
		public override bool isFinished()
		{
			// Finishing is judged by attenuation, not by step reaching 1 as in the base class.
			// Once finished, each later call runs the callback again.
			bool _ret = attenuation < deltaAttenuation;
			if (_ret && cbOnFinished != null)
			{
				cbOnFinished();
			}
			else
			{
				computeNextValue();
			}
			return _ret;
		}
	}
}
