using System;
using System.Collections.Generic;

namespace DraleVan
{

	#region "Enumerators"

	/// <summary>
	/// The numeric values are set explicitly and run without gaps from 0 to 305. Add new keys at
	/// the end and leave the existing values alone, so anything keyed by these numbers still lines
	/// up.
	/// </summary>
	public enum DefaultResponseKeys
	{
		/// <summary>
		/// Entries 0 to 9 are in the same order as the Grammar values 1 to 10, so each one is that
		/// Grammar value minus one. For example, Grammar.SingleAn is 2 and GrammarAn is 1.
		/// </summary>
		GrammarA = 0,
		GrammarAn = 1,
		GrammarSome = 2,
		GrammarSeveral = 3,
		GrammarNothing = 4,
        GrammarCustom1 = 5,
        GrammarCustom2 = 6,
        GrammarCustom3 = 7,
        GrammarCustom4 = 8,
        GrammarCustom5 = 9,
		/// <summary>
		/// The NonFixed, Fixed and Command groups each list the verbs in the same order, Take to
		/// Climb, and each group is 12 entries long. This is not the ValidCommands order, where
		/// Exit comes after Unlock.
		/// </summary>
		NonFixedItemTakeDefault = 10,
		NonFixedItemDropDefault = 11,
		NonFixedItemExamineDefault = 12,
		NonFixedItemEnterDefault = 13,
		NonFixedItemExitDefault = 14,
		NonFixedItemOpenDefault = 15,
		NonFixedItemCloseDefault = 16,
		NonFixedItemUseDefault = 17,
		NonFixedItemLockDefault = 18,
		NonFixedItemUnlockDefault = 19,
		NonFixedItemMoveDefault = 20,
		NonFixedItemClimbDefault = 21,
		FixedItemTakeDefault = 22,
		FixedItemDropDefault = 23,
		FixedItemExamineDefault = 24,
		FixedItemEnterDefault = 25,
		FixedItemExitDefault = 26,
		FixedItemOpenDefault = 27,
		FixedItemCloseDefault = 28,
		FixedItemUseDefault = 29,
		FixedItemLockDefault = 30,
		FixedItemUnlockDefault = 31,
		FixedItemMoveDefault = 32,
		FixedItemClimbDefault = 33,
        CommandTake = 34,
        CommandDrop = 35,
        CommandExamine = 36,
        CommandEnter = 37,
        CommandExit = 38,
        CommandOpen = 39,
        CommandClose = 40,
        CommandUse = 41,
        CommandLock = 42,
        CommandUnlock = 43,
        CommandMove = 44,
        CommandClimb = 45,
        TakeDoorError = 46,
		SelectVerbFirstError = 47,
		InvalidCommandError = 48,
        CommandOnJoinerFull = 49,
        CommandPromptShortText = 50,
        CommandPromptLongText = 51,
        KeyTakeResponse = 52,
        DirectionBlockedError = 53,
        MultipleMatchMain = 54,
        MultipleMatchAdditionalItem = 55,
        UseMissingObjectError = 56,
        NoHintAvailable = 57,
        UnknownItemActionError = 58,
        NoEffectError = 59,
        UseItemOnSelfError = 60,
        UseKeyRingOnDoorError = 61,
        CarryingTooMuchError = 62,
        AlreadyCarryingError = 63,
        AlreadyDroppedError = 64,
        ExamineKeyMessage = 65,
		NoSenseError = 66,
        StandardDoorExamine = 67,
		EnterDoorError = 68,
        OpenDoorAlreadyOpen = 69,
        DoorNowOpen = 70,
        OpenDoorLockedError = 71,
        OpenDoorStuckError = 72,
        DoorNowClosed = 73,
        CloseDoorAlreadyClosedError = 74,
		CloseDoorLockedError = 75,
		CloseDoorStuckError = 76,
        CantLockDoorError = 77,
        LockDoorAlreadyLockedError = 78,
        LockDoorNowLocked = 79,
        UnlockDoorIsntLockedError = 80,
        UnlockDoorNowUnlocked = 81,
        NoKeyThatFitsError = 82,
        NoLockOnDoorError = 83,
		MoveDoorError = 84,
		ExpertModeMessage = 85,
		YouSeePrefix = 86,
        VisibleDoorsMessage = 87,
        VisibleOpenDoor = 88,
        VisibleClosedDoor = 89,
        VisibleExitsMessage = 90,
        NothingOfInterest = 91,
        ExitVehicleMessage = 92,
        SingleWordKey = 93,
        SingleWordKeys = 94,
        SingleWordOr = 95,
        SingleWordOn = 96,
        SingleWordHint = 97,
        SingleWordGo = 98,
        SingleWordAnd = 99,
        SingleWordDoor = 100,
        VisibleDoorNorth = 101,
        VisibleDoorSouth = 102,
        VisibleDoorEast = 103,
        VisibleDoorWest = 104,
        VisibleDoorUp = 105,
        VisibleDoorDown = 106,
        SingleWordNone = 107,
        VisibleExitNorth = 108,
        VisibleExitSouth = 109,
        VisibleExitEast = 110,
        VisibleExitWest = 111,
        VisibleExitUp = 112,
        VisibleExitDown = 113,
        SingleWordLook = 114,
        DoorButtonText = 115,
        SingleWordOpen = 116,
        SingleWordClosed = 117,
        SingleWordLocked = 118,
        SingleWordStuck = 119,
        AppTitle = 120,
        AppCopyright = 121,
        AppVersion = 122,
        MenuItemContinue = 123,
        MenuItemNewGame = 124,
        MenuItemSaveGame = 125,
        MenuItemLoadGame = 126,
        MenuItemImStuck = 127,
        MenuItemQandA = 128,
        TabItemLabelStory = 129,
        TabItemLabelAction = 130,
        TabItemLabelMap = 131,
        ActionHeadingInventory = 132,
        ActionHeadingCommands = 133,
        ActionHeadingVisibleItems = 134,
        ActionHeadingVisibleDoors = 135,
        NavigationBarExecute = 136,
        NavigationBarClear = 137,
        NavigationBarBack = 138,
        NavigationBarCancel = 139,
        FontViewFontSize = 140,
        FontViewResetToDefault = 141,
        FontViewSetFont = 142,
        NoMapAvailableText = 143,
        PleaseWaitMessageText = 144,
        SideMenuMainMenu = 145,
        SideMenuTextFont = 146,
        SideMenuReplayStory = 147,
        SideMenuHint = 148,
        SideMenuLookAround = 149,
        SideMenuHideJoystick = 150,
        SideMenuOptions = 151,
        SideMenuAbout = 152,
        DialogCancel = 153,
        DialogYes = 154,
        DialogNo = 155,
        DialogOK = 156,
        DialogNewGameTitle = 157,
        DialogNewGameText = 158,
        DialogGameSavedTitle = 159,
        DialogGameSavedText = 160,
        DialogLoadGameTitle = 161,
        DialogLoadGameText = 162,
        DialogLoadGameErrorText = 163,
        JoystickSizeSmall = 164,
        JoystickSizeMedium = 165,
        JoystickSizeLarge = 166,
        JoystickSizeExtraLarge = 167,
        MenuTitleGettingStarted = 168,
        MenuTitleAbout = 169,
        ImStuckMainPara1 = 170,
        ImStuckMainPara2 = 171,
        MenuItemLinksToOtherMinistries = 172,
        LinkTextLink1 = 173,
        LinkTextLink2 = 174,
        LinkTextLink3 = 175,
        LinkTextLink4 = 176,
        LinkTextLink5 = 177,
        LinkTextLink6 = 178,
        LinkButtonTextLink1 = 179,
        LinkButtonTextLink2 = 180,
        LinkButtonTextLink3 = 181,
        LinkButtonTextLink4 = 182,
        LinkButtonTextLink5 = 183,
        LinkButtonTextLink6 = 184,
        EmailOtherQuestionButtonText = 185,
        EmailSupportButtonText = 186,
        EmailNoClientError = 187,
        SupportWebAddress = 188,
        WebUnableToBrowseError = 189,
        NoVisibleDoorsLabelText = 190,
        NoVisibleItemsLabelText = 191,
        QandAIntroText = 192,
        Question1Heading = 193,
        Question1ButtonText = 194,
        Question1Answer = 195,
        Question2Heading = 196,
        Question2ButtonText = 197,
        Question2Answer = 198,
        Question3Heading = 199,
        Question3ButtonText = 200,
        Question3Answer = 201,
        Question4Heading = 202,
        Question4ButtonText = 203,
        Question4Answer = 204,
        Question5Heading = 205,
        Question5ButtonText = 206,
        Question5Answer = 207,
        Question6Heading = 208,
        Question6ButtonText = 209,
        Question6Answer = 210,
        Question7Heading = 211,
        Question7ButtonText = 212,
        Question7Answer = 213,
        Question8Heading = 214,
        Question8ButtonText = 215,
        Question8Answer = 216,
        HelpCommandTitle = 217,
        HelpCommandContent = 218,
        HelpAcceptButtonDescription = 219,
        HelpCancelButtonDescription = 220,
        HelpMainStoryPageTitle = 221,
        HelpMainStoryPageContent = 222,
        HelpMainStoryPageTabletTitle = 223,
        HelpMainStoryPageTabletContent = 224,
		HelpMainActionPageTitle = 225,
		HelpMainActionPageContent = 226,
		HelpMainActionPageTabletTitle = 227,
		HelpMainActionPageTabletContent = 228,
		HelpShortcutCommandTitle = 229,
		HelpShortcutCommandContent1 = 230,
		HelpShortcutCommandContent2 = 231,
		HelpMapPageTitle = 232,
		HelpMapPageContent = 233,
		HelpMapPageTabletTitle = 234,
        HelpMapPageTabletContent = 235,
        JoystickSizePrompt = 236,
        SingleWordDone = 237,
		MenuLinkToAnotherGame = 238,
		AboutMainTextiPadLegal = 239,
		AboutLegalButtonText = 240,
		DialogOverwriteTitle = 241,
		DialogOverwriteText = 242,
		DialogStartGameFirstTitle = 243,
		DialogStartGameFirstText = 244,
		ITunesConnectError = 245,
		WalkthroughPurchaseText = 246,
		WalkthroughPriceButton = 247,
		WalkthroughGenericButton = 248,
		ITunesConnection = 249,
		WalkthroughAlreadyPurchased = 250,
		WalkthroughRestoreError = 251,
		SideMenuTutorial = 252,
		SideMenuWalkthrough = 253,
        SideMenuiPadOptionFont = 254,
        AppTitleiPad = 255,
        RateMeTitle = 256,
        RateMeText = 257,
        RemindMeLater = 258,
        RateNow = 259,
        NeverAskAgain = 260,
        ShowJoystick = 261,
        HideJoystick = 262,
        ShowCommands = 263,
        ShowMap = 264,
        SingleWordMaximize = 265,
        SingleWordMinimize = 266,
        WalkthroughHelpTitle = 267,
        WalkthroughShowUnfinish = 268,
        WalkthroughShowAll = 269,
        WalkthroughHelpMessage = 270,
        TabItemLabelTabBar = 271,
        TabBarItemJoystick = 272,
        HelpTabBarPageContent = 273,
        HelpJoystickPageContent = 274,
        JoystickAutoJumpDescription = 275,
        ExpertModeDescription = 276,
        ResetAllToDefault = 277,
        AboutViewLegalButton = 278,
        WalkthroughEnable = 279,
        SupportForumButtonText = 280,
        TryAgainText = 281,
        ConnectingiTunesText = 282,
        WalkthroughRestoreButtonText = 283,
        NavBarPrev = 284,
        NavBarDismiss = 285,
        NavBarNext = 286,
        ResetOtherOptions = 287,
        ResetFontToDefault = 288,
        MainStoryTextFont = 289,
        AvailableLanguagesText = 290,
        LanguagesDownload = 291,
        LanguagesComplete = 292,
        LanguagesInstalled = 293,
        LanguagesChangeLanguage = 294,
        LanguagesConnectError = 295,
        LanguagesDownloading = 296,
        LanguagesTranslatorsNeeded = 297,
        MainGameDescription = 298,
        NavBarPrevTablet = 299,
        NavBarDismissTablet = 300,
        NavBarNextTablet = 301,
        OtherOptions = 302,
        FullScreenText = 303,
        ExitFullScreenHint = 304,
        ForceTabletOption = 305,
	}

