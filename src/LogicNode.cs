using UnityEngine;

/// <summary>
/// The root of the game's frame loop (GameManager derives from it): each Unity frame call enters
/// here. The frame update first hands the received network messages to their handlers, then runs
/// the node's own update; subclasses override the On* steps they need.
/// </summary>
public class LogicNode : MonoBehaviour
{
    public void OnUpdateRoot()
    {
        Network.Instance.Update();
        OnUpdate();
    }

    public void OnLogicFrameRoot()
    {
        OnLogicFrame();
    }

    public void OnFixedUpdateRoot()
    {
        OnFixedUpdate();
    }

    public void OnLateUpdateRoot()
    {
        OnLateUpdate();
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void OnLogicFrame()
    {
    }

    public virtual void OnFixedUpdate()
    {
    }

    public virtual void OnLateUpdate()
    {
    }

    /// <summary>Quitting closes the server connection.</summary>
    public virtual void OnApplicationQuit()
    {
        Network.Instance.DisConnect();
    }
}
