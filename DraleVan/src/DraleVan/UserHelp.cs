/*
 * Defines the hint conditions and walkthrough entries used by the user-help features. Each of the
 * four hint classes implements IHint, and its constructor stamps the matching HintItemType tag.
 * Code that holds an IHint can therefore read GetItemType and cast to the class that carries that
 * condition's fields. WalkthroughItem is separate from IHint: it pairs two response numbers with a
 * WalkthroughType, a number and a completed flag that starts out false.
 */
namespace DraleVan
{
    namespace UserHelp
    {

        #region "Classes"

        /// <summary>
        /// Condition built from a location ID and a flag, both stored exactly as passed; the
        /// constructor tags it BeenAtLocation.
        /// </summary>
        public class HintItemBeenAtLocation : IHint
        {
            #region "Declarations"

            private ushort _locationID;
            private bool _beenatlocation;
            /// <summary>
            /// This tag is what lets an IHint be cast back to this class; each constructor here
            /// sets it to its own class's value.
            /// </summary>
            private HintItemType _type;

            #endregion
            #region "Constructors / Destructors"

            public HintItemBeenAtLocation(ushort locationid, bool beenatlocation)
            {
                this._type = HintItemType.BeenAtLocation;
                this._locationID = locationid;
                this._beenatlocation = beenatlocation;
            }

            #endregion
            #region "Methods"

            public HintItemType GetItemType()
            {
                return this._type;
            }

            /// <summary>
            /// Overwrites the tag set by the constructor. After that call, GetItemType can report a
            /// type whose fields this class does not hold, so a cast chosen from the tag would
            /// fail.
            /// </summary>
            public void SetItemType(HintItemType value)
            {
                this._type = value;
            }

            public ushort GetLocationID()
            {
                return this._locationID;
            }

            public bool GetBeenAtLocation()
            {
                return this._beenatlocation;
            }

            public void SetLocationID(ushort value)
            {
                this._locationID = value;
            }

            public void SetBeenAtLocation(bool value)
            {
                this._beenatlocation = value;
            }

            #endregion
        }

        /// <summary>
        /// Location IDs are plain ushort values, so a SpecialLocation value such as Inventory
        /// (9998) can be stored here as well as an ordinary location number.
        /// </summary>
        public class HintItemIsItemAtLocation : IHint
        {
            #region "Declarations"

            private ushort _nonfixeditemID;
            private ushort _locationID;
            private HintItemType _type;

            #endregion
            #region "Constructors / Destructors"

            public HintItemIsItemAtLocation(ushort nonfixeditemid, ushort locationid)
            {
                this._type = HintItemType.IsItemAtLocation;
                this._nonfixeditemID = nonfixeditemid;
                this._locationID = locationid;
            }

            #endregion
            #region "Methods"

            public HintItemType GetItemType()
            {
                return this._type;
            }

            public void SetItemType(HintItemType value)
            {
                this._type = value;
            }

            public ushort GetLocationID()
            {
                return this._locationID;
            }

            public ushort GetNonFixedItemID()
            {
                return this._nonfixeditemID;
            }

            public void SetLocationID(ushort value)
            {
                this._locationID = value;
            }

            public void SetNonFixedItemID(ushort value)
            {
                this._nonfixeditemID = value;
            }

            #endregion
        }

        /// <summary>
        /// Holds exactly the same two fields as HintItemIsItemAtLocation. Only the
        /// IsItemNotAtLocation tag tells the two apart, so code that reads them must branch on
        /// GetItemType and not on the fields.
        /// </summary>
        public class HintItemIsItemNotAtLocation : IHint
        {
            #region "Declarations"

            private ushort _nonfixeditemID;
            private ushort _locationID;
            private HintItemType _type;

            #endregion
            #region "Constructors / Destructors"

            /// <summary>
            /// The item ID comes first and the location ID second, the same order as in
            /// HintItemIsItemAtLocation. Swapping them silently produces a different condition,
            /// because both are ushort and the compiler cannot catch the mistake.
            /// </summary>
            public HintItemIsItemNotAtLocation(ushort nonfixeditemid, ushort locationid)
            {
                this._type = HintItemType.IsItemNotAtLocation;
                this._nonfixeditemID = nonfixeditemid;
                this._locationID = locationid;
            }

