using UnityEngine;

namespace zaltevik
{	
	/// <summary>
	/// Base easing: step runs from 0 upward, and subclasses map step to a factor used by the value
	/// helpers.
	/// </summary>
	[System.Serializable]	
	public abstract class Interpolator
	{
		public delegate void OnFinished();
		
		/* current step in the interpolation */
		protected float	step = 0;
		protected float	speed = 0;
		protected float	interpolatedValue = 0;
		
		// Callback when the process is finished
		protected Interpolator.OnFinished cbOnFinished;
		
		// Basic value that can be interpolate
		private FloatInterpolator floatInterpolator;
		private Vector2Interpolator vector2Interpolator;
		private Vector3Interpolator vector3Interpolator;
		
		public Interpolator()
		{
		}
		
		public Interpolator(float _duration, Interpolator.OnFinished _cb)
		{
			// Stored as a rate; a duration of 0 gives infinity.
			speed = 1f/_duration;
			cbOnFinished = _cb;
			step = 0;
		}
		
		public void computeNextValue()
		{
			// Step grows by frame time, so duration is real seconds at any frame rate.
			step += speed * Time.deltaTime;
			computeNextInterpolatedValue();
		}
	
		public virtual void computeNextInterpolatedValue()
		{
		}
		
		public virtual void reset()
		{
			step = 0;
		}
		
		/// Test if the element reach its interpolated value
		public virtual bool isFinished()
		{
			// If the next frame would pass 1, step is clamped to exactly 1 so the end value is
			// reached.
			bool _nextRankLimit = step + speed * Time.deltaTime > 1;
			
			bool step1 = step >= 1;
			// Without a callback, step stays at 1 and computeNextValue keeps pushing it past 1.
			if (step1 && cbOnFinished != null)
			{
				cbOnFinished();
			}
			else if (_nextRankLimit)
			{
				// int end
				step = 1;
				computeNextInterpolatedValue();
			}
			else
			{
				computeNextValue();
			}
			
			return step1;
		}
		
		/// retrieve the value of the Interpolate element at the current step
		public float getInterpolatedValue()
		{
			return interpolatedValue;
		}
		
		///\brief generic interpolator for simple types
		protected void defineFloatInterpolator(float _start, float _end)
		{
			floatInterpolator = new FloatInterpolator(_start, _end, this);
		}
		protected void defineVector2Interpolator(Vector2 _start, Vector2 _end)
		{
			vector2Interpolator = new Vector2Interpolator(_start, _end, this);
		}
		protected void defineVector3Interpolator(Vector3 _start, Vector3 _end)
		{
			vector3Interpolator = new Vector3Interpolator(_start, _end, this);
		}
		
		// Return the interpolator value as float
		public float getValueAsFloat()
		{
			return floatInterpolator.getNextValue();
		}
		
		// Return the interpolator value as Vector2
		public Vector2 getValueAsVector2()
		{
			return vector2Interpolator.getNextValue();
		}
		
		// Return the interpolator value as Vector3
		public Vector3 getValueAsVector3()
		{
			return vector3Interpolator.getNextValue();
		}
		
		public float getStep()
		{
			return step;
		}
	}
}
