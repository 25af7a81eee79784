namespace DraleVan
{
    /// <summary>
    /// One door as seen from the current location: the direction it lies in, its state and
    /// whether it is shown.
    /// </summary>
    public class BasicDoor
    {
        private ValidDirections _direction;
        private DoorState _state;
        private bool _visible;
        private string _name;

        public BasicDoor(ValidDirections direction, DoorState state, bool visible)
        {
            _direction = direction;
            _state = state;
            _visible = visible;
        }

        public void SetName(string value)
        {
            _name = value;
        }

        public ValidDirections GetDirection()
        {
            return _direction;
        }

        public DoorState GetState()
        {
            return _state;
        }
    }
}
