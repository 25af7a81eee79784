/*
 * Holds one game's world state (locations, doors, items, response texts and walkthrough steps) in
 * ushort-keyed dictionaries and turns it into player-facing text. Most strings come from
 * DefaultResponses through GetDefaultResponse. Their templates are filled by replacing bracketed
 * placeholders such as [OBJECTLIST], [DIRECTION], [STATE] or [EXITLIST]. CurrentLocation is the
 * shared state behind item visibility, door and exit queries. GetCurrentExits and
 * GetExitVehicleMessageText index Locations by it and throw when it is absent. Exit lists start in
 * GetCurrentExits, which merges the location's exit numbers with GetListOfDoors, and list
 * sentences share one comma-and-'and' joining pattern.
 */
using System.Collections.Generic;
using System.Linq;
using DraleVan.UserHelp;
using System;

namespace DraleVan
{

	public class GameDataClass
	{
		/// <summary>
		/// Location id the player is in. Item visibility, GetListOfDoors and GetCurrentExits all
		/// filter against it, so it must be a key in Locations before exit or vehicle text is
		/// requested.
		/// </summary>
		internal ushort CurrentLocation;
		internal ushort SavedLocation;
		internal ushort StartingLocation;
		internal ushort EndLocation;
		internal string Title;
		internal Dictionary<ushort, FixedItem> FixedItems;
		internal Dictionary<ushort, NonFixedItem> NonFixedItems;
		internal Dictionary<ushort, Location> Locations;
		internal Dictionary<ushort, Door> Doors;
		internal Dictionary<ushort, Trigger> Specials;
		internal Dictionary<ushort, ExchangeGroup> Scripts;
        internal Dictionary<ushort, Hint> Hints;
		/// <summary>
		/// Game-specific texts read by GetFormattedResponseByID, where any '&lt;' in an entry
		/// splits it into separate parts.
		/// </summary>
		internal Dictionary<ushort, string> Responses;
		/// <summary>
		/// Template texts keyed by the ushort value of a DefaultResponseKeys member;
		/// GetDefaultResponse reads them and throws when a key is missing, so every key the methods
		/// below use must be loaded.
		/// </summary>
		internal Dictionary<ushort, string> DefaultResponses;
		/// <summary>
		/// CompleteWalkthroughSteps matches steps by their own type and number fields, not by this
		/// dictionary key.
		/// </summary>
		public Dictionary<ushort,UserHelp.WalkthroughItem> WalkthroughList;

		/// <summary>
		/// Starts with empty tables and CurrentLocation 1, so location 1 must be added to Locations
		/// before GetCurrentExits or GetExitVehicleMessageText runs, or the indexer throws.
		/// </summary>
		public GameDataClass ()
		{
			CurrentLocation = 1;
			SavedLocation = 1;
			StartingLocation = 1;
			Title = string.Empty ;
			EndLocation = 0;
			FixedItems = new Dictionary<ushort, FixedItem>();
			NonFixedItems = new Dictionary<ushort, NonFixedItem>();
			Locations = new Dictionary<ushort, Location>();
			Doors = new Dictionary<ushort, Door>();
			Specials = new Dictionary<ushort, Trigger>();
			Scripts = new Dictionary<ushort, ExchangeGroup>();
            Hints = new Dictionary<ushort, Hint>();
			Responses = new Dictionary<ushort, string>();
			DefaultResponses = new Dictionary<ushort, string>();
			WalkthroughList = new Dictionary<ushort,UserHelp.WalkthroughItem>();
		}

		/// <summary>
		/// Gets the locations that have been visited
		/// </summary>
		/// <returns>A list of all visited locations</returns>
		public List<ushort> GetAllVisitedLocations()
		{
			List<ushort> locations = new List<ushort> ();

			// Ids come out in the enumeration order of Locations; with no visited location the
			// result is an empty list, never null.
			foreach (Location l in Locations.Values) {
				if(l.BeenAt)
				{
					locations.Add(l.Id);
				}
			}

			return locations;
		}

        //- Marks each walkthrough step of the given type and number as completed
        internal void CompleteWalkthroughSteps(WalkthroughType vType, ushort vNumber)
        {
            // The loop does not stop at the first match, so every step sharing the type and number
            // is completed; with no match nothing changes.
            foreach (UserHelp.WalkthroughItem w in WalkthroughList.Values)
            {
                if ((w.walkthroughType == vType) && (w.number == vNumber))
                {
                    w.completed = true;
                }
            }
        }

        //- Gets a response split into its parts on '<'
        public string[] GetFormattedResponseByID(ushort vID)
        {
            // Id 0 yields null instead of an array, so callers must handle a null result.
            if (vID == 0) { return null; }

            // Any other id that is not in Responses makes the indexer throw KeyNotFoundException.
            string response = Responses[vID];
            // For example "Hello<World" gives ["Hello", "World"], and text with no '<' gives a
            // one-element array holding the whole entry.
            string[] arr = response.Split('<');

            return arr;
        }


