/*
 * Moves characters across a grid of waypoints through a shared velocity field. A step coroutine
 * sets the move vector toward a target cell and clears it once the target has been passed or a
 * stop is requested. Move and MovePath apply that vector with SimpleMove on every call, so callers
 * must call them each frame. Move makes single-cell steps from directional input, while MovePath
 * walks a list of points one step at a time and stops at the first point outside the waypoint
 * network. The isMoving, isMovingInPath and stopMovement flags coordinate these coroutines within
 * one instance.
 */
using System.Collections;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using CodenamePanda.Api;

namespace CodenamePanda.Game
{
    public class MovementControl : IMovementControl
    {
        private bool isMoving = false;
        private GameInputEvent lastGameInput;
        private bool stopMovement;
        /// <summary>
        /// Reference of the last accepted path. MovePath ignores a list it has already walked, so a
        /// new walk needs a new list instance.
        /// </summary>
        private List<Vector3> oldPath;
        private bool isMovingInPath;
        private Vector3 currentTarget;
        /// <summary>
        /// Current velocity, written by MoveFromToCoroutine and applied by every Move and MovePath
        /// call; it is zero when no step is running.
        /// </summary>
        private Vector3 move = Vector3.zero;

        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        private Vector3 GetDirection(GameInputEvent input)
        {
            Vector3 direction = Vector3.zero;
            switch (input)
            {
                case GameInputEvent.MOVE_LEFT:
                    direction = Vector3.left;
                    break;
                case GameInputEvent.MOVE_RIGHT:
                    direction = Vector3.right;
                    break;
                case GameInputEvent.MOVE_UP:
                    direction = Vector3.forward;
                    break;
                case GameInputEvent.MOVE_DOWN:
                    direction = Vector3.back;
                    break;
            }
            return direction;
        }

        private bool CheckIfPositionIsAvailable(Vector3 newPosition,List<Vector3> waypointNetwork)
        {
            // Positions are snapped to whole x and z, with y set to 0, before an exact match
            // against the network, so (2.4, 0.7, 3.6) is checked as (2, 0, 4).
            Vector3 roundedNewPosition = new Vector3(Mathf.RoundToInt(newPosition.x), 0, Mathf.RoundToInt(newPosition.z));

            int index = waypointNetwork.FindIndex(w => w.Equals(roundedNewPosition));
            if (index != -1)
            {
                return true;
            }
            return false;
        }        

        private IEnumerator MoveFromToCoroutine(Vector3 from, Vector3 to,GameObject obj,float speed)
        {            
            isMoving = true;
            // Fixed at the start; the loop compares it with the fresh direction to the target to
            // detect arrival.
            Vector3 direction = (to - from).normalized;            
            while (obj != null)
            {
                move = direction * speed;
                Vector3 newDirection = (to - obj.transform.position).normalized;
                // Turns the object toward the travel direction over several frames rather than all
                // at once.
                obj.transform.rotation = Quaternion.Slerp(obj.transform.rotation, Quaternion.LookRotation(direction),Time.deltaTime*10);
                // Once the object passes the target, the direction to it reverses and the step
                // ends. Unity's vector inequality tolerates tiny float drift, so noise alone does
                // not end the step.
                if (newDirection != direction)
                {
                    break;
                }
                if (stopMovement)
                {
                    // Consumed here so that a stop request ends only the current step.
                    stopMovement = false;
                    break;
                }
                yield return null;
            }
            // Clearing move stops the controller on the next SimpleMove call.
            move = Vector3.zero;
            isMoving = false;
            stopMovement = false;
        }

        private IEnumerator MovingInPath(List<Vector3> path, List<Vector3> waypointNetwork,GameObject obj,float speed,CharacterController characterController)
        {           
            foreach (var pathItem in path)
            {
                currentTarget = pathItem;
                if (obj == null)
                {
                    break;
                }
                if (CheckIfPositionIsAvailable(pathItem,waypointNetwork))
                {
                    // Yielding the step coroutine makes the walk wait for each step to finish
                    // before moving to the next point.
                    yield return routineRunner.StartCoroutine(MoveFromToCoroutine(obj.transform.position,pathItem,obj,speed));
                }
                else
                {
                    // A point missing from the network ends the whole walk early.
                    break;
                }                
            }            
            // Reset on every exit, so the AI caller picks a new path on its next tick.
            isMovingInPath = false;
        }        

