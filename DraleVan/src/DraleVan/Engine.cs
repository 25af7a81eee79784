using System;
using System.Collections.Generic;
using System.Text;
using DraleVan.UserHelp;

namespace DraleVan
{
    /// <summary>
    /// The facade between a client interface and the game. It owns the game data and the command
    /// processor, turns their results into main text block output, and raises the events the client
    /// listens to.
    /// </summary>
    public class Engine
    {
        /*
         * Consructors, Destructors, Initializers
         */
        /// <summary>
        /// Engine class default constructor. Creates the game data and the command processor, prepares the local data file and loads the initial game data.
        /// </summary>
        public Engine()
        {
            //Make sure there is text stored in the object to be passed into CreateLocalDataFile
            if (_language == null)
            {
                // _language is never assigned before this point in a new instance, so this branch
                // always runs and the default language is always used at construction.
                _language = Constants.DEFAULTLANGUAGE;
            }

            //Create the GameData master class that stores all game data information in class lists for all object interaction
            this._gameData = new GameDataClass();

            //Create the instance of the command processor class that all command line commands will be funneled through for interpretation
            this._commandProcessor = new CommandProcessor(this._gameData, GameSettings);

            //Subscribe the command processors command complete event to the handler that prepares the command line output
            this._commandProcessor.CreateCommandLineOutput += new CommandProcessor.ProcessCompleteHandler(HandleProcessComplete);
            //Subscribe the command processors clear main text block event to the ClearMainTextBlock function
            this._commandProcessor.ClearMainTextBlock += new CommandProcessor.TextOutputHandler(ClearMainTextBlock);
            //Subscribe the command processors location change event to the HandleLocationChange function
            this._commandProcessor.RefreshInterface += new CommandProcessor.LocationChangeHandler(HandleLocationChange);
            //Subscribe the return text block display output event to the PrepMainTextBlock function in the engine
            ReturnMainTextBlock.DisplayOutput += new MainTextBlock.ChangingHandler(PrepMainTextBlock);

            //Create the file helper object for easy resource retrieval
            FileHelper fileHelper = new FileHelper();
            //Get the default data into the local datafile for save/restore operations
            bool success = fileHelper.CreateLocalDataFile(false, _language);
            //If the file creation doesn't work, default to English
            if (!success)
            {
                // Retries once with the default language. The result of the retry is not checked,
                // so construction goes on even if both attempts fail.
                _language = Constants.DEFAULTLANGUAGE;
                fileHelper.CreateLocalDataFile(false, _language);
            }
            fileHelper = null;
            //Populate the game data prior to any commands or load game functions
            LoadGameData(true, false);
        }

        /*
         * Public Event Handlers
         */
        #region Public Event Handlers

        // Subscribeable event to notify the client that new content exists and the classlists should be refreshed
        public event ChangingHandler RefreshInterface;

        // Subscribeable event to notify the client that a new Main text block should be added
        public event ChangingHandler AddMainTextBlock;

        // Subscribeable event to notify the client that the command line text should be refreshed
        public event ChangingHandler CommandLineChanged;

        // Subscribeable event to notify the client that the game is over
        public event ChangingHandler EndOfGameReached;

        // Subscribeable event to notify the client that a command has been executed, but there is no new information to display
        public event ChangingHandler CommandComplete;

        // Subscribeable event to notify the client that the player has changed locations
        public event ChangingHandler LocationChanged;

        // Subscribeable event to notify the client that something went very wrong and we need to shutdown
        public event FatalErrorHandler FatalError;

        //Delegates
        public delegate void ChangingHandler();
        /// <summary>
        /// Carries the game data along with the message so the client can inspect the state at the
        /// moment of failure.
        /// </summary>
        public delegate void FatalErrorHandler(string message, GameDataClass GameData);

        #endregion

        /*
        * Public Member Variables
        */

        /// <summary>
        /// Game settings class that maintains the user viewable game settings.
        /// </summary>
        public GameSettingsClass GameSettings = new GameSettingsClass();

        /// <summary>
        /// Main text block object that maintains the lines of text the interface shows the player output.
        /// </summary>
        public MainTextBlock ReturnMainTextBlock = new MainTextBlock();

        /// <summary>
        /// Master class containing all of the game data lists.
        /// </summary>
        public GameDataClass _gameData;

        // Flag telling whether the long story was shown for the current location
        private Boolean _IsNewLocation = true;

        /*
        * Private Member Variables
        */

        // The language used to select the local data file
        private String _language;

        // Stores the physical command line text
        private String _commandLine = String.Empty;

        // The command processor that interprets all command line input
        private CommandProcessor _commandProcessor;

        // The location number where the items carried by the player are kept
        private const UInt16 InventoryRoom = (UInt16)SpecialLocation.Inventory;

        /*
        * Public Methods
        */

        /// <summary>
        /// Mutator to set the command line text and notify the client that it changed.
        /// </summary>
        /// <param name="value">The new command line text.</param>
        public void SetCommandLineText(String value)
        {
            _commandLine = value;
            PrepCommandLine();
        }

