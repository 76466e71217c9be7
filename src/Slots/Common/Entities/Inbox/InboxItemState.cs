namespace Slots.Common.Entities.Inbox
{
    /// <summary>
    /// The state an inbox item's collect button shows. No part names a state: the parts only pass it through
    /// ICoinsCouponUiControl.SetCollectButtonState, whose controls are in no part.
    /// </summary>
    public enum InboxItemState
    {
    }
}
