using System;
using UnityEngine.Events;

namespace TouchControlsKit
{
    /// <summary>Unity UnityEvent.</summary>
    [Serializable]
    public class ActionEvent : UnityEvent { }

    /// <summary>Advanced Unity UnityEvent get information about up and drag states during touch.
    /// <para>This in the release will be deprecated. Use new EventSystem IEvent's interfaces instead.</para></summary>
    [Serializable]
    public class AlwaysActionEvent : UnityEvent<TCKTouchPhase> { }

    /// <summary>Unity UnityEvent get float horizontal and float vertical axes.</summary>
    [Serializable]
    public class AxesEvent : UnityEvent<float, float> { }

    /// <summary>Advanced Unity UnityEvent, get up and drag states, float horizontal and float vertical axes during touch.
    /// <para>This in the release will be deprecated. Use new EventSystem IEvent's interfaces instead.</para></summary>
    [Serializable]
    public class AlwaysAxesEvent : UnityEvent<float, float, TCKTouchPhase> { }
}
