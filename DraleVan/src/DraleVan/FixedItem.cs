using System.Collections.Generic;
using System.Linq;

namespace DraleVan
{
    /// <summary>
    /// FixedItem class derived from Item class.
    /// This class type defines items that can not be picked up.
    /// </summary>
    public class FixedItem : Item
    {
        //_isHidden allows the use to make an item hidden for some reason a fixed item would be hidden
        // rarely the player will want to hide an item in place... I could see this being a good use for cases where
        // some event or non-event is required to reveal the object.
        protected bool _isHidden;

        /// <summary>
        /// FixedItem constructor.  This constructor is typically used in item creation
        /// of fixed items.
        /// </summary>
        /// <param name="ID">Item ID.</param>
        /// <param name="location">Item locations.</param>
        /// <param name="name">Item name.</param>
        /// <param name="grammar">Item Grammar.</param>
        /// <param name="actionResponseNumbers">Item action response numbers.</param>
        /// <param name="specialsToPerform">Items Special responses to perform.</param>
        /// <param name="isItemHidden">Item hidden state upon game startup.</param>
        public FixedItem(ushort ID, List<ushort> location, string name, Grammar grammar, Dictionary<ValidCommands, ushort> actionResponseNumbers, Dictionary<ValidCommands, ushort> specialsToPerform, bool isItemHidden)
            :base (ID, location, name, grammar, actionResponseNumbers, specialsToPerform)
        {
            // The hidden state is set once from the creation data and after that changes only
            // through SetIsHidden.
            _isHidden = isItemHidden;

            //tell the base class that this is a fixed item type.
            _type = ItemType.FixedItem;

        }


        /// <summary>
        /// Gets the IsHidden hidden state of the item.
        /// </summary>
        /// <returns>True if hidden, or false if not hidden.</returns>
        public bool GetIsHidden() { return _isHidden; }


        /// <summary>
        /// Sets the IsHidden hidden state of an item.
        /// </summary>
        /// <param name="value">True if hiding an item, or false if not.</param>
        public void SetIsHidden( bool value ) { _isHidden = value; }

    }
}
