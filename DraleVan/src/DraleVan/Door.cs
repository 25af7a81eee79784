using System;

namespace DraleVan
{
    /// <summary>
    /// Stores all of the information about a door and serves as the direct interface with the engine for all of its dependencies.
    /// </summary>
    public class Door : IThing
    {
        /*
         * Private member variables
         */

        // IThing specific
        /// <summary>
        /// The unique number for this door.
        /// </summary>
        protected UInt16 _id;
        /// <summary>
        /// The type of door.
        /// </summary>
        protected ItemType _type;
        /// <summary>
        /// The name of this door.
        /// </summary>
        protected String _name;

        // Door specific
        /// <summary>
        /// The unique number for the primary (or north/east) location this door can open to.
        /// </summary>
        private UInt16 _primaryLocation;
        /// <summary>
        /// The unique number for the secondary (or south/west) location this door can open to.
        /// </summary>
        private UInt16 _secondaryLocation;
        /// <summary>
        /// The primary (or north/east) direction that is valid for this door to be opened to that location.
        /// </summary>
        private ValidDirections _primaryDirection;
        /// <summary>
        /// The secondary (or south/west) direction that is valid for this door to be opened to that location.
        /// </summary>
        private ValidDirections _secondaryDirection;
        /// <summary>
        /// Flag to tell whether this door complex has a lock requirement to proceed.
        /// </summary>
        private Boolean _hasLock;
        /// <summary>
        /// The item that is required to unlock this door.
        /// </summary>
        private UInt16 _itemKey;
        /// <summary>
        /// The response string that is returned when asked to examine this door complex.
        /// </summary>
        private UInt16 _examineResponse;
        /// <summary>
        /// The current state of this doorway (open, closed, locked)
        /// </summary>
        private DoorState _state;
        /// <summary>
        /// Flag to tell whether this door should appear in location the response strings or not.
        /// </summary>
        private bool _visible;

        /*
         * Constructor
         */
        /// <summary>
        /// Complex constructor that sets all private member variables when passed in a primary location, secondary location, 
        /// primary direction, secondary direction, access key, examineresponse number, initial state, and flag for its visibility.
        /// </summary>
        /// <param name="ID">The unique identifier for this door.</param>
        /// <param name="primaryLocation">The unique identifier for the primary (or north/east) location this door can open to.</param>
        /// <param name="secondaryLocation">The unique identifier for the secondary (or south/west) location this door can open to.</param>
        /// <param name="primaryDirection">The primary (or north/east) direction that is valid for this door to be opened to that location.</param>
        /// <param name="secondaryDirection">The secondary (or south/west) direction that is valid for this door to be opened to that location.</param>
        /// <param name="state">The initial state of this doorway (open, closed, locked)</param>
        /// <param name="visible">Flag to tell whether this door should appear in location the response strings</param>
        /// <param name="itemKey">The item that is required to unlock this door.</param>
        /// <param name="examineResponseNumber">The response string that is returned when asked to examine this door complex.</param>
        /// <param name="hasLock">Flag to tell whether this door complex has a lock requirement to proceed.</param>
        public Door(UInt16 ID, UInt16 primaryLocation, UInt16 secondaryLocation, ValidDirections primaryDirection, 
            ValidDirections secondaryDirection, DoorState state, bool visible, Boolean hasLock, UInt16 itemKey, UInt16 examineResponseNumber)
        {
            // Every field except _name is set here, so GetName returns null until SetName is
            // called; _type is always ItemType.Door whatever is passed in.
            _id = ID;
            _primaryLocation = primaryLocation;
            _secondaryLocation = secondaryLocation;
            _primaryDirection = primaryDirection;
            _secondaryDirection = secondaryDirection;
            _hasLock = hasLock;
            _itemKey = itemKey;
            _examineResponse = examineResponseNumber;
            _type = ItemType.Door;
            _state = state;
            _visible = visible;
        }

        /*
         * Accessors
         */
        /// <summary>
        /// Accessor method to return the unique identifier for the primary (or north/east) location this door can open to.
        /// </summary>
        /// <returns>The unique identifier for the primary (or north/east) location this door can open to.</returns>
        public UInt16 GetPrimaryLocation()
        {
            return _primaryLocation;
        }

        /// <summary>
        /// Accessor method to return the unique identifier for the secondary (or south/west) location this door can open to.
        /// </summary>
        /// <returns>The unique identifier for the secondary (or south/west) location this door can open to.</returns>
        public UInt16 GetSecondaryLocation()
        {
            return _secondaryLocation;
        }

        /// <summary>
        /// Accessor method to return the primary (or north/east) direction that is valid for this door to be opened to that location.
        /// </summary>
        /// <returns>The primary (or north/east) direction that is valid for this door to be opened to that location.</returns>
        public ValidDirections GetPrimaryDirection()
        {
            return _primaryDirection;
        }

        /// <summary>
        /// Accessor method to return the secondary (or south/west) direction that is valid for this door to be opened to that location.
        /// </summary>
        /// <returns>The secondary (or south/west) direction that is valid for this door to be opened to that location.</returns>
        public ValidDirections GetSecondaryDirection()
        {
            return _secondaryDirection;
        }