        /// <summary>
        /// Accessor method to return the command line text.
        /// </summary>
        /// <returns>The current command line text.</returns>
        public String GetCommandLineText()
        {
            return _commandLine;
        }

        /// <summary>
        /// Accessor method to return whether the long story was shown for the current location; the flag is reset afterwards.
        /// </summary>
        /// <returns>The flag telling whether the current location was shown as new.</returns>
        public Boolean GetIsNewLocation()
        {
            // This read is one-shot. A second call returns false until GetMainStoryText sets the
            // flag again.
            Boolean isNewLocation = _IsNewLocation;
            _IsNewLocation = false;
            return isNewLocation;
        }

        /*
        * Private Methods
        */

        /// <summary>
        /// Executes and fires the event to notify the client that a new Main text block should be added
        /// </summary>
        private void PrepMainTextBlock(object sender, EventArgs e)
        {
            if (AddMainTextBlock != null)
            {
                AddMainTextBlock();
            }
        }

        /// <summary>
        /// Executes and fires the event to notify the client that a command has been executed, but there is no new information to display
        /// </summary>
        private void PrepCommandComplete()
        {
            if (CommandComplete != null)
            {
                CommandComplete();
            }
        }

        /// <summary>
        /// Executes and fires the event to notify the client that the command line text should be refreshed
        /// </summary>
        private void PrepCommandLine()
        {
            if (CommandLineChanged != null)
            {
                CommandLineChanged();
            }
        }

        /// <summary>
        /// Executes and fires the event to notify the client that content exists and the classlists should be refreshed
        /// </summary>
        private void HandleRefreshInterface()
        {
            if (RefreshInterface != null)
            {
                RefreshInterface();
            }
        }

        /// <summary>
        /// Executes and fires the event to notify the client that the game is over
        /// </summary>
        private void HandleEndOfGameReached()
        {
            if (EndOfGameReached != null)
            {
                EndOfGameReached();
            }
        }

        /// <summary>
        /// The command processor's process complete event handler, prepares the command line output.
        /// </summary>
        private void HandleProcessComplete()
        {
            PrepCommandLineOutput();
        }

        /// <summary>
        /// Adds the command processor's output to the main text block and notifies the client that it should refresh.
        /// </summary>
        private void PrepCommandLineOutput()
        {
            // HandleRefreshInterface at the end runs even when there is no output, so the client
            // still refreshes after a silent command.
            if (_commandProcessor.CommandLineOutput != null)
            {
                // The echoed command is added before the responses so it appears above them in the
                // text block.
                if ((_commandProcessor.Temp_CommandLine != null) && !_commandProcessor.Temp_CommandLine.Equals(String.Empty))
                {
                    // This rewrites Temp_CommandLine in place, so the echoed command shows the
                    // single-word form of the joiner.
                    RemoveCommandLineOnJoiner();
                    String LongCommandText = _gameData.GetDefaultResponse(DefaultResponseKeys.CommandPromptLongText) + StringLookup.DecodeString(948924278) + _commandProcessor.Temp_CommandLine;
                    
                    ReturnMainTextBlock.AddTextBlock(LongCommandText, TextType.Command);
                }
                // Only when there are responses is the command line cleared and CommandComplete
                // raised. A command with no output leaves the typed text in place.
                if ((_commandProcessor.CommandLineOutput != null) && (_commandProcessor.CommandLineOutput.Length != 0))
                {
                    foreach (String s in _commandProcessor.CommandLineOutput)
                    {
                        ReturnMainTextBlock.AddTextBlock(s, TextType.Response);
                    }
                    ReturnMainTextBlock.TriggerDisplayOutput();
                    // Cleared before SetCommandLineText so the client is notified with an empty
                    // command line.
                    _commandProcessor.Temp_CommandLine = String.Empty;
                    SetCommandLineText(_commandProcessor.Temp_CommandLine);
                    PrepCommandComplete();
                }
            }
            HandleRefreshInterface();
        }

        /// <summary>
        /// The location changed event handler, simply notifies the client that it should update the master list.
        /// </summary>
        private void HandleLocationChanged()
        {
            if (LocationChanged != null)
            {
                LocationChanged();
            }
        }

        /// <summary>
        /// The command processor's location change event handler, moves the player to the given location.
        /// </summary>
        /// <param name="NewLocation">The Unique Location Identifier to change locations to.</param>
        private void HandleLocationChange(UInt16 NewLocation)
        {
            if (_commandProcessor != null)
            {
                ChangeLocation(NewLocation);
            }
        }

        /// <summary>
        /// The clear main text block event handler; no action is taken here.
        /// </summary>
        private void ClearMainTextBlock(String text)
        {
        }

        /// <summary>
        /// The fatal error event handler, simply notifies the client that something has gone very wrong and it may need to shutdown.
        /// </summary>
        private void HandleFatalError(string message)
        {
            if (FatalError != null)
            {
                FatalError(message, _gameData);
            }
        }