	public enum DoorState
	{
		Open = 1, // The door is currently open.
		Closed = 2, // The door is currently closed, but not locked or stuck.
		Locked = 3, // The door is closed and locked.
		Stuck = 4 // The door is closed and stuck.
	}

	/// <summary>
	/// The values start at 1, so a zero Grammar is not any named member.
	/// </summary>
	public enum Grammar
	{
		SingleA = 1, // The item is to be prepended with 'a'
		SingleAn = 2, // The item is to be prepended with 'an'
		some = 3, // The item is to be prepended with 'some'
		several = 4, // The item is to be prepended with 'several'
		nothing = 5, // The item has no prepend
        Custom1 = 6,
        Custom2 = 7,
        Custom3 = 8,
        Custom4 = 9,
        Custom5 = 10
	}

	/// <summary>
	/// Zero is the NotUsed member. Each hint class sets its own type in its constructor.
	/// </summary>
	public enum HintItemType
	{
		NotUsed = 0,
		IsSpecialDone = 1,
		BeenAtLocation = 2,
		IsItemAtLocation = 3,
		IsItemNotAtLocation = 4
	}

	/// <summary>
	/// NA is 0, which is the default value of an unset field.
	/// </summary>
	public enum HintJoiner
	{
		NA = 0,
		And = 1,
		Or = 2
	}

