/*
 * Polls the first connected gamepad once per frame in a coroutine and turns its left stick into a
 * single movement flag held in input. When the stick is near rest, the d-pad is used instead.
 * PostConstruct must run first, because it starts the pad controller and the loop. GetInput only
 * returns what the most recent frame computed.
 */
using CodenamePanda.Api;
using CodenamePanda.Game;
using UnityEngine;
using System.Collections;

namespace CodenamePanda.Game
{
    public class ControllerInput : IInput
    {
        [Inject]
        public IRoutineRunner routineRunner { get; set; }
        
        private Vector2 direction = new Vector2();
        private PadController padC = new PadController();

        private int input;

        float angle, x, y;
        float constraintMin = 0.5f;
        float constraintMax = 0.5f; 

        [PostConstruct]
        public void PostConstruct()
        {
            padC.Start();

            routineRunner.StartCoroutine(Update());
        }

        /// <summary>
        /// Runs forever on the injected routine runner and resets input each frame, so releasing
        /// the stick clears the move. When no pad is connected, input stays 0.
        /// </summary>
        private IEnumerator Update() {
          while(true)
          {
            input = 0;

            padC.Update();

            if (padC.PadCount() > 0) {
                x = padC.getAnalog(ControllerAnalogs.LEFTX);
                y = padC.getAnalog(ControllerAnalogs.LEFTY);

                direction.Set(x,y);
                if (direction.magnitude > 0.3f) {
                    // Vector2.Angle returns 0 to 180 degrees from the right axis, so the sign of y
                    // is what separates up from down. For example, x=0 and y=-1 give 90 with y<0,
                    // which is MOVE_UP. An angle of exactly 45 or 135 matches no branch and adds
                    // nothing.
                    angle = Vector2.Angle(Vector2.right, direction);
                    if (angle < 45) {
                        input = input.AddInput(GameInputEvent.MOVE_RIGHT);
                    } 
                    else if (angle > 135) {
                        input = input.AddInput(GameInputEvent.MOVE_LEFT);
                    }
                    else if (angle > 45 && angle < 135 && y < 0) {
                        input = input.AddInput(GameInputEvent.MOVE_UP);
                    }
                    else if (angle > 45 && angle < 135 && y > 0) {
                        input = input.AddInput(GameInputEvent.MOVE_DOWN);
                    }
                }
                else if (padC.isDown(ControllerButtons.RIGHT)) {
                       input = input.AddInput(GameInputEvent.MOVE_RIGHT);
                }
                else if (padC.isDown(ControllerButtons.LEFT)) {
                    input = input.AddInput(GameInputEvent.MOVE_LEFT);
                }
                else if (padC.isDown(ControllerButtons.UP)) {
                    input = input.AddInput(GameInputEvent.MOVE_UP);
                }
                else if (padC.isDown(ControllerButtons.DOWN)) {
                    input = input.AddInput(GameInputEvent.MOVE_DOWN);
                }

            }
            yield return null;
          }
        }

        public int GetInput()
        {
           return input;
        }

    }
}
