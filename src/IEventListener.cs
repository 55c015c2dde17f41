/// <summary>
/// An object that takes keyed events with up to two parameters; the priority orders listeners.
/// </summary>
public interface IEventListener
{
    int GetListenerPriority(uint eventKey);

    bool HandleEvent(uint key, object param1, object param2);
}
