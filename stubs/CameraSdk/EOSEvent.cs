// Stand-in for the camera SDK (simulated cameras from files), written from the app's callers:
// the event the app's listener receives (raised by EOSCore when camera files come and go).
namespace com.canon.eos
{
    /// <summary>
    /// An event from EOSCore: its id and its argument (the detect list or an EOSCamera).
    /// </summary>
    public class EOSEvent
    {
        public enum EventType
        {
            OBJECT_EVENT,
        }

        public enum EventID
        {
            CAMERADETECT,
            CAMERACONNECT,
            CAMERADISCONNECT,
        }

        private readonly EventID eventId;

        internal EOSEvent(EventID eventId, object eventArg)
        {
            this.eventId = eventId;
            EventArg = eventArg;
        }

        public object EventArg { get; }

        public EventID getEventID()
        {
            return eventId;
        }
    }
}
