/// <summary>
/// Values follow declaration order from 0, so _eMax equals the count of real events; keep it last.
/// </summary>
public enum APFsmStateEvent
{
    eEnter,
    eUpdate,
    eLeave,
    _eMax,       // (not a real event; marks the maximum)
};
