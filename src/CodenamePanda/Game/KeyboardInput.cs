/*
 * Reads the keyboard each frame in a coroutine started by PostConstruct and builds the input value
 * from it. Space plants a bomb, and W, A, S and D add moves.
 */
using CodenamePanda.Api;
using CodenamePanda.Game;
using UnityEngine;
using System.Collections;

namespace CodenamePanda.Game
{
    public class KeyboardInput : IInput
    {
        [Inject]
        public IRoutineRunner routineRunner { get; set; }

        private int input;
        private bool plantingBomb;

        [PostConstruct]
        public void PostConstruct()
        {	
            routineRunner.StartCoroutine(Update());
        }

      private IEnumerator Update() {
        while(true)
        {

         input = 0;

         // GetKeyDown is true only on the frame the key is pressed, so the bomb flag lasts one
         // frame, and plantingBomb clears on any frame without a press.
         if (Input.GetKeyDown(KeyCode.Space) && !plantingBomb) {
             plantingBomb = true;
           input = input.AddInput(GameInputEvent.PLANT_BOMB);
         }
         else {
           plantingBomb = false;
         }

         // Each key is checked on its own, so diagonal moves, or even opposite moves, can be
         // combined in one value.
         if (Input.GetKey(KeyCode.A)) {
           input = input.AddInput(GameInputEvent.MOVE_LEFT);
         }
         if (Input.GetKey(KeyCode.W)) {
           input = input.AddInput(GameInputEvent.MOVE_UP);
         }
         if (Input.GetKey(KeyCode.D)) {
           input = input.AddInput(GameInputEvent.MOVE_RIGHT);
         }
         if (Input.GetKey(KeyCode.S)) {
           input = input.AddInput(GameInputEvent.MOVE_DOWN);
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