        /// <summary>
        /// Returns true only for left/right or up/down pairs, in either order.
        /// </summary>
        private bool IsOppositeMovement(GameInputEvent inputOne, GameInputEvent inputTwo)
        {
            if (inputOne == GameInputEvent.MOVE_LEFT && inputTwo == GameInputEvent.MOVE_RIGHT)
            {
                return true;
            }
            else if (inputOne == GameInputEvent.MOVE_RIGHT && inputTwo == GameInputEvent.MOVE_LEFT)
            {
                return true;
            }
            else if (inputOne == GameInputEvent.MOVE_UP && inputTwo == GameInputEvent.MOVE_DOWN)
            {
                return true;
            }
            else if (inputOne == GameInputEvent.MOVE_DOWN && inputTwo == GameInputEvent.MOVE_UP)
            {
                return true;
            }
            return false;
        }

        public bool IsMovingInPath
        {
            get
            {
                return isMovingInPath;
            }
            private set
            {
                if (isMovingInPath != value)
                {
                    isMovingInPath = value;
                }
            }
        }

        public Vector3 CurrentTarget
        {
            get
            {
                return currentTarget;
            }
            private set
            {
                if(currentTarget != value)
                {
                    currentTarget = value;
                }
            }
        }
        public void MovePath(List<Vector3> path, List<Vector3> waypointNetwork, GameObject obj, CharacterController characterController, float speed)
        {            
            // A walk starts only for a non-null path, when no walk is running, and for a path
            // reference different from the last one.
            if (path != null && !isMovingInPath && oldPath != path)
            {
                oldPath = path;
                isMovingInPath = true;                
                routineRunner.StartCoroutine(MovingInPath(path,waypointNetwork,obj,speed,characterController));                               
            }            
            // Applied on every call, with or without a new walk, because SimpleMove moves the
            // controller only for the frame in which it is called.
            characterController.SimpleMove(move);
        }

        public void Move(int input,List<Vector3> waypointNetwork,GameObject obj,CharacterController characterController, float speed)
        {            
            // Only the four directional inputs are handled; any other input just applies the
            // current velocity.
            GameInputEvent currentGameInput = InputHelper.GetInput(input);
            if(currentGameInput == GameInputEvent.MOVE_LEFT || currentGameInput == GameInputEvent.MOVE_RIGHT ||
                currentGameInput == GameInputEvent.MOVE_UP || currentGameInput == GameInputEvent.MOVE_DOWN)
            {
                if(!isMoving)
                {
                    // The target is one cell from the current position, rounded; at (2.02, 0,
                    // 3.98) pressing left targets (1, 0, 4).
                    Vector3 direction = GetDirection(currentGameInput) + obj.transform.position;                    
                    direction = new Vector3(Mathf.Round(direction.x), 0, Mathf.Round(direction.z));
                    if (CheckIfPositionIsAvailable(direction,waypointNetwork))
                    {
                        routineRunner.StartCoroutine(MoveFromToCoroutine(obj.transform.position,direction,obj,speed));

                    }
                }
                else if(currentGameInput != lastGameInput)
                {
                    // While a step is running, a changed direction toward an open cell only
                    // requests a stop. The new step starts on a later call, once isMoving is
                    // false.
                    Vector3 direction = GetDirection(currentGameInput) + obj.transform.position;
                    direction = new Vector3(Mathf.Round(direction.x), 0, Mathf.Round(direction.z));
                    if (CheckIfPositionIsAvailable(direction,waypointNetwork))
                    {
                        stopMovement = true;
                    }
                }
                // Updated only for directional inputs, so repeated presses of the same direction
                // during a step are ignored.
                lastGameInput = currentGameInput;
            }
            characterController.SimpleMove(move);
        }
    }
}