        /// <summary>
        /// Loads the game data from the packaged resources into the game data class.
        /// </summary>
        /// <param name="CreateWorkingData">Flag to tell the engine to only load the default responses.</param>
        /// <param name="CreateSaveData">Unused flag.</param>
        /// <returns>The flag to tell whether to data refresh was successful or not.</returns>
        private Boolean LoadGameData(Boolean CreateWorkingData, Boolean CreateSaveData)
        {
            // Both byte arrays come from packaged resources. The local data resource name is
            // suffixed with _language, so the language selects which local data is read.
            string SaveDataResourceName = StringLookup.DecodeString(948923723);
            string LocalDataFileName = StringLookup.DecodeString(948923739) + _language;

            FileHelper fileHelper = new FileHelper();
            byte[] SaveData = fileHelper.ResourceToByteArray(SaveDataResourceName);
            byte[] LocalData = fileHelper.ResourceToByteArray(LocalDataFileName);
            fileHelper = null;
            GameState gameDataLoader = new GameState();

            Boolean Success = gameDataLoader.CreateKeyMetadata(SaveData, LocalData, StringLookup.DecodeString(948923688), CreateWorkingData);

            // With CreateWorkingData true, only DefaultResponses is replaced and the rest of the
            // current game data is left untouched. CreateSaveData is never read.
            if (CreateWorkingData)
            {
                _gameData.DefaultResponses = gameDataLoader.DefaultResponses;
            }
            else
            {
                // everything else
                _gameData.StartingLocation = gameDataLoader.StartingLocation;
                // ChangeLocation treats reaching EndLocation as the end of the game.
                _gameData.EndLocation = gameDataLoader.EndLocation;
                _gameData.Title = gameDataLoader.Title;
                _gameData.Locations = gameDataLoader.Locations;
                _gameData.FixedItems = gameDataLoader.FixedItems;
                _gameData.NonFixedItems = gameDataLoader.NonFixedItems;
                _gameData.Doors = gameDataLoader.Doors;
                _gameData.Specials = gameDataLoader.Specials;
                _gameData.Scripts = gameDataLoader.ItemStates;
                _gameData.Hints = gameDataLoader.Hints;
                _gameData.Responses = gameDataLoader.Responses;
                // CurrentLocation and SavedLocation both start at the same map, so the
                // previous-location coordinate is the start point until the player first moves.
                _gameData.CurrentLocation = gameDataLoader.StartingLocation;
                _gameData.SavedLocation = gameDataLoader.StartingLocation;
                _gameData.DefaultResponses = gameDataLoader.DefaultResponses;
                _gameData.WalkthroughList = gameDataLoader.Walkthrough;
            }
            // No longer used
            gameDataLoader = null;
            SaveData = null;
            LocalData = null;
            return Success;
        }

        /// <summary>
        /// The accessor method to get the valid verb commands and display them as an array.
        /// </summary>
        /// <returns>The array of valid command strings that can be used to initialize a dropdown.</returns>
        public List<String> GetValidCommandStrings()
        {
            return _gameData.ValidCommandsToArray();
        }

        /// <summary>
        /// The accessor method to get the list of inventory strings that can be used for initialization.
        /// </summary>
        /// <returns>The collection of strings describing visible inventory items.</returns>
        public List<String> GetInventoryStrings()
        {
            return _gameData.GetInventoryStrings();
        }

        /// <summary>
        /// The accessor method to return the list of visible items strings.
        /// </summary>
        /// <returns>The collection of strings describing visible item.</returns>
        public List<String> GetVisibleItemsStrings()
        {
            return _gameData.GetVisibleItemStrings();
        }

        /// <summary>
        /// Accessor method used to return the long text area number for the location object the player is at.
        /// </summary>
        /// <returns>The unique identifier int that stores the long text area number.</returns>
        public UInt16 GetCurrentLocationNumber()
        {
            return _gameData.CurrentLocation;
        }

        /// <summary>
        /// Resets the command line text and forces a look at the current location, displaying long text if forced.
        /// </summary>
        public void LookAround()
        {
            //First, clear the command line by setting it to an empty string
            SetCommandLineText(String.Empty);
            //Next, set the main command prompt back to nouns
            _commandProcessor.ForceExamine();
            //Then, call the display location information method to force the display of the long text
            DisplayLocationInformation(false);
        }

        /// <summary>
        /// Forces a look at the current location, always displaying the long text.
        /// </summary>
        public void ReplayStoryAtThisLocation()
        {
            //First, set the main command prompt back to nouns
            _commandProcessor.ForceExamine();
            //Then, call the display location information method to force the display of the long text
            DisplayLocationInformation(true);
        }

        /// <summary>
        /// Replaces the ON where applicable in the command line with a space.
        /// </summary>
        public void RemoveCommandLineOnJoiner()
        {
            _commandProcessor.Temp_CommandLine = _commandProcessor.Temp_CommandLine.Replace(_gameData.GetDefaultResponse(DefaultResponseKeys.CommandOnJoinerFull), _gameData.GetDefaultResponse(DefaultResponseKeys.SingleWordOn));
        }

