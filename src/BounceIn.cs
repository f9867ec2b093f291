/*
 * Makes an object hop in from a set local start point. Each time the component is enabled, it
 * resets the object to From and gives it a sideways push of 5 along the chosen direction plus an
 * upward kick of 8. A coroutine then applies gravity every frame, flipping and damping the
 * velocity at each ground contact until the motion dies out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BounceIn : MonoBehaviour
{
	#region Directions

	public enum Directions
	{
		Down,
		Left,
		Right,
		Up,
		Forward,
		Back
	}

	private Dictionary<Directions, Vector3> vectors = new Dictionary<Directions, Vector3>()
	{
		{ Directions.Down, Vector3.down },
		{ Directions.Left, Vector3.left },
		{ Directions.Right, Vector3.right }, 
		{ Directions.Up, Vector3.up }, 
		{ Directions.Forward, Vector3.forward }, 
		{ Directions.Back, Vector3.back }
	};

	#endregion

	#region Public Variables

	public Directions direction = Directions.Down;
	public Vector3 From = new Vector3(0f, 10f, 0f);

	#endregion

	#region Private Variables

	private Transform tr = null;
	private Vector3 velocity = Vector3.zero;
	private float groundPos = 0f;
	private float sleepThreshold = 0.0025f;
	private float bounceCooef = 0.6f;
	private float gravity = -9.8f;
	private Vector3 newPos = Vector3.zero;

	#endregion

	#region Unity Callbacks
	void OnEnable()
	{
		this.transform.localPosition = From;
		// Ground height is the start height, so the object rises from From and lands back at that
		// same level.
		groundPos = transform.localPosition.y;
		tr = transform;
		newPos = transform.localPosition;
		velocity = vectors[direction] * 5f;
		velocity.y = 8f;
		StartCoroutine(Bouncy());
	}
	#endregion

	IEnumerator Bouncy()
	{
		// The loop ends once squared speed is 0.0025 or less, which is a speed of 0.05.
		while (velocity.sqrMagnitude > sleepThreshold)
		{
			if (tr.localPosition.y > groundPos)
			{
				velocity.y += gravity * Time.deltaTime;
			}
			tr.position += velocity * Time.deltaTime;

			if (tr.localPosition.y <= groundPos)
			{
				newPos = tr.localPosition;
				newPos.y = groundPos;
				tr.localPosition = newPos;
				velocity.y = -velocity.y;
				// Each bounce keeps 60% of the whole velocity. For example, the upward 8 comes
				// back near 4.8, then 2.9, and the sideways 5 drops to 3, then 1.8.
				velocity = velocity * bounceCooef;
			}

			yield return null;
		}
	}
}
