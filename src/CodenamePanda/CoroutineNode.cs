using System;
using System.Collections;
using System.Collections.Generic;

namespace CodenamePanda
{
	/// <summary>
	/// One entry in the scheduler's doubly linked list of pausable coroutines.
	/// </summary>
	public class CoroutineNode
	{
		public CoroutineNode listPrevious; // Reference to previous node in the list (for speed)
		public CoroutineNode listNext; // Reference to next node in the list (for speed)
		public IEnumerator fiber; // Enumerator controlling the coroutine
		public Boolean finished; // Flag used to stop all enumerators
		public CoroutineNode waitForCoroutine; // Used to track sub-enumerators (i.e. pausing this enumerator while the sub-enumerator runs)
		/// <summary>
		/// Both wait targets start at -1 until a wait request sets them.
		/// </summary>
		public int waitForFrame = -1; // The goal frame for a WaitForFrames request
		public float waitForTime = -1; // The goal time for a WaitForSeconds request
		
		public CoroutineNode(IEnumerator _fiber)
		{
			fiber = _fiber;
		}
	}
}