        /// <summary>
        /// Lists every non-fixed item whose location is the inventory location, whatever
        /// CurrentLocation is; fixed items are not checked at all.
        /// </summary>
        public List<string> GetInventoryStrings()
        {
            List<string> list = new List<string>();

            foreach (NonFixedItem o in NonFixedItems.Values)
            {
                // The inventory location holds what the player carries; such items are never at
                // CurrentLocation.
                if (o.GetLocation() == (ushort)SpecialLocation.Inventory)
                {
                    list.Add(o.GetName());
                }
            }

            return list;

        }

        //- Get a list of names for the items visible in the current location
        public List<string> GetVisibleItemStrings()
        {
            List<string> list = new List<string>();

            bool passesTest;

            foreach (FixedItem o in FixedItems.Values)
            {
                passesTest = false;
                // Fixed items must pass both tests, not hidden and at CurrentLocation, while the
                // non-fixed loop below has no hidden check; fixed names come first in the list.
                if (!o.GetIsHidden() && o.IsItemAtLocation(CurrentLocation))
                {
                    passesTest = true;
                }
                if (passesTest)
                {
                    list.Add(o.GetName());
                }
            }

            // Non-fixed items follow the fixed ones here, the reverse of the order
            // GetVisibleItemsText uses.
            foreach (NonFixedItem o in NonFixedItems.Values)
            {
                if (o.IsItemAtLocation(CurrentLocation))
                {
                    list.Add(o.GetName());
                }
            }

            return list;
        }

        public List<string> GetVisibleExitsStrings()
        {
            // GetCurrentExits has already dropped directions blocked by a non-open door, so only
            // passable exits become strings, each through the VisibleExit templates.
            Dictionary<ValidDirections, ushort> exits = GetCurrentExits();

            List<string> exitsAsStrings = new List<string>();

            foreach (ValidDirections key in exits.Keys)
            {
                exitsAsStrings.Add(GetExitDirectionString(key));
            }

            return exitsAsStrings;
        }

        //- Gets the visible doors as a list of direction
        public List<string> GetVisibleDoorStrings()
        {
            List<string> doors = new List<string>();

            // false leaves out invisible doors, so hidden doors never get a button text here.
            List<BasicDoor> rawDoorList = GetListOfDoors(false);

            foreach (BasicDoor d in rawDoorList)
            {
                // The template is fetched again for each door and its [DIRECTION] and [STATE] are
                // filled. A state outside Open, Closed, Locked and Stuck gives null from
                // GetDoorStateString, and string.Replace with a null new value simply removes the
                // placeholder.
                string s = GetDefaultResponse(DefaultResponseKeys.DoorButtonText);

                // The direction word comes from the VisibleExit keys through
                // GetValidDirectionString, not from the VisibleDoor keys used for BasicDoor names.
                string directionString = GetValidDirectionString(d.GetDirection());
                string stateString = GetDoorStateString(d.GetState());

                s = s.Replace("[DIRECTION]", directionString);
                s = s.Replace("[STATE]", stateString);

                doors.Add(s);
            }

            return doors;

        }


        #region Get default responses