	public enum InputSource
	{
		TypedCommand = 0, // The command was typed in at run-time.
		ClickedCommand = 1 // The command was clicked during game-play.
	}

	public enum ItemType
	{
		Unknown = 0,
		FixedItem = 1,
		NonFixedItem = 2,
		Door = 3,
		Multiple = 4
	}

	/// <summary>
	/// The values are numbered so that a lower number is a stronger match, with NoMatchAtAll set to
	/// 99.
	/// </summary>
	public enum MatchType
	{
		TwoToTwoFull = 1,
		TwoToTwoPartial = 2,
		OneToOneFull = 3,
		OneToTwoFull = 4,
		OneToOnePartial = 5,
		OneToTwoPartial = 6,
		NoMatchAtAll = 99
	}

	public enum SpecialItem
	{
		Yourself = 1,
		KeyRing = 2
	}

	/// <summary>
	/// These values sit near the top of the ushort location range and are cast to ushort when
	/// compared with item locations. Real location numbers have to stay below 9981 or they will
	/// clash with these.
	/// </summary>
	public enum SpecialLocation
	{
		OnGround = 9999,
		Inventory = 9998,
		KeyRing = 9997,
		/// <summary>
		/// The ten numbered special locations take the values 9981 to 9990. Anything through
		/// Nowhere continue from 9991 to 9994.
		/// </summary>
		SpecialLocation1 = 9981,
		SpecialLocation2 = 9982,
		SpecialLocation3 = 9983,
		SpecialLocation4 = 9984,
		SpecialLocation5 = 9985,
		SpecialLocation6 = 9986,
		SpecialLocation7 = 9987,
		SpecialLocation8 = 9988,
		SpecialLocation9 = 9989,
		SpecialLocation10 = 9990,
		Anything = 9991,
		CurrentLocation = 9992,
		PreviousItemLocation = 9993,
		Nowhere = 9994
	}

