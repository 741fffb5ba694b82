/// <summary>
/// Values follow declaration order from 0, so _eMax equals the count of real events; keep it last.
/// </summary>
public enum APFsmStateEvent
{
    eEnter,
    eUpdate,
    eLeave,
    _eMax,       // (不是真实事件，作为最大值标志)
};
