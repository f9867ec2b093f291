/*
 * Keeps coroutines in a doubly linked list, newest first, and advances them only when
 * UpdateAllCoroutines is called with a frame number and a time. Each node records what it is
 * waiting for: a frame, a time or another node. UpdateCoroutine steps the enumerator once and
 * turns the yielded value into the next wait. A finished enumerator marks its node finished and
 * unlinks it, and StopAllCoroutines marks every node finished and drops the whole list.
 */
using System;
using System.Collections;

namespace CodenamePanda
{
	/// <summary>
	/// Runs coroutines by the frame and time it is given, so they stop while those stand still.
	/// A coroutine may yield null (next update), an int (that many frames), a float (that many
	/// seconds), a CoroutineNode or an IEnumerator (waits until it has finished).
	/// </summary>
	public class CoroutineScheduler
	{
		private CoroutineNode first = null;
		private int currentFrame;
		private float currentTime;

		public CoroutineNode StartCoroutine(IEnumerator fiber)
		{
			if (fiber == null) return null;
			CoroutineNode coroutine = new CoroutineNode(fiber);
			AddCoroutine(coroutine);
			return coroutine;
		}

		public void StopAllCoroutines()
		{
			for (CoroutineNode node = first; node != null; node = node.listNext)
			{
				// Marking a node finished makes any later UpdateCoroutine call on it return
				// without stepping it.
				node.finished = true;
			}
			first = null;
		}

		public void UpdateAllCoroutines(int frame, float time)
		{
			currentFrame = frame;
			currentTime = time;
			CoroutineNode coroutine = first;
			while (coroutine != null)
			{
				// Read the next node first, as this one may be removed.
				CoroutineNode listNext = coroutine.listNext;
				// A wait counts only while it is positive, and -1 marks it cleared; a node waiting
				// for frame 7 runs at frame 7 or later.
				if (coroutine.waitForFrame > 0 && frame >= coroutine.waitForFrame)
				{
					coroutine.waitForFrame = -1;
					UpdateCoroutine(coroutine);
				}
				else if (coroutine.waitForTime > 0.0f && time >= coroutine.waitForTime)
				{
					coroutine.waitForTime = -1;
					UpdateCoroutine(coroutine);
				}
				else if (coroutine.waitForCoroutine != null && coroutine.waitForCoroutine.finished)
				{
					coroutine.waitForCoroutine = null;
					UpdateCoroutine(coroutine);
				}
				else if (coroutine.waitForFrame == -1 && coroutine.waitForTime == -1 && coroutine.waitForCoroutine == null)
				{
					// A node with no pending wait is stepped on every call.
					UpdateCoroutine(coroutine);
				}
				coroutine = listNext;
			}
		}

		private void UpdateCoroutine(CoroutineNode coroutine)
		{
			if (coroutine.finished)
			{
				return;
			}
			IEnumerator fiber = coroutine.fiber;
			if (fiber.MoveNext())
			{
				object yieldCommand = fiber.Current;
				if (yieldCommand == null)
				{
					// A null yield waits one frame: yielded at frame 10, the node resumes once the
					// frame reaches 11.
					coroutine.waitForFrame = currentFrame + 1;
				}
				else if (yieldCommand is int)
				{
					// An int adds that many frames: yielding 3 at frame 10 resumes the node at
					// frame 13 or later.
					coroutine.waitForFrame = currentFrame + (int)yieldCommand;
				}
				else if (yieldCommand is float)
				{
					// A float adds seconds to the time passed in: yielding 0.5f at time 2 resumes
					// the node once the time reaches 2.5.
					coroutine.waitForTime = currentTime + (float)yieldCommand;
				}
				else if (yieldCommand is CoroutineNode)
				{
					coroutine.waitForCoroutine = (CoroutineNode)yieldCommand;
				}
				else if (yieldCommand is IEnumerator)
				{
					// The nested enumerator becomes its own node at the head of the list, so the
					// current pass, which started further down, does not visit it.
					coroutine.waitForCoroutine = StartCoroutine((IEnumerator)yieldCommand);
				}
				else
				{
					throw new ArgumentException("CoroutineScheduler: unexpected yield type " + yieldCommand.GetType());
				}
			}
			else
			{
				coroutine.finished = true;
				// The node is unlinked at once, which is safe because UpdateAllCoroutines has
				// already read its listNext.
				RemoveCoroutine(coroutine);
			}
		}

		private void AddCoroutine(CoroutineNode coroutine)
		{
			if (first != null)
			{
				coroutine.listNext = first;
				first.listPrevious = coroutine;
			}
			first = coroutine;
		}

		public void RemoveCoroutine(CoroutineNode coroutine)
		{
			if (first == coroutine)
			{
				first = coroutine.listNext;
			}
			else
			{
				// A node in the middle joins its two neighbours; the last node only clears its
				// previous node's link.
				if (coroutine.listNext != null)
				{
					coroutine.listPrevious.listNext = coroutine.listNext;
					coroutine.listNext.listPrevious = coroutine.listPrevious;
				}
				else if (coroutine.listPrevious != null)
				{
					coroutine.listPrevious.listNext = null;
				}
			}
			coroutine.listPrevious = null;
			coroutine.listNext = null;
		}
	}
}
