/*
 * Loads a level from an encrypted text resource into the shared level data. LoadLevel decrypts the
 * text and parses it as JSON, then clears the previous level. It stores the world ID from
 * mapSettings as the background object. Every item of every field then becomes a LevelObject with
 * a grid position, rotation, category, HP and speed.
 */
using CodenamePanda.Api;
using UnityEngine;
using Jalvivio.Security;

namespace CodenamePanda.Game
{
    public class LoadLevelService : ILoadLevelService
    {

        [Inject]
        public ICommonConfig commonConfig { get; set; }

        [Inject]
        public ILevelData levelData { get; set; }

        public void LoadLevel(string levelPath)
        {
            LoadLevelFromFile(levelPath);

        }
       

        /// <summary>
        /// Scans the top-level keys for mapSettings and, inside it, for worldId. It returns an
        /// empty string when either is missing, and the last matching entry wins.
        /// </summary>
        public string extractWorldID(string json){
		
		string myWorldId = string.Empty;
		JSONObject jsonObject = new JSONObject(json);
		
		for(int it = 0; it < jsonObject.list.Count; it++)
		{
			string key = jsonObject.keys[it];
			if(key.Equals("mapSettings"))
			{
				JSONObject field =  jsonObject.list[it];
				
				for(int i = 0; i < field.list.Count; i++)
				{
					key = field.keys[i];
					if(key.Equals("worldId"))
					{
						myWorldId = field.list[i].str;
						
						
					}
				}
				
				
			}
			
		}
		return myWorldId;
		
	
	}

        private void LoadLevelFromFile(string level)
        {
            int levelHeight = commonConfig.levelHeight;
            TextAsset textAsset = Resources.Load(level) as TextAsset;

            //Decrypt
            AnoCrypt crypt = new AnoCrypt();

            string encryptedStr = textAsset.text;
            string str = crypt.Decrypt(encryptedStr);

            JSONNode root = JSONNode.Parse(str);
            // Cleared before filling so that objects from the previous level do not remain.
            levelData.ResetLevelData();

            levelData.backgroundObject = extractWorldID(str);

            foreach (JSONNode fields in root["fields"].AsArray)
            {
                

                int x = fields["x"].AsInt;
                int yMax = levelHeight - 1;
                // File rows are counted from the opposite edge: with a level height of 13, row 0
                // maps to z 12 and row 12 maps to z 0.
                int y = yMax - fields["y"].AsInt;
                foreach (JSONNode items in fields["items"].AsArray)
                {

                    Quaternion orientation = QuaternionExtensions.GetRotation((string)items["orientation"]);
                    LevelObjectCategory category = JSONLevelHelper.GetCategory((string)items["category"]);
                    // HP fills both the current and the maximum points.
                    int points = items["HP"].AsInt;
                    int maxPoints = items["HP"].AsInt;
                    int speed = items["speed"].AsInt;

                    Vector3 position = new Vector3(x, 0, y);

                    string type = (string)items["type"];
                   
                    if (category == LevelObjectCategory.FLOOR)
                    {
                        // Floors alternate in a checkerboard: an even x+y, such as x 3 and y 5
                        // giving 8, gets the light suffix on its type name.
                        if((y+x) % 2 == 0)                        
                        {
                            type += commonConfig.lightSuffix;
                        }                        
                    }

                    LevelObject levelObject = new LevelObject(type, position, orientation, category, points, maxPoints, speed);
                    levelData.levelObjects.Add(levelObject);
                }
            }




        }
    }
}
