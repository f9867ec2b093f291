/*
 * Runs an on-screen debug and status readout. Init keeps the three models and sends starting
 * counts to the status panel through gameStatusSignal. Update measures the frame rate, and every
 * half second SetData rebuilds a text block of FPS, game time and model values into guiText.
 * Building that text also refreshes the GameStatusPanel captions and re-dispatches power, speed,
 * bomb and shield values, so the panel updates at the same half-second rate.
 */
using System;
using UnityEngine;
using System.Text;
using CodenamePanda.Api;
using strange.extensions.mediation.impl;

namespace CodenamePanda.Game
{
    public class DataView : View
    {
        [Inject] public GameStatusSignal gameStatusSignal { get; set; }
        [Inject] public ICommonConfig commonConfig { get; set; }

        public IPlayerModel playerModel;
        private IGameModel gameModel;
        private ICollectablesModel collectablesModel;
        /// <summary>
        /// Seconds between refreshes. timeleft starts at 0, so the first Update already calls
        /// SetData, with frames equal to 1.
        /// </summary>
        private float updateInterval = 0.5f;
        private float accum = 0f;
        private int frames = 0;
        private float timeleft;
        private StringBuilder sb = new StringBuilder();

        private GameStatusPanel gameStatusPanel;

        public void Init(IPlayerModel playerModel, IGameModel gameModel, ICollectablesModel collectablesModel)
        {
            this.playerModel = playerModel;
            this.gameModel = gameModel;
            this.collectablesModel = collectablesModel;

            this.playerModel.blinkActivated = false;

            gameStatusPanel = this.GetComponent<GameStatusPanel>();
            gameStatusPanel.bombCaption = commonConfig.precreatedBombsCount.ToString();
            gameStatusSignal.Dispatch(gameItem.Bomb, collectablesModel.bombCollectablesCount);
            gameStatusSignal.Dispatch(gameItem.Diamond, collectablesModel.diamondCollectablesCount);
            gameStatusSignal.Dispatch(gameItem.Gold, collectablesModel.goldCollectablesCount);
            gameStatusSignal.Dispatch(gameItem.Flame, collectablesModel.flameCollectablesCount);

            // These lines are wiped by the first SetData, which empties the builder before
            // writing.
            sb.AppendLine();
            sb.AppendFormat("shieldCollectablesCount: {0}", collectablesModel.shieldCollectablesCount);
            gameStatusSignal.Dispatch(gameItem.Shield, collectablesModel.shieldCollectablesCount);

            sb.AppendLine();
            sb.AppendFormat("speedCollectablesCount: {0}", collectablesModel.speedCollectablesCount);
            gameStatusSignal.Dispatch(gameItem.Speed, collectablesModel.speedCollectablesCount);

            sb.AppendLine();
            sb.AppendFormat("diamondCollectablesCount: {0}", collectablesModel.diamondCollectablesCount);
        }

        void Update()
        {
            timeleft -= Time.deltaTime;
            // Sums per-frame instantaneous FPS scaled by timeScale; GetFpsText divides by frames
            // for the average. Example: 30 frames at deltaTime 1/60 with timeScale 1 give accum
            // 1800, and 1800 / 30 = 60 FPS.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;

            // Interval ended - update GUI text and start new interval  
            if (timeleft <= 0.0)
            {
                SetData();
                timeleft = updateInterval;
                accum = 0f;
                frames = 0;
            }
        }

        private void SetData()
        {
			if (sb.Length!=0){
				// Replacing the whole current text with nothing empties the builder for this
				// refresh.
				sb.Replace(sb.ToString(), "");
			}
            
			sb.AppendLine(GetFpsText());
			sb.AppendLine("GameTime: "+GameTime.time);
            sb.AppendLine("TimeLeft: " + GameTime.timeLeft);
            sb.AppendLine();
			sb.AppendLine("IPlayerModel");
			sb.AppendLine(GetPlayerModelData());
			sb.AppendLine();
            sb.AppendLine("IGameModel");
			sb.AppendLine(GetGameModelData());
			sb.AppendLine();
            sb.AppendLine("ICollectablesModel");
            sb.AppendLine(GetCollectablesModelData());
            guiText.text = sb.ToString();
        }

        private string GetFpsText()
        {
        	float fps = accum / frames;
			string format = System.String.Format("{0:F2} FPS", fps);
			
			// Red below 10 FPS, yellow from 10 up to 30, green at 30 and above.
			if(fps < 10)
				guiText.color = Color.red;
			else 
				if(fps < 30)
					guiText.color = Color.yellow;
				else
					guiText.color = Color.green;
			
			return format;
        }


		private string GetPlayerModelData()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("diamonds: {0}", playerModel.diamonds);
			sb.AppendLine();
			sb.AppendFormat("Power: {0}", playerModel.HP);
			gameStatusSignal.Dispatch(gameItem.Power, playerModel.HP);
            sb.AppendFormat("speed: {0}", playerModel.speed);
            // The cast truncates the float speed, so 2.9 is sent as 2.
            gameStatusSignal.Dispatch(gameItem.Speed, (int)playerModel.speed);
            sb.AppendLine();
			sb.AppendFormat("explosionRange: {0}", playerModel.explosionRange);
			sb.AppendLine();
			sb.AppendFormat("bombCount: {0}", playerModel.bombCount);
			gameStatusSignal.Dispatch(gameItem.Bomb, playerModel.bombCount);
			sb.AppendLine();
			sb.AppendFormat("hasDetonator: {0}", playerModel.hasDetonator);
			return sb.ToString();
		}

		private string GetGameModelData()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("loadedLevelPath: {0}", gameModel.loadedLevelPath);
			return sb.ToString();
		}

        private string GetCollectablesModelData()
        {
            int currentWorld = 0;
            // Index 0 of the current world-level value gives the world and index 1 the level. A
            // failed parse leaves 0, which selects the first world or level.
            Int32.TryParse(WorldLevelExtractor.getWorldLevel(0, GameWorldLevel.currentWorldLevel), out currentWorld);

            int currentLevel = 0;
            Int32.TryParse(WorldLevelExtractor.getWorldLevel(1, GameWorldLevel.currentWorldLevel), out currentLevel);

            Level level = commonConfig.worlds[currentWorld].levels[currentLevel];

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("bombCollectablesCount: {0}", collectablesModel.bombCollectablesCount);
            // Captions show count + 1 over the level maximum: with 2 bombs collected and maxbombs
            // 5, the caption reads 3/5. The flame and speed captions follow the same pattern.
            gameStatusPanel.bombCaption = (collectablesModel.bombCollectablesCount + 1).ToString() + "/" + level.maxbombs;

            gameStatusPanel.diamondCaption = "+" + collectablesModel.diamondCollectablesCount.ToString();

            // Gold is shown as 100 per item collected, so 3 items read +300.
            gameStatusPanel.goldCaption = "+" + (collectablesModel.goldCollectablesCount * 100).ToString();

            gameStatusPanel.flameCaption = (collectablesModel.flameCollectablesCount + 1).ToString() + "/" + level.maxflames;

            gameStatusSignal.Dispatch(gameItem.Shield, collectablesModel.shieldCollectablesCount);

            gameStatusPanel.speedCaption = (collectablesModel.speedCollectablesCount + 1).ToString() + "/" + level.maxspeed;
            gameStatusSignal.Dispatch(gameItem.Speed, collectablesModel.speedCollectablesCount);

            // Only the bomb count line goes into the returned text; the other values reach the
            // panel directly.
            return sb.ToString();
        }
    }
}