            #endregion
            #region "Methods"

            public HintItemType GetItemType()
            {
                return this._type;
            }

            public void SetItemType(HintItemType value)
            {
                this._type = value;
            }

            public ushort GetLocationID()
            {
                return this._locationID;
            }

            public ushort GetNonFixedItemID()
            {
                return this._nonfixeditemID;
            }

            public void SetLocationID(ushort value)
            {
                this._locationID = value;
            }

            public void SetNonFixedItemID(ushort value)
            {
                this._nonfixeditemID = value;
            }

            #endregion
        }

        /// <summary>
        /// Condition built from a special ID and a flag that is stored unchanged; the constructor
        /// tags it IsSpecialDone.
        /// </summary>
        public class HintItemIsSpecialDone : IHint
        {
            #region "Declarations"

            private ushort _specialID;
            private bool _specialdone ;
            private HintItemType _type;

            #endregion
            #region "Constructors / Destructors"

            public HintItemIsSpecialDone(ushort specialid, bool specialdone)
            {
                this._type = HintItemType.IsSpecialDone;
                this._specialID = specialid;
                this._specialdone = specialdone;
            }

            #endregion
            #region "Methods"

            public HintItemType GetItemType()
            {
                return this._type;
            }

            public void SetItemType(HintItemType value)
            {
                this._type = value;
            }

            public ushort GetSpecialID()
            {
                return this._specialID;
            }

            public bool GetSpecialDone()
            {
                return this._specialdone;
            }

            public void SetSpecialID(ushort value)
            {
                this._specialID = value;
            }

            public void SetSpecialDone(bool value)
            {
                this._specialdone = value;
            }

            #endregion
        }

        /// <summary>
        /// One step of a walkthrough. The number field is a plain ushort, and its meaning depends
        /// on walkthroughType, whose values are GoToLocation, PerformSpecial and TakeItem.
        /// </summary>
        public class WalkthroughItem
        {
            /// <summary>
            /// The fields are internal, so code in the same assembly can read them or change them
            /// directly without going through the getters.
            /// </summary>
            internal ushort mainResponseNumber;
            internal ushort extendedResponseNumber;
            internal WalkthroughType walkthroughType;
            internal ushort number;
            /// <summary>
            /// The public surface only reads this flag, through GetCompleted. Setting it to true
            /// has to happen inside the assembly.
            /// </summary>
            internal bool completed;


            /// <summary>
            /// The arguments are stored unchecked. A new item always starts with completed set to
            /// false, whatever the other values are.
            /// </summary>
            public WalkthroughItem(ushort vMainResponseNumber, ushort vExtendedResponseNumber, WalkthroughType vWalkthroughType, ushort vNumber)
            {
                this.mainResponseNumber = vMainResponseNumber;
                this.extendedResponseNumber = vExtendedResponseNumber;
                this.walkthroughType = vWalkthroughType;
                this.number = vNumber;
                this.completed = false;
            }

            /// <summary>
            /// Called to check if this lines walkthrough has been performed or not by the player (used to alter the walkthrough display status).
            /// </summary>
            /// <returns>Bool, true or false</returns>
            public bool GetCompleted()
            {
                return this.completed;
            }

            /// <summary>
            /// Called to get the Main Response Number 
            /// associated with the main walkthrough string.
            /// Used when the user hits the 'Show Extended' button
            /// to work out what text to show.
            /// </summary>
            /// <returns>ushort Response Number</returns>
            public ushort GetMainResponseNumber()
            {
                return this.mainResponseNumber;
            }

            /// <summary>
            /// Called to get the Extended Response Number 
            /// associated with the extended walkthrough string.
            /// Used when the user hits the 'Show Extended' button
            /// to work out what text to show.
            /// </summary>
            /// <returns>ushort Response Number</returns>
            public ushort GetExtendedResponseNumber()
            {
                return this.extendedResponseNumber;
            }
        }

        #endregion
    }
}