        /// <summary>
        /// Starts a new game, resetting all lists.
        /// </summary>
        /// <returns>A flag denoting whether the game start was successful or not.</returns>
        public Boolean StartNewGame()
        {
            // The load result is returned, but the display and events below run whether or not it
            // succeeded.
            Boolean returnVal = LoadGameData(false, false);
            //First, set the main command prompt back to nouns
            _commandProcessor.ForceExamine();
            //Second, call the display location information method to force the display of the long text
            DisplayLocationInformation(false);
            //Third, call the location changed event to update the map location
            HandleLocationChanged();
            return returnVal;
        }

        /// <summary>
        /// An accessor method to manually add text to the output.
        /// </summary>
        /// <param name="Text">The string to add to the output.</param>
        /// <param name="Type">The type of output to add.</param>
        public void ManuallyAddText(string Text, TextType Type)
        {
            // Null or empty text is dropped without triggering a display, so no empty block
            // reaches the client.
            if ((Text != null) && (!Text.Equals(String.Empty)))
            {
                ReturnMainTextBlock.AddTextBlock(Text, Type);
                ReturnMainTextBlock.TriggerDisplayOutput();
            }
        }

        /// <summary>
        /// Public method to simulate a verb click in the interface, in this case refreshing the command line without looking for verbs.
        /// </summary>
        /// <param name="VerbClicked">The verb that was clicked in the GUI.</param>
        public void InputClickedVerb(string VerbClicked)
        {
            _commandProcessor.CheckAndUpdateVerb(VerbClicked);
            SetCommandLineText(_commandProcessor.Temp_CommandLine);
        }

