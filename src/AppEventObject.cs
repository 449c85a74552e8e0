/*
 * Holds an event identifier and an untyped argument; the constructor sets both once and read-only
 * properties expose them, so callers cast EventArgument themselves.
 */
namespace CalsaRia
{
    public class AppEventObject
    {
        object eventArgument;
        public object EventArgument
        {
            get { return eventArgument; }
        }

        AppEventID eventID;
        public AppEventID EventID
        {
            get { return eventID; }
        }

        public AppEventObject(AppEventID inEventID, object inEventArgument)
        {
            eventArgument = inEventArgument;
            eventID = inEventID;
        }
    }
}
