/*
 * Keeps the last value sent on GameInputSignal and returns it from GetInput. Nothing resets it, so
 * the value stays until the next dispatch. PostConstruct must run to register the listener.
 */
using CodenamePanda.Api;
using CodenamePanda.Game;

namespace CodenamePanda.Game
{
    public class JoystickInput : IInput
    {
        [Inject]
        public GameInputSignal gameInputSignal { get; set; }
        
        private int input;

        [PostConstruct]
        public void PostConstruct()
        {
            gameInputSignal.AddListener(OnInput);
        }

        private void OnInput(int input)
        {
            this.input = input;
        }

        public int GetInput()
        {
            return input;
        }
    }
}