	public enum SpecialType
	{
		MoveItem = 1,
		DeleteFixedLocations = 2,
		AddFixedLocation = 3,
		TeleportWithItems = 4,
		TeleportWithoutItems = 5,
		ChangeDoorPosition = 6,
		MoveAllItems = 7,
		ChangeMap = 8,
		IsItemSomewhere = 9,
		BeenAtLocation = 10,
		ContinueAnotherSpecial = 11
	}

	public enum TextType
	{
		Response = 0,
		Story = 1,
		Items = 2,
		Doors = 3,
		Exits = 4,
		InVehicle = 5,
		Command = 6
	}

	/// <summary>
	/// Unknown is 13 and sits last, after the real verbs.
	/// </summary>
	public enum ValidCommands
	{
		Take = 1,
		Drop = 2,
		Examine = 3,
		Enter = 4,
		Open = 5,
		Close = 6,
		Use = 7,
		Lock = 8,
		Unlock = 9,
		Exit = 10,
		Move = 11,
		Climb = 12,
		Unknown = 13
	}

	/// <summary>
	/// Unknown is 7 and comes after the six real directions.
	/// </summary>
	public enum ValidDirections
	{
		North = 1,
		South = 2,
		East = 3,
		West = 4,
		Up = 5,
		Down = 6,
		Unknown = 7
	}

	public enum WalkthroughType
	{
		GoToLocation = 0,
		PerformSpecial = 1,
		TakeItem = 2
	}

	#endregion

	#region "Interfaces"

	#region "IHint"

	public interface IHint
	{
		HintItemType GetItemType();
		void SetItemType(HintItemType value);
	}

	#endregion
	#region "IItem"

	/// <summary>
	/// Locations hold location numbers or SpecialLocation values. Both dictionaries map a verb to a
	/// response number or a special number.
	/// </summary>
	public interface IItem
	{
		string GetName();
		Grammar GetGrammar();
		List<ushort> GetLocations();
		Dictionary<ValidCommands, ushort> GetActionResponseNumber();
		Dictionary<ValidCommands, ushort> GetSpecialToPerform();
		void SetName(string value);
		void SetGrammar(Grammar value);
		void SetLocations(List<ushort> value);
		void SetActionResponseNumber(Dictionary<ValidCommands, ushort> value);
		void SetSpecialToPerform(Dictionary<ValidCommands, ushort> value);
	}

	#endregion
	#region "ISpecial"

	public interface ISpecial
	{
		SpecialType GetItemType();
		void SetItemType(SpecialType value);
	}

	#endregion
	#region "IThing"

	public interface IThing
	{
		ushort GetID();
		ItemType GetItemType();
		string GetName();
		void SetID(ushort value);
		void SetItemType(ItemType value);
		void SetName(string value);
	}

	#endregion

	#endregion

	#region "Class Code"

	#region "Item"

	/// <summary>
	/// The base for game items. Both constructors leave the type as Unknown, and a subclass sets
	/// the real ItemType.
	/// </summary>
	public class Item : IItem, IThing
	{
		protected ushort _iD;
		protected List<ushort> _locations;
		protected string _name;
		protected Grammar _grammar;
		protected Dictionary<ValidCommands, ushort> _actionResponseNumbers;
		protected Dictionary<ValidCommands, ushort> _specialsToPerform;
		protected ItemType _type;

