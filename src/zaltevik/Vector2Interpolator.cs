/*
 * Maps an Interpolator's current eased value onto a Vector2 segment as start + value·(end -
 * start), so (0,0) to (4,2) at .5 gives (2,1). It reads the value without advancing it.
 */
using UnityEngine;

namespace zaltevik
{
	// Class that encapsulate a simple Vector2
	
	[System.Serializable]
	public class Vector2Interpolator
	{
		private Vector2 	start;		// initial value
		private Vector2 	delta;	
		private Interpolator interpo;
		
		public Vector2Interpolator()
		{
		}
		
		public Vector2Interpolator(Vector2 _start, Vector2 _end, Interpolator _interpo)
		{
			start = _start;
			delta = _end - _start;
			interpo = _interpo;
		}
		
		public Vector2 getNextValue()
		{
			return start + interpo.getInterpolatedValue() * delta;
		}
	}
}