        /// <summary>
        /// Public method to simulate a inventory click in the interface, in this case refreshing the command line without looking for verbs.
        /// </summary>
        /// <param name="InventoryClicked">The inventory item that was clicked in the GUI.</param>
        public void InputInventoryClicked(string InventoryClicked)
        {
            InventoryClicked = InventoryClicked.Trim();
            // A verb must be chosen before an inventory item. Otherwise the command line shows an
            // error text and no object is set.
            if (_commandProcessor.CurrentVerb.Equals(String.Empty))
            {
                SetCommandLineText(_gameData.GetDefaultResponse(DefaultResponseKeys.SelectVerbFirstError));
            }
            else
            {
                NonFixedItem objectFound = null;
                // The last item in the inventory whose name matches, ignoring case, wins. Items
                // elsewhere with the same name are ignored.
                foreach (NonFixedItem obj in _gameData.NonFixedItems.Values)
                {
                    if ((obj.GetLocation() == InventoryRoom) && InventoryClicked.Equals(obj.GetName(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        objectFound = obj;
                    }
                }
                // A name with no match leaves the command line unchanged.
                if (objectFound != null)
                {
                    _commandProcessor.CheckAndUpdateObject(objectFound, true);
                    SetCommandLineText(_commandProcessor.Temp_CommandLine);
                }
            }
        }

        /// <summary>
        /// Public method to return the unique identifiers of all locations in the game.
        /// </summary>
        /// <returns>The list of all location identifiers.</returns>
        public List<UInt16> GetAllLocationIDs()
        {
            List<UInt16> listToReturn = new List<UInt16>();
            foreach (Location location in _gameData.Locations.Values)
            {
                listToReturn.Add(location.Id);
            }
            return listToReturn;
        }

        /// <summary>
        /// Public method to simulate a main text click in the interface, in this case refreshing the command line without looking for verbs.
        /// </summary>
        /// <param name="MainWordClicked">The word that was clicked.</param>
        /// <param name="PriorWordClicked">The word before the clicked word.</param>
        /// <param name="NextWordClicked">The word after the clicked word.</param>
        /// <param name="CommitSelection">Flag to commit the word to the sentence, or just update it.</param>
        public void InputMainTextClicked(string MainWordClicked, string PriorWordClicked, string NextWordClicked, Boolean CommitSelection)
        {
            _commandProcessor.CheckAndUpdateNoun(MainWordClicked, PriorWordClicked, NextWordClicked, CommitSelection); 
            SetCommandLineText(_commandProcessor.Temp_CommandLine);
        }

        /// <summary>
        /// Public method to change the player's current location and refresh all interface elements to reflect it.
        /// </summary>
        /// <param name="NewLocation">The Unique Location Identifier to change locations to.</param>
        public void ChangeLocation(UInt16 NewLocation)
        {
            // A missing location gives null, which the check below reports.
            _gameData.Locations.TryGetValue(NewLocation, out Location tempLocationChange);
            //Make sure there is no null location
            if (tempLocationChange == null)
            {
                // Execution continues after the fatal error is raised. A null location would then
                // fail on the first member access below.
                HandleFatalError(StringLookup.DecodeString(948923704) + NewLocation.ToString() + StringLookup.DecodeString(948924222));
            }
            Trigger firstVisitEffect;
            Trigger otherEffect;
            //Run the location's effect on the first visit
            if ((tempLocationChange.FirstVisitSpecialId != 0) && (!tempLocationChange.BeenAt))
            {
                _gameData.Specials.TryGetValue(tempLocationChange.FirstVisitSpecialId, out firstVisitEffect);
                if (firstVisitEffect == null)
                {
                    HandleFatalError(StringLookup.DecodeString(948923881) + tempLocationChange.FirstVisitSpecialId.ToString() + StringLookup.DecodeString(948924222));
                }
                firstVisitEffect.Execute(_gameData);
            }
            //Otherwise run the location's other effect where one is set
            else if (tempLocationChange.OtherVisitSpecialId != 0)
            {
                _gameData.Specials.TryGetValue(tempLocationChange.OtherVisitSpecialId, out otherEffect);
                if (otherEffect == null)
                {
                    HandleFatalError(StringLookup.DecodeString(948923865) + tempLocationChange.OtherVisitSpecialId.ToString() + StringLookup.DecodeString(948924222));
                }
                otherEffect.Execute(_gameData);
            }
            //Remember the location the player came from
            _gameData.SavedLocation = _gameData.CurrentLocation;
            //Set the new current location
            _gameData.CurrentLocation = NewLocation;

            //Move the items along when both locations are flagged for it
            _gameData.Locations.TryGetValue(_gameData.SavedLocation, out Location fromLocationChange);
            // Only when both the old and the new location are flagged IsDark do the non-fixed
            // items in the old location move with the player. For example, moving from dark 12 to
            // dark 13 takes every item at 12 to 13.
            if ((fromLocationChange != null) && (tempLocationChange.IsDark && fromLocationChange.IsDark))
            {
                foreach (NonFixedItem o in _gameData.NonFixedItems.Values)
                {
                    if (o.GetLocation() == _gameData.SavedLocation)
                    {
                        o.SetLocation(NewLocation);
                    }
                }
            }

            //Set the walkthrough has been achieved to true if the player has been there
            _gameData.CompleteWalkthroughSteps(WalkthroughType.GoToLocation, _gameData.CurrentLocation);

            //Check for the end of game location and notify the client
            if (_gameData.CurrentLocation == _gameData.EndLocation)
            {
                HandleEndOfGameReached();
            }

            // redo the location display
            _commandProcessor.ForceExamine();
            DisplayLocationInformation(false);
            HandleRefreshInterface();
            HandleLocationChanged();
        }

        /// <summary>
        /// Gets a hint!
        /// </summary>
        public void GetAHint()
        {
            _commandProcessor.GetAHint();
        }

        /// <summary>
        /// Public method that is called when the player is in the deepest level of data entry in the command line and wants to cancel and return to a higher spot (or start over)
        /// </summary>
        public void CancelCommand()
        {
            //Simply set the command line to an empty string and force the text to reset back to command mode
            SetCommandLineText(String.Empty);
            //Reset the text back to default mode
            _commandProcessor.ForceExamine();
        }

        /// <summary>
        /// Local function to return the Map coordinate for the unambiguous int value passed in.
        /// </summary>
        /// <param name="LocationGiven">The unique identifier int for the location being examines for map coordinates.</param>
        /// <returns>The MapCoordinate object that describes the location in your game where a location was known.</returns>
        private MapCoordinate GetMapCoordinateByIntValue(int LocationGiven)
        {
            // A location id of 0 gives null rather than a lookup, so callers must expect a null
            // coordinate.
            if (LocationGiven != 0)
            {
                Location tempLocation = _gameData.Locations[(UInt16)LocationGiven];
                return tempLocation.Coordinate;
            }
            return null;
        }


        /// <summary>
        /// Public method to retrieve all map coordinates for all locations in the game.
        /// </summary>
        /// <returns>The list of all map coordinates in the game</returns>
        public List<MapCoordinate> GetAllMapCoordinates()
        {
            List<MapCoordinate> listToReturn = new List<MapCoordinate>();
            foreach (Location location in _gameData.Locations.Values)
            {
                listToReturn.Add(location.Coordinate);
            }
            return listToReturn;
        }

        /// <summary>
        /// Public method to retrieve all map coordinates for all locations in the game by the player's current location.
        /// </summary>
        /// <returns>The list of all map coordinates in the game</returns>
        public List<MapCoordinate> GetAllMapCoordinatesByCurrentLoc()
        {
            List<MapCoordinate> listToReturn = new List<MapCoordinate>();
            // If CurrentLocation is 0 this is null and the loop below would fail when it reads
            // MapNumber.
            MapCoordinate MapCoordinateGetter = GetMapCoordinateByIntValue(_gameData.CurrentLocation);
            foreach (Location location in _gameData.Locations.Values)
            {
                //Only show locations on the same map
                if ((MapCoordinateGetter.MapNumber == location.Coordinate.MapNumber) && (location.BeenAt))
                {
                    listToReturn.Add(location.Coordinate);
                }
            }
            return listToReturn;
        }

        /// <summary>
        /// Public method to retrieve the map coordinate for the current location.
        /// </summary>
        /// <returns>The MapCoordinate object that describes the location in your game where the player is currently.</returns>
        public MapCoordinate GetCurrentLocationMapCoordinate()
        {
            return GetMapCoordinateByIntValue(_gameData.CurrentLocation);
        }

        /// <summary>
        /// Public method to retrieve the map coordinate for the previous location.
        /// </summary>
        /// <returns>The MapCoordinate object that describes the location in your game where the player was before.</returns>
        public MapCoordinate GetPreviousLocationMapCoordinate()
        {
            return GetMapCoordinateByIntValue(_gameData.SavedLocation);
        }

        /// <summary>
        /// Public method to retrieve the vehicle text if the player is in a vehicle.
        /// </summary>
        /// <returns>The text denoting the vehicle where applicable</returns>
        public String GetVehicleText()
        {
            return _gameData.GetExitVehicleMessageText();
        }

        /// <summary>
        /// Accessor method to return a formatted string containing all of the items currently visible to the player.
        /// </summary>
        /// <returns>The general formatted string containing the different items visible to the player.</returns>
        public String GetVisibleItemsText()
        {
            return _gameData.GetVisibleItemsText();
        }

        /// <summary>
        /// Accessor method to return a formatted string containing all of the doors currently visible to the player.
        /// </summary>
        /// <returns>The general formatted string containing the different items visible to the player.</returns>
        public String GetVisibleDoorsText()
        {
            return _gameData.GetVisibleDoorsText();
        }

        /// <summary>
        /// Accessor method to return a formatted string containing all of the exits currently visible to the player.
        /// </summary>
        /// <returns>The general formatted string containing the exits visible to the player in this location.</returns>
        public String GetVisibleExitsText()
        {
            return _gameData.GetVisibleExitsText();
        }

        /// <summary>
        /// Method to save the game data to a save file while the player is running the game.
        /// </summary>
        /// <returns>A byte array which is the compressed and encoded save game file.</returns>
        public Byte[] SaveGame()
        {
            SaveGameSerializer saveHelper = new SaveGameSerializer();
            Byte[] SaveFile = saveHelper.Serialize(_gameData);
            return SaveFile;
        }

        /// <summary>
        /// Method to load the game data from a save file while the player is running the game.
        /// </summary>
        /// <param name="savedata">A byte array which is the compressed and encoded save game file.</param>
        /// <returns>A Boolean which describes whether the load was successful or not.</returns>
        public Boolean LoadGame(Byte[] savedata)
        {
            // The packaged game data is reloaded first, so the save only has to hold state applied
            // on top of the default data.
            LoadGameData(false, false);
            SaveGameSerializer saveHelper = new SaveGameSerializer();
            Boolean returnBool = saveHelper.Deserialize(_gameData, savedata);
            // On a failed deserialize the freshly reloaded data stays in place and no display or
            // event is raised.
            if(returnBool)
            {
                DisplayLocationInformation(false);
                _commandProcessor.ForceExamine();
                HandleLocationChanged();
            }
            return returnBool;
        }


        /// <summary>
        /// The mechanism that gets the main story text based on the variables set in the query.
        /// </summary>
        /// <param name="ForceLongStory">A Boolean flag telling whether the force the long story to be shown.</param>
        /// <returns>A string array of the text in a particular way.</returns>
        public String[] GetMainStoryText(Boolean ForceLongStory)
        {
            String[] returnArray;
            Location TempLocation = _gameData.Locations[_gameData.CurrentLocation];
            // The long story text comes from LongTextId and the short text from ShortTextId. Forcing
            // the long text still marks the location as visited.
            if(!TempLocation.BeenAt || ForceLongStory)
            {
                _IsNewLocation = true;
                returnArray = _gameData.GetFormattedResponseByID(TempLocation.LongTextId);
                // Set after the text is fetched, so the next visit shows the short text.
                TempLocation.BeenAt = true;
            }
            else
            {
                _IsNewLocation = false;
                returnArray = _gameData.GetFormattedResponseByID(TempLocation.ShortTextId);
            }
            return returnArray;
        }

        /// <summary>
        /// The mechanism through which all Main text block output is displayed to the player.
        /// </summary>
        /// <param name="ForceLongStory">A Boolean flag telling whether the force the long story to be shown.</param>
        public void DisplayLocationInformation(Boolean ForceLongStory)
        {
            String[] StoryText = GetMainStoryText(ForceLongStory);
            String ItemsText = GetVisibleItemsText();
            String DoorsText = GetVisibleDoorsText();
            String ExitsText = GetVisibleExitsText();
            String VehicleText = GetVehicleText();
            // Grab the story text
            ReturnMainTextBlock.ClearScreen = true;
            // Story text is an array
            foreach (String StoryLine in StoryText)
            {
                ReturnMainTextBlock.AddTextBlock(StoryLine, TextType.Story);
            }

            // If no items, doors, exits or vehicle text are here, force the output
            if ((ItemsText == String.Empty) && (DoorsText == String.Empty) & (ExitsText == String.Empty) & (VehicleText == String.Empty))
            {
                ReturnMainTextBlock.TriggerDisplayOutput();
            }
            // There are items print it, if its the last one, force the output
            if (ItemsText != String.Empty)
            {
                ReturnMainTextBlock.AddTextBlock(ItemsText, TextType.Items);
                if ((DoorsText == String.Empty) && (ExitsText == String.Empty) & (VehicleText == String.Empty))
                {
                    ReturnMainTextBlock.TriggerDisplayOutput();
                }
            }
            // There are doors print it, if its the last one, force the output
            if (DoorsText != String.Empty)
            {
                ReturnMainTextBlock.AddTextBlock(DoorsText, TextType.Doors);
                if ((ExitsText == String.Empty) && (VehicleText == String.Empty))
                {
                    ReturnMainTextBlock.TriggerDisplayOutput();
                }
            }
            // There are exits print it, if its the last one, force the output
            if (ExitsText != String.Empty)
            {
                ReturnMainTextBlock.AddTextBlock(ExitsText, TextType.Exits);
                if (VehicleText == String.Empty)
                {
                    ReturnMainTextBlock.TriggerDisplayOutput();
                }
            }
            // There is a vehicle, print it, it is always last, so force the output
            if (VehicleText != String.Empty)
            {
                ReturnMainTextBlock.AddTextBlock(VehicleText, TextType.InVehicle);
                ReturnMainTextBlock.TriggerDisplayOutput();
            }
        }

        /// <summary>
        /// The mechanism through which all typed commands are sent for processing.
        /// </summary>
        /// <param name="Input">The string that was typed that needs to be handled by the engine.</param>
        public void InputTypedCommand(String Input)
        {
            Boolean commandExecuted = false;
            // Debug commands are checked only in debug mode. Anything that does not match still
            // goes on to normal command processing.
            if (GameSettings.GetDebugMode())
            {
                // Check for the extended debug commands
                if (Input == StringLookup.DecodeString(948923788))
                {
                    //Ensure we are in standard verb mode
                    _commandProcessor.ForceExamine();
                    String returnString = String.Empty;
                    // Lists each exit as its direction and target location id on one line.
                    Dictionary<ValidDirections, UInt16> Exitslist = GetCurrentExits();
                    foreach (KeyValuePair<ValidDirections, UInt16> kvp in Exitslist)
                    {
                        returnString = returnString + kvp.Key.ToString() + StringLookup.DecodeString(948923491) + kvp.Value + StringLookup.DecodeString(948923501);
                    }
                    ReturnMainTextBlock.AddTextBlock(returnString, TextType.Response);
                    ReturnMainTextBlock.TriggerDisplayOutput();
                    commandExecuted = true;
                }
                if (Input == StringLookup.DecodeString(948923510))
                {
                    _commandProcessor.ForceExamine();
                    string returnString = String.Empty;
                    // Each door touching this location is added to the list.
                    foreach (Door door in _gameData.Doors.Values)
                    {
                        if (door.GetPrimaryLocation() == _gameData.CurrentLocation)
                        {
                            returnString = returnString + StringLookup.DecodeString(948923469) + door.GetID().ToString();
                            returnString = returnString + StringLookup.DecodeString(948923481) + _gameData.GetValidDirectionString(door.GetPrimaryDirection());
                            returnString = returnString + StringLookup.DecodeString(948923447) + _gameData.GetDoorStateString(door.GetState());
                        }
                        else if (door.GetSecondaryLocation() == _gameData.CurrentLocation)
                        {
                            returnString = returnString + StringLookup.DecodeString(948923469) + door.GetID().ToString();
                            returnString = returnString + StringLookup.DecodeString(948923402) + _gameData.GetValidDirectionString(door.GetSecondaryDirection());
                            returnString = returnString + StringLookup.DecodeString(948923447) + _gameData.GetDoorStateString(door.GetState());
                        }
                    }
                    ReturnMainTextBlock.AddTextBlock(returnString, TextType.Response);
                    ReturnMainTextBlock.TriggerDisplayOutput();
                    commandExecuted = true;
                }
                // Perform all other functions
                String[] stringArray = Input.Split(' ');
                // Two-word commands are checked here. Numeric tokens are parsed as UInt16 only after
                // IsInteger has accepted them, so an integer outside 0..65535 is not parsed.
                if (stringArray.Length == 2)
                {
                    UInt16 tempID = 0;
                    // Check for teleports
                    if (stringArray[0].Equals(StringLookup.DecodeString(948923626)))
                    {
                        Boolean IsNumeric = InternalFunctions.IsInteger(stringArray[1]);
                        if (IsNumeric)
                        {
                            tempID = UInt16.Parse(stringArray[1]);
                            _gameData.Locations.TryGetValue(tempID, out Location TempLocation);
                            // ChangeLocation runs before CancelCommand, so the command line is
                            // cleared after the move's own display.
                            if (TempLocation != null)
                            {
                                ChangeLocation(tempID);
                                commandExecuted = true;
                                this.CancelCommand();
                            }
                        }
                    }
                    if (stringArray[0].Equals(StringLookup.DecodeString(948923636)))
                    {
                        Boolean IsNumeric = InternalFunctions.IsInteger(stringArray[1]);
                        if (IsNumeric)
                        {
                            tempID = UInt16.Parse(stringArray[1]);
                            // Item id 0 is skipped before the lookup.
                            if (tempID != 0)
                            {
                                _gameData.NonFixedItems.TryGetValue(tempID, out NonFixedItem Item);
                                if (Item != null)
                                {
                                    String returnItemString = StringLookup.DecodeString(948923590) + Item.GetName() + StringLookup.DecodeString(948923608) + Item.GetLocation().ToString();
                                    ReturnMainTextBlock.AddTextBlock(returnItemString, TextType.Response);
                                    ReturnMainTextBlock.TriggerDisplayOutput();
                                    commandExecuted = true;
                                    this.CancelCommand();
                                }
                            }
                        }
                    }
                }
            }
            //If not a debug command, just send the text to the command processor as it if were a main text block click without commit, allowing the engine to deal with it
            if (!commandExecuted)
            {
                _commandProcessor.HandleFreeFormInput(Input);
                SetCommandLineText(_commandProcessor.Temp_CommandLine);
            }
        }

        /// <summary>
        /// The mechanism through which all main text block selections are sent for processing.
        /// </summary>
        /// <param name="InString">The string that was typed that needs to be handled by the engine, based off of selection.</param>
        /// <param name="SelectionStart">The position in the string the start of the selection was clicked.</param>
        /// <param name="CommitSelection">Flag to commit the word to the sentence, or just update it.</param>
        public void InputMainTextClickedBySelection(string InString, int SelectionStart, bool CommitSelection)
        {
            //First, add final to the end to make sure we capture everything
            InString = InString += StringLookup.DecodeString(948923568);

            //Split the string into segments based on a lot of different characters
            char[] splitCharArray = { '.', ',', ':', '!', '?', ';', '(', ')', ' ', '\'', '\n', '\t', '\r', '\\', '"' };
            // Walks the text one character at a time, collecting words between separator
            // characters. Words that end before SelectionStart replace PriorWordValue in turn, the
            // first word completed at or after it is the clicked word, and the next one is
            // NextWordValue.
            StringBuilder SBWord = new StringBuilder();
            Int32 iterator = 0;
            String ThisVal = String.Empty;
            String PriorWordValue = String.Empty;
            String LastClickedValue = String.Empty;
            String NextWordValue = String.Empty;
            #region Substring Feature
            // A selection at or past the end, including the added suffix, gives no word and no
            // change.
            if (SelectionStart < InString.Length)
            {
                do
                {
                    Boolean splitCharHit = false;
                    foreach (Char c in splitCharArray)
                    {
                        // ToCharArray copies the whole string on each test, so this loop's cost
                        // grows with the square of the text length.
                        if (InString.ToCharArray()[iterator] == c)
                        {
                            splitCharHit = true;
                        }
                    }
                    if (splitCharHit)
                    {
                        // Two separators in a row give an empty word, which the check below
                        // ignores, so runs of spaces or punctuation do not count as words.
                        ThisVal = SBWord.ToString();
                        SBWord = new StringBuilder();
                    }
                    else
                    {
                        SBWord.Append(InString.ToCharArray()[iterator]);
                    }

                    if (!ThisVal.Equals(String.Empty))
                    {
                        if (iterator < SelectionStart)
                        {
                            PriorWordValue = ThisVal;
                            ThisVal = String.Empty;
                        }
                        else if (LastClickedValue.Equals(String.Empty))
                        {
                            LastClickedValue = ThisVal;
                            ThisVal = String.Empty;
                        }
                        else if (NextWordValue.Equals(String.Empty))
                        {
                            NextWordValue = ThisVal;
                            ThisVal = String.Empty;
                        }
                    }
                    iterator = iterator + 1;
                } while ((iterator < InString.Length) && (NextWordValue.Equals(String.Empty)));
                #endregion Substring Feature
                // At this point, iterator is the end of the string
                // Prior word contains the start of the last word selection
                // last clicked word is the currently clicked on word, we want to check it
                // NextWord is the end of the selection, if it exists
                if (!LastClickedValue.Equals(String.Empty))
                {
                    _commandProcessor.CheckAndUpdateNoun(LastClickedValue, PriorWordValue, NextWordValue, CommitSelection);
                    SetCommandLineText(_commandProcessor.Temp_CommandLine);
                }
            }
        }

        /// <summary>
        /// Public method to return the list of all visible doors.
        /// </summary>
        /// <returns>The collection of strings describing visible doors.</returns>
        public List<String> GetVisibleDoorsStrings()
        {
            return _gameData.GetVisibleDoorStrings();
        }

        /// <summary>
        /// Public method to return the list of all visible doors connecting to the player's current location.
        /// </summary>
        /// <returns>The dictionary of all valid directions and doors assigned to them</returns>
        public Dictionary<ValidDirections, String> GetVisibleDoors()
        {
            return _gameData.GetVisibleDoors();
        }

        /// <summary>
        /// Public method to return the list of all visible exits.
        /// </summary>
        /// <returns>The Dictionary of valid directions and corresponding unique identifiers for the exits.</returns>
        public Dictionary<ValidDirections, UInt16> GetCurrentExits()
        {
            return _gameData.GetCurrentExits();
        }

        /// <summary>
        /// Public method to return the list of all visible doors and exits.
        /// </summary>
        /// <returns>The Dictionary of valid directions and corresponding descriptions for the doors and exits.</returns>
        public Dictionary<ValidDirections, String> GetVisibleDoorsAndExits()
        {
            return _gameData.GetVisibleDoorsAndExits();
        }
    }
}