		/// <summary>
		/// Constructor to setup a new generic item.
		/// </summary>
		/// <param name="ID"></param>
		/// <param name="locations"></param>
		/// <param name="name"></param>
		/// <param name="grammar"></param>
		/// <param name="actionResponseNumbers"></param>
		/// <param name="specialsToPerform"></param>
        public Item(ushort ID, List<ushort> locations, string name, Grammar grammar, Dictionary<ValidCommands, ushort> actionResponseNumbers, Dictionary<ValidCommands, ushort> specialsToPerform)
        {
            this._iD = ID;
            // Keeps the list reference that was passed in, so anything that also holds that list
            // sees later changes to the item's locations.
            this._locations = locations;
            this._name = name;
            this._grammar = grammar;
            this._actionResponseNumbers =actionResponseNumbers;
            this._specialsToPerform = specialsToPerform;
            this._type = ItemType.Unknown;
        }

		/// <summary>
		/// Constructor to setup a new generic item.
		/// </summary>
		/// <param name="ID">Item Integer Unique Identifier</param>
		/// <param name="location">Integer Unique Location Identifier</param>
		/// <param name="name">Item Name</param>
		/// <param name="grammar">Grammar Enumerator</param>
		/// <param name="actionResponseNumbers"></param>
		/// <param name="specialsToPerform"></param>
        public Item(ushort ID, ushort location, string name, Grammar grammar, Dictionary<ValidCommands, ushort> actionResponseNumbers, Dictionary<ValidCommands, ushort> specialsToPerform)
        {
			this._iD = ID;
			// The single-location form always starts with a new list that has exactly one entry.
			this._locations = new List<ushort>();
			this._locations.Add(location);
            this._name = name;
            this._grammar = grammar;
            this._actionResponseNumbers = actionResponseNumbers;
            this._specialsToPerform = specialsToPerform;
			this._type = ItemType.Unknown;
        }

		/// <summary>
		/// Called at a location where the item exists in an item's Location list, used when a NonFixedItem is
		/// placed into a vehicle.
		/// </summary>
		/// <param name="value">Integer Unique Location Identifier</param>
		public void SetLocation(ushort value)
		{
			// If SetLocations was given null, start a new list here so Add below has something to
			// work on.
			if (this._locations == null)
			{
				this._locations = new List<ushort>();
			}

			if (_type == ItemType.NonFixedItem)
			{
				// A NonFixedItem can only be in one place, so its old location is dropped first.
				// Other item types keep adding locations, and calling this twice with the same
				// value stores it twice.
				this._locations.Clear();
			}

			this._locations.Add(value);
		}

		/// <summary>
		/// Called to return the first location in the item's Location list.
		/// </summary>
		/// <returns>Integer Unique Location Identifier</returns>
		public ushort GetLocation()
		{
			// Assumes at least one location. An empty list makes this throw, which can happen
			// through SetLocations with an empty list or after SetLocation has been used on a null
			// list.
			return this._locations[0];
		}

        /// <summary>
        /// Called to work out if an item is at a location.
        /// An item may hold several locations, the check passes if any of them matches.
        /// </summary>
        /// <param name="vLocationToCheck">ushort</param>
        /// <returns>bool</returns>
        public bool IsItemAtLocation(ushort vLocationToCheck)
        {
            bool result = false;

            // The loop runs over the whole list even after a match is found. A null list throws
            // here, and an empty list returns false.
            foreach (ushort item in this._locations)
            {
                if (item == vLocationToCheck)
                {
                    result = true;
                }
            }

            return result;
        }

		/// <summary>
		/// Return the Integer Unique Identifier for the item.
		/// </summary>
		/// <returns></returns>
		public ushort GetID()
		{
			return this._iD;
		}

		/// <summary>
		/// Return the Item Type for the item.
		/// </summary>
		/// <returns></returns>
		public ItemType GetItemType()
		{
			return this._type;
		}

		/// <summary>
		/// Called to change the _iD value for the item.
		/// </summary>
		/// <param name="value"></param>
		public void SetID(ushort value)
		{
			this._iD = value;
		}

		/// <summary>
		/// Called to change the _type value for the item.
		/// </summary>
		/// <param name="value"></param>
		public void SetItemType(ItemType value)
		{
			this._type = value;
		}

		/// <summary>
		/// Called to set the name of the default item.
		/// </summary>
		/// <param name="value">The named to update the default item to.</param>
		public void SetName(string value)
		{
			this._name = value;
		}

		/// <summary>
		/// Called to set the grammar paramter on the default item.
		/// </summary>
		/// <param name="value">The grammar enumerator</param>
		public void SetGrammar(Grammar value)
		{
			this._grammar = value;
		}

		/// <summary>
		/// Called to set the default item Location list to the new value supplied.
		/// </summary>
		/// <param name="value">The list to replace</param>
		public void SetLocations(List<ushort> value)
		{
			// Replaces the list by reference. Passing null is allowed, because SetLocation
			// recreates it, but GetLocation and IsItemAtLocation will throw on a null list.
			this._locations = value;
		}