        /// <summary>
        /// Looks up the default reply for a command aimed at a fixed or non-fixed item, each item
        /// type having its own set of twelve keys. Any other command or item type leaves response
        /// null, so callers must handle null.
        /// </summary>
        public string GetDefaultResponseByCommand(ValidCommands vCommand, ItemType vItemType)
        {
            string response = null;

            switch (vItemType)
            {
                case ItemType.FixedItem:
                    switch (vCommand)
                    {
                        case ValidCommands.Take:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemTakeDefault);
                            break;
                        case ValidCommands.Drop:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemDropDefault);
                            break;
                        case ValidCommands.Examine:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemExamineDefault);
                            break;
                        case ValidCommands.Enter:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemEnterDefault);
                            break;
                        case ValidCommands.Exit:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemExitDefault);
                            break;
                        case ValidCommands.Open:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemOpenDefault);
                            break;
                        case ValidCommands.Close:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemCloseDefault);
                            break;
                        case ValidCommands.Lock:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemLockDefault);
                            break;
                        case ValidCommands.Unlock:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemUnlockDefault);
                            break;
                        case ValidCommands.Use:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemUseDefault);
                            break;
                        case ValidCommands.Climb:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemClimbDefault);
                            break;
                        case ValidCommands.Move:
                            response = GetDefaultResponse(DefaultResponseKeys.FixedItemMoveDefault);
                            break;
                        default:
                            //- nothing
                            break;
                    }
                    break;
                case ItemType.NonFixedItem:
                    switch (vCommand)
                    {
                        case ValidCommands.Take:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemTakeDefault);
                            break;
                        case ValidCommands.Drop:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemDropDefault);
                            break;
                        case ValidCommands.Examine:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemExamineDefault);
                            break;
                        case ValidCommands.Enter:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemEnterDefault);
                            break;
                        case ValidCommands.Exit:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemExitDefault);
                            break;
                        case ValidCommands.Open:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemOpenDefault);
                            break;
                        case ValidCommands.Close:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemCloseDefault);
                            break;
                        case ValidCommands.Lock:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemLockDefault);
                            break;
                        case ValidCommands.Unlock:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemUnlockDefault);
                            break;
                        case ValidCommands.Use:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemUseDefault);
                            break;
                        case ValidCommands.Climb:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemClimbDefault);
                            break;
                        case ValidCommands.Move:
                            response = GetDefaultResponse(DefaultResponseKeys.NonFixedItemMoveDefault);
                            break;
                        default:
                            //- nothing
                            break;
                    }
                    break;
                default:
                    //-nothing
                    break;
            }

            return response;
        }


        //- Gets the defalut response from the default responses list based on a key
        public string GetDefaultResponse(DefaultResponseKeys vResponseKey)
        {
            // The enum member is cast to its ushort value to form the key; a key missing from
            // DefaultResponses throws KeyNotFoundException rather than returning null.
            string response = DefaultResponses[(ushort)vResponseKey];

            string outValue = null;

            // A stored null is passed back as null; otherwise every [ITEMNAME] placeholder is
            // removed, so no text returned by this method still holds it.
            if (response != null)
            {
                outValue = response.Replace("[ITEMNAME]", "");
            }
            
            return outValue;
        }

        public string GetVisibleItemsText()
        {
            List<Item> itemList = new List<Item>();


            //- Get a list of the items in the item tables

            foreach (NonFixedItem item in NonFixedItems.Values)
            {
                // Non-fixed items only need to be at CurrentLocation; they are listed first,
                // before the unhidden fixed items gathered below.
                if (item.IsItemAtLocation(CurrentLocation))
                {
                    itemList.Add(item);
                }
            }

            foreach (FixedItem item in FixedItems.Values)
            {
                if (item.IsItemAtLocation(CurrentLocation) && !item.GetIsHidden())
                {
                    itemList.Add(item);
                }
            }

            string response = GetDefaultResponse(DefaultResponseKeys.YouSeePrefix);

            // The joined list from GetFormattedSentenceWithItems starts with a space, so the empty
            // case puts a space before NothingOfInterest to keep the same spacing. For example,
            // two items give [OBJECTLIST] = " phrase1 and phrase2", where each phrase comes from
            // the item's grammar template.
            if (itemList.Count() != 0)
            {
                response = response.Replace("[OBJECTLIST]", GetFormattedSentenceWithItems(itemList));
            }
            else
            {
                response = response.Replace("[OBJECTLIST]", " " + GetDefaultResponse(DefaultResponseKeys.NothingOfInterest));
            }

            return response;
            
        }

        public string GetExamineKeyText(List<int> vKeyIDs)
        {
            List<Item> itemList = new List<Item>();

            // Each id is compared with GetID of every non-fixed item, so the list follows the
            // order of vKeyIDs. An id with no item is skipped, and a repeated id adds the item
            // again.
            foreach (int id in vKeyIDs)
            {
                foreach (NonFixedItem item in NonFixedItems.Values)
                {
                    if (item.GetID() == id)
                    {
                        itemList.Add(item);
                    }
                }
            }
            


            string response = GetDefaultResponse(DefaultResponseKeys.ExamineKeyMessage);

            // [NUMBERKEYS] counts the ids passed in, not the items found, so an id with no
            // matching item still counts.
            response = response.Replace("[NUMBERKEYS]", vKeyIDs.Count.ToString());

            // With no ids the plural word fills [KEYS] and no list is added. Otherwise ":<" and
            // the joined item list are appended, and [KEYS] takes the singular word only for
            // exactly one id. For example, ids {3, 7} that are both found give the template with
            // "2", then ":< A and B", the plural word, and a final ".".
            switch (vKeyIDs.Count)
            {
                case 0:
                    response = response.Replace("[KEYS]", GetDefaultResponse(DefaultResponseKeys.SingleWordKeys));
                    break;
                default:
                    response += ":<";
                    response += GetFormattedSentenceWithItems(itemList);
                    if (vKeyIDs.Count == 1)
                    {
                        response = response.Replace("[KEYS]", GetDefaultResponse(DefaultResponseKeys.SingleWordKey));
                    }
                    else
                    {
                        response = response.Replace("[KEYS]", GetDefaultResponse(DefaultResponseKeys.SingleWordKeys));
                    }
                    break;
            }

            // The full stop is added in every branch, including the zero-id case.
            response += ".";

            return response;
        }

        //- Gets a string that represents the doors visible from within a particular location
        public string GetVisibleDoorsText()
        {
            string response = string.Empty;
            
            // Only visible doors are described; with none, the result is an empty string rather
            // than the message template.
            List<BasicDoor> doorList = GetListOfDoors(false);
            if (doorList.Count != 0)
            {
                //- String start
                response = GetDefaultResponse(DefaultResponseKeys.VisibleDoorsMessage);

                //- Loop through all visible doors
                string s = string.Empty;
                for (int i = 0; i < doorList.Count; i++)
                {
                    // Only an Open door uses the open-door text; Closed, Locked and Stuck doors
                    // all use the closed-door text.
                    string door = GetDefaultResponse(DefaultResponseKeys.VisibleClosedDoor);
                    if (doorList[i].GetState() == DoorState.Open)
                    {
                        door = GetDefaultResponse(DefaultResponseKeys.VisibleOpenDoor);
                    }

                    string direction = GetValidDirectionString(doorList[i].GetDirection());
                    door = door.Replace("[DIRECTION]", direction);

                    // Joining rule: a comma before each middle entry, the SingleWordAnd word
                    // before the last entry when there are two or more, and a space before every
                    // entry. Three doors give " A, B and C", two give " A and B", and one gives "
                    // A".
                    if (i < doorList.Count - 1 && i > 0)
                    {
                        s += ",";
                    }
                    if (i == doorList.Count - 1 && i > 0)
                    {
                        s += " ";
                        s += GetDefaultResponse(DefaultResponseKeys.SingleWordAnd);
                    }
                    s += " ";
                    s += door;
                }

                // [STATE] here receives the whole joined door list, not a single door's state.
                response = response.Replace("[STATE]", s);
            }

            return response;
        }

        //- Gets a string that represents the exits visible from within a particular location
        public string GetVisibleExitsText()
        {
            string response = GetDefaultResponse(DefaultResponseKeys.VisibleExitsMessage);

            // The exit keys are copied into a list so the joining loop can index them and tell
            // which entry is last.
            Dictionary<ValidDirections, ushort> exitsDictionary = GetCurrentExits();
            List<ValidDirections> exitsArray = new List<ValidDirections>();
            foreach (ValidDirections dir in exitsDictionary.Keys)
            {
                exitsArray.Add(dir);
            }

            string s = string.Empty;
            if (exitsArray.Count == 0)
            {
                // No open exits gives the none word, with a leading space as in the list case.
                response = response.Replace("[EXITLIST]", " " + GetDefaultResponse(DefaultResponseKeys.SingleWordNone));
            }
            else
            {
                // Uses the same joining rule as GetVisibleDoorsText, so North and Up exits give "
                // north-word and up-word", each word taken from its VisibleExit template.
                for (int i = 0; i < exitsArray.Count; i++)
                {
                    if (i < exitsArray.Count - 1 && i > 0)
                    {
                        s += ",";
                    }
                    if (i == exitsArray.Count - 1 && i > 0)
                    {
                        s += " ";
                        s += GetDefaultResponse(DefaultResponseKeys.SingleWordAnd);
                    }
                    s += " ";
                    s += GetExitDirectionString(exitsArray[i]);
                }
                response = response.Replace("[EXITLIST]", s);
            }

            return response;
        }

        /// <summary>
        /// Directions outside the six give null here, whereas GetValidDirectionString returns
        /// Constants.STRINGREPLACE for them; both read the same VisibleExit keys for the six
        /// directions.
        /// </summary>
        public string GetExitDirectionString(ValidDirections vDirection)
        {
            string response = null;

            switch (vDirection)
            {
                case ValidDirections.North:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitNorth);
                    break;
                case ValidDirections.South:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitSouth);
                    break;
                case ValidDirections.East:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitEast);
                    break;
                case ValidDirections.West:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitWest);
                    break;
                case ValidDirections.Up:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitUp);
                    break;
                case ValidDirections.Down:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitDown);
                    break;
                default:
                    break;
            }


            return response;
        }

        public string GetExitVehicleMessageText()
        {
            string response = string.Empty;

            // Throws KeyNotFoundException when CurrentLocation is not in Locations.
            Location localLocation = Locations[CurrentLocation];

            // The message is built only in a vehicle location that can be exited, with
            // [VEHICLENAME] set to that location's Name; otherwise the empty string is returned.
            if (localLocation.IsVehicle && localLocation.CanBeExited)
            {
                response = GetDefaultResponse(DefaultResponseKeys.ExitVehicleMessage);

                response = response.Replace("[VEHICLENAME]", localLocation.Name);
            }


            return response;
        }

        public string GetInvalidCommandError(string vCommandUsed)
        {
            string response = GetDefaultResponse(DefaultResponseKeys.InvalidCommandError);

            response = response.Replace("[VEHICLENAME]", vCommandUsed);

            return response;
        }

        /// <summary>
        /// Fills MultipleMatchMain. [ITEMONE] gets "verb firstItem", [ADDITIONALITEMS] gets one
        /// MultipleMatchAdditionalItem text per later item with its [ACTION] set to "verb item",
        /// and [VERB] gets "verb actualCommand".
        /// </summary>
        public string GetMultipleMatchErrorString(List<string> vItemPossibilities, string vActualCommand, string vVerbUsed)
        {
            string response = GetDefaultResponse(DefaultResponseKeys.MultipleMatchMain);

            string firstItemString = string.Empty;
            string additionalItemsString = string.Empty;

            foreach (string item in vItemPossibilities)
            {
                // firstItemString is empty only before the first item, because afterwards it holds
                // at least the added space; with an empty list [ITEMONE] stays in the text.
                if (firstItemString == string.Empty)
                {
                    firstItemString = vVerbUsed;
                    firstItemString += " ";
                    firstItemString += item;
                    response = response.Replace("[ITEMONE]", firstItemString);
                }
                else
                {
                    string itemString = " " + GetDefaultResponse(DefaultResponseKeys.MultipleMatchAdditionalItem);
                    string actionString = vVerbUsed;
                    actionString += " ";
                    actionString += item;
                    itemString = itemString.Replace("[ACTION]", actionString);

                    additionalItemsString += itemString;
                }
            }

            // For example, items "red box" and "blue box" with verb "take" and command "box" give
            // [ITEMONE] "take red box", one additional text whose [ACTION] is "take blue box", and
            // [VERB] "take box".
            response = response.Replace("[ADDITIONALITEMS]", additionalItemsString);
            string verbString = vVerbUsed;
            verbString += " ";
            verbString += vActualCommand;
            response = response.Replace("[VERB]", verbString);

            return response;
        }

        #endregion


        #region Get and set enumerated type strings

        //- Converts a value in ValidCommands into a string for response definitions
        public string GetValidCommandString(ValidCommands vValidCommand)
        {
            // Values outside the twelve listed commands return Constants.STRINGREPLACE, which
            // ValidCommandsToArray treats as its stop marker.
            string response = null;

            switch (vValidCommand)
            {
                case ValidCommands.Climb:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandClimb);
                    break;
                case ValidCommands.Close:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandClose);
                    break;
                case ValidCommands.Drop:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandDrop);
                    break;
                case ValidCommands.Enter:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandEnter);
                    break;
                case ValidCommands.Examine:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandExamine);
                    break;
                case ValidCommands.Exit:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandExit);
                    break;
                case ValidCommands.Lock:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandLock);
                    break;
                case ValidCommands.Move:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandMove);
                    break;
                case ValidCommands.Open:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandOpen);
                    break;
                case ValidCommands.Take:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandTake);
                    break;
                case ValidCommands.Unlock:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandUnlock);
                    break;
                case ValidCommands.Use:
                    response = GetDefaultResponse(DefaultResponseKeys.CommandUse);
                    break;
                default:
                    response = Constants.STRINGREPLACE;
                    break;
            }

            return response;
        }


        /// <summary>
        /// The typed direction words come from the VisibleExit templates. Any other value returns
        /// Constants.STRINGREPLACE, the stop marker ValidDirectionsToArray relies on.
        /// </summary>
        public string GetValidDirectionString(ValidDirections vValidDirection)
        {
            string response = null;

            switch (vValidDirection)
            {
                case ValidDirections.Down:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitDown);
                    break;
                case ValidDirections.East:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitEast);
                    break;
                case ValidDirections.North:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitNorth);
                    break;
                case ValidDirections.South:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitSouth);
                    break;
                case ValidDirections.Up:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitUp);
                    break;
                case ValidDirections.West:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleExitWest);
                    break;
                default:
                    response = Constants.STRINGREPLACE;
                    break;
            }

            return response;
        }

        public string GetDoorStateString(DoorState vDoorState)
        {
            // States outside the four listed give null.
            string text = null;

            switch (vDoorState)
            {
                case DoorState.Open:
                    text = GetDefaultResponse(DefaultResponseKeys.SingleWordOpen);
                    break;
                case DoorState.Closed:
                    text = GetDefaultResponse(DefaultResponseKeys.SingleWordClosed);
                    break;
                case DoorState.Locked:
                    text = GetDefaultResponse(DefaultResponseKeys.SingleWordLocked);
                    break;
                case DoorState.Stuck:
                    text = GetDefaultResponse(DefaultResponseKeys.SingleWordStuck);
                    break;
                default:
                    break;
            }

            return text;
        }

        #endregion


        #region Get door/exit helpers

        //- Gets a list of all doors that are visible in this location
        public List<BasicDoor> GetListOfDoors(bool vIncludeInvisible)
        {
            // Each door joins two locations, and the side matching CurrentLocation decides which
            // direction the BasicDoor faces. The primary side is tested first, so a door with both
            // sides here is listed once, with its primary direction.
            List<BasicDoor> list = new List<BasicDoor>();

            foreach (Door door in Doors.Values)
            {
                if (door.GetPrimaryLocation() == CurrentLocation)
                {
                    // The test reduces to visible or vIncludeInvisible: invisible doors appear
                    // only when the caller asks for them, as GetCurrentExits does.
                    if (door.GetVisible() || (!door.GetVisible() && vIncludeInvisible != false))
                    {
                        BasicDoor d = new BasicDoor(door.GetPrimaryDirection(), door.GetState(), door.GetVisible());
                        // The name is the VisibleDoor text for that side's direction, or null for
                        // a direction outside the six.
                        d.SetName(GetDoorDirectionString(door.GetPrimaryDirection()));
                        list.Add(d);
                    }
                }
                else if (door.GetSecondaryLocation() == CurrentLocation)
                {
                    if (door.GetVisible() || (!door.GetVisible() && vIncludeInvisible != false))
                    {
                        BasicDoor d = new BasicDoor(door.GetSecondaryDirection(), door.GetState(), door.GetVisible());
                        d.SetName(GetDoorDirectionString(door.GetSecondaryDirection()));
                        list.Add(d);

                    }
                }
            }

            return list;
        }

        //- Returns a list of all exits from the current location
        public Dictionary<ValidDirections, ushort> GetCurrentExits()
        {
            Dictionary<ValidDirections, ushort> exits = new Dictionary<ValidDirections, ushort>();

            // Throws KeyNotFoundException when CurrentLocation is not in Locations.
            Location localLocation = Locations[CurrentLocation];

            ushort north = 0;
            ushort south = 0;
            ushort east = 0;
            ushort west = 0;
            ushort up = 0;
            ushort down = 0;

            // Exit values of 9950 or more are not kept, so they count as no exit, the same as 0.
            if (localLocation.NorthExit < 9950)
            {
                north = localLocation.NorthExit;
            }
            if (localLocation.SouthExit < 9950)
            {
                south = localLocation.SouthExit;
            }
            if (localLocation.EastExit < 9950)
            {
                east = localLocation.EastExit;
            }
            if (localLocation.WestExit < 9950)
            {
                west = localLocation.WestExit;
            }
            if (localLocation.UpExit < 9950)
            {
                up = localLocation.UpExit;
            }
            if (localLocation.DownExit < 9950)
            {
                down = localLocation.DownExit;
            }
            

            // Doors are fetched with invisible ones included, so even a door the player cannot see
            // blocks its direction unless it is Open. For example, NorthExit 5, a closed south
            // door over SouthExit 8 and EastExit 9960 leave only North → 5.
            foreach (BasicDoor door in GetListOfDoors(true))
            {
                if (door.GetState() != DoorState.Open)
                {
                    switch (door.GetDirection())
                    {
                        case ValidDirections.North:
                            north = 0;
                            break;
                        case ValidDirections.South:
                            south = 0;
                            break;
                        case ValidDirections.East:
                            east = 0;
                            break;
                        case ValidDirections.West:
                            west = 0;
                            break;
                        case ValidDirections.Up:
                            up = 0;
                            break;
                        case ValidDirections.Down:
                            down = 0;
                            break;
                        default:
                            //- Nothing
                            break;
                    }
                }
            }

            // Only nonzero destinations are added, in the order North, South, East, West, Up,
            // Down.
            if (north != 0)
            {
                exits.Add(ValidDirections.North, north);
            }
            if (south != 0)
            {
                exits.Add(ValidDirections.South, south);
            }
            if (east != 0)
            {
                exits.Add(ValidDirections.East, east);
            }
            if (west != 0)
            {
                exits.Add(ValidDirections.West, west);
            }
            if (up != 0)
            {
                exits.Add(ValidDirections.Up, up);
            }
            if (down != 0)
            {
                exits.Add(ValidDirections.Down, down);
            }

            return exits;
        }

        //- Works like GetVisibleDoors with the addition of a complete list of exits
        public Dictionary<ValidDirections, string> GetVisibleDoorsAndExits()
        {
            // Starts with each passable exit's destination id as text, for example North → "12".
            Dictionary<ValidDirections, ushort> exitsDictionary = GetCurrentExits();
            Dictionary<ValidDirections, string> returnDictionary = new Dictionary<ValidDirections, string>();
            foreach (KeyValuePair<ValidDirections, ushort> kvp in exitsDictionary)
            {
                returnDictionary.Add(kvp.Key, kvp.Value.ToString());
            }

            List<BasicDoor> doorList = GetListOfDoors(false);

            foreach (BasicDoor d in doorList)
            {
                string s = GetDefaultResponse(DefaultResponseKeys.DoorButtonText);

                string directionString = GetValidDirectionString(d.GetDirection());
                string stateString = GetDoorStateString(d.GetState());

                s = s.Replace("[DIRECTION]", directionString);
                s = s.Replace("[STATE]", stateString);

                // The indexer is used instead of Add. A visible open door overwrites its exit
                // entry, and a visible non-open door, whose direction GetCurrentExits left out,
                // adds a new one. Every direction with a visible door therefore ends with door
                // text.
                returnDictionary[d.GetDirection()] = s;
            }
            return returnDictionary;
        }

        //- Gets the visible doors as a list of direction,states
        public Dictionary<ValidDirections, string> GetVisibleDoors()
        {
            Dictionary<ValidDirections, string> doors = new Dictionary<ValidDirections, string>();

            List<BasicDoor> rawDoorList = GetListOfDoors(false);

            foreach (BasicDoor d in rawDoorList)
            {
                string s = GetDefaultResponse(DefaultResponseKeys.DoorButtonText);

                string directionString = GetValidDirectionString(d.GetDirection());
                string stateString = GetDoorStateString(d.GetState());

                s = s.Replace("[DIRECTION]", directionString);
                s = s.Replace("[STATE]", stateString);

                // Add throws ArgumentException if two visible doors at CurrentLocation face the
                // same direction, while GetVisibleDoorsAndExits would keep the later one.
                doors.Add(d.GetDirection(), s);
            }

            return doors;
        }

        public string GetDoorDirectionString(ValidDirections vDirection)
        {
            string response = null;

            switch (vDirection)
            {
                case ValidDirections.North:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleDoorNorth);
                    break;
                case ValidDirections.South:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleDoorSouth);
                    break;
                case ValidDirections.East:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleDoorEast);
                    break;
                case ValidDirections.West:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleDoorWest);
                    break;
                case ValidDirections.Up:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleDoorUp);
                    break;
                case ValidDirections.Down:
                    response = GetDefaultResponse(DefaultResponseKeys.VisibleDoorDown);
                    break;
                default:
                    //- Nothing
                    break;
            }

            return response;
        }

        #endregion


        #region Item string helpers

        //- Gets a string for a given grammar
        public string GetFormattedItemNameString(Item vItem)
        {
            string s = null;

            DefaultResponseKeys grammarKey;
            // Each Grammar value has its own template key; any value not listed falls back to
            // GrammarA.
            switch (vItem.GetGrammar())
            {
                case Grammar.Custom1:
                    grammarKey = DefaultResponseKeys.GrammarCustom1;
                    break;
                case Grammar.Custom2:
                    grammarKey = DefaultResponseKeys.GrammarCustom2;
                    break;
                case Grammar.Custom3:
                    grammarKey = DefaultResponseKeys.GrammarCustom3;
                    break;
                case Grammar.Custom4:
                    grammarKey = DefaultResponseKeys.GrammarCustom4;
                    break;
                case Grammar.Custom5:
                    grammarKey = DefaultResponseKeys.GrammarCustom5;
                    break;
                case Grammar.SingleA:
                    grammarKey = DefaultResponseKeys.GrammarA;
                    break;
                case Grammar.SingleAn:
                    grammarKey = DefaultResponseKeys.GrammarAn;
                    break;
                case Grammar.nothing:
                    grammarKey = DefaultResponseKeys.GrammarNothing;
                    break;
                case Grammar.several:
                    grammarKey = DefaultResponseKeys.GrammarSeveral;
                    break;
                case Grammar.some:
                    grammarKey = DefaultResponseKeys.GrammarSome;
                    break;
                default:
                    grammarKey = DefaultResponseKeys.GrammarA;
                    break;
            }

            s = GetDefaultResponse(grammarKey);

            // Every [OBJECTLIST] in the grammar template becomes the item name, so a template "an
            // [OBJECTLIST]" with item "apple" gives "an apple".
            s = s.Replace("[OBJECTLIST]", vItem.GetName());

            return s;
        }

        //- Converts a list of tables and items into a human readable list, with the correct grammar
        public string GetFormattedSentenceWithItems(List<Item> vItemArray)
        {
            // Follows the same joining rule as GetVisibleDoorsText: items A, B, C give " A, B and
            // C", with no comma before the and word, and an empty list gives an empty string. The
            // leading space is why callers put a space before their own empty-list text.
            string returnString = string.Empty;

            for (int i = 0; i < vItemArray.Count; i++)
            {
                Item item = vItemArray[i];
                string itemString = GetFormattedItemNameString(item);

                if (i < vItemArray.Count - 1 && i > 0)
                {
                    returnString += ",";
                }
                if (i == vItemArray.Count - 1 && i > 0)
                {
                    returnString += " ";
                    returnString += GetDefaultResponse(DefaultResponseKeys.SingleWordAnd);
                }
                returnString += " ";
                returnString += itemString;

            }

            return returnString;
        }

        #endregion


        #region String to enumeration helpers

        //- If the typed command matches any of the valid commands then enum value is returned
        public ValidCommands GetValidCommandByTypedString(string value)
        {
            ValidCommands command = ValidCommands.Unknown;

            for (int i = 1; i < 13; i++)
            {
                // value must not be null, since Equals is called on it. Integer values 1 through
                // 12 are cast to ValidCommands and compared with their command words, ignoring
                // case. There is no break, so when two words match, the higher value wins.
                if (value.Equals(GetValidCommandString((ValidCommands)i), StringComparison.InvariantCultureIgnoreCase))
                {
                    command = (ValidCommands)i;
                }
            }

            //- Check for a minimum length entry
            if (command == ValidCommands.Unknown)
            {
                for (int i = 1; i < 13; i++)
                {
                    // A partial match needs the typed value to equal, ignoring case, the first
                    // MINIMUMPARTIALCOMMANDLENGTH characters of a command word; command words
                    // shorter than that are skipped.
                    if (value.Length >= Constants.MINIMUMPARTIALCOMMANDLENGTH && GetValidCommandString((ValidCommands)i).Length >= Constants.MINIMUMPARTIALCOMMANDLENGTH)
                    {
                        string typedString = GetValidCommandString((ValidCommands)i).Substring(0, Constants.MINIMUMPARTIALCOMMANDLENGTH);
                        if (value.Equals(typedString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            command = (ValidCommands)i;
                        }
                    }
                }                
            }

            return command;
        }

        //- If the typed direction matches any of the valid directions then the enum value is returned
        public ValidDirections GetValidDirectionByTypedString(string value, bool CheckSingleLetters)
        {
            ValidDirections direction = ValidDirections.Unknown;

            // Directions 1 through 6 are first compared as whole words, ignoring case, and a later
            // match overrides an earlier one.
            for (int i = 1; i < 7; i++)
            {
                if (value.Equals(GetValidDirectionString((ValidDirections)i), StringComparison.InvariantCultureIgnoreCase))
                {
                    direction = (ValidDirections)i;
                }
            }

            //- Look for minimum length matches
            if (direction == ValidDirections.Unknown)
            {
                for (int i = 1; i < 7; i++)
                {
                    // Next, input of exactly MINIMUMPARTIALCOMMANDLENGTH characters is compared
                    // with the prefix of the same length of each direction word.
                    if (value.Length == Constants.MINIMUMPARTIALCOMMANDLENGTH && GetValidDirectionString((ValidDirections)i).Length >= Constants.MINIMUMPARTIALCOMMANDLENGTH)
                    {
                        string typedString = value.Substring(0, Constants.MINIMUMPARTIALCOMMANDLENGTH);
                        string commandString = GetValidDirectionString((ValidDirections)i).Substring(0, Constants.MINIMUMPARTIALCOMMANDLENGTH);
                        if (typedString.Equals(commandString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            direction = (ValidDirections)i;
                        }
                    }
                }
            }

            // Single letters are tried only when the caller enables them and nothing longer
            // matched. If two direction words share a first letter, the higher enum value wins
            // because the loop keeps overwriting.
            if (CheckSingleLetters && direction == ValidDirections.Unknown)
            {
                for (int i = 1; i < 7; i++)
                {
                    if (value.Length == 1 && GetValidDirectionString((ValidDirections)i).Length > 0)
                    {
                        string typedString = value.Substring(0, 1);
                        string commandString = GetValidDirectionString((ValidDirections)i).Substring(0, 1);
                        if (typedString.Equals(commandString, StringComparison.InvariantCultureIgnoreCase))
                        {
                            direction = (ValidDirections)i;
                        }
                    }
                }
            }

            return direction;
        }

        #endregion


        #region Array methods

        //- Converts all valid command values into a string array of their human readable values
        public List<string> ValidCommandsToArray()
        {
            List<string> valueList = new List<string>();

            // Starts at value 1 and stops at the first value mapped to Constants.STRINGREPLACE,
            // which is itself left out. The list therefore holds only commands numbered
            // consecutively from 1, and any gap ends it early.
            int i = 1;
            string s;
            do
            {
                s = GetValidCommandString((ValidCommands)i);
                i++;

                if (s.Equals(Constants.STRINGREPLACE) == false)
                {
                    valueList.Add(s);
                }

            }
            while (!s.Equals(Constants.STRINGREPLACE, StringComparison.InvariantCultureIgnoreCase));


            return valueList;
        }

        public List<string> ValidDirectionsToArray()
        {
            List<string> valueList = new List<string>();

            int i = 1;
            string s;
            do
            {
                s = GetValidDirectionString((ValidDirections)i);
                // Like the command version, the terminating STRINGREPLACE entry is left out.
                if (s.Equals(Constants.STRINGREPLACE) == false)
                {
                    valueList.Add(s);
                }

                i++;

            }
            while (!s.Equals(Constants.STRINGREPLACE, StringComparison.InvariantCultureIgnoreCase));

            return valueList;
        }

        #endregion

    }

}