        /// <summary>
        /// Accessor method to return the flag to tell whether this door complex has a lock requirement to proceed.
        /// </summary>
        /// <returns>The flag to tell whether this door complex has a lock requirement to proceed.</returns>
        public Boolean GetHasLock()
        {
            return _hasLock;
        }

        /// <summary>
        /// Accessor method to return the unique identifier for the item that is required to unlock this door.
        /// </summary>
        /// <returns>The unique identifier for the item that is required to unlock this door.</returns>
        public UInt16 GetItemKey()
        {
            return _itemKey;
        }

        /// <summary>
        /// Accessor method to return the unique identifier for the response string that is returned when asked to examine this door complex.
        /// </summary>
        /// <returns>The unique identifier for the response string that is returned when asked to examine this door complex.</returns>
        public UInt16 GetExamineResponse()
        {
            return _examineResponse;
        }

        /// <summary>
        /// Accessor method to return the current state of this doorway (open, closed, locked)
        /// </summary>
        /// <returns>The current state of this doorway (open, closed, locked)</returns>
        public DoorState GetState()
        {
            return _state;
        }

        /// <summary>
        /// Accessor method to return the flag to tell whether this door should appear in location the response strings or not.
        /// </summary>
        /// <returns>The flag to tell whether this door should appear in location the response strings or not.</returns>
        public bool GetVisible()
        {
            return _visible;
        }

        /// <summary>
        /// Accessor method to return this door's name.
        /// </summary>
        /// <returns>The name of this door.</returns>
        public String GetName()
        {
            return _name;
        }

        /*
         * Mutators
         */
        /// <summary>
        /// Mutator to set the private member variable _primaryLocation.
        /// </summary>
        /// <param name="value">The value to set the private member _primaryLocation to.</param>
        public void SetPrimaryLocation(UInt16 value)
        {
            _primaryLocation = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _secondaryLocation.
        /// </summary>
        /// <param name="value">The value to set the private member _secondaryLocation to.</param>
        public void SetSecondaryLocation(UInt16 value)
        {
            _secondaryLocation = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _primaryDirection.
        /// </summary>
        /// <param name="value">The value to set the private member _primaryDirection to.</param>
        public void SetPrimaryDirection(ValidDirections value)
        {
            _primaryDirection = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _secondaryDirection.
        /// </summary>
        /// <param name="value">The value to set the private member _secondaryDirection to.</param>
        public void SetSecondaryDirection(ValidDirections value)
        {
            _secondaryDirection = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _hasLock.
        /// </summary>
        /// <param name="value">The Boolean value to set the private member _hasLock to.</param>
        public void SetHasLock(Boolean value)
        {
            _hasLock = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _itemKey.
        /// </summary>
        /// <param name="value">The value to set the private member _itemKey to.</param>
        public void SetItemKey(UInt16 value)
        {
            _itemKey = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _examineResponse.
        /// </summary>
        /// <param name="value">The value to set the private member _examineResponse to.</param>
        public void SetExamineResponse(UInt16 value)
        {
            _examineResponse = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _state.
        /// </summary>
        /// <param name="value">The value to set the private member _state to.</param>
        public void SetState(DoorState value)
        {
            _state = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _visible.
        /// </summary>
        /// <param name="value">The value to set the private member _visible to.</param>
        public void SetVisible(bool value)
        {
            _visible = value;
        }

        /// <summary>
        /// Mutator to set the private member variable _name.
        /// </summary>
        /// <param name="value">The value to set the private member _name to.</param>
        public void SetName(String value)
        {
            _name = value;
        }

        //Required IThing methods
        public UInt16 GetID()
        {
            return _id;
        }

        public ItemType GetItemType()
        {
            return _type;
        }

        public void SetID(UInt16 value)
        {
            _id = value;
        }

        public void SetItemType(ItemType value)
        {
            _type = value;
        }

        /// <summary>
        /// Re-points one end of this door when a location is swapped for another, but only when the
        /// other end already sits at thisLocation. Returns true only if an end was changed.
        /// </summary>
        public bool MapChange(UInt16 oldLocation, UInt16 newLocation, UInt16 thisLocation)
        {
            bool changed = false;
            // Mapping a location onto itself is a no-op and reports false, so callers can tell a
            // real change from a no-op.
            if (oldLocation != newLocation)
            {
                // Both ends must match. A door whose primary end is oldLocation but whose
                // secondary end leads elsewhere is left alone, so only the link between
                // oldLocation and thisLocation moves.
                if ((_primaryLocation == oldLocation) && (_secondaryLocation == thisLocation))
                {
                    // The primary end is tested first. If both ends equal oldLocation and
                    // thisLocation is the same value, only the primary end is moved.
                    _primaryLocation = newLocation;
                    changed = true;
                }
                else if ((_secondaryLocation == oldLocation) && (_primaryLocation == thisLocation))
                {
                    _secondaryLocation = newLocation;
                    changed = true;
                }
            }
            return changed;
        }
    }
}