		/// <summary>
		/// Called to set the default item Action Response Numbers list to the new value supplied.
		/// </summary>
		/// <param name="value">The list to replace</param>
		public void SetActionResponseNumber(Dictionary<ValidCommands, ushort> value)
		{
			this._actionResponseNumbers = value;
		}

		/// <summary>
		/// Called to set the default item Special to Perform list to the new value supplied.
		/// </summary>
		/// <param name="value">The list to replace</param>
		public void SetSpecialToPerform(Dictionary<ValidCommands, ushort> value)
		{
			this._specialsToPerform = value;
		}

		/// <summary>
		/// Called to return the items name parameter as a string.
		/// </summary>
		/// <returns>A string containing the default items name</returns>
		public string GetName()
		{
			return this._name;
		}

		/// <summary>
		/// Called to return the grammar parameter for this item.
		/// </summary>
		/// <returns>The grammar enumerator for this item</returns>
		public Grammar GetGrammar()
		{
			return this._grammar;
		}

		/// <summary>
		/// Called to return the items list of Locations.
		/// </summary>
		/// <returns>A integer List representing this items Location list.</returns>
		public List<ushort> GetLocations()
		{
			// Returns the list itself rather than a copy, so callers who change it change the
			// item.
			return this._locations;
		}

		/// <summary>
		/// Called to return the default items Action Response Number.
		/// </summary>
		/// <returns>An integer referring to the Unique Identifier for the Response associated with this item.</returns>
		public Dictionary<ValidCommands, ushort> GetActionResponseNumber()
		{
			return this._actionResponseNumbers;
		}

		/// <summary>
		/// Called to return the default items Special to Perform associated with the item.
		/// </summary>
		/// <returns>An integer referring to the Unique Identifier for the Special to trigger after it's associated Response action.</returns>
		public Dictionary<ValidCommands, ushort> GetSpecialToPerform()
		{
			return this._specialsToPerform;
		}
	}

	#endregion
	#region "MainTextBlock"

	/// <summary>
	/// Collects the story text for one turn and then hands it to the UI through DisplayOutput.
	/// </summary>
	public class MainTextBlock
	{
		#region "Declarations"

		public delegate void ChangingHandler(object sender, EventArgs e);
		private event ChangingHandler changing;
		private List<TextBlockItem> _TextLine;
		private bool _ClearScreen;

		#endregion
		#region "Constructors / Destructors"

		public MainTextBlock()
		{
			InitTextBlock(new List<TextBlockItem>());
			// The setter is used to give ClearScreen a starting value, which is the same value a
			// bool field has by default.
			this.ClearScreen = false;
		}

		#endregion
		#region "Methods"

		public event ChangingHandler DisplayOutput
		{
			add { this.changing += value; }
			remove {this.changing -= value; }
		}

		/// <summary>
		/// Read-only reference. This list is replaced each time output is triggered, so do not keep
		/// hold of it across turns.
		/// </summary>
		public List<TextBlockItem> TextLine
		{
			get { return this._TextLine; }
		}

		private void InitTextBlock(List<TextBlockItem> vSetListTo)
		{
			this._TextLine = vSetListTo;
		}

		public bool ClearScreen
		{
			get
			{
				return _ClearScreen;
			}
			set
			{
				_ClearScreen = value;
			}
		}

		/// <summary>
		/// Called by the story logic to say this next line needs to be a new paragraph in the output and to be 
		/// treated as a formatted style string.
		/// </summary>
		/// <param name="Text"></param>
		/// <param name="Type"></param>
		public void AddTextBlock(string Text, TextType Type)
		{
			TextBlockItem NewTextBlockItem = new TextBlockItem(Text, Type);
			// Blocks are kept in the order they are added, which is the order they will be
			// displayed.
			this.TextLine.Add(NewTextBlockItem);
		}

		/// <summary>
		/// Called to tell the app (UI) to pull the story out of this engine and empty the list for another story run.
		/// </summary>
		public void TriggerDisplayOutput()
		{
			EventArgs e = new EventArgs();
			// Raises the event with no null check, so at least one DisplayOutput handler must be
			// attached first or this throws. Handlers run before the list is replaced, so they
			// read TextLine while it still holds this run's blocks.
			changing(this, e);
			// The flag and the list are reset only after the handlers return. This means a handler
			// sees ClearScreen as the story logic set it, and the next run starts with an empty
			// block list.
			this.ClearScreen = false;
			// A new list is created rather than clearing the old one. A handler that kept a
			// reference to the old TextLine still has that run's blocks.
			InitTextBlock(new List<TextBlockItem>());
		}

		#endregion

	}

	#endregion
	#region "MapCoordinates"

