/*
 * Keeps two switches behind setter and getter methods: a debug flag and a flag allowing one-letter
 * direction moves. A new instance starts with debug off and single-letter moves on.
 */
namespace DraleVan
{
    //- Contains the game settings
    public class GameSettingsClass
    {
        private bool debugMode;
        private bool singleLetterDirectionMoves;

        public GameSettingsClass()
        {
            debugMode = false; //- debug
			singleLetterDirectionMoves = true; //- single letter direction moves
        }

        public void SetDebugMode(bool value)
        {
            debugMode = value;
        }

        public void EnableSingleLetterDirectionMoves(bool value)
        {
			singleLetterDirectionMoves = value;
        }

        public bool GetDebugMode()
        {
            return debugMode;
        }

        public bool GetEnableSingleLetterDirectionMoves()
        {
            return singleLetterDirectionMoves;
        }
    }
}
