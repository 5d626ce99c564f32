/*
 * Maps an Interpolator's current eased value onto a float range as start + value·(end - start);
 * for example, 10 to 30 at value .25 gives 15. It only reads the value and never advances it.
 */
using UnityEngine;

namespace zaltevik
{
	// Class that encapsulate a simple float
	
	[System.Serializable]	
	public class FloatInterpolator
	{	
		private float 	start;		// initial value
		private float 	delta;	
		private Interpolator interpo;
		
		public FloatInterpolator()
		{
		}
		
		public FloatInterpolator(float _start, float _end, Interpolator _interpo)
		{
			start = _start;
			delta = _end - _start;
			interpo = _interpo;
		}
		
		public float getNextValue()
		{
			return start + interpo.getInterpolatedValue() * delta;
		}
	}
}