	/// <summary>
	/// The map drawing data for one location. It holds the box and label rectangles, the marker
	/// point, and the response number used for the label text.
	/// </summary>
	public class MapCoordinate
	{
		public GenericRectangle BoxToDraw;
		public GenericRectangle TextBoxToDraw;
		public ushort YouAreHereX;
		public ushort YouAreHereY;
		public ushort MapNumber;
		public ushort LocationNumber;
		public ushort TextBoxResponseNumber;

        public MapCoordinate(GenericRectangle boxtodraw, ushort youareherex, ushort youareherey, ushort mapnumber, ushort locationnumber, GenericRectangle textboxtodraw, ushort textboxresponsenumber)
        {
            this.BoxToDraw = boxtodraw;
            this.YouAreHereX = youareherex;
            this.YouAreHereY = youareherey;
            this.MapNumber = mapnumber;
            this.LocationNumber = locationnumber;
            this.TextBoxToDraw = textboxtodraw;
            this.TextBoxResponseNumber = textboxresponsenumber;
        }
	}

	#endregion
	#region "MultipleItems"

	public class MultipleItems : IThing
	{
		#region "Declarations"

		private ItemType _type;
		private ushort _ID;
		private List<string> _names;
		private string _name;

		#endregion
		#region "Constructors / Destructors"

		/// <summary>
		/// Constructor to setup a new multiple looking item. This one is used
		/// when the player has requested more information on what they meant
		/// by an item.  ie. take books, if they take books, this item will be
		/// instantiated and passed around all the methods that have generic item
		/// instantiation requirements.
		/// </summary>
		/// <param name="ItemNames">List of item names to be cross match upon</param>
		/// <param name="NameTyped">What the player typed in as their item</param>
		public MultipleItems(List<string> ItemNames, string NameTyped)
		{
			this._name = NameTyped;
			// Keeps the caller's list reference instead of making a copy.
			this._names = ItemNames;
			this._ID = 0;
			this._type = ItemType.Multiple;
		}

		#endregion
		#region "Methods"

		/// <summary>
		/// Called to return the list of names that could match this multiple item.
		/// </summary>
		/// <returns></returns>
		public List<string> GetMultipleNames()
		{
			return this._names;
		}

		/// <summary>
		/// Called to update the multiple item list of names with a new list.
		/// </summary>
		/// <param name="value">The new list of names to replace all other multi names</param>
		public void SetMultipleNames(List<string> value)
		{
			this._names = value;
		}

		/// <summary>
		/// Return the Integer Unique Identifier for the fake multiple item.
		/// In this case this will always be 0.
		/// </summary>
		public ushort GetID()
		{
			return this._ID;
		}

		/// <summary>
		/// Return the Item Type for the multiple item.
		/// This will always return as Multiple.
		/// </summary>
		public ItemType GetItemType()
		{
			return this._type;
		}

		/// <summary>
		/// Return the name is was called with.
		/// </summary>
		public string GetName()
		{
			return this._name;
		}

		/// <summary>
		/// Called to change the _iD value for the item
		/// In this case, this is not used.
		/// </summary>
		/// <param name="value"></param>
		public void SetID(ushort value)
		{
			this._ID = value;
		}

		/// <summary>
		/// Called to change the _type value for the item.
		/// In this case, this is not used.
		/// </summary>
		/// <param name="value"></param>
		public void SetItemType(ItemType value)
		{
			this._type = value;
		}

		/// <summary>
		/// Called to change the _name value for the default item.
		/// In this case, this is not used.
		/// </summary>
		/// <param name="value">The named to update the default item to.</param>
		public void SetName(string value)
		{
			this._name = value;
		}

		#endregion
	}

	#endregion
	#region "NonFixedItem"

	/// <summary>
	/// An item that can be carried. The constructor sets its type, which makes SetLocation keep
	/// only one location.
	/// </summary>
	public class NonFixedItem : Item
	{
		#region "Declaration"

		private bool _preventDrop;
		private bool _preventDropAll;
		private List<ushort> _preventDropList;
		private ushort _preventDropResponseNumber;
		private bool _isAKey;

		#endregion
		#region "Constructors / Destructors"

		public NonFixedItem(ushort ID, ushort location, string name, Grammar grammar, Dictionary<ValidCommands, ushort> actionResponseNumbers, Dictionary<ValidCommands, ushort> specialsToPerform, List<ushort> preventDropList, ushort preventDropResponseNumber, bool isAKey)
			: base(ID, location, name, grammar, actionResponseNumbers, specialsToPerform)
		{
			// This must be set after the base constructor runs, because the base sets Unknown.
			this._type = ItemType.NonFixedItem;
			this._preventDropList = preventDropList;
			this._preventDropResponseNumber = preventDropResponseNumber;
			this._isAKey = isAKey;
		}

		#endregion
		#region "Methods"

