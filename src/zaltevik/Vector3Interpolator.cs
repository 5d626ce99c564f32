/*
 * Maps an Interpolator's current eased value onto a Vector3 segment as start + value·(end -
 * start), per component. It reads the value without advancing it, so the interpolator has to be
 * stepped elsewhere.
 */
using UnityEngine;

namespace zaltevik
{
	// Class that encapsulate a simple Vector3
	
	[System.Serializable]	
	public class Vector3Interpolator
	{
		private Vector3 	start;		// initial value
		private Vector3 	delta;	
		private Interpolator interpo;
		
		public Vector3Interpolator()
		{
		}
		
		public Vector3Interpolator(Vector3 _start, Vector3 _end, Interpolator _interpo)
		{
			start = _start;
			delta = _end - _start;
			interpo = _interpo;
		}
		
		public Vector3 getNextValue()
		{
			return start + interpo.getInterpolatedValue() * delta;
		}
	}
}