		/// <summary>
		/// _preventDrop and _preventDropAll are not set by the constructor, so they start as false
		/// until their setters are called.
		/// </summary>
		public bool GetPreventDrop()
		{
			return this._preventDrop;
		}

		public bool GetPreventDropAll()
		{
			return this._preventDropAll;
		}

		public List<ushort> GetPreventDropList()
		{
			return this._preventDropList;
		}

		public ushort GetPreventDropResponseNumber()
		{
			return this._preventDropResponseNumber;
		}

		public bool GetIsAKey()
		{
			return this._isAKey;
		}

		public void SetPreventDrop(bool value)
		{
			this._preventDrop = value;
		}

		public void SetPreventDropAll(bool value)
		{
			this._preventDropAll = value;
		}

		public void SetPreventDropList(List<ushort> value)
		{
			this._preventDropList = value;
		}

		public void SetPreventDropResponseNumber(ushort value)
		{
			this._preventDropResponseNumber = value;
		}

		public void SetIsAKey(bool value)
		{
			this._isAKey = value;
		}

		/// <summary>
		/// Called to determine if the item is/isn't in the player's inventory right now.
		/// </summary>
		/// <returns>True if the item is in the inventory.</returns>
		public bool IsNonFixedItemInInventory(bool vIncludeKeyRing)
		{
            bool result = false;

            // Looks only at the first location. For a NonFixedItem that is the only one, because
            // SetLocation clears the list before it adds a value.
            if (GetLocation() == (ushort)SpecialLocation.Inventory)
            {
                result = true;
            }

            // When the key ring is included, an item on the key ring counts as being carried, so
            // both special locations give true.
            if (vIncludeKeyRing)
            {
                if (GetLocation() == (ushort)SpecialLocation.KeyRing)
                {
                    result = true;
                }
            }

            return result;
		}

		#endregion
	}

	#endregion
	#region "ResponseMapping"

	/// <summary>
	/// Records where a piece of text starts and how long it is. The offset is an int, and the
	/// length is a ushort, so it can be at most 65535.
	/// </summary>
	public class ResponseMapping
	{
		private int _Offset;
		private ushort _Length;

		public ResponseMapping(int vOffset, ushort vLength)
		{
			this._Offset = vOffset;
			this._Length = vLength;
		}

		public int GetOffset()
		{
			return this._Offset;
		}

		public ushort GetLength()
		{
			return this._Length;
		}

	}

	#endregion
	#region "TextBlockItem"

	public class TextBlockItem
	{
		#region "Declarations"

		private string _Text;
		private TextType _Type;

		#endregion
		#region "Constructors / Destructors"

		public TextBlockItem(string Text, TextType Type)
		{
			this.Text = Text;
			this.Type = Type;
		}

		#endregion
		#region "Properties"

		public string Text
		{
			get
			{
				return _Text;
			}
			set
			{
				this._Text = value;
			}
		}

		public TextType Type
		{
			get
			{
				return _Type;
			}
			set
			{
				_Type = value;
			}
		}

		#endregion
	}

	#endregion
	#region "UnknownItem"

	public class UnknownItem : IThing
	{
		#region "Declarations"

		private ItemType _type;
		private ushort _ID;
		private string _name;

		#endregion
		#region "Constructors / Destructors"

		/// <summary>
		/// Constructor to setup a new unknown item. This one is used
		/// when the player has requested an item that isn't known at 
		/// the location or doesn't exist.
		/// </summary>
		/// <param name="NameTyped">What the player typed in as their item</param>
		public UnknownItem(string NameTyped)
		{
			this._name = NameTyped;
			this._ID = 0;
			this._type = ItemType.Unknown;
		}

		#endregion
		#region "Methods"

		/// <summary>
		/// Return the Integer Unique Identifier for the fake unknown item.
		/// In this case this will always be 0.
		/// </summary>
		public ushort GetID()
		{
			return this._ID;
		}

		/// <summary>
		/// Return the Item Type for the multiple item.
		/// This will always return as Unknown.
		/// </summary>
		public ItemType GetItemType()
		{
			return this._type;
		}

		/// <summary>
		/// Return the name is was called with.
		/// </summary>
		public string GetName()
		{
			return this._name;
		}

		/// <summary>
		/// Called to change the _iD value for the item
		/// In this case, this is not used.
		/// </summary>
		/// <param name="value"></param>
		public void SetID(ushort value)
		{
			this._ID = value;
		}

		/// <summary>
		/// Called to change the _type value for the item.
		/// In this case, this is not used.
		/// </summary>
		/// <param name="value"></param>
		public void SetItemType(ItemType value)
		{
			this._type = value;
		}

		/// <summary>
		/// Called to change the _name value for the default item.
		/// In this case, this is not used.
		/// </summary>
		/// <param name="value">The named to update the default item to.</param>
		public void SetName(string value)
		{
			this._name = value;
		}

		#endregion
	}

	#endregion

	#endregion

}
